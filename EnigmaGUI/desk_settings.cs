/*
 * Edits one desk's settings in a dialog that works on a copy. The constructor clones the caller's
 * DeskInfo, and Load fills the controls from that clone. Each control's change handler then writes
 * straight back into the clone. Choosing a trigger mode rebuilds the beat-count list and picks a
 * beat count that still fits. OK copies the clone back through CopyTo, and GetDeskInfo hands out
 * the result. The two item classes at the end wrap enum values, so a combo box shows a display
 * name while its handler can still read the enum.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Triggers;
using System.Drawing;
using System.Linq;
using EnigmaHelp_HelpNDoc;
using JalnoVia;

namespace EnigmaGUI
{
    public class DeskSettings : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private readonly HardwareConfigData.DeskInfo di_intern;
        private HardwareConfigData.DeskInfo di_extern;
        private System.Windows.Forms.CheckBox cbVLJDesk;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblVLJTriggerSelect;
        private System.Windows.Forms.ComboBox cbVLJTriggerSelect;
        private norveMex.ColorComboBox colorComboBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblVLJBeatCount;
        private System.Windows.Forms.ComboBox cbVLJBeatCount;
        private Label lblVLJModeSelect;
        private ComboBox cbVLJModeSelect;
        private CheckBox cbTestDesk;
        private Label lblVLJselectCount;
        private NumericUpDown nudVLJSelectCount;

        public DeskSettings(HardwareConfigData.DeskInfo di)
        {
            InitializeComponent();
            JalnoVia.Themes.SetControlColor(this, true);

            di_extern = di;
            // All control handlers write to this clone, so edits stay out of the caller's object
            // until OK.
            di_intern = di_extern.Clone();
        }

        /// <summary>
        /// Returns the field rather than the caller's reference. CopyTo receives the field by ref,
        /// so it can reassign it, and the caller should read the result here after the dialog
        /// closes.
        /// </summary>
        public HardwareConfigData.DeskInfo GetDeskInfo()
        {
            return di_extern;
        }

        /// <summary>
        /// CancelButton is set to this button in InitializeComponent, so Escape also lands here and
        /// discards the clone.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only confirmation copies the working clone into the caller's object. Cancel or
            // closing leaves it as it was.
            di_intern.CopyTo(ref di_extern);
            Close();
        }

        private void DeskSettings_Load(object sender, EventArgs e)
        {
            // The dialog is only re-centred when it has an owner, is not embedded in another
            // control and still uses CenterParent.
            if (this.Owner != null && this.Parent == null && this.StartPosition == FormStartPosition.CenterParent)
            {
                // Centres the dialog on its owner. For example, an owner at X=100 and 800 wide
                // with a dialog 300 wide gives 100 + 400 - 150 = 350.
                this.Location = new System.Drawing.Point(this.Owner.Location.X + this.Owner.Width / 2 - this.Width / 2, this.Owner.Location.Y + this.Owner.Height / 2 - this.Height / 2);
            }

            //Load Desk Data
            tbName.Text = di_intern.Name;

            // Transparent is treated as "no colour set". White is shown and also written into the
            // clone, so confirming stores White.
            if (di_intern.FeedbackColor == Color.Transparent)
            {
                colorComboBox1.Color = Color.White;
                di_intern.FeedbackColor = colorComboBox1.Color;
            }
            else
            {
                colorComboBox1.Color = di_intern.FeedbackColor;
            }

            // Unchecked to unchecked raises no event, so the VLJ controls keep their designer
            // default of hidden.
            cbVLJDesk.Checked = di_intern.isVLJDesk;
            cbTestDesk.Checked = di_intern.isTestDesk;

            cbVLJTriggerSelect.Items.Clear();
            // The HashSet drops any trigger mode that GetVLJTriggerModes reports more than once,
            // so no display name is listed twice.
            HashSet<Trigger.TriggerMode> vljtriggermodes = new HashSet<Trigger.TriggerMode>(Trigger.GetVLJTriggerModes());
            foreach (Trigger.TriggerMode m in vljtriggermodes)
            {
                string dispname = Trigger.GetDisplayNameFromTrigger(m);

                // A mode without a display name is not offered, because the handler could not map
                // its text back to a mode.
                if (dispname != null)
                {
                    cbVLJTriggerSelect.Items.Add(dispname);
                }
            }

            // Setting the selection fires the trigger handler, which already rebuilds and selects
            // the beat count. The two lines after it repeat that step.
            cbVLJTriggerSelect.SelectedItem = Trigger.GetDisplayNameFromTrigger(di_intern.VLJTriggerMode);
            beatCountToComboBox(di_intern.VLJTriggerMode);
            // FindStringExact returns -1 when the name is missing, and setting SelectedIndex to -1
            // leaves no beat count selected.
            cbVLJBeatCount.SelectedIndex = cbVLJBeatCount.FindStringExact(HardwareConfigData.DeskInfo.GetVLJBeatCountDisplayName(di_intern.VLJBeatCount));


            cbVLJModeSelect.Items.Clear();
            // Adds one wrapper item per enum value, so the user sees display names while the
            // handler gets the enum back.
            foreach (HardwareConfigData.DeskInfo.E_VLJSelectMode element in Enum.GetValues(typeof(HardwareConfigData.DeskInfo.E_VLJSelectMode)))
            {
                cbVLJModeSelect.Items.Add(new VLJSelectModeComboboxItem(element));
            }
            // The items were added in GetValues order, which matches GetNames order, so the name's
            // index is also the item's index.
            cbVLJModeSelect.SelectedIndex = Enum.GetNames(di_intern.VLJSelectMode.GetType()).ToList().IndexOf(di_intern.VLJSelectMode.ToString());
            // The control only accepts 1 to 99. A stored value outside that range throws here.
            nudVLJSelectCount.Value = di_intern.VLJSelectCount;

        }
        /// <summary>
        /// Fills the beat-count list allowed for the given trigger mode. It is called both during
        /// Load and whenever the trigger selection changes.
        /// </summary>
        private void beatCountToComboBox(Trigger.TriggerMode triggermode)
        {
            // This also discards the placeholder items set in the designer.
            cbVLJBeatCount.Items.Clear();

            List<int> list = new List<int>();
            foreach (HardwareConfigData.DeskInfo.E_VLJBeatCount val in Enum.GetValues(typeof(HardwareConfigData.DeskInfo.E_VLJBeatCount)))
            {
                // Negative beat counts are offered only for FROM_TRIGGER.
                if ((triggermode == Trigger.TriggerMode.TRIG_STEP_BEAT_BEAT) || ((int)val >= 0))
                {
                    // The value is kept as an int here so the list sorts by its signed number
                    // rather than by enum order.
                    list.Add((int)val);
                }
            }
            // Enum.GetValues orders by the unsigned bit pattern, so -1 would come after 64.
            // Sorting as int puts negative values first.
            list.Sort();
            foreach (int val in list)
            {
                // Each value is wrapped again so the box shows its display name and
                // cbVLJBeatCount_SelectedIndexChanged can cast the item back.
                cbVLJBeatCount.Items.Add(new VLJBeatCountComboboxItem((HardwareConfigData.DeskInfo.E_VLJBeatCount)val));
            }

        }
        /// <summary>
        /// All eight VLJ controls are shown or hidden together. Hiding them does not reset the VLJ
        /// values already held in the clone, so they are kept on OK.
        /// </summary>
        private void cbVLJDesk_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            di_intern.isVLJDesk = cb.Checked;
            lblVLJTriggerSelect.Visible = cb.Checked;
            cbVLJTriggerSelect.Visible = cb.Checked;
            lblVLJBeatCount.Visible = cb.Checked;
            cbVLJBeatCount.Visible = cb.Checked;
            lblVLJModeSelect.Visible = cb.Checked;
            cbVLJModeSelect.Visible = cb.Checked;
            lblVLJselectCount.Visible = cb.Checked;
            nudVLJSelectCount.Visible = cb.Checked;

        }
        private void cbTestDesk_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            di_intern.isTestDesk = cb.Checked;
        }

        private void tbName_TextChanged(object sender, EventArgs e)
        {
            di_intern.Name = tbName.Text;
        }

        /// <summary>
        /// The colour is read from the control's Color property, not from the item text.
        /// </summary>
        private void colorComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            di_intern.FeedbackColor = ((norveMex.ColorComboBox)sender).Color;
        }

        private void cbVLJTriggerSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The display name is turned back into a mode, so each string in the list must map
            // back to a trigger.
            Trigger tempTrigger = new Trigger(((ComboBox)sender).SelectedItem.ToString());
            di_intern.VLJTriggerMode = tempTrigger.Mode;
            // The beat-count list depends on the mode, so it is rebuilt before the current count
            // is looked up in it.
            beatCountToComboBox(di_intern.VLJTriggerMode);
            int iTemp = cbVLJBeatCount.FindStringExact(HardwareConfigData.DeskInfo.GetVLJBeatCountDisplayName(di_intern.VLJBeatCount));
            // The current count may be absent after a mode change, for example a negative value
            // once the mode is no longer FROM_TRIGGER. In that case it falls back to 16 beats, and
            // that choice is written back through the beat-count handler.
            if (iTemp >= 0)
            {
                cbVLJBeatCount.SelectedIndex = iTemp;
            }
            else
            {
                cbVLJBeatCount.SelectedIndex = cbVLJBeatCount.FindStringExact(HardwareConfigData.DeskInfo.GetVLJBeatCountDisplayName(HardwareConfigData.DeskInfo.E_VLJBeatCount.BC_16_Beats));
            }
        }

        /// <summary>
        /// The cast assumes the list holds VLJBeatCountComboboxItem objects. beatCountToComboBox
        /// replaces the designer's plain strings before any selection is made.
        /// </summary>
        private void cbVLJBeatCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox currentComboBox = (ComboBox)sender;
            di_intern.VLJBeatCount = ((VLJBeatCountComboboxItem)currentComboBox.SelectedItem).Value;
        }

        /// <summary>
        /// Like the beat-count handler, this expects only VLJSelectModeComboboxItem entries, which
        /// Load adds.
        /// </summary>
        private void cbVLJModeSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox currentComboBox = (ComboBox)sender;
            di_intern.VLJSelectMode = ((VLJSelectModeComboboxItem)currentComboBox.SelectedItem).Value;

        }

        private void nudVLJSelectCount_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown currentNumericUpDown = (NumericUpDown)sender;
            // The control has no decimal places and runs from 1 to 99, so the cast to int loses
            // nothing.
            di_intern.VLJSelectCount = (int)currentNumericUpDown.Value;

        }

        private void DeskSettings_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Pressing F1 on the dialog opens the help page for desk settings.
            EnigmaHelp.Show(this, EHelpIndex.DeskSettings);
        }

        private void DeskSettings_Paint(object sender, PaintEventArgs e)
        {
            // The themed border is redrawn on every paint, and DoubleBuffered limits flicker while
            // it is drawn.
            Themes.DrawFormBorder(sender, e.Graphics);            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every change handler is attached here, before Load runs. Property assignments in Load
        /// therefore fire the handlers and write into the clone. AcceptButton maps Enter to OK. The
        /// VLJ controls start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cbVLJDesk = new System.Windows.Forms.CheckBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblVLJTriggerSelect = new System.Windows.Forms.Label();
            this.cbVLJTriggerSelect = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblVLJselectCount = new System.Windows.Forms.Label();
            this.nudVLJSelectCount = new System.Windows.Forms.NumericUpDown();
            this.lblVLJModeSelect = new System.Windows.Forms.Label();
            this.cbVLJModeSelect = new System.Windows.Forms.ComboBox();
            this.lblVLJBeatCount = new System.Windows.Forms.Label();
            this.cbVLJBeatCount = new System.Windows.Forms.ComboBox();
            this.cbTestDesk = new System.Windows.Forms.CheckBox();
            this.colorComboBox1 = new norveMex.ColorComboBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudVLJSelectCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorComboBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(97, 220);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 30, 12, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(87, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Übernehmen";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(199, 220);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 30, 3, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cbVLJDesk
            // 
            this.cbVLJDesk.AutoSize = true;
            this.cbVLJDesk.Location = new System.Drawing.Point(6, 19);
            this.cbVLJDesk.Name = "cbVLJDesk";
            this.cbVLJDesk.Size = new System.Drawing.Size(97, 17);
            this.cbVLJDesk.TabIndex = 5;
            this.cbVLJDesk.Text = "Virtual LJ Desk";
            this.cbVLJDesk.UseVisualStyleBackColor = true;
            this.cbVLJDesk.CheckedChanged += new System.EventHandler(this.cbVLJDesk_CheckedChanged);
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(12, 25);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(173, 20);
            this.tbName.TabIndex = 6;
            this.tbName.TextChanged += new System.EventHandler(this.tbName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Desk Name";
            // 
            // lblVLJTriggerSelect
            // 
            this.lblVLJTriggerSelect.AutoSize = true;
            this.lblVLJTriggerSelect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblVLJTriggerSelect.Location = new System.Drawing.Point(3, 42);
            this.lblVLJTriggerSelect.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblVLJTriggerSelect.Name = "lblVLJTriggerSelect";
            this.lblVLJTriggerSelect.Size = new System.Drawing.Size(108, 13);
            this.lblVLJTriggerSelect.TabIndex = 20;
            this.lblVLJTriggerSelect.Text = "VLJ Trigger Selection";
            this.lblVLJTriggerSelect.Visible = false;
            // 
            // cbVLJTriggerSelect
            // 
            this.cbVLJTriggerSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVLJTriggerSelect.Location = new System.Drawing.Point(6, 58);
            this.cbVLJTriggerSelect.Name = "cbVLJTriggerSelect";
            this.cbVLJTriggerSelect.Size = new System.Drawing.Size(167, 21);
            this.cbVLJTriggerSelect.TabIndex = 19;
            this.cbVLJTriggerSelect.Visible = false;
            this.cbVLJTriggerSelect.SelectedIndexChanged += new System.EventHandler(this.cbVLJTriggerSelect_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(197, 9);
            this.label6.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 13);
            this.label6.TabIndex = 24;
            this.label6.Text = "Desk Color";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblVLJselectCount);
            this.groupBox1.Controls.Add(this.nudVLJSelectCount);
            this.groupBox1.Controls.Add(this.lblVLJModeSelect);
            this.groupBox1.Controls.Add(this.cbVLJModeSelect);
            this.groupBox1.Controls.Add(this.lblVLJBeatCount);
            this.groupBox1.Controls.Add(this.cbVLJBeatCount);
            this.groupBox1.Controls.Add(this.cbVLJDesk);
            this.groupBox1.Controls.Add(this.lblVLJTriggerSelect);
            this.groupBox1.Controls.Add(this.cbVLJTriggerSelect);
            this.groupBox1.Location = new System.Drawing.Point(12, 74);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(275, 137);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Virtual LJ";
            // 
            // lblVLJselectCount
            // 
            this.lblVLJselectCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVLJselectCount.AutoSize = true;
            this.lblVLJselectCount.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblVLJselectCount.Location = new System.Drawing.Point(185, 85);
            this.lblVLJselectCount.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblVLJselectCount.Name = "lblVLJselectCount";
            this.lblVLJselectCount.Size = new System.Drawing.Size(89, 13);
            this.lblVLJselectCount.TabIndex = 28;
            this.lblVLJselectCount.Text = "VLJ Select Count";
            this.lblVLJselectCount.Visible = false;
            // 
            // nudVLJSelectCount
            // 
            this.nudVLJSelectCount.Location = new System.Drawing.Point(188, 102);
            this.nudVLJSelectCount.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudVLJSelectCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudVLJSelectCount.Name = "nudVLJSelectCount";
            this.nudVLJSelectCount.Size = new System.Drawing.Size(81, 20);
            this.nudVLJSelectCount.TabIndex = 27;
            this.nudVLJSelectCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudVLJSelectCount.Visible = false;
            this.nudVLJSelectCount.ValueChanged += new System.EventHandler(this.nudVLJSelectCount_ValueChanged);
            // 
            // lblVLJModeSelect
            // 
            this.lblVLJModeSelect.AutoSize = true;
            this.lblVLJModeSelect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblVLJModeSelect.Location = new System.Drawing.Point(6, 85);
            this.lblVLJModeSelect.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblVLJModeSelect.Name = "lblVLJModeSelect";
            this.lblVLJModeSelect.Size = new System.Drawing.Size(102, 13);
            this.lblVLJModeSelect.TabIndex = 26;
            this.lblVLJModeSelect.Text = "VLJ Mode Selection";
            this.lblVLJModeSelect.Visible = false;
            // 
            // cbVLJModeSelect
            // 
            this.cbVLJModeSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVLJModeSelect.Location = new System.Drawing.Point(6, 101);
            this.cbVLJModeSelect.Name = "cbVLJModeSelect";
            this.cbVLJModeSelect.Size = new System.Drawing.Size(167, 21);
            this.cbVLJModeSelect.TabIndex = 25;
            this.cbVLJModeSelect.Visible = false;
            this.cbVLJModeSelect.SelectedIndexChanged += new System.EventHandler(this.cbVLJModeSelect_SelectedIndexChanged);
            // 
            // lblVLJBeatCount
            // 
            this.lblVLJBeatCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVLJBeatCount.AutoSize = true;
            this.lblVLJBeatCount.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblVLJBeatCount.Location = new System.Drawing.Point(185, 42);
            this.lblVLJBeatCount.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblVLJBeatCount.Name = "lblVLJBeatCount";
            this.lblVLJBeatCount.Size = new System.Drawing.Size(81, 13);
            this.lblVLJBeatCount.TabIndex = 24;
            this.lblVLJBeatCount.Text = "VLJ Beat Count";
            this.lblVLJBeatCount.Visible = false;
            // 
            // cbVLJBeatCount
            // 
            this.cbVLJBeatCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbVLJBeatCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVLJBeatCount.FormattingEnabled = true;
            this.cbVLJBeatCount.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64"});
            this.cbVLJBeatCount.Location = new System.Drawing.Point(188, 58);
            this.cbVLJBeatCount.Name = "cbVLJBeatCount";
            this.cbVLJBeatCount.Size = new System.Drawing.Size(81, 21);
            this.cbVLJBeatCount.TabIndex = 23;
            this.cbVLJBeatCount.Visible = false;
            this.cbVLJBeatCount.SelectedIndexChanged += new System.EventHandler(this.cbVLJBeatCount_SelectedIndexChanged);
            // 
            // cbTestDesk
            // 
            this.cbTestDesk.AutoSize = true;
            this.cbTestDesk.Location = new System.Drawing.Point(12, 51);
            this.cbTestDesk.Name = "cbTestDesk";
            this.cbTestDesk.Size = new System.Drawing.Size(75, 17);
            this.cbTestDesk.TabIndex = 26;
            this.cbTestDesk.Text = "Test Desk";
            this.cbTestDesk.UseVisualStyleBackColor = true;
            this.cbTestDesk.CheckedChanged += new System.EventHandler(this.cbTestDesk_CheckedChanged);
            // 
            // colorComboBox1
            // 
            this.colorComboBox1.Color = System.Drawing.Color.White;
            this.colorComboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colorComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboBox1.FormattingEnabled = true;
            this.colorComboBox1.Items.AddRange(new object[] {
            "White",
            "LightGray",
            "DarkGray",
            "DimGray",
            "Black",
            "Yellow",
            "Orange",
            "Red",
            "Magenta",
            "Purple",
            "Blue",
            "Cyan",
            "Lime",
            "Green",
            "Brown",
            "Tan"});
            this.colorComboBox1.Location = new System.Drawing.Point(200, 25);
            this.colorComboBox1.Name = "colorComboBox1";
            this.colorComboBox1.Size = new System.Drawing.Size(87, 21);
            this.colorComboBox1.TabIndex = 23;
            this.colorComboBox1.SelectedIndexChanged += new System.EventHandler(this.colorComboBox1_SelectedIndexChanged);
            // 
            // DeskSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(298, 255);
            this.Controls.Add(this.cbTestDesk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.colorComboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeskSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Desk Settings";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DeskSettings_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DeskSettings_HelpRequested);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DeskSettings_Paint);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudVLJSelectCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorComboBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    /// <summary>
    /// Lets the beat-count box show a display name while keeping the enum value for the change
    /// handler.
    /// </summary>
    public class VLJBeatCountComboboxItem
    {
        public HardwareConfigData.DeskInfo.E_VLJBeatCount Value { get; set; }

        public VLJBeatCountComboboxItem(HardwareConfigData.DeskInfo.E_VLJBeatCount vljBeatCount)
        {
            Value = vljBeatCount;
        }
        /// <summary>
        /// The combo box shows this text, and FindStringExact matches against it.
        /// </summary>
        public override string ToString()
        {
            return HardwareConfigData.DeskInfo.GetVLJBeatCountDisplayName(Value);
        }
    }
    /// <summary>
    /// Lets the mode box show a display name while keeping the enum value for the change handler.
    /// </summary>
    public class VLJSelectModeComboboxItem
    {
        public HardwareConfigData.DeskInfo.E_VLJSelectMode Value { get; set; }
        public VLJSelectModeComboboxItem(HardwareConfigData.DeskInfo.E_VLJSelectMode vljSelectMode)
        {
            Value = vljSelectMode;
        }
        /// <summary>
        /// This text is what the combo box shows for the item.
        /// </summary>
        public override string ToString()
        {
            return HardwareConfigData.DeskInfo.GetVLJSelectModeDisplayName(Value);
        }
    }
}
