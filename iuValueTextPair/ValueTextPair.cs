/*
 * Holds an integer value, display text and optional tag together as one unit that cannot be
 * changed after construction. The static helpers read these fields from a ComboBox's selected
 * item. They return -1, an empty string or null when there is no box or no selection. A separate
 * helper finds where a given value sits in a list of pairs.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace iuValueTextPair
{
    public class ValueTextPair
    {
        public string Text { get; private set; }
        public int Value { get; private set; }
        public object Tag { get; private set; }
        /// <summary>
        /// The default constructor gives Value 0, empty Text and a null Tag.
        /// </summary>
        public ValueTextPair()
        {
            Value = 0;
            Text = string.Empty;
            Tag = null;
        }
        public ValueTextPair(int value, string text, object tag = null)
        {
            Value = value;
            Text = text;
            Tag = tag;
        }

        public static int GetComboBoxSelectedItemValue(ComboBox cb)
        {
            // The selected item must be a ValueTextPair, because the cast below throws for any
            // other item type.
            if(cb == null || cb.SelectedItem == null)
            {
                return -1;
            }
            return ((ValueTextPair)cb.SelectedItem).Value;
        }
        public static string GetComboBoxSelectedItemText(ComboBox cb)
        {
            if (cb == null || cb.SelectedItem == null)
            {
                return string.Empty;
            }
            return ((ValueTextPair)cb.SelectedItem).Text;
        }
        public static object GetComboBoxSelectedItemTag(ComboBox cb)
        {
            if (cb == null || cb.SelectedItem == null)
            {
                return null;
            }
            return ((ValueTextPair)cb.SelectedItem).Tag;
        }

        public static int FindFirstValueIndex(List<ValueTextPair> List, int Value)
        {
            if(List == null || List.Count == 0)
            {
                return -1;
            }
            // The scan starts at index 0, so duplicates resolve to the lowest index: for values
            // [3,5,5], searching 5 returns 1.
            for(int x = 0; x < List.Count; x++)
            {
                if(List[x].Value == Value)
                {
                    return x;
                }
            }
            return -1;
        }
    }
}
