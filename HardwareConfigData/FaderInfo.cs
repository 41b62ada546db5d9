using evreVo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;

namespace HardwareConfigData
{
  [System.Serializable]
  public class FaderInfo : INotifyPropertyChanged
  {

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) { this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }

    protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
      if (EqualityComparer<T>.Default.Equals(field, value)) return false;
      field = value;
      this.OnPropertyChanged(propertyName);
      return true;
    }

    /// <summary>
    /// Indicates the fader function (or inactive).
    /// The lower range (1-10) are Hardware controls.
    /// </summary>
    public enum EFaderMode
    {
      /// <summary>
      /// Fader is not used.
      /// </summary>
      Inactive = 0,

      /// <summary>
      /// Individual category dimmer.
      /// </summary>
      CategoryDimmer = 1,

      /// <summary>
      /// Individual group dimmer.
      /// </summary>
      GroupDimmer = 2,

      /// <summary>
      /// Master dimmer. Second fader will be active if this function is active.
      /// </summary>
      MasterDimmer = 3,

      /// <summary>
      /// Speed modes are the dimmer modes plus 10. XmlSerializer stores these by member name, so
      /// renaming a member breaks saved files.
      /// </summary>
      CategorySpeed = 11,

      GroupSpeed = 12,

      MasterSpeed = 13

    }

    /// <summary>
    /// Helper function for UI.
    /// </summary>
    public static List<KeyValuePair<string, EFaderMode>> GetFaderModeKeyValuePairs()
    {
      var res = new List<KeyValuePair<string, EFaderMode>>();
      // Enum.GetValues returns members in ascending value order, so the list reads Inactive, the
      // three dimmers, then the speeds.
      foreach (var enumValue in Enum.GetValues(typeof(EFaderMode)))
      {
        string visibleText;
        switch ((EFaderMode)enumValue)
        {
          case EFaderMode.Inactive:
            visibleText = "Inactive";
            break;
          case EFaderMode.CategoryDimmer:
            visibleText = "Category Dimmer";
            break;
          case EFaderMode.GroupDimmer:
            visibleText = "Group Dimmer";
            break;
          case EFaderMode.MasterDimmer:
            visibleText = "Master Dimmer";
            break;
          case EFaderMode.CategorySpeed:
            visibleText = "Category Speed";
            break;
          case EFaderMode.GroupSpeed:
            visibleText = "Group Speed";
            break;
          case EFaderMode.MasterSpeed:
            visibleText = "Master Speed";
            break;
          // Reached only for a member added without a case here.
          default:
            visibleText = "UNKNOWN ENUM";
            DebugLog.WriteLogEntry("Unkown enum value: " + enumValue, LogLevel.WARNING);
            break;
        }
        res.Add(new KeyValuePair<string, EFaderMode>(visibleText, (EFaderMode)enumValue));
      }

      return res;
    }



    /// <summary>
    /// The current value of the fader.
    /// </summary>
    private int _value;

    #region Public members

    /// <summary>
    /// Placeholder for future changes.
    /// </summary>
    [XmlAnyElement]
    public System.Xml.XmlElement[] FutureElements;

    /// <summary>
    /// Runtime level only; not saved.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public int Value
    {
      get => this._value;
      set => this.SetField(ref this._value, value);
    }

    private FaderInfo.EFaderMode faderMode;
    public FaderInfo.EFaderMode FaderMode
    {
      get => faderMode;
      set => this.SetField(ref faderMode, value);
    }
    private int startupValue = 100;
    public int StartupValue
    {
      get => startupValue;
      set => this.SetField(ref startupValue, value);
    }

    private int categoryNo;
    public int CategoryNo
    {
      get => categoryNo;
      set => this.SetField(ref categoryNo, value);
    }

    private int groupNo;
    public int GroupNo
    {
      get => groupNo;
      set => this.SetField(ref groupNo, value);
    }

    private int functionNo;
    public int FunctionNo
    {
      get => functionNo;
      set => this.SetField(ref functionNo, value);
    }

    /// <summary>
    /// Stays -1 until GenerateFaderNumbers assigns the list index.
    /// </summary>
    private int faderNo = -1;
    /// <summary>
    /// The physical number of the fader. Used after reordering or changing fader mode to identify the change.
    /// </summary>
    public int FaderNo
    {
      get => this.faderNo;
      set => this.SetField(ref this.faderNo, value);
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool IsActive => faderMode != EFaderMode.Inactive;

    [System.Xml.Serialization.XmlIgnore]
    public string DisplayName { get; set; }


    /// <summary>
    /// Color is not written to XML; it is stored through _htmlFeedbackColor.
    /// </summary>
    [XmlIgnore]
    public System.Drawing.Color FeedbackColor
    {
      get
      {
        try
        {
          return System.Drawing.ColorTranslator.FromHtml(_htmlFeedbackColor);
        }
        catch
        {
          // Fallback for a hex ARGB string, e.g. "FF0000FF" parses to 0xFF0000FF, opaque blue.
          int intValue;
          if (int.TryParse(_htmlFeedbackColor, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out intValue))
          {
            try
            {
              return System.Drawing.Color.FromArgb(intValue);
            }
            catch
            {
              return System.Drawing.Color.Empty;
            }
          }
          // no color string available so the calling function can exit
          return System.Drawing.Color.Empty;
        }
      }

      set
      {
        // Color.Empty sets no color; reading back without a stored color returns Color.Empty
        if (value != System.Drawing.Color.Empty)
        {
          try
          {
            // ToHtml gives a colour name or #RRGGBB, so alpha is not kept.
            _htmlFeedbackColor = System.Drawing.ColorTranslator.ToHtml(value);
          }
          catch
          {
          }
        }
        // Color.Empty leaves any earlier string in place; only a missing string becomes empty.
        if (_htmlFeedbackColor == null)
        {
          _htmlFeedbackColor = string.Empty;
        }
      }
    }



    /// <summary>
    /// Used to store the molored color value as a HTML color.
    /// </summary>
    private string __htmlFeedbackColor;
    /// <summary>
    /// Public so XmlSerializer saves it under this name; renaming it changes the XML element.
    /// </summary>
    public string _htmlFeedbackColor
    {
      get => __htmlFeedbackColor;
      set => this.SetField(ref __htmlFeedbackColor, value);
    }
    #endregion
    /// <summary>
    /// XmlSerializer runs this before applying saved values, so Value starts at 100, not at a
    /// loaded StartupValue.
    /// </summary>
    public FaderInfo()
    {
      //initialize to start value
      _value = startupValue;
    }
  }
}
