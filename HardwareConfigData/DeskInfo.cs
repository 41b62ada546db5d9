/*
 * Holds one desk's XML-serialised settings: a name, a feedback colour kept as text, two flags, and
 * the VLJ trigger, beat and selection settings. Equality and hashing cover the same eight members,
 * so equal instances always hash alike. FeedbackColor is the typed view of the colour text. Clone
 * and CopyTo copy the colour through that property, so the copy gets re-formatted colour text
 * rather than the original string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using HashTools;
using Triggers;

namespace HardwareConfigData
{
	/// <summary>
	/// A lot of device/keyboard/application related configuration
	/// </summary>
	[Serializable]
    public class DeskInfo : IEquatable<DeskInfo>
    {
        public string Name = "<no name>";

        #region from jalrerix.swdesk
        /// <summary>
        /// On reading, XmlSerializer puts elements that have no matching member here and writes
        /// them back on saving, so unknown data survives a load/save round trip.
        /// </summary>
        [XmlAnyElement]
        public System.Xml.XmlElement[] FutureElements;

        /// <summary>
        /// Equals compares this text directly, so two spellings of one colour count as unequal.
        /// </summary>
        public string _htmlFeedbackColor;

        public bool isVLJDesk;

        public bool isTestDesk;

        public Trigger.TriggerMode VLJTriggerMode = Trigger.TriggerMode.TRIG_STEP_MANUAL_MAN;

        public E_VLJBeatCount VLJBeatCount = E_VLJBeatCount.BC_1_Beat;

        public int VLJSelectCount = 1;
        public E_VLJSelectMode VLJSelectMode;



		/// <summary>
		/// Only an object of exactly the same runtime type is compared member by member; null or a
		/// derived instance gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool bl = false;
			if (!(obj == null || GetType() != obj.GetType()))
			{
				DeskInfo di = (DeskInfo)obj;
				bl = Equals(di);
			}
			return bl;
		}

		public override int GetHashCode()
		{
			// A null _htmlFeedbackColor hashes like an empty one. It is only made non-null by the
			// FeedbackColor setter, or when it is read from XML.
			return Hash.CalcCombinedHash(new[]
			{
				Name.GetHashCode(),
				(_htmlFeedbackColor ?? string.Empty).GetHashCode(),

				((int)VLJTriggerMode).GetHashCode(),
				((int)VLJBeatCount).GetHashCode(),

				isVLJDesk.GetHashCode(),
				isTestDesk.GetHashCode(),
				((int)VLJSelectMode).GetHashCode(),
				((int)VLJSelectCount).GetHashCode()
			});
		}

		/// <summary>
		/// FutureElements plays no part in equality.
		/// </summary>
		public bool Equals(DeskInfo other)
		{
			if (other == null)
				return false;
			if (ReferenceEquals(this, other))
				return true;

			return other.Name == Name
				&& other._htmlFeedbackColor == _htmlFeedbackColor
				&& other.VLJTriggerMode == VLJTriggerMode
				&& other.VLJBeatCount == VLJBeatCount
				&& other.isVLJDesk == isVLJDesk
				&& other.isTestDesk == isTestDesk
				&& other.VLJSelectMode == VLJSelectMode
				&& other.VLJSelectCount == VLJSelectCount;
		}


        /// <summary>
        /// Negative values carry the "x" names and positive values the "Beat(s)" names; the
        /// magnitude matches the number in the name.
        /// </summary>
        public enum E_VLJBeatCount
        {
            BC_8x_Beat = -8,
            BC_4x_Beat = -4,
            BC_2x_Beat = -2,
            BC_1_Beat = 1,
            BC_2_Beats = +2,
            BC_4_Beats = +4,
            BC_8_Beats = +8,
            BC_16_Beats = +16,
            BC_32_Beats = +32,
            BC_64_Beats = +64
        }

        public enum E_VLJSelectMode
        {
            SM_Randomize,
            SM_Forward,
            SM_Backward,
            SM_PingPong,
            SM_Forward_Jump,
            SM_Backward_Jump,
            SM_PingPong_Jump
        }
        #endregion

        public DeskInfo()
        {
        }

		/// <summary>
		/// The copy shares the same FutureElements array rather than a duplicate.
		/// </summary>
		public DeskInfo Clone()
		{
			return new DeskInfo
			{
				Name = string.Copy(Name),
				FeedbackColor = FeedbackColor,

				isVLJDesk = isVLJDesk,
				isTestDesk = isTestDesk,
				VLJTriggerMode = VLJTriggerMode,
				VLJBeatCount = VLJBeatCount,
				VLJSelectMode = VLJSelectMode,
				VLJSelectCount = VLJSelectCount,

				FutureElements = FutureElements
			};
		}

		/// <summary>
		/// Copies all members to a different instance
		/// </summary>
		/// <param name="dest">The destination to copy all members into</param>
		public void CopyTo(ref DeskInfo dest)
		{
			// dest is only written into, never replaced, so it must already be non-null; an Empty
			// colour leaves dest's existing colour text unchanged.
			dest.Name = string.Copy(Name);
			dest.FeedbackColor = FeedbackColor;

			dest.isVLJDesk = isVLJDesk;
			dest.isTestDesk = isTestDesk;
			dest.VLJTriggerMode = VLJTriggerMode;
			dest.VLJBeatCount = VLJBeatCount;
			dest.VLJSelectMode = VLJSelectMode;
			dest.VLJSelectCount = VLJSelectCount;

			dest.FutureElements = FutureElements;
		}

		[XmlIgnore]
		public System.Drawing.Color FeedbackColor
		{
			// Parses the text as an HTML colour. If that throws, it tries the text as a hex ARGB
			// integer, and any remaining failure returns Color.Empty instead of throwing.
			get
			{
				try
				{
					System.Drawing.Color newColor = System.Drawing.ColorTranslator.FromHtml(_htmlFeedbackColor);

					return newColor;
				}
				catch
				{
					int val;
					if (int.TryParse(_htmlFeedbackColor, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out val))
					{
						try
						{
							return System.Drawing.Color.FromArgb(val);
						}
						catch
						{
							return System.Drawing.Color.Empty;
						}
					}

					return System.Drawing.Color.Empty;
				}
			}
			set
			{
				// An Empty value keeps the old text, and a failed conversion is ignored with the
				// old text kept.
				if(value != System.Drawing.Color.Empty)
				{
					try
					{
						_htmlFeedbackColor = System.Drawing.ColorTranslator.ToHtml(value);
					}
					catch
					{
					}
				}

                // After any set the text is non-null, e.g. a new instance given Color.Empty ends
                // with an empty string.
                if(_htmlFeedbackColor == null) _htmlFeedbackColor = string.Empty;
			}
		}

        /// <summary>
        /// BC_4x_Beat becomes "BC 4x Beat", and dropping the three-character prefix leaves "4x
        /// Beat".
        /// </summary>
        public static string GetVLJBeatCountDisplayName(E_VLJBeatCount value)
        {
            string returnValue = Enum.GetName(value.GetType(), value);
            returnValue = returnValue.Replace('_', ' ');
            return returnValue.Substring(3);
        }

        /// <summary>
        /// SM_PingPong_Jump gives "PingPong Jump" the same way.
        /// </summary>
        public static string GetVLJSelectModeDisplayName(E_VLJSelectMode value)
        {
            string returnValue = Enum.GetName(value.GetType(), value);
            returnValue = returnValue.Replace('_', ' ');
            return returnValue.Substring(3);
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Index 2 and the name "Main" give "2: Main".
        /// </summary>
        public string ToString(int deskIndex)
        {
            return deskIndex.ToString() + ": " + Name;
        }
    }
}
