/*
 * A user control that pairs a toggle label with a drop-down of desk entries. Pressing the mouse on
 * the label flips an on/off state, which recolors the label and raises OnOffChanged. Changing the
 * selection updates a color swatch and an info line, then raises SelectionChanged. Callers fill
 * the list with SetDeskEntries, and index helpers move, set and read the selection.
 */
using JalnoVia;
using HardwareConfigData;
using TelteTro;
using System;
using Triggers;

using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace ralriVia
{
    public partial class VLJView : UserControl
    {

        /// <summary>
        /// Written only by the VLJOn setter, so the label color and the OnOffChanged event stay in
        /// step with it.
        /// </summary>
        private bool _VLJOn = false;

        /// <summary>
        /// Used as the label background while on; a new value shows only the next time the state
        /// changes.
        /// </summary>
        [Browsable(true)]
        public Color OnColor { get; set; } = Color.DodgerBlue;


        public VLJView()
        {
            InitializeComponent();
        }

        [Browsable(true)]
        public bool VLJOn
        {
            get
            {
                return _VLJOn;
            }
            set
            {
                // Assigning the current value does nothing: no recolor and no event.
                if (value != _VLJOn)
                {
                    _VLJOn = value;
                    setOnOffColor();
                    OnOffChanged?.Invoke(this, new EventArgs());
                }
            }
        }

        [Browsable(true)]
        public event EventHandler SelectionChanged;
        
        [Browsable(true)]
        public event EventHandler OnOffChanged;

        private void lblVLJ_MouseDown(object sender, MouseEventArgs e)
        {
            VLJOn = !VLJOn;
            iuFormPositionUtils.SetMouseToControlCenter((Control)sender);
        }

        private void setOnOffColor()
        {
            if(_VLJOn == true)
            {
                lblVLJ.BackColor = OnColor;
            }
            else
            {
                lblVLJ.BackColor = this.BackColor;
            }
            lblVLJ.ForeColor = Themes.ContrastColor(lblVLJ.BackColor);
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            refreshInfo();
            SelectionChanged?.Invoke(this, new EventArgs());
        }

        public void SetDeskEntries(List<DeskInfo> entryList)
        {

            // Keeps the old choice by matching display text, first match wins; for example, with
            // "B" selected and a new list A, B, C, prevIdx becomes 1.
            int prevIdx = -1;

            if(comboBox1.SelectedIndex >= 0)
            {
                string txt = comboBox1.Items[comboBox1.SelectedIndex].ToString();

                for (int i = 0; i < entryList.Count; i++)
                {
                    if (entryList[i].ToString() == txt)
                    {
                        prevIdx = i;
                        break;
                    }
                }
            }

            // The handler is detached while rebuilding so that clearing and adding raise no
            // refresh or event. It is reattached before the selection is set, so that step does
            // raise them.
            comboBox1.SelectedIndexChanged -= comboBox1_SelectedIndexChanged;
            comboBox1.Items.Clear();
            for(int i = 0; i < entryList.Count; i++)
            {
                comboBox1.Items.Add(entryList[i].Clone());
            }
            comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;

            if ((prevIdx >= 0))
            {
                comboBox1.SelectedIndex = prevIdx;
            }
            else
            {
                // The state is switched off whenever the old choice is not found; an empty list
                // also leaves nothing selected.
                if(comboBox1.Items.Count >= 1)
                {
                    comboBox1.SelectedIndex = 0;
                }
                VLJOn = false;
            }
        }

        public DeskInfo SelectedDesk
        {
            get
            {
                if (comboBox1.SelectedItem == null)
                    return null;

                return (DeskInfo)comboBox1.SelectedItem;
            }
        }

        public void SelectNextEntry()
        {
            if (comboBox1.Items.Count > 0)
            {
                // Wraps around: with 3 items, index 2 goes to 0, and no selection (-1) goes to 0.
                int idx = comboBox1.SelectedIndex + 1;
                if(idx >= comboBox1.Items.Count)
                {
                    idx = 0;
                }
                comboBox1.SelectedIndex = idx;
            }
        }

        public void SelectPreviousEntry()
        {
            if (comboBox1.Items.Count > 0)
            {
                int idx = comboBox1.SelectedIndex - 1;
                // Both index 0 and no selection (-1) wrap to the last item; with 3 items that is
                // index 2.
                if (idx < 0)
                {
                    idx = comboBox1.Items.Count - 1;
                }
                comboBox1.SelectedIndex = idx;
            }
        }

        public void SelectEntry(int index)
        {
            // Negative indexes are ignored, and values past the end are clamped to the last item;
            // for example, 5 with 3 items selects index 2.
            if (index < 0)
                return;

            if (comboBox1.Items.Count > 0)
            {
                if (index < comboBox1.Items.Count)
                {
                    comboBox1.SelectedIndex = index;
                }
                else
                {
                    comboBox1.SelectedIndex = comboBox1.Items.Count - 1;
                }
            }
        }

        public int GetSelectedEntry()
        {
            // This can still be -1 when items exist but none is selected.
            if (comboBox1.Items.Count > 0)
                return comboBox1.SelectedIndex;

            return -1;
        }

        private void refreshInfo()
        {
            SuspendLayout();

            var desk = SelectedDesk;
            if(desk != null)
            {
                panel1.BackColor = desk.FeedbackColor;
                // Info text reads as trigger short name, then " / ", then the beat count name.
                lblInfo.Text = Trigger.GetShortNameFromTrigger(desk.VLJTriggerMode);
                lblInfo.Text += " / " + DeskInfo.GetVLJBeatCountDisplayName(desk.VLJBeatCount);
            }
            else
            {
                // With no selection, the swatch blends into the control background and the text is
                // cleared.
                panel1.BackColor = BackColor;
                lblInfo.Text = string.Empty;
            }
            ResumeLayout();
        }
    }


}
