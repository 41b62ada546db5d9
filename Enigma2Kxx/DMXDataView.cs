/*
 * Shows the 512 channel values of one DMX line, picked from a list of lines, as a 20-column grid
 * of labels and as a bar chart below it, refreshed by a timer only while the window is visible.
 * Load builds the headers and value labels, reads the theme colours and only then starts the
 * timer, so each tick can rely on the labels existing. Each tick reads the selected line's buffer
 * and lays any running hardware-test value over it. It then rewrites a label's text when the value
 * or the number format changed, and recolours it by state: unlicensed, just changed, aged back to
 * normal, or under hardware test. Per-channel state carries over between ticks in DMXValues_LZ,
 * DMXValuesLastChangeCycle and barSelections, and the format checkboxes set refreshAll, which the
 * next full tick clears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JalnoVia;

namespace Enigma2Kxx
{
    public partial class DMXDataView : Form
    {
        private DMXOut.cDMXout dmxOut;
        private string[] lineNames;

        /// <summary>
        /// Indexed by address minus one; each tick replaces this array with the buffer returned by
        /// GetDMXBuffer.
        /// </summary>
        private byte[] DMXValues = new byte[512];
        /// <summary>
        /// Values shown on the previous tick, including any test overlay; compared against to
        /// detect changes and passed to the bar chart.
        /// </summary>
        readonly private byte[] DMXValues_LZ = new byte[512];
        /// <summary>
        /// Tick number of each channel's last change; a highlight is reverted once CycleCount
        /// passes this plus nudDelay.
        /// </summary>
        readonly private int[] DMXValuesLastChangeCycle = new int[512];
        /// <summary>
        /// Indexed directly by DMX address 1 to 512; slot 0 is never filled, so the grid cell for
        /// address 0 stays empty.
        /// </summary>
        readonly private Label[] lblValue = new Label[512 + 1];
        /// <summary>
        /// 26 rows of 20 cover addresses 0 to 519, enough for the 513 cells addressed 0 to 512.
        /// </summary>
        readonly private Label[] lblZeilen = new Label[26];
        readonly private Label[] lblSpalten = new Label[20];
        private const int LBL_OFFSET_X = 10;
        private const int LBL_OFFSET_Y = 10;
        /// <summary>
        /// Negative spacing overlaps neighbouring borders by one pixel, so each cell advances 39 px
        /// horizontally and 19 px vertically.
        /// </summary>
        private const int LBL_SPACE_X = -1;
        private const int LBL_SPACE_Y = -1;
        private const int LBL_WIDHT = 40;
        private const int LBL_HEIGTH = 20;
        private const int CAPTION_SPACE_X = 5;
        private const int CAPTION_SPACE_Y = 5;
        /// <summary>
        /// Increments on every tick, even when nothing is selected; it is the clock for highlight
        /// ageing.
        /// </summary>
        private int CycleCount;
        private Color clrLabelChangedFore;
        private Color clrLabelChangedBack;
        private Color clrLabelUnchangedFore;
        private Color clrLabelUnchangedBack;
        private Color clrLabelHWTestFore;
        private Color clrLabelHWTestBack;
        private Color clrLabelUnlicensedAddressFore;
        private Color clrLabelUnlicensedAddressBack;
        private int totalLicensedAddresses_LZ = 0;
        private bool[] barSelections = new bool[512];
        private bool refreshAll = false;

        /// <summary>
        /// Only stores the source and names; the line list is first built in Load.
        /// </summary>
        public DMXDataView(DMXOut.cDMXout data, string[] names = null)
        {
            InitializeComponent();
            dmxOut = data;
            lineNames = names;
        }

        /// <summary>
        /// Swaps the data source and names and rebuilds the list, keeping the selected line if it
        /// still exists.
        /// </summary>
        public void DMXDataView_Rebuild(DMXOut.cDMXout data, string[] names = null)
        {
            dmxOut = data;
            lineNames = names;
            RefreshUniversesList();
        }

        private void DMXDataView_Load(object sender, EventArgs e)
        {
            CenterToParent();
            RefreshUniversesList();

            //Header KopfLabel erstellen
            panelValues.Visible = false;
            // Clears any earlier labels so a repeated Load does not stack a second grid.
            panelValues.Controls.Clear();
            int rest, abschnitt, i;
            // LBL_HEIGTH is 20, the length of lblSpalten, so this makes one header per column 0 to
            // 19; column j sits at Left 55 + 39j.
            for (i = 0; i < LBL_HEIGTH; i++)
            {
                lblSpalten[i] = new Label
                {
                    AutoSize = false,
                    TextAlign = ContentAlignment.MiddleCenter,
                    BorderStyle = BorderStyle.FixedSingle,
                    Width = LBL_WIDHT,
                    Height = LBL_HEIGTH,
                    Left = LBL_OFFSET_X + LBL_WIDHT + CAPTION_SPACE_X + i * LBL_WIDHT + i * LBL_SPACE_X,
                    Top = LBL_OFFSET_Y,
                    Text = i.ToString()
                };
                lblSpalten[i].Font = new Font(lblSpalten[i].Font, FontStyle.Bold);
            }

            panelValues.Controls.AddRange(lblSpalten);

            for (i = 0; i < lblZeilen.Length; i++)
            {
                // Row headers show each row's first address (0, 20, 40 ...), so a cell's address
                // is row header plus column header.
                lblZeilen[i] = new Label
                {
                    AutoSize = false,
                    TextAlign = ContentAlignment.MiddleCenter,
                    BorderStyle = BorderStyle.FixedSingle,
                    Width = LBL_WIDHT,
                    Height = LBL_HEIGTH,
                    Left = LBL_OFFSET_Y,
                    Top = LBL_OFFSET_Y + LBL_HEIGTH + CAPTION_SPACE_Y + i * LBL_HEIGTH + i * LBL_SPACE_Y,
                    Text = (i * LBL_HEIGTH).ToString()
                };
                lblZeilen[i].Font = new Font(lblZeilen[i].Font, FontStyle.Bold);
            }

            panelValues.Controls.AddRange(lblZeilen);

            // Address i goes to row i / 20, column i % 20; e.g. 512 lands in row 25, column 12,
            // and 20 starts row 1 at column 0.
            for (i = 1; i <= 512; i++)
            {
                //Abschnitt is the row
                abschnitt = i / LBL_HEIGTH;
                rest = i % LBL_HEIGTH; //-> 513 /20 = 25 Rest 13

               //0 - 19  LBL_Value
               lblValue[i] = new Label
               {
                   AutoSize = false,
                   TextAlign = ContentAlignment.MiddleCenter,
                   BorderStyle = BorderStyle.FixedSingle,
                   Width = LBL_WIDHT,
                   Height = LBL_HEIGTH,
                   Left = LBL_OFFSET_X + LBL_WIDHT + CAPTION_SPACE_X + rest * LBL_WIDHT + rest * LBL_SPACE_X,
                   Top = LBL_OFFSET_Y + LBL_HEIGTH + CAPTION_SPACE_Y + abschnitt * LBL_HEIGTH + abschnitt * LBL_SPACE_Y,
               };
            }

            panelValues.Controls.AddRange(lblValue);

            //Labels
            panelValues.Width = 855;
            // Resizing the panel fires panelValues_Resize, which fits the window around the panel
            // and the bar chart.
            panelValues.Height = 549;
            clrLabelChangedBack = Themes.GetColor(ColorType.DMXDataViewValueChanged);
            clrLabelChangedFore = Themes.ContrastColor(clrLabelChangedBack);
            clrLabelUnchangedBack = Color.Transparent;
            clrLabelUnchangedFore = Themes.GetColor(ColorType.DMXDataViewValueUnchanged);
            clrLabelHWTestBack = Themes.GetColor(ColorType.DMXDataViewHardwareTest);
            clrLabelHWTestFore = Themes.ContrastColor(clrLabelHWTestBack);
            clrLabelUnlicensedAddressBack = Themes.GetColor(ColorType.DMXDataViewUnlicensedAddress);
            clrLabelUnlicensedAddressFore = Themes.ContrastColor(clrLabelUnlicensedAddressBack);

            Themes.SetControlColor(this, true);

            panelValues.Visible = true;
            // Enabled last so the first tick never meets unbuilt labels or unset colours.
            timerRefresh.Enabled = true;
        }

        private void RefreshUniversesList()
        {
            int selecteddmxLinie = 0;
            if (lvUniversum.SelectedIndices.Count > 0)
            {
                selecteddmxLinie = lvUniversum.SelectedIndices[0];
            }

            int fullyLicensedUniverses = License.LicenseInfo.AllowedOutputUniverses;
            int partialLicensedAddresses = License.LicenseInfo.AllowedOutputAdresses;

            //build tablelist
            lvUniversum.Items.Clear();
            for (int i = 0; i < dmxOut.GetDMXLineCount(); i++)
            {
                String name = ("DMX " + i);
                if (lineNames != null)
                {
                    if (i < lineNames.Length)
                    {
                        name += (" " + lineNames[i]);
                    }
                }

                int licAddressesInIndex;
                if (i > fullyLicensedUniverses - 1)
                {
                    licAddressesInIndex = 0;
                }
                else if (i == fullyLicensedUniverses - 1)
                {
                    licAddressesInIndex = 512 - (fullyLicensedUniverses * 512 - partialLicensedAddresses);
                }
                else
                {
                    licAddressesInIndex = 512;
                }

                if (licAddressesInIndex <= 0)
                {
                    name += " <NOT LICENSED>";
                }
                else if (licAddressesInIndex < 512)
                {
                    name += " <PARTIAL LICENSED>";
                }

                lvUniversum.Items.Add(name);
            }

            // With an empty list nothing is reselected, and ticks then return early.
            lvUniversum.SelectedIndices.Clear();
            //reselect if selected index is exists
            if (lvUniversum.Items.Count > 0)
            {
                if (selecteddmxLinie < lvUniversum.Items.Count)
                {
                    lvUniversum.SelectedIndices.Add(selecteddmxLinie);
                }
                else
                {
                    lvUniversum.SelectedIndices.Add(0);
                }
            }
        }

        private void DMXDataView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close only hides the window so it can be shown again with its state; other
            // close reasons proceed.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                return;
            }
        }

        private void DMXDataView_VisibleChanged(object sender, EventArgs e)
        {
            // The timer runs only while the window is visible.
            timerRefresh.Enabled = Visible;
        }

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            CycleCount++;

            if (lvUniversum.SelectedIndices.Count < 1)
            {
                return;
            }

            // Rebuilds the list whenever the licensed address count changes; the first tick also
            // rebuilds unless the count is 0.
            if (totalLicensedAddresses_LZ != License.LicenseInfo.AllowedOutputAdresses)
            {
                RefreshUniversesList();
                totalLicensedAddresses_LZ = License.LicenseInfo.AllowedOutputAdresses;
            }

            // Selects every line with an active hardware test; the list is single-select, so the
            // last active line in index order ends up selected.
            if (EnigmaSettings.Settings.Actual.GEN_AutoJumpTabsOnHardwareTest)
            {
                for (int i = 0; i < dmxOut.GetDMXLineCount(); i++)
                {
                    bool active;
                    int testDMXAddress;
                    byte testDMXValue;
                    dmxOut.HardwareTestGetStatus(i, out active, out testDMXAddress, out testDMXValue);
                    if (active)
                    {
                        lvUniversum.Items[i].Selected = true;
                    }
                }
            }

            var dmxLinie = lvUniversum.SelectedIndices[0];
            if (dmxLinie < 0)
            {
                refreshAll = false;
                return;
            }

            //update values and last change time
            dmxOut.GetDMXBuffer(dmxLinie, out DMXValues);
            bool active_LZ;
            int testDMXAddress_LZ;
            byte testDMXValue_LZ;
            dmxOut.HardwareTestGetStatus(dmxLinie, out active_LZ, out testDMXAddress_LZ, out testDMXValue_LZ);

            int licensedAddress = dmxOut.GetLicensedAddresses(dmxLinie);

            for (int i = 1; i <= 512; i++)
            {
                //refresh value?
                byte dmxValue = DMXValues[i - 1];
                // The test value takes the place of the buffer value for the test address, in the
                // text and in change detection alike.
                if (active_LZ && i == testDMXAddress_LZ)
                {
                    dmxValue = testDMXValue_LZ; //display test value
                }
                // Tag holds the byte last written as text, so text is rebuilt only on a new value,
                // on first use (null Tag) or after a format switch.
                if ((lblValue[i].Tag == null) || ((byte)lblValue[i].Tag != dmxValue) || (refreshAll == true))
                {
                    lblValue[i].Tag = dmxValue;
                    if (cbDez.Checked)
                    {
                        lblValue[i].Text = dmxValue.ToString();
                    }
                    else if (cbHex.Checked)
                    {
                        lblValue[i].Text = dmxValue.ToString("X2");
                    }
                    else if (cbPercent.Checked)
                    {
                        // Percent shows the normalized value times 100 with one decimal.
                        lblValue[i].Text = (DMX_Slave.cDMXSlave.cFunction.GetNormalizedValue(dmxValue, DMX_Slave.cDMXSlave.enumDMXSlaveFunctionNumerType.Percent) * 100).ToString("F1");
                    }

                    lblValue[i].Invalidate();
                }


                //refresh view of label
                bool highlightChange = false;
                bool revertHighlight = false;

                // The XOR is non-zero exactly when the value differs from the previous tick's
                // value.
                if ((dmxValue ^ DMXValues_LZ[i - 1]) != 0)
                {
                    DMXValuesLastChangeCycle[i - 1] = CycleCount;
                    if (cbHighlightChanges.Checked)
                    {
                        highlightChange = true;
                    }
                }
                else if (CycleCount > (DMXValuesLastChangeCycle[i - 1] + nudDelay.Value))
                {
                    revertHighlight = true;
                }

                // Addresses past the licensed count always show the unlicensed colours; they are
                // set only when they differ, and the bar stays unselected.
                if (i > licensedAddress)
                {
                    if ((lblValue[i].BackColor != clrLabelUnlicensedAddressBack) || (lblValue[i].ForeColor != clrLabelUnlicensedAddressFore))
                    {
                        lblValue[i].BackColor = clrLabelUnlicensedAddressBack;
                        lblValue[i].ForeColor = clrLabelUnlicensedAddressFore;
                        barSelections[i - 1] = false;
                    }
                }
                else
                {
                    if (highlightChange)
                    {
                        if (cbHighlightChanges.Checked)
                        {
                            lblValue[i].BackColor = clrLabelChangedBack;
                            lblValue[i].ForeColor = clrLabelChangedFore;
                            barSelections[i - 1] = true;
                        }
                    }
                    // With highlighting off this branch runs every tick, so labels always show the
                    // base colours.
                    if ((revertHighlight) || (!cbHighlightChanges.Checked))
                    {
                        barSelections[i - 1] = false;
                        if (cbGrayScale.Checked)
                        {
                            // Grayscale paints the background with the value itself, e.g. 200
                            // gives RGB(200,200,200), with a contrasting text colour.
                            lblValue[i].BackColor = Color.FromArgb(dmxValue, dmxValue, dmxValue);
                            lblValue[i].ForeColor = Themes.ContrastColor(lblValue[i].BackColor);
                        }
                        else
                        {
                            lblValue[i].BackColor = clrLabelUnchangedBack;
                            lblValue[i].ForeColor = clrLabelUnchangedFore;
                        }
                    }
                    // Applied after the other colours so the test address always shows the test
                    // colours.
                    if (active_LZ)
                    {
                        if (testDMXAddress_LZ == i)
                        {
                            lblValue[i].BackColor = clrLabelHWTestBack;
                            lblValue[i].ForeColor = clrLabelHWTestFore;
                        }
                    }
                }

                //save last value
                DMXValues_LZ[i - 1] = dmxValue;

                //update tooltip
                toolTip.SetToolTip(lblValue[i], i.ToString());
            }

            // Bars for highlighted channels are drawn as selected, in step with the grid.
            fullSpectrumView1.SelectionForeFromList(barSelections.ToList<bool>());
            fullSpectrumView1.Draw(DMXValues_LZ, null);
            // Cleared only after a full pass, so a format switch rewrites all 512 labels once.
            refreshAll = false;
        }

        /// <summary>
        /// The client area is the panel plus its margins, with the bar chart and its margins
        /// stacked below, then the window is recentred.
        /// </summary>
        private void panelValues_Resize(object sender, EventArgs e)
        {
            // ReSharper disable once PossiblyMistakenUseOfParamsMethod
            SetClientSizeCore(
                panelValues.Left + panelValues.Width + panelValues.Margin.Right,
                panelValues.Top + panelValues.Height + panelValues.Margin.Bottom + fullSpectrumView1.Margin.Top + fullSpectrumView1.Height + fullSpectrumView1.Margin.Bottom);
            CenterToParent();
        }

        private void cbDez_Click(object sender, EventArgs e)
        {
            // The three format boxes do not toggle themselves, so each handler checks its own box
            // and clears the other two, keeping exactly one format active.
            cbDez.Checked = true;
            cbHex.Checked = false;
            cbPercent.Checked = false;
            refreshAll = true;
        }

        private void cbHex_Click(object sender, EventArgs e)
        {
            cbHex.Checked = true;
            cbDez.Checked = false;
            cbPercent.Checked = false;
            refreshAll = true;
        }

        private void cbPercent_Click(object sender, EventArgs e)
        {
            cbPercent.Checked = true;
            cbDez.Checked = false;
            cbHex.Checked = false;
            refreshAll = true;
        }

        private void FullSpectrumView1_RequestToolTipText(object sender, torvaDor.FullSpectrumView.RequestToolTipTextEventArgs e)
        {
            // BarIndex counts from 0, while DMX addresses count from 1.
            e.ToolTipText = "Address " + (e.BarIndex + 1);
        }

        private void DMXDataView_Paint(object sender, PaintEventArgs e)
        {
            Themes.DrawFormBorder(sender, e.Graphics);
        }
    }
}
