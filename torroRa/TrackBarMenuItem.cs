/*
 * Hosts a TrackBarWithValue control as an item inside a menu or tool strip. The constructor
 * creates the hosted control with AutoSize turned off. Most public properties pass straight
 * through to that control, so reading or setting them on the item reads or sets the control. The
 * control's ValueChanged event is re-raised through the item's own event, which is hooked up and
 * released through the host's subscribe and unsubscribe overrides.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace torroRa
{
    /// <summary>
    /// The "code" category makes the designer open this class as code rather than as a design
    /// surface, and All lets the designer add the item to every kind of tool strip.
    /// </summary>
    [DesignerCategory("code")]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class
        TrackBarMenuItem : ToolStripControlHost
    {
        /// <summary>
        /// The base constructor needs the hosted control before any instance member exists, so a
        /// static factory builds it.
        /// </summary>
        public TrackBarMenuItem() : base(CreateControlInstance()) { }

        /// <summary>
        /// The cast uses as, so it gives null instead of throwing if Control is not a
        /// TrackBarWithValue; the constructor always supplies one.
        /// </summary>
        public TrackBarWithValue trackBarWithValue { get { return Control as TrackBarWithValue; } }

        /// <summary>
        /// The override only passes through to the base; it exists so that Image shows in the
        /// property grid and is written into designer code.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(
        DesignerSerializationVisibility.Visible)]

        public override Image Image
        {
            get { return base.Image; }
            set { base.Image = value; }
        }

        private static Control CreateControlInstance()
        {
            // With AutoSize off, the hosted control takes its size from the item instead of sizing
            // itself.
            return new TrackBarWithValue { AutoSize = false };
        }

        /// <summary>
        /// DefaultValue attributes only tell the designer what to treat as default and skip when
        /// saving; the starting values come from TrackBarWithValue itself.
        /// </summary>
        [DefaultValue(0)]
        public int Minimum
        {
            get => trackBarWithValue.Minimum;
            set => trackBarWithValue.Minimum = value;
        }

        [DefaultValue(10)]
        public int Maximum
        {
            get => trackBarWithValue.Maximum;
            set => trackBarWithValue.Maximum = value;
        }

        public int TickFrequency
        {
            get => trackBarWithValue.TickFrequency;
            set => trackBarWithValue.TickFrequency = value;
        }

        public TickStyle TickStyle
        {
            get => trackBarWithValue.TickStyle;
            set => trackBarWithValue.TickStyle = value;
        }

        public int LargeChange
        {
            get => trackBarWithValue.LargeChange;
            set => trackBarWithValue.LargeChange = value;
        }

        public int SmallChange
        {
            get => trackBarWithValue.SmallChange;
            set => trackBarWithValue.SmallChange = value;
        }


        [DefaultValue(0)]
        public int Value
        {
            get => trackBarWithValue.Value;
            set => trackBarWithValue.Value = value;
        }

        [DefaultValue(0)]
        public int ValueTag
        {
            get => trackBarWithValue.ValueTag;
            set => trackBarWithValue.ValueTag = value;
        }

        [DefaultValue(0)]
        public int ValueRightClick
        {
            get => trackBarWithValue.ValueRightClick;
            set => trackBarWithValue.ValueRightClick = value;
        }


        [DefaultValue(false)]
        public bool EnableRightClick
        {
            get => trackBarWithValue.EnableRightClick;
            set => trackBarWithValue.EnableRightClick = value;
        }


        /// <summary>
        /// new hides the inherited BackColor, so the color goes to the hosted control only when the
        /// item is used through a TrackBarMenuItem reference.
        /// </summary>
        public new Color BackColor
        {
            get => trackBarWithValue.BackColor;
            set => trackBarWithValue.BackColor = value;
        }


        public Color ValueFontColor
        {
            get => trackBarWithValue.ValueFontColor;
            set => trackBarWithValue.ValueFontColor = value;
        }

        public Font ValueFont
        {
            get => trackBarWithValue.ValueFont;
            set => trackBarWithValue.ValueFont = value;
        }

        [DefaultValue("")]
        public string ValuePreText
        {
            get => trackBarWithValue.ValuePreText;
            set => trackBarWithValue.ValuePreText = value;
        }

        [DefaultValue("")]
        public string ValuePostText
        {
            get => trackBarWithValue.ValuePostText;
            set => trackBarWithValue.ValuePostText = value;
        }

        [DefaultValue(true)]
        public bool ShowValue
        {
            get => trackBarWithValue.ShowValue;
            set => trackBarWithValue.ShowValue = value;
        }

        [DefaultValue(true)]
        public bool ShowPrePostText
        {
            get => trackBarWithValue.ShowPrePostText;
            set => trackBarWithValue.ShowPrePostText = value;
        }

        [DefaultValue(true)]
        public bool ShowButtons
        {
            get => trackBarWithValue.ShowButtons;
            set => trackBarWithValue.ShowButtons = value;
        }

        [DefaultValue(1)]
        public int ButtonStep
        {
            get => trackBarWithValue.ButtonStep;
            set => trackBarWithValue.ButtonStep = value;
        }

        public void SetValueFromOtherThread(int value) { trackBarWithValue.SetValueFromOtherThread(value); }


        /// <summary>
        /// Handlers receive the hosted control as sender, not this item, because the forwarder
        /// passes sender through unchanged.
        /// </summary>
        public event EventHandler ValueChanged;

        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            (control as TrackBarWithValue).ValueChanged += trackBar_ValueChanged;
        }

        /// <summary>
        /// Removing the handler here matches the subscription, so the control stops calling into
        /// this item once it is no longer hosted.
        /// </summary>
        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
            (control as TrackBarWithValue).ValueChanged -= trackBar_ValueChanged;
        }

        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            // If no handler is attached, the event is simply not raised.
            if (ValueChanged != null) { ValueChanged(sender, e); }
        }

        /// <summary>
        /// The item starts 200 pixels wide and 16 high when no Size is given.
        /// </summary>
        protected override Size DefaultSize { get { return new Size(200, 16); } }

        /// <summary>
        /// Returning false stops the strip from treating the item as a selectable entry.
        /// </summary>
        public override bool CanSelect { get { return false; } }
    }
}
