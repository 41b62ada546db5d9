/*
 * Defines the text markers of a line-based program format: a comment character, CRLF line endings,
 * key prefixes ending in "=" for program, step and master step program properties, a step section
 * header, and short markers for device function lines. Helpers.GetCodeFromLine uses Comment to
 * strip comments before a line's code is read.
 */
namespace ImportExportGeneric
{
	public static class Tokens
	{
		/// <summary>
		/// Helpers.GetCodeFromLine drops everything from the first occurrence of this character, so
		/// a value cannot itself contain ";".
		/// </summary>
		public const string Comment = @";";
		public const string NewLine = "\r\n";

		/// <summary>
		/// Program related categories
		/// </summary>
		#region Program related tokens
		public const string PGMName = "Name=";
		public const string PGMIndex = "PgmNo=";

		public const string SlaveCategory = "Category=";
		public const string SlaveGroup = "Group=";

		public const string PGMIsBuildin = "IsBuildin=";
		public const string PGMIsMaster = "IsMaster=";

		public const string PGMPresetTrigger = "PresetTrigger=";
		#endregion

		/// <summary>
		/// Step related categories
		/// </summary>
		#region Step related tokens
		public const string STEPBegin = @"[STEP]";

		public const string STEPIndex = "Index=";
		public const string STEPName = "StepName=";
		public const string STEPNextStep = "NextStep=";
		public const string STEPPresetStepTime = "PresetStepTime=";
		public const string STEPPresetFadeTime = "PresetFadeTime=";
		public const string STEPDeviceCount = "DeviceCount=";

		/// <summary>
		/// Equal to MasterStepPgmLine, so a leading "#" alone does not tell a device function line
		/// from a master step program line.
		/// </summary>
		public const string STEPDeviceFunctionLine = "#";
		public const string STEPFunctionSeperator = "F";
		public const string STEPVirtualFunctionSeperator = "V";

		public const string XFadeToken = "XF";
		public const string STEPDeviceNumerAllDevices = "ALL";
		public const string STEPDeviceNumerStepNo = "STEPNO";
		public const string DefaultValue = "D"; 
		#endregion

		/// <summary>
		/// Master step program related categories
		/// </summary>
		#region Master step program related tokens
		public const string MasterStepPgmLine = "#";
		public const string MasterStepPgmCategory = "C=";
		public const string MasterStepPgmGroup = "G=";
		public const string MasterStepPgmPgmNo = "P=";
		public const string MasterStepPgmTriggerNo = "T=";
		public const string MasterStepPgmStepTime = "S=";
		public const string MasterStepPgmFadeTime = "F=";
		public const string MasterStepPgmDimmingLevel = "D=";
		public const string MasterStepPgmRepetitions = "R="; 
		#endregion
	}
}
