/*
 * Implements a fixed-size, self-painted button built on a CheckBox shown in button appearance. Its
 * face shows a coloured caption band, short program, group and category texts, a trigger line, an
 * optional large grid position and an optional lock image. Property setters store a value and call
 * redraw, which marks the cached on and off faces dirty and, unless BeginUpdate has suspended it,
 * rebuilds them through RefreshBitmaps and invalidates. OnPaint then draws the face directly, from
 * the button's own bitmap store, or from an external store that one button fills and others only
 * read, as PaintMode selects. Checked is driven by the mouse handlers, DeskButton_HitButton and
 * MidiKeyDown/MidiKeyUp: Temporary mode stays checked only while a press is held, Toggle mode
 * flips on each press, and lastCheckDevice ties each release to the source that pressed. A mouse
 * press with any modifier key arms a drag whose drop raises DragDropFinished with source and
 * target data.
 */
using JalnoVia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace DeskElements
{
    /// <summary>
    /// Painting is fully overridden: OnPaint never calls the base implementation, so the CheckBox
    /// only supplies the Checked state, CheckedChanged, focus and mouse and drag events, while
    /// every visible pixel comes from the generateGraphics_* methods.
    /// </summary>
    [Serializable]
    public class DeskButton : CheckBox, IDisposable
    {
        /// <summary>
        /// Set at the end of DeskButtonConstruct. It makes a second construction throw, and it
        /// keeps the SizeMode setter from resizing the control before construction has finished.
        /// </summary>
        private bool isConstructed;

        #region Fields ------------------------------

        // enabled flag (changed for displaying programmed or non-programmed buttons)
        private bool EnabledIntern = true;

        // text properties
        private string text = "<BtnText>";
        /// <summary>
        /// The category, group and program texts each have a short counterpart that the setters
        /// derive through GetShortName. Until a setter runs, the short fields keep their own
        /// placeholder values rather than values derived from the long ones.
        /// </summary>
        private string categoryText = "<Category>";
        private string categoryShortText = "<CAT>";
        private string groupText = "<Group>";
        private string groupShortText = "<GRP>";
        private string programText = "<Program>";
        private string programShortText = "<PGM>";
        private string layerText = "<Layer>";
        private string triggerText = "<Trigger>";
        /// <summary>
        /// Appears only in ToolTipText; no layout paints it, although its setter still triggers a
        /// redraw.
        /// </summary>
        private string assiIDText = "<88-88-0000>";
        /// <summary>
        /// Empty by default, and ToolTipText appends it only when it is not empty.
        /// </summary>
        private string infoText = string.Empty;

        // index within this panel
        private int buttonIndex = -1;

        // flags
        private bool holded;
        /// <summary>
        /// When true, every layout draws its texts at alpha 50 and paints gridPositionText large
        /// and opaque over them. GridPositionText changes trigger a redraw only while this is set.
        /// </summary>
        private bool showGridPosition;

        // grid position
        private string gridPositionText = "";

        // colors  
        private Color feedbackColor = Color.White;

        // border width
        private int borderWidth = 2;

        /// <summary>
        /// The button's own on/off bitmaps, used only in BitmapStandalone mode. refreshBitmaps
        /// creates it when needed and disposes it in every other mode, when the button is disabled,
        /// and on Dispose.
        /// </summary>
        private DeskButtonBitmapStore bitmapStoreIntern;
        /// <summary>
        /// Supplied from outside and shared between buttons: in BitmapSender mode this button
        /// renders into it, and in BitmapReceiver mode it only draws what is already there.
        /// disposeInternalBitmapStore never touches it, so its bitmaps are not released by this
        /// class.
        /// </summary>
        public DeskButtonBitmapStore BitmapStoreExtern;

        /// <summary>
        /// Blocks mouse presses and MidiKeyDown but not releases, so a press that was already held
        /// can still end after locking. It also adds the lock image to the face.
        /// </summary>
        private bool locked;
        /// <summary>
        /// Set between BeginUpdate and EndUpdate. While set, redraw only marks the bitmaps dirty,
        /// OnPaint draws nothing and OnCheckedChanged raises no events.
        /// </summary>
        private bool updateInProgress;
        /// <summary>
        /// Temporary means checked only while held; Toggle flips on each press. The Mode setter,
        /// the mouse handlers, DeskButton_HitButton and the Midi methods all branch on it.
        /// </summary>
        private ProgramButtonSaveData.DeskButtonMode mode;
        /// <summary>
        /// Records which input checked the button. A release from the mouse or from a Midi/Dmx
        /// device takes effect only when it matches this value, so one source cannot release a
        /// press made by another.
        /// </summary>
        private DeskButtonLastCheckDevice lastCheckDevice;

        // button size mode 
        private EDeskButtonSizeMode sizeMode = EDeskButtonSizeMode.Size100x100;

        // paint mode
        private EDeskButtonPaintMode paintMode;
        #endregion

        #region TextGeneration ----------------------

        // Fonts
        private static Font MasterFont;                       // basic font on witch the other fonts are based
        /// <summary>
        /// These fonts are static and shared by all instances. The first constructed button creates
        /// them, and the two 100-wide layouts use them; the 80x80 layout builds its own fonts from
        /// the control Font.
        /// </summary>
        private static Font textFontCaption;                  // font for group text, painted on backcolored background
        private static Font textFontBig;                      // font for program text
        private static Font textFontSmall;                    // font for the triger text
        private static Font textFontGridPos;                  // font for grid position

        // Heights
        private readonly SolidBrush paintText_brush = new SolidBrush(Color.Black);
        /// <summary>
        /// Pixel heights cached with the matching fonts in generateFonts. The layouts use them both
        /// as line spacing and as the height of the text rectangle passed to PaintText.
        /// </summary>
        private static int textFontCaptionHeight;
        private static int textFontBigHeight;
        private static int textFontSmallHeight;
        private static int textFontGridPosHeight;

        /// <summary>
        /// Dirty flags for the cached checked and unchecked faces. OnPaint regenerates only the
        /// face it is about to draw and clears only that flag, so the other face stays stale until
        /// it is needed or RefreshBitmaps rebuilds both.
        /// </summary>
        private bool refreshOnBmp;
        private bool refreshOffBmp;
        /// <summary>
        /// Holds its default of 0, so the text rectangles in PaintText are inset by borderWidth
        /// alone.
        /// </summary>
        private readonly int paintText_BorderSpace;
        /// <summary>
        /// A single rectangle reused and overwritten by every PaintText call; it carries no state
        /// between calls.
        /// </summary>
        private RectangleF paintText_rectf;
        
        #endregion TextGeneration

        #region DragAndDrop

        /// <summary>
        /// The payload passed to DoDragDrop for a dragged button. DeskButton_DragDrop also builds
        /// one for the target button; this class always leaves Pbsd null.
        /// </summary>
        public class DeskButtonDragDropData
        {
            /// <summary>
            /// Defaults to -1, the same value as an unassigned button's buttonIndex.
            /// </summary>
            public int ButtonIndex = -1;
            /// <summary>
            /// Filled from the button's Enabled flag, which represents whether the button is
            /// programmed; DragOver bases its effect rules on it.
            /// </summary>
            public bool ButtonIsProgrammed;
            public bool ButtonIsChecked;
            public ProgramButtonSaveData.DeskButtonMode ButtonMode;
            /// <summary>
            /// Always null when built by this class.
            /// </summary>
            public ProgramButtonSaveData.ProgramButtonSaveData Pbsd;
        }

        /// <summary>
        /// Carries both ends of a completed drop and the effect that DragOver last chose, for
        /// subscribers of DragDropFinished.
        /// </summary>
        public class DeskButtonDragDropEventArgs : EventArgs
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="srcData">data of the dragged button</param>
            /// <param name="destData">data of the target button</param>
            /// <param name="effect">drop effect</param>
            public DeskButtonDragDropEventArgs(DeskButtonDragDropData srcData, DeskButtonDragDropData destData, DragDropEffects effect)
            {
                SourceData = srcData;
                DestinationData = destData;
                DragDropEffect = effect;
            }

            /// <summary>
            /// Data of the dragged button
            /// </summary>
            public DeskButtonDragDropData SourceData { get; private set; }

            /// <summary>
            /// Data of the target button
            /// </summary>
            public DeskButtonDragDropData DestinationData { get; private set; }

            /// <summary>
            /// Drop effect
            /// </summary>
            public DragDropEffects DragDropEffect { get; private set; }
        }

        /// <summary>
        /// Rectangle.Empty means no drag is armed. A mouse press with a modifier key sets it to a
        /// DragSize-sized box around the press point, and MouseMove starts the drag once the
        /// pointer leaves that box.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// Built for each drag in MouseMove and shown by GiveFeedback. After DoDragDrop returns it
        /// is disposed, unless it is the shared default cursor.
        /// </summary>
        private Cursor MyDragCursor;
        #endregion DragAndDrop


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_sizeMode"></param>
        public DeskButton(EDeskButtonSizeMode _sizeMode)
        {
            // The size mode must be given here because it decides the fixed Size that
            // InitializeComponent applies.
            DeskButtonConstruct(_sizeMode);
        }

        /// <summary>
        /// Constructor with default parameter 
        /// </summary>
        public DeskButton()
        {
            // The parameterless constructor uses 80x80, although the sizeMode field initializer is
            // 100x100. Because field initializers run before the base constructor, DefaultSize
            // reports 100x100 during base construction, and then setSize applies 80x80.
            DeskButtonConstruct(EDeskButtonSizeMode.Size80x80);
        }

        /// <summary>
        /// Shared by both constructors. The order matters: sizeMode must be set before
        /// InitializeComponent so that setSize and DefaultSize see the requested mode, and the
        /// fonts are generated afterwards.
        /// </summary>
        private void DeskButtonConstruct(EDeskButtonSizeMode _sizeMode)
        {
            // isConstructed is an instance field, so this only fires if the same instance runs the
            // construction path twice.
            if (isConstructed)
                throw new Exception("DeskButton can be Constructed only once!");

            sizeMode = _sizeMode;
            // InitializeComponent ends with refreshBitmaps, which only prepares the store and sets
            // flags without drawing. Fonts are therefore not needed until the first paint, so
            // creating them after it is fine.
            InitializeComponent();
            generateFonts();

            isConstructed = true;
        }

        /// <summary>
        /// Initializes all Components
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            Enabled = true;              
            this.Appearance = System.Windows.Forms.Appearance.Button;
            AllowDrop = true;
            this.AutoCheck = false;
            this.BackColor = System.Drawing.SystemColors.Control;   // defaultColor
            base.Enabled = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.UseVisualStyleBackColor = true;

            MouseDown += DeskButton_MouseDown;
            MouseUp += DeskButton_MouseUp;
            MouseMove += DeskButton_MouseMove;
            GiveFeedback += DeskButton_GiveFeedback;
            DragOver += DeskButton_DragOver;
            DragDrop += DeskButton_DragDrop;
            BackColorChanged += DeskButton_BackColorChanged;
            Disposed += DeskButton_OnDispose;
            

            // make DeskButton size fix            
            this.SetStyle(ControlStyles.FixedHeight, true);
            this.SetStyle(ControlStyles.FixedWidth, true);
            setSize(this.sizeMode);

            // refresh internal bitmaps (if in bitmap drawing mode)
            refreshBitmaps();

            this.ResumeLayout(false);
            base.Text = string.Empty;
        }

        /// <summary>
        /// Handler for BackColorChangedEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DeskButton_BackColorChanged(object sender, EventArgs e)
        {
            // A new background affects both faces, so both are marked dirty before redraw rebuilds
            // them or, during an update, leaves them for the next paint.
            refreshOnBmp = true;
            refreshOffBmp = true;

            redraw();
        }

        /// <summary>
        /// Handler for Dispose Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeskButton_OnDispose(object sender, EventArgs e)
        {
            // Only the internal store is released here; BitmapStoreExtern belongs to whoever
            // assigned it.
            disposeInternalBitmapStore();
        }

        /// <summary>
        /// Disposes all internal stored bitmaps
        /// </summary>
        private void disposeInternalBitmapStore()
        {
            // Each bitmap is disposed and its reference nulled, and then the store itself is
            // dropped, so a later call finds nothing left and returns at once.
            if (bitmapStoreIntern != null)
            {
                if (bitmapStoreIntern.OnBitmap != null)
                {
                    bitmapStoreIntern.OnBitmap.Dispose();
                    bitmapStoreIntern.OnBitmap = null;
                }
                if (bitmapStoreIntern.OffBitmap != null)
                {
                    bitmapStoreIntern.OffBitmap.Dispose();
                    bitmapStoreIntern.OffBitmap = null;
                }
                bitmapStoreIntern = null;
            }
        }


        /// <summary>
        /// Returns the new Size depending on the sizeMode
        /// </summary>
        /// <param name="sizeMode"></param>
        /// <returns></returns>
        private Size getNewSize(EDeskButtonSizeMode sizeMode)
        {
            // Maps the size enum to pixels. Any value other than the two explicit cases, including
            // Size80x80, yields 80x80.
            switch (sizeMode)
            {
                case EDeskButtonSizeMode.Size100x100:
                    return new Size(100, 100);
                case EDeskButtonSizeMode.Size100x80:
                    return new Size(100, 80);
                default: // ESize80x80
                    return new Size(80, 80);
            }
        } 

        /// <summary>
        /// Sets a new size
        /// </summary>
        /// <param name="sizeMode"></param>
        private void setSize(EDeskButtonSizeMode sizeMode)
        {
            // The FixedWidth and FixedHeight styles set in InitializeComponent stop the layout
            // engine from resizing the control, so this method and the SizeMode setter are the way
            // its size changes.
            var newSize = getNewSize(sizeMode);

            // The size is assigned and the control invalidated only when the size actually
            // differs, which avoids layout work when the mode maps to the current size.
            if ((this.Size.Width != newSize.Width) || (this.Size.Height != newSize.Height))
            {
                Size = newSize;
                Invalidate();

            }
        }

        /// <summary>
        /// Returns the default size for the current sizeMode
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                // Reports the size of the current sizeMode, so designers and layout code that fall
                // back to DefaultSize agree with setSize.
                return getNewSize(sizeMode);
            }
        }

        /// <summary>
        /// Returns the DefaultMargin
        /// </summary>
        public new Padding DefaultMargin
        {
            // Hides the protected base property with a public one that returns the same value.
            get { return base.DefaultMargin; }      
        }

        #region DeskButton Properties

        /// <summary>
        /// Public availible Property "Enabled" sets visibility for programmed or nonprogrammed buttons
        /// and sets grayed/graySaved mode.   
        /// </summary>
        public new bool Enabled
        {
            // Hides Control.Enabled. The base control is kept enabled in InitializeComponent, so a
            // disabled DeskButton still receives mouse and drag events. This flag only switches
            // painting to the plain background and makes the input handlers ignore presses.
            get
            {
                return EnabledIntern;

            }
            set
            {
                // On a change, redraw goes through RefreshBitmaps; disabling therefore disposes
                // the internal store and clears the dirty flags, and enabling recreates the store
                // as the paint mode requires.
                if (value != EnabledIntern)
                {
                    EnabledIntern = value;

                    redraw();
                }
            }
        }

        /// <summary>
        /// Pinned to false and hidden from the designer, so the fixed size chosen by sizeMode
        /// cannot be overridden by auto-sizing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool AutoSize
        {
            get
            {
                return false;
            }
            set
            {
                base.AutoSize = false;
            }
        }
        
        /// <summary>
        /// Kept false so a click never toggles Checked by itself; the MouseDown handler sets
        /// Checked according to Mode instead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool AutoCheck
        {
            get
            {
                return false;
            }
            set
            {
                base.AutoCheck = false;
            }
        }

        /// <summary>
        /// Pinned to false; the base caption is never drawn because OnPaint paints the whole face
        /// itself.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool AutoEllipsis
        {
            get
            {
                return false;
            }
            set
            {
                base.AutoEllipsis = false;
            }
        }
       
        /// <summary>
        /// Public available property for holding status of the button
        /// </summary>
        public bool Holded
        {
            // True while a Temporary press from the mouse or a device is still down. Every release
            // path and any Toggle press clear it, and it is passed on in
            // DeskButtonCheckedChangedEventArgs.
            get
            {
                return holded;
            }
            set
            {
                holded = value;
            }
        }


        // table text
        /// <summary>
        /// Check to see if unused propperties are marked for nonreuse from wrong growning DeskButton
        /// </summary>
        private void checkPaintMode()
        {
        }

        /// <summary>
        /// Gets or sets the ButtonText 
        /// </summary>
        public String Text
        {
            get
            {
                checkPaintMode();
                return text;
            }
            set
            {
                checkPaintMode();

                // Hides the base Text. base.Text is cleared and the value kept in the text field,
                // which only the 80x80 caption band and the tooltip use.
                if (value != text)
                {
                    base.Text = string.Empty;
                    text = value;
                    redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ButtonText 
        /// </summary>
        public String CategoryText
        {
            get
            {
                checkPaintMode();
                return categoryText;
            }
            set
            {
                checkPaintMode();

                // Only a real change updates both the long text and its short form. A null value
                // stores null and sets the short form to "N/A".
                if (value != categoryText)
                {
                    categoryText = value;
                    // Example: "Wash: Front" gives a short text of "Wash"; a value without a colon
                    // is used unchanged.
                    categoryShortText = GetShortName(value);
                    redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ButtonText 
        /// </summary>
        public String GroupText
        {
            get
            {
                checkPaintMode();
                return groupText;
            }
            set
            {
                checkPaintMode();

                if (value != groupText)
                {
                    groupText = value;
                    groupShortText = GetShortName(value);
                    redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ButtonText 
        /// </summary>
        public String ProgramText
        {
            get
            {
                checkPaintMode();
                return programText;
            }
            set
            {
                checkPaintMode();

                if (value != programText)
                {
                    programText = value;
                    programShortText = GetShortName(value);
                    redraw();
                }
            }
        }  

        /// <summary>
        /// Gets or sets the ButtonText 
        /// </summary>
        public String LayerText
        {
            get
            {
                checkPaintMode();
                return layerText;
            }
            set
            {
                checkPaintMode();

                // The layer text has no short form and appears only in the tooltip, but a change
                // still triggers a full redraw.
                if (value != layerText)
                {
                    layerText = value;
                    redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ButtonText 
        /// </summary>
        public String TriggerText
        {
            get
            {
                checkPaintMode();
                return triggerText;
            }
            set
            {
                checkPaintMode();

                // Painted in the small font under the program text in every layout; it is not
                // shortened or wrapped.
                if (value != triggerText)
                {
                    triggerText = value;
                    redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the AssiID-Text 
        /// </summary>
        public String AssiIDText
        {
            get
            {
                checkPaintMode();
                return assiIDText;
            }
            set
            {
                checkPaintMode();

                // Shown only in the tooltip; a change still triggers a redraw.
                if (value != assiIDText)
                {
                    assiIDText = value;
                    redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the InfoText 
        /// </summary>
        public String InfoText
        {
            get
            {
                return infoText;
            }
            set
            {
                // No redraw effect on the face; it only adds a final line to ToolTipText.
                if (value != infoText)
                {
                    infoText = value;
                    redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ButtonIndex 
        /// </summary>
        public int ButtonIndex
        {
            get
            {
                return buttonIndex;
            }
            set
            {
                // Does not redraw. The index is only passed on in CheckedChangedWithStatus
                // arguments and in drag-and-drop data.
                if (value != buttonIndex)
                {
                    buttonIndex = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the grid position as text 
        /// </summary>
        public String GridPositionText
        {
            get
            {
                return gridPositionText;
            }
            set
            {
                // The text is always stored, but a redraw happens only when the grid position is
                // currently being shown.
                if (value != gridPositionText)
                {
                    gridPositionText = value;
                    if (showGridPosition)
                        redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets if the grid positon is to be painted 
        /// </summary>
        public bool ShowGridPosition
        {
            get
            {
                return showGridPosition;
            }
            set
            {
                // Toggling this changes the alpha of all other texts as well as adding or removing
                // the grid text, so both faces must be redrawn.
                if (value != showGridPosition)
                {
                    showGridPosition = value;
                    redraw();
                }
            }
        }

        /// <summary>
        /// Puts a lock symbole to buttons which are part of the locked pannel
        /// </summary>
        public bool Locked
        {
            get
            {
                return locked;
            }
            set
            {
                // Besides drawing the lock image, a locked button ignores mouse presses and
                // MidiKeyDown; releases still pass.
                if (value != locked)
                {
                    locked = value;
                    redraw();
                }
            }
        }

        #endregion DeskButton Properties

        /// <summary>
        /// Starts a update for the buttons when updating mode for many buttons is required (call at the beginning of all assignements)
        /// </summary>
        public void BeginUpdate()
        {
            // There is no nesting count: a single EndUpdate ends the update however many times
            // BeginUpdate was called.
            updateInProgress = true;
        }

        /// <summary>
        /// Ends a update for the buttons when updating mode for many buttons is required (call at the end of all assignements)
        /// </summary>
        public void EndUpdate()
        {
            // Always redraws, whether or not anything changed. Checked changes made during the
            // update raised no events and are not reported here either.
            updateInProgress = false;
            redraw();
        }

        /// <summary>
        /// Calls refreshBitmaps and Invalidate to paint new sheme
        /// </summary>
        private void redraw()
        {
            // The flags are set even while an update is in progress, so the first paint after
            // EndUpdate, or the redraw it triggers, rebuilds both faces.
            refreshOnBmp = true;
            refreshOffBmp = true;

            // Outside an update, RefreshBitmaps rebuilds the cached faces eagerly and Invalidate
            // schedules OnPaint to show them.
            if (!updateInProgress)
            {
                RefreshBitmaps();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the mode for this button (press or change)
        /// </summary>
        public ProgramButtonSaveData.DeskButtonMode Mode
        {
            get
            {
                return mode;
            }
            set
            {
                // A Temporary button must not stay latched, so switching to Temporary clears
                // Checked and holded. Clearing Checked raises CheckedChangedWithStatus unless
                // events are suppressed. Switching to Toggle keeps the current state.
                if (value != mode)
                {
                    mode = value;

                    if (mode == ProgramButtonSaveData.DeskButtonMode.Temporary)
                    {
                        Checked = false;
                        holded = false;
                    }

                    redraw();
                }
            }
        }

        /// <summary>
        /// Returns the lastCheckDevice of the button (enum DeskButtonLastCheckDevice)
        /// </summary>
        public DeskButtonLastCheckDevice LastCheckDevice
        {
            // Read-only from outside; only the mouse handlers, DeskButton_HitButton and the Midi
            // methods change it.
            get { return lastCheckDevice; }
        }

        /// <summary>
        /// Gets or sets the feedback color for this button (if button is checked)
        /// </summary>
        public Color FeedbackColor
        {
            get
            {
                return feedbackColor;
            }
            set
            {
                // Used for the checked background, the border, the caption band and the Toggle
                // corner triangles, so every face changes with it.
                if (value != feedbackColor)
                {
                    feedbackColor = value;
                    redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the borderWidth 
        /// </summary>
        public int BorderWidth
        {
            get
            {
                return borderWidth;
            }
            set
            {
                // Accepts 1 to Width inclusive and clamps anything else to 1. Example: with Width
                // 80, a value of 4 is kept, while 0 or 120 both become 1.
                if ((value >= 1) && (value <= Width))
                {
                    borderWidth = value;
                }
                else
                {
                    borderWidth = 1;
                }
                // Redraws even when the value did not change.
                redraw();
            }
        }

        /// <summary>
        /// Gets or sets the sizeMode of the DeskButton (all 3 size heights/width can be sett init, default element height is 80x80, 100x80 for nonautomated elements and 100x100 for automated elements)
        /// </summary>
        public EDeskButtonSizeMode SizeMode
        {
            get
            {
                return sizeMode;
            }
            set
            {
                // Before construction only the mode is stored, because DeskButtonConstruct applies
                // the size itself. Afterwards setSize resizes, and generateBitmap_OnOff
                // reallocates the bitmaps because their size no longer matches.
                if (value != sizeMode)
                {
                    sizeMode = value;
                    if (isConstructed)
                        setSize(sizeMode);
                    redraw();
                }
            }
        }

        /// <summary>
        /// Sets the paintMode (DirectDraw/BitmapStandalone/BitmapSender/BitmapReceiver)
        /// </summary>
        public EDeskButtonPaintMode PaintMode
        {
            get
            {
                return paintMode;
            }
            set
            {
                // Only refreshBitmaps runs here, with no Invalidate. The internal store is created
                // or dropped and both dirty flags are set, so the new mode takes effect at the
                // next paint.
                if (value != paintMode)
                {
                    paintMode = value;
                    refreshBitmaps();
                }
            }
        }

        /// <summary>
        /// Raised for each Checked change outside an update, carrying the index, new state and
        /// holded flag, unless DisableCheckedChangedEvent is set.
        /// </summary>
        public event EventHandler<DeskButtonCheckedChangedEventArgs> CheckedChangedWithStatus;

        /// <summary>
        /// Event wrapper for CheckedChanged event (only on standalone mode not in groupe mode)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCheckedChanged(EventArgs e)
        {
            // During an update both the base CheckedChanged event and CheckedChangedWithStatus are
            // skipped, and neither is raised later.
            if (updateInProgress)
                return;
           
            // The base call raises the ordinary CheckedChanged event; DisableCheckedChangedEvent
            // does not affect it.
            base.OnCheckedChanged(e);
            OnCheckedChangedWithStatus(new DeskButtonCheckedChangedEventArgs(ButtonIndex, Checked, Holded));
        }


        /// <summary>
        /// Suppresses only CheckedChangedWithStatus, and is checked in OnCheckedChangedWithStatus.
        /// </summary>
        public bool DisableCheckedChangedEvent { get; set; }


        /// <summary>
        /// Sets the checked flag without eventHandling of CheckedChanged event
        /// </summary>
        /// <param name="newChecked"></param>
        public void SetCheckedWithoutEvent(bool newChecked)
        {
            // The flag is set around the assignment so the synchronous CheckedChanged path sees
            // it. If newChecked equals the current state, nothing is raised anyway.
            DisableCheckedChangedEvent = true;
            Checked = newChecked;
            DisableCheckedChangedEvent = false;
        }


        /// <summary>
        /// Raises the CheckedChanged event
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCheckedChangedWithStatus(DeskButtonCheckedChangedEventArgs e)
        {
            // Subclasses overriding this must call the base method for subscribers to be notified.
            if (DisableCheckedChangedEvent)
                return;

            CheckedChangedWithStatus?.Invoke(this, e);
        }

        /// <summary>
        /// Delete all Event subscriptions
        /// </summary>
        public void KillAllEventSubscriptions()
        {
            // Clears only the two events declared here; handlers on base Control events stay
            // attached.
            CheckedChangedWithStatus = null;
            DragDropFinished = null;
        }


        /// <summary>
        /// Arguments of CheckedChangedWithStatus, built in OnCheckedChanged from the state right
        /// after the change.
        /// </summary>
        public class DeskButtonCheckedChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="checkd">new check status</param>
            public DeskButtonCheckedChangedEventArgs(int btnIndex, bool checkd, bool holded)
            {
                ButtonIndex = btnIndex;
                Checked = checkd;
                Holded = holded;
            }

            /// <summary>
            /// Button index
            /// </summary>
            public int ButtonIndex { get; private set; }

            /// <summary>
            /// New check status
            /// </summary>
            public bool Checked { get; private set; }

            /// <summary>
            /// Button is held down
            /// </summary>
            public bool Holded { get; private set; }
        }


        #region Generation of graphics

        /// <summary>
        /// Mouse is recorded by the mouse handlers and System by DeskButton_HitButton. The
        /// remaining values come in through MidiKeyDown, where Dmx additionally forces Temporary
        /// behaviour.
        /// </summary>
        public enum DeskButtonLastCheckDevice : int
        {
            None = 0,
            Mouse = 1,
            Midi = 2,
            System = 3,
            Dmx = 4
        }

        /// <summary>
        /// Generates and saves fonts for painting
        /// </summary>
        private void generateFonts()
        {
            // basic external font
            if (MasterFont == null)
            {
                // Only the font family of MasterFont is used, as the family for all the static
                // fonts below.
                MasterFont = new Font("Segoe UI", 8.0F);
            }

            // font for group text, painted on backcolored background  
            if (textFontCaption == null)
            {
                // Each font is created only if it is still null, so the first constructed button
                // creates them and later ones reuse them along with the cached heights.
                textFontCaption = new Font(MasterFont.FontFamily, 16.0F, FontStyle.Bold, GraphicsUnit.Point);
                textFontCaptionHeight = textFontCaption.Height;
            }

            // font for program text
            if (textFontBig == null)
            {
                textFontBig = new Font(MasterFont.FontFamily, 14.0F, FontStyle.Bold, GraphicsUnit.Point);
                textFontBigHeight = textFontBig.Height;
            }

            // font for the triger text
            if (textFontSmall == null)
            {
                textFontSmall = new Font(MasterFont.FontFamily, 9.0F, FontStyle.Regular, GraphicsUnit.Point);
                textFontSmallHeight = textFontSmall.Height;
            }

            // font for grid position
            if (textFontGridPos == null)
            {
                textFontGridPos = new Font(MasterFont.FontFamily, 24.0F, FontStyle.Bold, GraphicsUnit.Point);
                textFontGridPosHeight = textFontGridPos.Height;
            }
        }


        #region Bitmap generation


        /// <summary>
        /// Draws the disabled background
        /// </summary>
        /// <param name="g"></param>
        private void generateGraphics_Disabled(Graphics g)
        {
            // A disabled button shows only its BackColor: no border, texts or lock image.
            g.FillRectangle(new SolidBrush((BackColor)), 0, 0, Width, Height);
        }


        /// <summary>
        /// Draws the checked or uncheckked element 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="_checked"></param>
        private void generateGraphics_OnOff(Graphics g, bool _checked)
        {
            // The checked face uses feedbackColor as its background and the unchecked face uses
            // BackColor; the border and caption band use feedbackColor in both faces.
            Color backCol = BackColor;
            if (_checked)
                backCol = feedbackColor;

            g.FillRectangle(new SolidBrush(backCol), 0, 0, Width, Height);

            // Body text colour is taken from ContrastColor of the chosen background, so it changes
            // between the checked and unchecked faces.
            Color txtCol = backCol.ContrastColor();

            // A GDI+ pen is centred on its path, so the rectangle is offset by half the width and
            // shrunk by the full width to keep the stroke inside the control. Example: borderWidth
            // 2 and Width 80 give a rectangle at 1 with size 78, so the stroke covers 0–2 and
            // 78–80.
            g.DrawRectangle(new Pen(feedbackColor, borderWidth), borderWidth / 2, borderWidth / 2, Width - borderWidth, Height - borderWidth);

            // With the grid position shown, the other texts fade to alpha 50 so the large grid
            // text stands out over them; the grid text itself uses full alpha.
            int alpha = 255;
            if (showGridPosition)
                alpha = 50;

            // Three layouts share the same structure: a caption band, a separator line, stacked
            // centred texts, an optional grid position and an optional lock image. They differ in
            // fonts and vertical offsets.
            switch (sizeMode)
            {
                // The 100x100 layout puts the short group text in the caption band and wraps the
                // program text over up to two lines.
                case EDeskButtonSizeMode.Size100x100:
                    {
                        // Groupcaption above
                        g.FillRectangle(new SolidBrush(feedbackColor), 0, 0, Width, textFontCaptionHeight - 1- borderWidth);
                        // Redraws the lower part of the band in BackColor at the band's bottom,
                        // which visually separates the caption from the body.
                        g.DrawLine(new Pen(BackColor, borderWidth), borderWidth, textFontCaptionHeight - 2, Width - borderWidth, textFontCaptionHeight - 2);
                        // PaintText treats this position as the vertical centre of the text, so
                        // the caption sits about a third of a font height plus 2 pixels from the
                        // top.
                        PaintText(g, textFontCaptionHeight / 3 + 2, groupShortText.ToUpper(), feedbackColor.ContrastColor(), textFontCaption, textFontCaptionHeight, StringAlignment.Center);

                        // Arrow 
                        if (mode == ProgramButtonSaveData.DeskButtonMode.Toggle)
                        {
                            // Toggle buttons get two filled right-angled triangles with 10-pixel
                            // legs in the bottom corners, inside the border. Example: 100x100 with
                            // borderWidth 2 gives (98,98),(88,98),(98,88) and
                            // (2,98),(2,88),(12,98). p1 and p2 only supply coordinates.
                            int sw = 10;
                            var p1 = new Point(borderWidth , textFontCaptionHeight - 3);
                            var p2 = new Point(Width - borderWidth, p1.Y);
                            var p3 = new Point(p2.X, Height - borderWidth);
                            var p4 = new Point(p3.X - sw, p3.Y);
                            var p5 = new Point(p3.X, p3.Y - sw);
                            g.FillPolygon(new SolidBrush(feedbackColor), new Point[] { p3, p4, p5 });
                            var p6 = new Point(p1.X, p3.Y);
                            var p7 = new Point(p6.X, p6.Y - sw);
                            var p8 = new Point(p6.X + sw, p6.Y);
                            g.FillPolygon(new SolidBrush(feedbackColor), new Point[] { p6, p7, p8 });
                        }


                        // ProgramText big
                        var text = programShortText.ToUpper();
                        // The wrap width is the inner width. Example: 100 - 2 - 2 = 96 pixels with
                        // the default border.
                        var maxWidth = Width - borderWidth - borderWidth;
                        // At most the first two returned lines are painted, so anything after the
                        // second line is not shown.
                        var parts = SplitStringWidth(text, maxWidth, textFontBig);
                        // Positions are line centres: the first line is centred half a big-font
                        // height below the caption band.
                        int verPos = textFontCaptionHeight + textFontBigHeight / 2;

                        // The Count checks handle an empty program text, for which
                        // SplitStringWidth returns an empty list.
                        if (parts.Count > 0)
                            PaintText(g, verPos, parts[0], Color.FromArgb(alpha, txtCol), textFontBig, textFontBigHeight, StringAlignment.Center);

                        // The step is a full line, even when there was no second part.
                        verPos += textFontBigHeight;

                        if (parts.Count > 1)
                            PaintText(g, verPos, parts[1], Color.FromArgb(alpha, txtCol), textFontBig, textFontBigHeight, StringAlignment.Center);

                        // The trigger line is moved up by a quarter of a big line, sitting closer
                        // to the program text.
                        verPos += textFontBigHeight - textFontBigHeight/4;

                        PaintText(g, verPos, triggerText, Color.FromArgb(alpha, txtCol), textFontSmall, textFontSmallHeight, StringAlignment.Center);

                        // Centred half a caption band below the middle of the control, that is in
                        // the middle of the area under the caption.
                        if (showGridPosition)
                            PaintText(g, Height / 2 + (textFontCaptionHeight - 1 - borderWidth)/2, gridPositionText, txtCol, textFontGridPos, textFontGridPosHeight, StringAlignment.Center);

                        // The lock image is drawn unscaled, centred horizontally with its bottom
                        // 16 pixels above the control's bottom.
                        if (locked)
                            g.DrawImageUnscaled(global::obleZo.Properties.Resources.DeskButtonLocked, Width / 2 - global::obleZo.Properties.Resources.DeskButtonLocked.Width / 2, this.Height - global::obleZo.Properties.Resources.DeskButtonLocked.Height -16);

                        break; 
                    }

                // Same structure as 100x100, with the text lines pulled up (-5, -8, -3) to fit 80
                // pixels of height, and the lock image only 2 pixels above the bottom.
                case EDeskButtonSizeMode.Size100x80:
                    {
                        // Groupcaption above
                        g.FillRectangle(new SolidBrush(feedbackColor), 0, 0, Width, textFontCaptionHeight - 1 - borderWidth);
                        g.DrawLine(new Pen(BackColor, borderWidth), borderWidth, textFontCaptionHeight - 2, Width - borderWidth, textFontCaptionHeight - 2);
                        PaintText(g, textFontCaptionHeight / 3 + 2, groupShortText.ToUpper(), feedbackColor.ContrastColor(), textFontCaption, textFontCaptionHeight, StringAlignment.Center);

                        // Arrow 
                        if (mode == ProgramButtonSaveData.DeskButtonMode.Toggle)
                        {
                            int sw = 10;
                            var p1 = new Point(borderWidth, textFontCaptionHeight - 3);
                            var p2 = new Point(Width - borderWidth, p1.Y);
                            var p3 = new Point(p2.X, Height - borderWidth);
                            var p4 = new Point(p3.X - sw, p3.Y);
                            var p5 = new Point(p3.X, p3.Y - sw);
                            g.FillPolygon(new SolidBrush(feedbackColor), new Point[] { p3, p4, p5 });
                            var p6 = new Point(p1.X, p3.Y);
                            var p7 = new Point(p6.X, p6.Y - sw);
                            var p8 = new Point(p6.X + sw, p6.Y);
                            g.FillPolygon(new SolidBrush(feedbackColor), new Point[] { p6, p7, p8 });
                        }


                        // ProgramText big
                        var text = programShortText.ToUpper();
                        var maxWidth = Width - borderWidth - borderWidth;
                        var parts = SplitStringWidth(text, maxWidth, textFontBig);
                        // Starts 5 pixels higher than in the 100x100 layout.
                        int verPos = textFontCaptionHeight + textFontBigHeight / 2 -5;

                        if (parts.Count > 0)
                            PaintText(g, verPos, parts[0], Color.FromArgb(alpha, txtCol), textFontBig, textFontBigHeight, StringAlignment.Center);

                        // The second program line follows 8 pixels closer than a full big-font
                        // line.
                        verPos += textFontBigHeight - 8;

                        if (parts.Count > 1)
                            PaintText(g, verPos, parts[1], Color.FromArgb(alpha, txtCol), textFontBig, textFontBigHeight, StringAlignment.Center);

                        verPos += textFontBigHeight - textFontBigHeight / 4 -3;

                        PaintText(g, verPos, triggerText, Color.FromArgb(alpha, txtCol), textFontSmall, textFontSmallHeight, StringAlignment.Center);

                        if (showGridPosition)
                            PaintText(g, Height / 2 + (textFontCaptionHeight - 1 - borderWidth) / 2, gridPositionText, txtCol, textFontGridPos, textFontGridPosHeight, StringAlignment.Center);

                        if (locked)
                            g.DrawImageUnscaled(global::obleZo.Properties.Resources.DeskButtonLocked, Width / 2 - global::obleZo.Properties.Resources.DeskButtonLocked.Width / 2, this.Height - global::obleZo.Properties.Resources.DeskButtonLocked.Height - 2);

                        break;
                    }

                // The 80x80 layout, which is also used for any other size value. Its caption band
                // shows the button Text instead of the group, and the body lists the short
                // category, group and program texts and the trigger text, one line each, without
                // wrapping.
                default:
                    {
                        
                        // These fonts come from the control's Font family, set in
                        // InitializeComponent, and are built on every call, so their heights are
                        // measured here rather than taken from the static fields.
                        var tzLayout = this.Font;
                        var ftFontCaption = new Font(tzLayout.FontFamily, 8.0F, FontStyle.Bold, GraphicsUnit.Point);
                        var ftFont = new Font(tzLayout.FontFamily, 9.0F, FontStyle.Bold, GraphicsUnit.Point);
                        var ftFontSmall = new Font(tzLayout.FontFamily, 7.0F, FontStyle.Bold, GraphicsUnit.Point);
                        var ftFontBig = new Font(tzLayout.FontFamily, 24.0F, FontStyle.Regular, GraphicsUnit.Point);

                        // The caption band is htCaption + 3 - borderWidth tall, and the separator
                        // line is drawn at htCaption + 3.
                        var htCaption = ftFontCaption.Height;
                        var htText = ftFont.Height;
                        var htSmall = ftFontSmall.Height;
                        var htBig = ftFontBig.Height;

                        
                        // Groupcaption above
                        g.FillRectangle(new SolidBrush(feedbackColor), 0, 0, Width, htCaption + 3 - borderWidth);
                        g.DrawLine(new Pen(BackColor, borderWidth), borderWidth, htCaption + 3, Width - borderWidth, htCaption + 3);
                        // The caption text is centred at half a caption-font height from the top.
                        PaintText(g, htCaption / 2, text, feedbackColor.ContrastColor(), ftFontCaption, htCaption, StringAlignment.Center);

                        // CategoryText
                        int verPos = htCaption + 6 + htText / 2;
                        PaintText(g, verPos, categoryShortText, Color.FromArgb(alpha, txtCol), ftFont, htText, StringAlignment.Center);

                        verPos = verPos + htText;
                        PaintText(g, verPos, groupShortText, Color.FromArgb(alpha, txtCol), ftFont, htText, StringAlignment.Center);

                        verPos = verPos + htText;
                        PaintText(g, verPos, programShortText, Color.FromArgb(alpha, txtCol), ftFont, htText, StringAlignment.Center);

                        verPos = verPos + htText;
                        PaintText(g, verPos, triggerText, Color.FromArgb(alpha, txtCol), ftFontSmall, htSmall, StringAlignment.Center);

                        // Centred in the area below a band of the control Font's height plus 6
                        // pixels.
                        if (showGridPosition)
                            PaintText(g, (Height - tzLayout.Height - 6) / 2 + tzLayout.Height + 6, gridPositionText, txtCol, ftFontBig, htBig, StringAlignment.Center);

                        // Placed 10 pixels above the bottom in this layout.
                        if (locked)
                            g.DrawImageUnscaled(global::obleZo.Properties.Resources.DeskButtonLocked, Width / 2 - global::obleZo.Properties.Resources.DeskButtonLocked.Width / 2, this.Height - global::obleZo.Properties.Resources.DeskButtonLocked.Height - 10);
                        break;
                    }
            }

        }


        /// <summary>
        /// Refreshes the internal stored standalone bitmaps (after changes from propertygrid during runtime)
        /// </summary>
        public void RefreshBitmaps()
        {
            // refreshBitmaps runs first so the store matches the current paint mode and Enabled
            // state. Both faces are then rebuilt eagerly for BitmapStandalone and BitmapSender,
            // while DirectDraw and BitmapReceiver keep nothing to rebuild here.
            refreshBitmaps();

            // Selects the store this button renders into: its own in Standalone mode, the shared
            // one in Sender mode. When the button is disabled the internal store was just
            // disposed, so only a Sender still rebuilds the external store.
            DeskButtonBitmapStore intBmpStore = null;
            switch (paintMode)
            {
                case EDeskButtonPaintMode.BitmapStandalone:
                    intBmpStore = bitmapStoreIntern;
                    break;
                case EDeskButtonPaintMode.BitmapSender:
                    intBmpStore = BitmapStoreExtern;
                    break;
                default: // EDeskButtonPaintMode.DirectDraw || EDeskButtonPaintMode.BitmapReceiver
                    break;
            }
            // Skipped when the store is null, for example a Sender whose BitmapStoreExtern has not
            // been assigned.
            if (intBmpStore != null)
            {
                // Each flag is cleared as its face is regenerated, so OnPaint will not rebuild it
                // again.
                refreshOnBmp = false;
                Bitmap tbmp = intBmpStore.OnBitmap;
                // Passed by ref because generateBitmap_OnOff may replace the bitmap with a new one
                // of the current size; the result is written back into the store.
                generateBitmap_OnOff(ref tbmp, true);
                intBmpStore.OnBitmap = tbmp;

                refreshOffBmp = false;
                tbmp = intBmpStore.OffBitmap;
                generateBitmap_OnOff(ref tbmp, false);
                intBmpStore.OffBitmap = tbmp;
                
                // Writes the store reference back into the field that belongs to the current mode.
                switch (paintMode)
                {
                    case EDeskButtonPaintMode.BitmapStandalone:
                        bitmapStoreIntern = intBmpStore;
                        break;
                    case EDeskButtonPaintMode.BitmapSender:
                        BitmapStoreExtern = intBmpStore;
                        break;
                }
            }
        }


        /// <summary>
        /// Generates a new bitmap or repaints an old one
        /// </summary>
        /// <param name="cnt"></param>
        private void generateBitmap_OnOff(ref Bitmap bmp, bool _checked)
        {
            // An existing bitmap is reused and redrawn only if it already has the control's size;
            // otherwise a new one is allocated and returned through the ref parameter.
            if ((bmp == null) || (bmp.Height != Height) || (bmp.Width != Width))
                bmp = new Bitmap(Width, Height);

            // The Graphics object is disposed after drawing, and the bitmap holds the finished
            // face.
            using (var btnGraph = Graphics.FromImage(bmp))
            {
                generateGraphics_OnOff(btnGraph, _checked);
            }
        }


        /// <summary>
        /// Refreshes the internal paint methodes
        /// </summary>
        private void refreshBitmaps()
        {
            // Only prepares storage and flags; no drawing happens here.
            if (Enabled)
            {
                switch (paintMode)
                {
                    case EDeskButtonPaintMode.DirectDraw:
                        // DirectDraw paints straight to the screen on every OnPaint, so a leftover
                        // internal store is released.
                        disposeInternalBitmapStore();
                        break;

                    // Standalone mode needs its own store; it starts with null bitmaps, which the
                    // next OnPaint or RefreshBitmaps fills.
                    case EDeskButtonPaintMode.BitmapStandalone:
                        // refresh internal bitmap store
                        if (bitmapStoreIntern == null)
                        {
                            bitmapStoreIntern = new DeskButtonBitmapStore();
                        }
                        break;
                    case EDeskButtonPaintMode.BitmapSender:
                    // Sender and Receiver use the shared external store, so the internal one is
                    // dropped.
                    case EDeskButtonPaintMode.BitmapReceiver:
                        disposeInternalBitmapStore();
                        break;
                }

                refreshOffBmp = true;
                refreshOnBmp = true;
            }
            else
            {
                // A disabled button paints only its background, so no cached face needs
                // rebuilding, and the internal store is released.
                refreshOffBmp = false;
                refreshOnBmp = false;

                disposeInternalBitmapStore();
            }
        }

        #endregion Bitmap generation

        #endregion Generation of Graphics



        #region Paint

        /// <summary>
        /// Handler for OnPaint event (dependendt on PaintMode)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // During an update nothing is drawn, and the base OnPaint is never called, so Paint
            // event subscribers never run for this control.
            if (updateInProgress)
                return;

            // The paint mode decides where the face comes from; in every mode a disabled button
            // falls back to generateGraphics_Disabled.
            switch (paintMode)
            {
                // Renders the full face on every paint, with no caching.
                case EDeskButtonPaintMode.DirectDraw:
                    if (Enabled)
                    {
                        generateGraphics_OnOff(e.Graphics, Checked);
                    }
                    else
                    {
                        generateGraphics_Disabled(e.Graphics);
                    }
                    break;

                // Rebuilds only the face currently shown, and only if it is dirty, then blits it.
                // The other face keeps its stale flag until it is needed.
                case EDeskButtonPaintMode.BitmapStandalone:
                    if (Enabled)
                    {
                        if (Checked)
                        {
                            // RefreshBitmaps clears this flag after its eager rebuild, so this
                            // branch mainly runs after redraws made during an update or after a
                            // paint mode change.
                            if (refreshOnBmp)
                            {
                                refreshOnBmp = false;
                                Bitmap tbmp = bitmapStoreIntern.OnBitmap;
                                generateBitmap_OnOff(ref tbmp, true);
                                bitmapStoreIntern.OnBitmap = tbmp;
                            }

                            e.Graphics.DrawImage(bitmapStoreIntern.OnBitmap, 0, 0);

                        }
                        else
                        {
                            if (refreshOffBmp)
                            {
                                refreshOffBmp = false;
                                Bitmap tbmp = bitmapStoreIntern.OffBitmap;
                                generateBitmap_OnOff(ref tbmp, false);
                                bitmapStoreIntern.OffBitmap = tbmp;
                            }

                            e.Graphics.DrawImage(bitmapStoreIntern.OffBitmap, 0, 0);
                        }
                    }
                    else
                    {
                        generateGraphics_Disabled(e.Graphics);
                    }
                    break;

                // Works like Standalone but renders into BitmapStoreExtern, so Receiver buttons
                // sharing that store draw the face this button produced.
                case EDeskButtonPaintMode.BitmapSender:
                    if (Enabled)
                    {
                        if (Checked)
                        {
                            if (refreshOnBmp)
                            {
                                refreshOnBmp = false;
                                Bitmap bmp = BitmapStoreExtern.OnBitmap;
                                generateBitmap_OnOff(ref bmp, true);
                                BitmapStoreExtern.OnBitmap = bmp;
                            }

                            e.Graphics.DrawImage(BitmapStoreExtern.OnBitmap, 0, 0);

                        }
                        else
                        {
                            if (refreshOffBmp)
                            {
                                refreshOffBmp = false;
                                Bitmap bmp = BitmapStoreExtern.OffBitmap;
                                generateBitmap_OnOff(ref bmp, false);
                                BitmapStoreExtern.OffBitmap = bmp;
                            }

                            e.Graphics.DrawImage(BitmapStoreExtern.OffBitmap, 0, 0);
                        }
                    }
                    else
                    {
                        generateGraphics_Disabled(e.Graphics);
                    }
                    break;

                // Receivers never render. They draw whatever the sender last stored and skip a
                // face that is still null, so their look follows the sender's texts and colours,
                // not their own.
                case EDeskButtonPaintMode.BitmapReceiver:
                    if (Enabled)
                    {
                        if (Checked)
                        {
                            // The bitmap is drawn at its own size; a receiver of a different size
                            // shows a cropped or partly filled face.
                            if (BitmapStoreExtern.OnBitmap != null)
                                e.Graphics.DrawImage(BitmapStoreExtern.OnBitmap, 0, 0);
                        }
                        else
                        {
                            if (BitmapStoreExtern.OffBitmap != null)
                                e.Graphics.DrawImage(BitmapStoreExtern.OffBitmap, 0, 0);
                        }
                    }
                    else
                    {
                        generateGraphics_Disabled(e.Graphics);
                    }
                    break;

            }
        }

        /// <summary>
        /// Splits the string into lines with <= maxWidth
        /// </summary>
        /// <param name="str"></param>
        /// <param name="maxWidth"></param>
        /// <param name="fnt"></param>
        /// <returns></returns>
        private List<string> SplitStringWidth(string str, int maxWidth, Font fnt)
        {
            // Returns the lines to draw for a text in a given width. One word is broken between
            // characters, two words become two lines as they are, and three or more words are
            // merged greedily with their neighbours while the pair fits.
            var ret = new List<string>();
            string acString = string.Empty;
            // Splits on single spaces only, so consecutive spaces yield empty entries that count
            // as words.
            var arrayStr = str.Split(' ').ToList();

            // An empty string gives one empty entry; the loop adds nothing and the result is an
            // empty list.
            if (arrayStr.Count == 1)
            {
                for (int i = 0; i < str.Length; i++)
                {
                    acString += str[i];

                    // A line is closed as soon as it reaches maxWidth, so the character that
                    // crosses the limit stays on that line. Example: if "ABCDEFG" measures 96 or
                    // more with a width of 96, "ABCDEFGHIJ" becomes "ABCDEFG" and "HIJ".
                    if (TextRenderer.MeasureText(acString, fnt).Width >= maxWidth)
                    {
                        ret.Add(acString);
                        acString = string.Empty;
                    }
                }
                // Adds the remaining characters that did not reach the width as the last line.
                if (!string.IsNullOrEmpty(acString))
                    ret.Add(acString);
            }
            else if (arrayStr.Count == 2)
            {
                // Exactly two words are returned as two lines without measuring them, even if one
                // is wider than maxWidth.
                ret = arrayStr;
            }
            else
            {
                // Merges each entry with the next while the pair plus a space measures under
                // maxWidth. A single over-wide word is not broken in this branch.
                for (int i = 0; i < arrayStr.Count - 1; i++)
                {
                    if (TextRenderer.MeasureText(arrayStr[i] + " " + arrayStr[i + 1], fnt).Width < maxWidth)
                    {
                        arrayStr[i] = arrayStr[i] + " " + arrayStr[i + 1];
                        arrayStr.RemoveAt(i + 1);
                        // Stepping back makes the loop retry the grown entry with its new
                        // neighbour. Example: "A B C" can become "A B" and then "A B C" if each
                        // merge fits; from i = 0 this goes to -1 and back to 0.
                        i--;
                    }
                }

                ret = arrayStr;
            }

            return ret;
        }

        /// <summary>
        /// Paints the text with Graphics g etc.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="s"></param>
        /// <param name="f"></param>
        /// <param name="b"></param>
        /// <param name="rectf"></param>
        /// <param name="ali"></param>
        private void _PaintText(Graphics g, string s, Font f, Brush b, RectangleF rectf, StringAlignment ali)
        {
            // Centres vertically inside the rectangle and aligns horizontally as requested; text
            // longer than the rectangle is clipped by DrawString.
            var sf = new StringFormat() { Alignment = ali, LineAlignment = StringAlignment.Center };
            g.DrawString(s, f, b, rectf, sf);   
        }


        /// <summary>
        /// Sets Attributes for painting texts
        /// </summary>
        /// <param name="g"></param>
        /// <param name="TopPosition"></param>
        /// <param name="s"></param>
        /// <param name="clr"></param>
        /// <param name="fnt"></param>
        /// <param name="fnt_height"></param>
        /// <param name="alignment"></param>
        private void PaintText(Graphics g, int TopPosition, 
                                                           string s, 
                                                           Color clr, 
                                                           Font fnt, 
                                                           int fnt_height,
                                                           StringAlignment alignment)
        {
            // The brush is a single shared instance recoloured per call.
            paintText_brush.Color = clr;

            // The text rectangle spans the inner width between the borders. Example: Width 100 and
            // borderWidth 2 give X 2 and Width 96.
            paintText_rectf.X = borderWidth + paintText_BorderSpace;
            // TopPosition is the vertical centre of the text. Example: TopPosition 40 and
            // fnt_height 30 give a rectangle from Y 25, 30 pixels high.
            paintText_rectf.Y = TopPosition - fnt_height / 2;
            paintText_rectf.Width = Width - 2 * borderWidth - 2 * paintText_BorderSpace;
            paintText_rectf.Height = fnt_height;

            // The hint is set on the caller's Graphics and stays in effect for later drawing on
            // it.
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            _PaintText(g, s, fnt, paintText_brush, paintText_rectf, alignment);
        }

        #endregion Paint

        #region Button interaction (Drag, DragDrop, Checks)

        /// <summary>
        /// Handles mouse down for standalone mode 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeskButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Prohibit other button than left (and prohibit CTRL)
            if (ModifierKeys == Keys.None)
            {

                // A plain press disarms any pending drag, so a drag only starts from a press made
                // with a modifier key.
                dragBoxFromMouseDown = Rectangle.Empty;
                // The Enabled and Locked checks come after the reset so a disabled or locked
                // button still disarms the drag box but changes no state.
                if (!Enabled)
                    return;

                if (Locked)
                    return;
                // left mouse button down
                if (e.Button == MouseButtons.Left)
                {
                    // Only the left button checks the button; how depends on Mode.
                    switch (mode)
                    {
                        case ProgramButtonSaveData.DeskButtonMode.Temporary:
                            {
                                // Setting Checked first raises CheckedChangedWithStatus with
                                // holded still false; holded only becomes true afterwards.
                                Checked = true;
                                holded = true;
                                lastCheckDevice = DeskButtonLastCheckDevice.Mouse;
                                break;
                            }

                        // Toggle records Mouse only when the press checked the button. Unchecking
                        // resets it to None, so a later release does nothing.
                        case ProgramButtonSaveData.DeskButtonMode.Toggle:
                            {
                                // invert checkstatus
                                Checked = !Checked;
                                if (Checked)
                                    lastCheckDevice = DeskButtonLastCheckDevice.Mouse;
                                else
                                    lastCheckDevice = DeskButtonLastCheckDevice.None;

                                holded = false;
                                break;
                            }
                    }
                }
                else // other mouse buttons down:  (workaround, because MouseUp event is not triggered after pressing another mouse button)
                {
                    // MouseUp with left button
                    if (lastCheckDevice == DeskButtonLastCheckDevice.Mouse)
                    {
                        // Releases only a press that the mouse made, so a device-held button is
                        // not affected by another mouse button.
                        holded = false;
                        if (mode == ProgramButtonSaveData.DeskButtonMode.Temporary)
                        {
                            Checked = false;
                            lastCheckDevice = DeskButtonLastCheckDevice.None;
                        }
                    } // don't leave! otherwise DoDragDrop will start begin CTRL-Key is pressed
                }
            }
            else
            {
                // If CTRL-Key is pressed, so we assume a Drag & Drop gesture
                Size dragSize = SystemInformation.DragSize;
                // Any modifier (Shift, Ctrl or Alt) arms a drag instead of checking. The box is
                // centred on the press point, and MouseMove starts the drag when the pointer
                // leaves it.
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2),
                                                               e.Y - (dragSize.Height / 2)),
                                                               dragSize);

            }

        }


        /// <summary>
        /// Method for force mouseRelease in specific situations (wrong mouseUp-registration after pressing another mouse button)
        /// </summary>
        public void DeskButton_ForceMouseRelease()
        {
            // Synthesises a left-button release with zero coordinates and no sender; it only acts
            // if the mouse made the current press.
            var e = new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0);

            // Shares the MouseUp logic, so releases from a synthetic call and from a real event
            // follow the same rules.
            DeskButton_MouseUp(null, e);
        }


        /// <summary>
        /// Handles a MouseUp event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeskButton_MouseUp(object sender, MouseEventArgs e)
        {
            // reset drag-box on every mouse button release
            dragBoxFromMouseDown = Rectangle.Empty;

            // The drag box is reset even when the button is disabled, because disabled buttons
            // still receive mouse events.
            if (!Enabled)
                return;

            // left mouse down
            if ((e.Button == MouseButtons.Left) && (lastCheckDevice == DeskButtonLastCheckDevice.Mouse))
            {
                // Only a press that the mouse made is released here; a Temporary button becomes
                // unchecked, while a Toggle button only loses holded.
                holded = false;
                if (mode == ProgramButtonSaveData.DeskButtonMode.Temporary)
                {
                    Checked = false;
                    lastCheckDevice = DeskButtonLastCheckDevice.None;
                }
            }
        }



        /// <summary>
        /// Handles mouse move to realize drag & drop gestures
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeskButton_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only while the left button is down, a drag box is armed, and the
            // pointer has left that box.
            if (((e.Button & MouseButtons.Left) == MouseButtons.Left) &&
                (dragBoxFromMouseDown != Rectangle.Empty) &&
                (!dragBoxFromMouseDown.Contains(e.X, e.Y)))
            {
                // The face image is taken from wherever the current paint mode keeps it. A null
                // cached bitmap makes the code below throw, and the catch then falls back to the
                // default cursor.
                try
                {
                    // Generate bitmap for cursor:

                    Bitmap bitmap;

                    switch (PaintMode)
                    {
                        case EDeskButtonPaintMode.DirectDraw:
                            bitmap = new Bitmap(Width, Height);
                            generateBitmap_OnOff(ref bitmap, Checked);
                            break;

                        // Uses the cached faces without regenerating them, so the image may be
                        // stale if a dirty face has not been painted yet.
                        case EDeskButtonPaintMode.BitmapStandalone:
                            if (Checked)
                                bitmap = bitmapStoreIntern.OnBitmap;
                            else
                                bitmap = bitmapStoreIntern.OffBitmap;
                            break;
                        case EDeskButtonPaintMode.BitmapSender:
                        case EDeskButtonPaintMode.BitmapReceiver:
                            if (Checked)
                                bitmap = BitmapStoreExtern.OnBitmap;
                            else
                                bitmap = BitmapStoreExtern.OffBitmap;
                            break;
                        // Not reached for the four known paint modes; it yields a blank image of
                        // the button's size.
                        default:
                            bitmap = new Bitmap(Width, Height);
                            break;
                    }

                    // Generate larger bitmap
                    var bitmapBig = new Bitmap(2 * bitmap.Width + DefaultCursor.Size.Width, 2 * bitmap.Height + DefaultCursor.Size.Height);


                    // Draw bitmap with Hotspot + Cursor
                    using (Graphics g = Graphics.FromImage(bitmapBig))
                    {
                        // Add orig cursor
                        DefaultCursor.Draw(g, new Rectangle(bitmap.Width + DefaultCursor.Size.Width /2, bitmap.Height + DefaultCursor.Size.Height /2, DefaultCursor.Size.Width, DefaultCursor.Size.Height));


                        // Copy button image with 80% opacity
                        ColorMatrix matrix = new ColorMatrix();
                        // Matrix33 scales the alpha channel, so the button image is drawn at 80%
                        // opacity.
                        matrix.Matrix33 = 0.8f;
                        ImageAttributes attributes = new ImageAttributes();
                        attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                        // The enlarged image is twice the button size plus the cursor size, and
                        // the cursor's top-left lies at its centre. The button image sits just
                        // below and right of the cursor. Example: 80x80 and a 32x32 cursor give
                        // 192x192, with the cursor at 96 and the image at 112.
                        g.DrawImage(bitmap, new Rectangle(bitmap.Width + DefaultCursor.Size.Width, bitmap.Height + DefaultCursor.Size.Height, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, attributes);
                    }

                    // Generate cursor icon
                    IntPtr Ptr = bitmapBig.GetHicon();

                    // Apply cursor 
                    MyDragCursor = new Cursor(Ptr);
                }

                // cleanup code
                catch
                {
                    // Any failure while building the custom cursor leaves the system default
                    // cursor, and the drag still runs from the finally block.
                    MyDragCursor = Cursors.Default;
                }
                finally
                {
                    // Now do Drag & Drop
                    var dragDropData = new DeskButtonDragDropData()
                    {
                        ButtonIndex = ButtonIndex,
                        ButtonIsChecked = Checked,
                        ButtonIsProgrammed = Enabled,
                        ButtonMode = Mode,
                        Pbsd = null
                    };

                    // DoDragDrop runs the whole drag synchronously, so the cursor can only be
                    // disposed once it returns. Copy, Move and Link are all offered, and the
                    // target's DragOver picks one.
                    DoDragDrop(dragDropData, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
                    // The shared default cursor must not be disposed, so only a custom cursor is
                    // released.
                    if (MyDragCursor != null && MyDragCursor != Cursors.Default)
                        MyDragCursor.Dispose();
                }
            }
        }


        /// <summary>
        /// Handles GiveFeedback and presents the generates cursor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeskButton_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // Use custom cursors if the current drag operation calls for them.
            if ((e.Effect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                // Move, Copy and Link all show the same custom cursor; only a drag with no effect
                // falls back to the system cursors.
                e.UseDefaultCursors = false;
                Cursor.Current = MyDragCursor;
            }
            else if ((e.Effect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                // Reached when Move is not part of the current effect but Copy is.
                e.UseDefaultCursors = false;
                Cursor.Current = MyDragCursor;
            }
            else if ((e.Effect & DragDropEffects.Link) == DragDropEffects.Link)
            {
                // Reached when only Link is in the current effect.
                e.UseDefaultCursors = false;
                Cursor.Current = MyDragCursor;
            }
            else
                e.UseDefaultCursors = true;
        }


        /// <summary>
        /// Handles DragOver
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeskButton_DragOver(object sender, DragEventArgs e)
        {
            // Anything other than DeskButtonDragDropData is refused.
            if (!e.Data.GetDataPresent(typeof(DeskButtonDragDropData)))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // The payload is the object the source passed to DoDragDrop, including its index and
            // programmed state.
            var data = (DeskButtonDragDropData)e.Data.GetData(typeof(DeskButtonDragDropData));

            // Refused when neither the target nor the source is programmed, because there is
            // nothing to copy, move or link.
            if ((!Enabled) && (!data.ButtonIsProgrammed))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // CTRL pressed but not Shift...
            if (((e.KeyState & 4) == 4) && ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy))
            {
                // don't allow to overwrite existing assignements
                if ((!Enabled) || (!data.ButtonIsProgrammed))
                {
                    // With KeyState bit 4 and Copy allowed, copying is accepted only if exactly
                    // one side is programmed. Example: programmed source onto an unprogrammed
                    // target gives Copy; two programmed buttons give None.
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    // Both sides are programmed, so a copy would overwrite an existing assignment
                    // and is refused.
                    e.Effect = DragDropEffects.None;
                }
            }
            // CTRL + SHIFT (means 4 + 8 = 12) or only SHIFT (means 8)
            else if (((e.KeyState & 8) == 8) && ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move))
            {
                // With KeyState bit 8 and Move allowed, moving is accepted for any pair that
                // passed the earlier check, programmed targets included.
                e.Effect = DragDropEffects.Move;
            }
            else if ((e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
            {
                // Link is accepted only onto an unprogrammed target; by the earlier check, the
                // source is then programmed.
                if (!Enabled)
                {
                    e.Effect = DragDropEffects.Link;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                // Reached when none of the offered effects matches the key state.
                e.Effect = DragDropEffects.None;
            }
        }


        /// <summary>
        /// Handles DragDrop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeskButton_DragDrop(object sender, DragEventArgs e)
        {
            // Only button payloads are reported; other data skip straight to the Temporary release
            // below.
            if (e.Data.GetDataPresent(typeof(DeskButtonDragDropData)))
            {
                // acquire source data:
                var srcData = (DeskButtonDragDropData)e.Data.GetData(typeof(DeskButtonDragDropData));

                // acquire destination data:
                var destData = new DeskButtonDragDropData()
                {
                    ButtonIndex = ButtonIndex,
                    ButtonIsChecked = Checked,
                    ButtonIsProgrammed = Enabled,
                    ButtonMode = Mode,
                    Pbsd = null
                };

                // e.Effect is the effect DragOver last set, so subscribers learn whether the drop
                // means copy, move or link.
                OnDragDropFinished(new DeskButtonDragDropEventArgs(srcData, destData, e.Effect));
            }

            // Releases a mouse press left on a Temporary target, since a drop over it can leave it
            // checked without a MouseUp.
            if (Mode == ProgramButtonSaveData.DeskButtonMode.Temporary)
            {
                // Only acts if the mouse was the last device that checked this button.
                DeskButton_ForceMouseRelease();
            }
        }

        #endregion Button interaction (Drag, DragDrop, Checks)

        #region Internal/External interaction


        /// <summary>
        /// Fires one Single "Button Push"
        /// </summary>
        public void DeskButton_HitButton()
        {
            // Disabled buttons ignore the hit; Locked is not checked here, so a locked button can
            // still be triggered this way.
            if (!Enabled)
                return;

            // Does not depend on a matching release: Temporary performs a full press and release
            // at once, and Toggle flips once.
            switch (mode)
            {
                case ProgramButtonSaveData.DeskButtonMode.Temporary:
                    {
                        // Checking and unchecking immediately raises two CheckedChangedWithStatus
                        // events, on then off, outside an update.
                        Checked = true;
                        Checked = false;
                        lastCheckDevice = DeskButtonLastCheckDevice.None;
                        break;
                    }

                case ProgramButtonSaveData.DeskButtonMode.Toggle:
                    {
                        // invert checkstatus
                        Checked = !Checked;
                        // A Toggle button checked this way records System, so later mouse or
                        // device releases do not affect it.
                        if (Checked)
                            lastCheckDevice = DeskButtonLastCheckDevice.System;
                        else
                            lastCheckDevice = DeskButtonLastCheckDevice.None;
                        break;
                    }
            }
            // Cleared in every mode, because a hit never leaves the button held.
            holded = false;
        }



        /// <summary>
        /// Called when a drag/drop operation is finished
        /// </summary>
        public event EventHandler<DeskButtonDragDropEventArgs> DragDropFinished;

        /// <summary>
        /// Raises the DragDropFinished event
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnDragDropFinished(DeskButtonDragDropEventArgs e)
        {
            // Raised only by DeskButton_DragDrop, on the target button.
            DragDropFinished?.Invoke(this, e);
        }

        /// <summary>
        /// Public method to send MIDI-KeyDown events to the DeskButton
        /// </summary>
        public void MidiKeyDown(DeskButtonLastCheckDevice device)
        {
            // Disabled or locked buttons ignore presses from any device.
            if (!Enabled)
                return;

            // Unlike MidiKeyDown, MidiKeyUp does not check Locked, so a held press can still be
            // released after the button is locked.
            if (Locked)
                return;

            // The mode is copied so a Dmx device can be handled as Temporary without changing the
            // button's Mode.
            ProgramButtonSaveData.DeskButtonMode calcMode = mode;
           
            // Dmx presses always act as Temporary, even on Toggle buttons. Example: on a Toggle
            // button, a Dmx key down checks it and records Dmx, and the matching key up unchecks
            // it.
            if (device == DeskButtonLastCheckDevice.Dmx)
                calcMode = ProgramButtonSaveData.DeskButtonMode.Temporary; 
                
            switch (calcMode)
            {
                case ProgramButtonSaveData.DeskButtonMode.Temporary:
                    {
                        // Recording the device lets only the same device release the press in
                        // MidiKeyUp.
                        Checked = true;
                        holded = true;
                        lastCheckDevice = device;
                        break;
                    }

                case ProgramButtonSaveData.DeskButtonMode.Toggle:
                    {
                        // invert checkstatus
                        Checked = !Checked;
                        // As with the mouse, unchecking resets the device to None so no release
                        // applies afterwards.
                        if (Checked)
                            lastCheckDevice = device;
                        else
                            lastCheckDevice = DeskButtonLastCheckDevice.None;

                        holded = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// Public method to send KeyUp events to the DeskButton
        /// </summary>
        public void MidiKeyUp(DeskButtonLastCheckDevice device)
        {
            // Disabled buttons ignore releases as well as presses.
            if (!Enabled)
                return;

            // Only the device that made the press can release it. Example: a press by Mouse is not
            // released by a Midi key up.
            if (lastCheckDevice == device)
            {
                ProgramButtonSaveData.DeskButtonMode calcMode = mode;
               
                // Repeats the Dmx override of MidiKeyDown so the release matches how the press was
                // handled.
                if (device == DeskButtonLastCheckDevice.Dmx)
                    calcMode = ProgramButtonSaveData.DeskButtonMode.Temporary; 

                // holded is cleared in both modes, but only Temporary unchecks the button and
                // forgets the device.
                holded = false;
                if (calcMode == ProgramButtonSaveData.DeskButtonMode.Temporary)
                {
                    // Unchecking raises CheckedChangedWithStatus unless events are suppressed or
                    // an update is running.
                    Checked = false;
                    lastCheckDevice = DeskButtonLastCheckDevice.None;
                }
            }

        }

        #endregion Internal/External interaction


        #region Public Methods

        /// <summary>
        /// returns a tooltiptext for the button
        /// </summary>
        public string ToolTipText
        {
            get
            {
                // Unprogrammed (disabled) buttons have no tooltip.
                if (!Enabled)
                    return string.Empty;

                string ret = string.Empty;
                // The Caption line and its line break appear only when the button text is
                // non-empty, so the text can start directly with the Category line.
                if (!string.IsNullOrEmpty(text))
                {
                    ret = ret + "Caption: " + Text;
                    ret += "\n";
                }
                // The remaining lines use the long texts, not the short forms shown on the face.
                ret = ret + "Category: " + categoryText;
                ret = ret + "\nGroup: " + groupText;
                ret = ret + "\nProgram: " + programText;
                ret = ret + "\nLayer: " + layerText;
                ret = ret + "\nTrigger: " + triggerText;
                ret = ret + "\nAssignementID: " + assiIDText;
                ret = ret + "\nGridPosition: " + gridPositionText;

                // infoText becomes a final line of its own only when it is non-empty.
                if (!string.IsNullOrEmpty(infoText))
                    ret = ret + "\n" + infoText;

                return ret;
            }
        }

        #endregion Public Methods

        #region Helper functions

        /// <summary>
        /// Returns the part of a name before its first colon, trimmed, for display on the face.
        /// </summary>
        private static string GetShortName(string name)
        {
            // Null maps to "N/A", so the short fields are never null.
            if (name == null)
                return "N/A";
            // Only the first colon matters. Example: "Spot 1 : Red: B" gives "Spot 1", and ":x"
            // gives an empty string.
            var ret = name.IndexOf(':');
            // Trimming applies only when a colon is present; a name without one is returned
            // unchanged, including its spaces.
            if (ret >= 0)
                return name.Substring(0, ret).Trim();

            return name;
        }


        #endregion  Helper functions
    }
}
