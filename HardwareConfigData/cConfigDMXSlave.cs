/*
 * Describes one DMX slave for XML storage: its name, tree text, slave object and a hash value,
 * with its functions held in a list the constructor creates empty.
 */
using System;
using System.Collections.Generic;
using Triggers;
using DMX_Slave;
using System.Diagnostics;
using System.Xml.Serialization;



namespace HardwareConfigData
{
	[System.Diagnostics.DebuggerDisplay("{tag}")]
	[Serializable]
	public class cConfigDMXSlave
	{
		public string name;

		/// <summary>
		/// Anzeige im Treeview
		/// </summary>
		public string text;
		public cDMXSlave tag;

		public int nodehash;
		[XmlArray]
		public List<cConfigDMXSlaveFunction> function;
		[XmlAnyElement]
		public System.Xml.XmlElement[] FutureElements;
		#region Constructors
		public cConfigDMXSlave()
		{
			function = new List<cConfigDMXSlaveFunction>();
		}
		#endregion
	}
}
