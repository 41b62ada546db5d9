/*
 * Builds a lookup table of Art-Net OEM code descriptions from a text file and answers lookups by
 * code. The static constructor reads Art-NetOemCodes.h from the assembly's folder once, parses
 * each line into an OemCodeEntry and stores it in an array indexed by the code itself. GetEntry
 * returns the stored entry or an <unknown> placeholder, so callers always get a non-null result,
 * even when the file is missing.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using TelteTro;
using evreVo;

namespace ArtNET
{
	/// <summary>
	/// Contains Details about a OemCode entry.
	/// </summary>
	public class OemCodeEntry
	{
		public UInt16 OEMCode { get; internal set; }
		public string Name { get; internal set; }
		public string Manufacturer { get; internal set; }
		public string ProductName { get; internal set; }
		public int NumDmxIn { get; internal set; }
		public int NumDmxOut { get; internal set; }
		public bool DmxPortPhysical { get; internal set; }
		public bool RdmSupported { get; internal set; }
		public string SupportEmail { get; internal set; }
		public string SupportName { get; internal set; }
		public string CoWeb { get; internal set; }
	}

	/// <summary>
	/// Loads OemCode Data from Art-NetOemCodes.h
	/// </summary>
	static class OEMCodes
	{
		/// <summary>
		/// Indexed directly by the 16-bit code, so every UInt16 has a slot and lookup needs no
		/// search. A code that appears twice keeps only the later line, though EntryCount counts
		/// both.
		/// </summary>
		private static OemCodeEntry[] OemCodeList = new OemCodeEntry[65536];
		internal static int EntryCount { get; private set; }

		static OEMCodes()
		{
			string[] lines = null;
			string fName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Art-NetOemCodes.h");
			try
			{
				// A read failure is only logged: lines stays null, the table stays empty and every
				// lookup gets the placeholder.
				lines = File.ReadAllLines(fName, Encoding.UTF8);
			}
			catch (Exception ex)
			{
				DebugLog.WriteLogException(ex, "Error reading " + fName, LogLevel.Error);
			}
			if(lines != null)
			{
				foreach(string l in lines)
				{
					OemCodeEntry entry = LineToEntry(l);
					if(entry != null)
					{
						OemCodeList[entry.OEMCode] = entry;
						EntryCount++;
					}
				}
				DebugLog.WriteLogEntry("Read " + EntryCount.ToString() + " Art-Net OEM Codes from " + fName, LogLevel.Notification);
			}
		}
		private static OemCodeEntry LineToEntry(string line)
		{
			try
			{
				OemCodeEntry entry = new OemCodeEntry();
				// Lines without 0x, such as blank or comment lines, are skipped without logging.
				// Stepping back one character lets the " 0x" search include the space before the
				// hex digits.
				int idx = line.IndexOf("0x", 0);
				if (idx == -1) return null;
				idx--;
				// idx is passed by ref through each lookup, in the field order the end markers
				// imply.
				entry.OEMCode = UInt16.Parse(iuStringUtils.GetTextBetween(line, " 0x", " ", ref idx).Trim(), System.Globalization.NumberStyles.HexNumber);
				entry.Manufacturer = iuStringUtils.GetTextBetween(line, "Manufacturer: ", " ProductName:", ref idx);
				entry.ProductName = iuStringUtils.GetTextBetween(line, "ProductName: ", " NumDmxIn:", ref idx);
				entry.NumDmxIn = UInt16.Parse(iuStringUtils.GetTextBetween(line, "NumDmxIn: ", " NumDmxOut:", ref idx));
				entry.NumDmxOut = UInt16.Parse(iuStringUtils.GetTextBetween(line, "NumDmxOut: ", " DmxPortPhysical:", ref idx));
				string result = iuStringUtils.GetTextBetween(line, "DmxPortPhysical: ", " RdmSupported:", ref idx);
				if(result != null)
				{
					// Only a trimmed lowercase y counts as true. Y, yes or a missing field leave
					// the flag false.
					entry.DmxPortPhysical = result.Trim() == "y";
				}
				result = iuStringUtils.GetTextBetween(line, "RdmSupported: ", " SupportEmail:", ref idx);
				if (result != null)
				{
					entry.RdmSupported = result.Trim() == "y";
				}
				result = iuStringUtils.GetTextBetween(line, "SupportEmail: ", " SupportName:", ref idx);
				if (result != null)
				{
					entry.SupportEmail = result.Trim();
				}
				result = iuStringUtils.GetTextBetween(line, "SupportName: ", " CoWeb:", ref idx);
				if (result != null)
				{
					entry.SupportName = result.Trim();
				}
				idx = iuStringUtils.GetIndexAfterText(line, "CoWeb: ", idx);
				if (idx >= 0 && idx < line.Length)
				{
					entry.CoWeb = line.Substring(idx, line.Length - idx).Trim();
				}
				else entry.CoWeb = string.Empty;

				return entry;
			}
			catch (Exception ex)
			{
				// Any parse error, such as a non-hex code or a count above 65535, drops only this
				// line with a warning.
				DebugLog.WriteLogException(ex, "Error reading Art-Net OemCode entry in Art-NetOemCodes.h: " + Environment.NewLine + line, LogLevel.Warning);
			}
			return null;
		}
		internal static OemCodeEntry GetEntry(UInt16 OemCode)
		{
			if (OemCodeList[OemCode] != null) return OemCodeList[OemCode];
			// LineToEntry never fills Name, so only this placeholder sets it.
			return new OemCodeEntry() { OEMCode = OemCode, Manufacturer = "<unknown>", ProductName = "<unknown>", Name = "<unknown>", SupportEmail = string.Empty, SupportName = string.Empty, CoWeb = string.Empty, NumDmxIn = 0, NumDmxOut = 0, RdmSupported = false, DmxPortPhysical = false };
		}
	}

}
