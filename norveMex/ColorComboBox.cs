/*
 * Shows a drop-down list of colors, each row drawn as a small swatch beside its label. Items are
 * stored as strings, either known color names or hex ARGB values, and the Color property converts
 * the current Text back into a Color. EndInit replaces the list with the feedback colors once
 * initialization ends, and OnDrawItem renders every row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace norveMex
{
    public class ColorComboBox : ComboBox, ISupportInitialize
    {
       
        public ColorComboBox() : base()
        {
            this.Text = "";
            this.SelectedIndex = -1;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            // Owner drawing routes every row through OnDrawItem.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.Width = 120;
        }
        

        public Color Color
        {
            get
            {
                if (Text.Length > 0)
                {
                    Color named = Color.FromName(Text);
                    // An unknown name gives an unnamed color, so all-hex text such as ff0000ff is
                    // parsed instead as 0xFF0000FF, opaque blue.
                    if (!named.IsKnownColor && OnlyHexInString(Text))
                    {
                        return Color.FromArgb(Convert.ToInt32(Text, 16));
                    }
                    return named;
                }
                else
                {
                    return Color.White;
                }
            }
            set
            {
                // Transparent is never added to the list, though Text is still set to its name.
                if (Items.IndexOf(value.Name) == -1 && value != Color.Transparent)
                {
                    Items.Add(value.Name);
                }
                Text = value.Name;
            }
        }
        
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Check to make sure that the index is valid;
            //  return if it is not.
            if (e.Index == -1)
                return;

            string strItem = (string)Items[e.Index];
            Color col = Color.FromName(strItem);
            if (OnlyHexInString(strItem) == true)
            {
                col = Color.FromArgb(Convert.ToInt32(strItem, 16));
                // Hex items get an ARGB 0x prefix, so ff0000ff is labelled ARGB 0xFF0000FF.
                strItem = "ARGB 0x" + strItem.ToUpper();
            }
            SolidBrush colBrush = new SolidBrush(col);
            Pen mypen = new Pen(this.ForeColor);
            
            // Draw the swatch and the label
            e.Graphics.DrawRectangle(mypen, 4, e.Bounds.Top + 1, 20, 11);  // draw square at left edge of color box
            // The fill sits one pixel inside the outline.
            e.Graphics.FillRectangle(colBrush, 5, e.Bounds.Top + 2, 19, 10);
            e.Graphics.DrawString(strItem, this.Font, new SolidBrush(this.ForeColor), 25, e.Bounds.Top);            
            colBrush.Dispose();

        }

        /// <summary>
        /// Matches only non-empty strings made entirely of hex digits.
        /// </summary>
        public bool OnlyHexInString(string test)
        {
            // For A-F, a-f, 0-9  
            return Regex.IsMatch(test, @"\A\b[0-9a-fA-F]+\b\Z");
        }



        public void BeginInit() { /* No pre-initialization needed. */ }
        public void EndInit()
        {
            // Clearing first drops any items added before initialization ended.
            this.Items.Clear();
            Color[] colorConstants = ColorConstants.FeedbackColorConstants.FeedbackColors;
            foreach (var color in colorConstants)
            {
                Items.Add(color.Name);
            }
        }
    }
}
