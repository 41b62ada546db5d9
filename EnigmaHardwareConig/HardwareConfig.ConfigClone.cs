/*
 * Clones hardware configuration data via XML: SerializeConfig writes hcd into the owner's shared
 * stream, then DeserializeConfig reads it back and assigns the copy to the owner. Both log
 * failures instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using evreVo;
using Syroot.Windows.IO;


namespace EnigmaHardwareConig {
	public partial class HardwareConfig : Form {
		/// <summary>
		/// Per-user model folder under roaming application data, nested by company name and then
		/// product name.
		/// </summary>
		private static readonly string userModelPath = Path.Combine(KnownFolders.RoamingAppData.ExpandedPath, Application.CompanyName, Application.ProductName, "UserModels");



		private sealed class ConfigCloneContext {
			public HardwareConfig owner;
			public HardwareConfigData.cHardwareConfigData hcd;
			public XmlSerializer mySerializer;


			public ConfigCloneContext() {
			}

			internal void SerializeConfig() {
				try {
					// Truncating first keeps stale bytes from a longer earlier serialization from
					// trailing the new XML.
					this.owner.hcdOuterStream.SetLength(0);
					this.owner.hcdOuterStream.Position = 0;
					this.mySerializer.Serialize(this.owner.hcdOuterStream, this.hcd);
				} catch (Exception ex) {
					DebugLog.WriteLogException(ex, "Error serialize hcd for cloning...");
				}
			}

			internal void DeserializeConfig() {
				try {
					this.owner.hcdOuterStream.Position = 0;
					object obj = this.mySerializer.Deserialize(this.owner.hcdOuterStream);
					// The type must match exactly, so a derived type is rejected too; the owner's
					// data is then left unchanged.
					if (obj != null && obj.GetType() == typeof(HardwareConfigData.cHardwareConfigData)) {
						this.owner.HardwareConfigData = (HardwareConfigData.cHardwareConfigData)obj;
					} else {
						DebugLog.WriteLogEntry("Error cloning HardwareConfigData. Type does not match!");
					}
				} catch (Exception ex2) {
					DebugLog.WriteLogException(ex2, "Error deserialize hcd for cloning...");
				}
			}
		}
		#region enums


		enum ExportModelMode { All = 0, AllAsZIP = 1, BuildinOnly = 2, BuildinOnylAsZIP = 3, UserOnly = 4, UserOnylAsZIP = 5, SelectedModelOnly = 6 };
		#endregion
	}
}
