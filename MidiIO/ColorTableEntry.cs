/*
 * Holds one colour-table cell: two MIDI colour numbers, one for normal and one for dimmed display,
 * plus the matching on-screen colour kept as text. Each setter stores a new value only when it
 * differs, then raises PropertyChanged with its own name, which CallerMemberName supplies.
 * PC_Color has no storage of its own; it reads and writes HtmlPCColor, so XML serialization keeps
 * only the text form and its changes are reported as HtmlPCColor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace MidiIO
{
    public class ColorTableEntry : INotifyPropertyChanged
    {
        #region MidiColorNo_normal
        private byte _midiColorNo_normal;        
        public byte MidiColorNo_normal
        {
            get { return _midiColorNo_normal; }
            set
            {
                // Equal values return early, so assigning the same number again raises no event.
                if (value != _midiColorNo_normal)
                {
                    _midiColorNo_normal = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion MidiColorNo_normal
        // -----------------------------------------------------------------------------
        #region MidiColorNo_dimmed
        private byte _midiColorNo_dimmed;
        public byte MidiColorNo_dimmed
        {
            get { return _midiColorNo_dimmed; }
            set
            {
                if (value != _midiColorNo_dimmed)
                {
                    _midiColorNo_dimmed = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion MidiColorNo_dimmed
        // -----------------------------------------------------------------------------
        #region HtmlPCColor
        private string _htmlPCColor;
        public string HtmlPCColor
        {
            get { return _htmlPCColor; }
            set
            {
                if (value != _htmlPCColor)
                {
                    _htmlPCColor = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion HtmlPCColor
        // -----------------------------------------------------------------------------
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// <property>PC Color to represent the LED color in the applications GUI.</property>
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Color PC_Color
        {
            get
            {
                // Parsing tries the HTML colour form first. If that throws, the text is read again
                // as a bare hexadecimal number whose 32 bits go to Color.FromArgb, so the top byte
                // becomes alpha. Text that fits neither form yields Color.Empty.
                try
                {
                    return System.Drawing.ColorTranslator.FromHtml(_htmlPCColor);
                }
                catch
                {
                    int rgb;
                    if (int.TryParse(HtmlPCColor, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out rgb))
                    {
                        try
                        {
                            return Color.FromArgb(rgb);
                        }
                        catch
                        {
                            return Color.Empty;
                        }
                    }                    
                    else
                        return Color.Empty;
                }
            }
            set
            {
                // Color.Empty is ignored, so assigning it leaves the previous text in place. A
                // failed conversion is swallowed with the same result.
                if (value != Color.Empty)
                {
                    try
                    {
                        HtmlPCColor = ColorTranslator.ToHtml(value);
                    }
                    catch
                    {                        
                    }
                }
            }
        }                

        // -----------------------------------------------------------------------------
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The null-conditional invoke means raising with no subscribers does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
