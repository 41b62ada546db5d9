/*
 * Describes one DMX line for XML storage: its name, tree text, line info object, styling, and its
 * slaves, held in a list the constructor creates empty.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

using DMXInterface;
using DMX_Slave;
using Triggers;

namespace HardwareConfigData
{
	[System.Diagnostics.DebuggerDisplay("{tag}")]
	[Serializable]
	[XmlType]
	public class cConfigDMXLine
	{
		public string name;

		/// <summary>
		/// Anzeige im Treeview
		/// </summary>
		public string text;
		public cDMXLineInfo tag;

		public bool bold;
		public Color foreColor;
		[XmlArray]
		public List<cConfigDMXSlave> slave;
		[XmlAnyElement]
		public System.Xml.XmlElement[] FutureElements;
		#region Constructors
		public cConfigDMXLine()
		{
			slave = new List<cConfigDMXSlave>();
        }
		#endregion
	}

}
