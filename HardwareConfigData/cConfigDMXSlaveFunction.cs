/*
 * Describes one slave function for XML storage, with its name, list text, function object and
 * display styling; unknown XML elements are kept in FutureElements.
 */
using System;
using System.Xml.Serialization;
using DMX_Slave;

namespace HardwareConfigData
{
	[System.Diagnostics.DebuggerDisplay("{tag}")]
	[Serializable]
	public class cConfigDMXSlaveFunction
	{
		public string name;
		/// <summary>
		/// Anzeige im ListView
		/// </summary>
		public string text;
		public cDMXSlave.cFunction tag;
		public bool bold;
		public System.Drawing.Color foreColor;
		[XmlAnyElement]
		public System.Xml.XmlElement[] FutureElements;
		#region Constructors
		public cConfigDMXSlaveFunction() { }
		#endregion
	}
}
