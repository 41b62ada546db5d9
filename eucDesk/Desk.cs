using HardwareConfigData;
using TelteTro;
using evreVo;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using DeskElements;
using eucFlowLayoutPanelFlickerFree;
using ProgramEngine;
using ProgramButtonSaveData;
using MidiIO;
using ModelAssignements;
using MasterPrograms;
using EnigmaSettings;

namespace eucDesk
{
    public partial class Desk : UserControl
    {
        #region Konstanten, Typdefinitionen, ReadOnly-Variablen
        /// <summary>
        /// Host callback asked by the "Zeige Verwendungen" item for the usages of a category, group
        /// and program number; that menu item is enabled only while this callback is assigned and
        /// the button is programmed.
        /// </summary>
        public delegate HardwareConfigData.cHardwareConfigData.ProgramUsageResult GetProgramUsagesDelegate(int CategoryNo, int GroupNo, int PgmNo);
        public delegate void MidiFeedback(MidiFeedbackInfo info);
        /// <summary>
        /// Host callback that starts a program. ProcessDeskButton_CheckedChanged fills it from the
        /// button's save data and passes a Desk source whose Info1, Info2 and Info3 are the desk
        /// index, the position in the desk and the button mode.
        /// </summary>
        public delegate void StartProgram(cProgramEngine.ActivePgmSource SourceInfo, int Category, int Group, int PgmNo, int Layer, int Trigger, double StepTime, double FadeTime, double DimmingLevel, bool IgnoreMasterDimmer, bool IgnoreSpeedOverride, int Repetitions, EKillOtherPrograms KillOtherProgramsMode);
        /// <summary>
        /// Same parameters as StartProgram except the kill mode; it is called when a button turns
        /// off, so the host receives the identical program description it was given at start.
        /// </summary>
        public delegate void StopProgram(cProgramEngine.ActivePgmSource SourceInfo, int Category, int Group, int PgmNo, int Layer, int Trigger, double StepTime, double FadeTime, double DimmingLevel, bool IgnoreMasterDimmer, bool IgnoreSpeedOverride, int Repetitions);
        /// <summary>
        /// Used only by ValidateDeskButtonProgrammings while loading; if it is unassigned and any
        /// saved button is programmed, loading throws ArgumentNullException.
        /// </summary>
        public delegate bool isExistingProgramDelegate(int CategoryNo, int GroupNo, int ProgramNo);

        /// <summary>
        /// GRID names give columns x rows and KEYBOARD names give the key count.
        /// GetDeskLayoutParameters turns each value into counts, and the constructor shows every
        /// value except UNDEFINED in the context menu with '_' replaced by a space, e.g. "GRID
        /// 8x4".
        /// </summary>
        public enum eDeskLayout
        {
            /// <summary>
            /// Starting state only: the DeskLayout setter rejects it and the getter throws while it
            /// is still set, except in the designer.
            /// </summary>
            UNDEFINED,
            GRID_4x1, GRID_4x2, GRID_4x4, GRID_4x8, GRID_4x16,
            GRID_6x1, GRID_6x2, GRID_6x4, GRID_6x8, GRID_6x16,
            GRID_8x1, GRID_8x2, GRID_8x4, GRID_8x6, GRID_8x8, GRID_8x16,
            GRID_16x1, GRID_16x2, GRID_16x4, GRID_16x8, GRID_16x16,
            KEYBOARD_13, KEYBOARD_25, KEYBOARD_37, KEYBOARD_49, KEYBOARD_61, KEYBOARD_76, KEYBOARD_88,
        };

        /// <summary>
        /// Pixel size used for the corner square, the height of column headers and the width of row
        /// headers.
        /// </summary>
        private const int gridHeaderHeight = 12;
        /// <summary>
        /// Appended to the names of desks inserted while converting to a layout with fewer buttons,
        /// so phase 3 of that conversion can find those desks by name suffix, strip the marker and
        /// delete the ones left empty.
        /// </summary>
        private const string sysDupMarker = "{^SYSDUP^}";

        // Starting / Stopping Programs...: Da bei Stop-Programs ein Bank-Select an das Masterboard gesendet wird, welches nicht asynchron verarbeitet werden kann,
        // müssen die Programmwechsel-Stop-Befehle vereinzelt werden. Mittels der folgenden Felder und der Methode startStopProgramThreadMethod() wird dies 
        // abgehandelt.
        private static readonly ConcurrentQueue<Action> StartStopProgramQueue = new ConcurrentQueue<Action>();
        /// <summary>
        /// Static, so one worker serves every Desk instance. It is created unstarted and started on
        /// the first button change; as a background thread it does not keep the process alive at
        /// exit.
        /// </summary>
        private static readonly Thread StartStopProgramThread = new Thread(startStopProgramThreadMethod) { Name = "Desk StartStopProgram Thread", IsBackground = true };
        /// <summary>
        /// Guards StartStopProgramThreadIsInSleep, so the producer's "check flag, interrupt, clear
        /// flag" and the worker's "check queue, set flag" never interleave.
        /// </summary>
        private static readonly object StartStopProgramThreadIsInSleepLockObject = new Object();
        /// <summary>
        /// True only between the worker deciding to sleep and a producer interrupting it; a
        /// producer clears it together with the Interrupt, so one sleep receives at most one
        /// interrupt.
        /// </summary>
        private static bool StartStopProgramThreadIsInSleep = false;

        /// <summary>
        /// One entry per position in a desk, holding the desk index where that position was last
        /// switched on by mouse or MIDI, or -1. A MIDI key-off looks it up so the release reaches
        /// the desk the key was pressed on, even after the shown desk changed.
        /// </summary>
        private readonly List<int> ButtonONLastDesk = new List<int>();
        /// <summary>
        /// Order equals desk index: entry i owns the pba button block starting at i *
        /// deskButtonCount and the panel at deskPanelContainer.Controls[i].
        /// </summary>
        private readonly List<DeskInfo> DeskList = new List<DeskInfo>();
        /// <summary>
        /// Holds one colored square per visible list row, indexed like the rows and rebuilt by
        /// refreshDeskList.
        /// </summary>
        private ImageList listViewImageList = new ImageList();

        /// <summary>
        /// One lock per program-engine handler; each handler first moves itself to the UI thread,
        /// then takes its own lock around reading and changing pba.
        /// </summary>
        private readonly object lockObjectActiveProgramAdded = new Object();
        private readonly object lockObjectActiveProgramRemoved = new Object();
        private readonly object lockObjectActiveProgramChanged = new Object();

        // diverse Variablen
        bool _showGridHeaders = true;
        /// <summary>
        /// Row and column header labels of the panel built last, kept so SetDeskButtonSize can
        /// resize and re-margin them when the button size changes.
        /// </summary>
        readonly List<Label> rowHeaders = new List<Label>();
        readonly List<Label> colHeaders = new List<Label>();

        /// <summary>
        /// Source for SM_Randomize in VirtualLJStartNextProgram.
        /// </summary>
        readonly Random VirtualLJRandom = new System.Random();

        /// <summary>
        /// Positions in the list of programmed buttons, not desk positions, that the last Virtual
        /// LJ step switched on.
        /// </summary>
        List<int> vljNextIndicies = new List<int>();

        /// <summary>
        /// Set while addDeskButtonsToFlowLayoutPanel moves buttons into a panel; giveMidiFeedback
        /// and RefreshMidiFeedback return at once while it is true.
        /// </summary>
        bool disableMidiFeedback = false;
        /// <summary>
        /// Number of GO_TO_DESK LEDs lit by the last RefreshMidiFeedback; when fewer rows are
        /// visible, the LEDs from the new count up to this number are switched off.
        /// </summary>
        int lastDeskDirectSelectFeedbackCount = 0;
        /// <summary>
        /// Desk_SizeChanged compares the new size with this so it reacts only to the dimension that
        /// changed.
        /// </summary>
        Size lastDeskSize;
        /// <summary>
        /// The requested size mode; AUTO is resolved to a concrete size by GetActualDeskButtonSize
        /// each time buttons are sized.
        /// </summary>
        EDeskButtonSizeMode lastDeskButtonSize;

        #endregion

        // Konstruktoren
        public Desk()
        {
            // Must run first: it creates deskContextMenuStrip, the list view and the containers
            // used below.
            InitializeComponent();

            // Last Size
            lastDeskSize = this.Size;

            // Add DeskLayout-Items to ContextMenuStrip
            deskContextMenuStrip.Items.Clear();
            // The header toggle is added first; ShowGridHeaders relies on this when it searches
            // the menu, because it casts each item to ToolStripMenuItem and stops at the first
            // name match, before reaching the separator.
            var tmpTsmi = new ToolStripMenuItem()
            {
                Name = "DeskLayoutToolStripMenueItem_ShowGridHeaders",
                Text = "Show Grid Headers",
                CheckOnClick = true,
                Checked = this.ShowGridHeaders
            };
            // Shares the layout click handler, which tells this item apart by its Name because it
            // has no Tag.
            tmpTsmi.Click += DeskLayoutItemClicked;
            deskContextMenuStrip.Items.Add(tmpTsmi);
            deskContextMenuStrip.Items.Add(new ToolStripSeparator());
            // One item per layout, tagged with the enum value so DeskLayoutItemClicked and the
            // DeskLayout setter can recognise layout items by the type of their Tag.
            foreach (eDeskLayout layout in Enum.GetValues(typeof(eDeskLayout)))
            {
                if (layout != eDeskLayout.UNDEFINED)
                {
                    string s2 = layout.ToString();
                    tmpTsmi = new ToolStripMenuItem()
                    {
                        Name = "DeskLayoutToolStripMenueItem_" + s2,
                        Text = s2.Replace('_', ' '),
                        Tag = layout,
                        CheckOnClick = true
                    };
                    tmpTsmi.Click += DeskLayoutItemClicked;
                    deskContextMenuStrip.Items.Add(tmpTsmi);
                }
            }
            // Keeps the layout menu from opening on top of a desk button's own menu.
            deskContextMenuStrip.Opening += DeskContextMenuStrip_Opening;
        }

        /// <summary>
        /// Routes a context-menu click: items tagged with a layout change DeskLayout, which
        /// rebuilds every desk under an hourglass; the header toggle passes its new check state to
        /// ShowGridHeaders. CheckOnClick has already flipped the item's check, and the DeskLayout
        /// setter then re-checks only the current layout, so clicking the current layout leaves it
        /// checked.
        /// </summary>
        private void DeskLayoutItemClicked(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
                if (tsmi.Tag != null && tsmi.Tag.GetType() == typeof(eDeskLayout))
                {
                    using (new TelteTro.iuClassUtils.HourGlass())
                    {
                        this.DeskLayout = (eDeskLayout)tsmi.Tag;
                    }
                }
                else if (tsmi.Name == "DeskLayoutToolStripMenueItem_ShowGridHeaders")
                {
                    // Checked has already been flipped by CheckOnClick, so it holds the wanted
                    // state.
                    this.ShowGridHeaders = tsmi.Checked;
                }
            }
        }


        #region Eigenschaften

        /// <summary>
        /// Passed to every ProgramButtonAssignements created in this control and to the button
        /// settings dialog. Assign it before DeskLayout or loading, because the store keeps the
        /// delegate value it was given and does not see a later assignment to this field.
        /// </summary>
        public DeskElements.ProgramButtonInfo.GetTextDelegate GetText;
        public isExistingProgramDelegate isExistingProgram;
        public GetProgramUsagesDelegate GetProgramUsages;
        public cModelAssignementDefinitions.GetSlaveBitmapDelegate GetSlaveBitmap;
        public cModelAssignementDefinitions.IsBuildinProgramDelegate IsBuildinProgram;

        /// <summary>
        /// Runs on the start/stop worker thread, not the UI thread, because
        /// ProcessDeskButton_CheckedChanged is executed from the queue.
        /// </summary>
        public StartProgram delegateStartProgram;
        public StopProgram delegateStopProgram;

        /// <summary>
        /// The single button store for all desks. As a static field it is shared by every Desk
        /// instance and by the static GetButtonSaveData, and it is replaced each time DeskLayout
        /// changes or data is loaded.
        /// </summary>
        [NonSerialized]
        private static ProgramButtonAssignements pba;

        /// <summary>
        /// Index into DeskList of the desk being shown; the list row that shows it can have a
        /// different index when desks are hidden.
        /// </summary>
        private int actualDeskIndex = 0;
        public int ActualDeskIndex
        {
            get { return actualDeskIndex; }
            set
            {
                // Assigning the current value does nothing, so handlers that re-assign the
                // selected desk do not rebuild anything.
                if (value != actualDeskIndex)
                {
                    int oldDeskIndex = actualDeskIndex;
                    actualDeskIndex = value;
                    // Wraps around: with 3 desks, 3 becomes 0 and -1 becomes 2, which lets callers
                    // step with +1 and -1.
                    if (actualDeskIndex > DeskList.Count - 1) actualDeskIndex = 0;
                    if (actualDeskIndex < 0) actualDeskIndex = DeskList.Count - 1;
                    // An old index beyond the list, e.g. after the desk was deleted, becomes -1 so
                    // switchDesk does not try to release buttons of a desk that is gone.
                    if (oldDeskIndex > DeskList.Count - 1) oldDeskIndex = -1;
                    switchDesk(oldDeskIndex);
                }
            }
        }

        /// <summary>
        /// Read by the button and desk-list menu Opening handlers, which cancel their menus while
        /// this is false.
        /// </summary>
        private bool allowUserChanges = false;
        public bool AllowUserChanges
        {
            get { return allowUserChanges; }
            set
            {
                allowUserChanges = value;
            }
        }
        public bool EnableDeskPreloading { get; set; } = true;
        /// <summary>
        /// Forwards to the tooltip component; DeskButtonToolTip_Popup also reads it per button
        /// before showing text.
        /// </summary>
        public bool ShowButtonToolTips
        {
            get { return DeskButtonToolTip.Active; }
            set { DeskButtonToolTip.Active = value; }
        }

        /// <summary>
        /// Backing value of DeskLayout; the five derived properties below are set together in its
        /// setter and change only there.
        /// </summary>
        private eDeskLayout deskLayout = eDeskLayout.UNDEFINED;
        public int deskRowCount { get; private set; }
        public int deskColCount { get; private set; }
        public int deskButtonCount { get; private set; }
        public bool deskIsKlaviatur { get; private set; }
        /// <summary>
        /// Added to a key number before the modulo-12 lookup in getKlaviaturKeyParameter; only
        /// KEYBOARD_88 sets a non-zero value, -3.
        /// </summary>
        public int deskKlaviaturOffset { get; private set; }

        /// <summary>
        /// Hidden from designer serialization, so the designer never writes a layout into generated
        /// code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public eDeskLayout DeskLayout
        {
            get { return _getDeskLayout(); }
            set
            {
                // Outside the designer a control always has a real layout once this setter has
                // run.
                if (value == eDeskLayout.UNDEFINED && !this.DesignMode) throw new Exception("Desk Layout must be set! eDeskLayout.UNDEFINED is not supported!!!");
                if (value != deskLayout)
                {
                    HardwareConfigData.DeskSaveData dsd = null;
                    // On a change from a real layout, the existing desks are saved first and
                    // loaded back below through the conversion in _loadAllDesks;
                    // RefreshMidiFeedback(true) sends null so the host can switch off all LEDs of
                    // the old layout.
                    if (deskLayout != eDeskLayout.UNDEFINED)
                    {
                        dsd = SaveAllDesks();
                        RefreshMidiFeedback(true);
                    }
                    // refreshDeskList only records a pending refresh while DisableGUIUpdate is
                    // true, so the many intermediate rebuilds below do not redraw the list.
                    bool oldDisableGUIUpdate = DisableGUIUpdate;
                    DisableGUIUpdate = true;
                    // ForceSilent: no confirmation dialogs; DeskDeleteAll leaves one cleared desk,
                    // because DeskDelete never removes the last desk.
                    DeskDeleteAll(true, true);
                    deskLayout = value;
                    int deskColCount;
                    int deskRowCount;
                    int deskButtonCount;
                    bool isKlaviatur;
                    int klaviaturOffset;
                    // Filled into locals first because properties cannot be passed as out
                    // arguments.
                    GetDeskLayoutParameters(deskLayout, out deskColCount, out deskRowCount, out deskButtonCount, out isKlaviatur, out klaviaturOffset);
                    this.deskColCount = deskColCount;
                    this.deskRowCount = deskRowCount;
                    this.deskButtonCount = deskButtonCount;
                    this.deskIsKlaviatur = isKlaviatur;
                    this.deskKlaviaturOffset = klaviaturOffset;
                    // A fresh store sized for one desk; the old button objects are dropped and
                    // their data survives only in dsd.
                    pba = new ProgramButtonAssignements(deskButtonCount, this.GetText, deskButton_RightClick, deskButton_CheckedChanged, deskButton_DragDropFinished);
                    // Resized to one -1 entry per position of the new layout, because
                    // ProcessMidiInput and ProcessDeskButton_CheckedChanged index it by position.
                    ButtonONLastDesk.Clear();
                    while (ButtonONLastDesk.Count < deskButtonCount) ButtonONLastDesk.Add(-1);
                    // With saved data, the desks are rebuilt and converted to the new button count
                    // while the new layout is kept; on the first assignment there is nothing to
                    // restore and the list is only built.
                    if (dsd != null)
                    { _loadAllDesks(dsd, true); }
                    else
                    {
                        refreshDeskList();
                        buildAllDesks(true);
                    }
                    // Restores the caller's setting instead of forcing false, so a caller that
                    // disabled updates keeps them disabled.
                    DisableGUIUpdate = oldDisableGUIUpdate;
                }
                // Check Layout from Context Menu
                for (int i = 0; i < deskContextMenuStrip.Items.Count; i++)
                {
                    // Runs even when the value did not change, so the menu always shows exactly
                    // the current layout as checked.
                    if (deskContextMenuStrip.Items[i].GetType() == typeof(ToolStripMenuItem))
                    {
                        ToolStripMenuItem tmpMi = (ToolStripMenuItem)deskContextMenuStrip.Items[i];
                        if (tmpMi.Tag != null && tmpMi.Tag.GetType() == typeof(eDeskLayout))
                        {
                            if ((eDeskLayout)tmpMi.Tag == this.DeskLayout)
                                tmpMi.Checked = true;
                            else
                                tmpMi.Checked = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Throws until a layout is set, except in the designer, so code that reads DeskLayout
        /// never works with UNDEFINED.
        /// </summary>
        private eDeskLayout _getDeskLayout()
        {
            if (deskLayout == eDeskLayout.UNDEFINED && !this.DesignMode)
                throw new Exception("Desk Layout not set! Please first set DeskLayout value!");
            return deskLayout;
        }
        /// <summary>
        /// Case-insensitive, so "grid_8x8" parses; any other text is logged and GRID_8x8 is
        /// returned instead of throwing, which keeps loading going.
        /// </summary>
        private eDeskLayout getDeskLayoutFromString(string layout)
        {
            if (Enum.TryParse<eDeskLayout>(layout, true, out eDeskLayout eDeskLayout))
                return eDeskLayout;
            string DefaultLayout = "GRID_8x8";
            DebugLog.WriteLogException(new Exception("String \"" + layout + "\" could not be converted in eDeskLayout!"), null, LogLevel.ERROR);
            DebugLog.WriteLogEntry("DeskLayout wird angenommen: " + DefaultLayout, LogLevel.WARNING);
            return eDeskLayout.GRID_8x8;
        }
        /// <summary>
        /// Translates a layout into counts; buttonCount is always colCount * rowCount, e.g.
        /// GRID_8x4 gives 8 columns, 4 rows and 32 buttons. Keyboards are one row of keys, and
        /// UNDEFINED falls to the default with 0 buttons.
        /// </summary>
        private void GetDeskLayoutParameters(eDeskLayout layout, out int colCount, out int rowCount, out int buttonCount, out bool isKlaviatur, out int klaviaturOffset)
        {
            klaviaturOffset = 0;
            isKlaviatur = false;
            switch (layout)
            {
                case eDeskLayout.GRID_4x1: colCount = 4; rowCount = 1; break;
                case eDeskLayout.GRID_4x2: colCount = 4; rowCount = 2; break;
                case eDeskLayout.GRID_4x4: colCount = 4; rowCount = 4; break;
                case eDeskLayout.GRID_4x8: colCount = 4; rowCount = 8; break;
                case eDeskLayout.GRID_4x16: colCount = 4; rowCount = 16; break;

                case eDeskLayout.GRID_6x1: colCount = 6; rowCount = 1; break;
                case eDeskLayout.GRID_6x2: colCount = 6; rowCount = 2; break;
                case eDeskLayout.GRID_6x4: colCount = 6; rowCount = 4; break;
                case eDeskLayout.GRID_6x8: colCount = 6; rowCount = 8; break;
                case eDeskLayout.GRID_6x16: colCount = 6; rowCount = 16; break;

                case eDeskLayout.GRID_8x1: colCount = 8; rowCount = 1; break;
                case eDeskLayout.GRID_8x2: colCount = 8; rowCount = 2; break;
                case eDeskLayout.GRID_8x4: colCount = 8; rowCount = 4; break;
                case eDeskLayout.GRID_8x6: colCount = 8; rowCount = 6; break;
                case eDeskLayout.GRID_8x8: colCount = 8; rowCount = 8; break;
                case eDeskLayout.GRID_8x16: colCount = 8; rowCount = 16; break;

                case eDeskLayout.GRID_16x1: colCount = 16; rowCount = 1; break;
                case eDeskLayout.GRID_16x2: colCount = 16; rowCount = 2; break;
                case eDeskLayout.GRID_16x4: colCount = 16; rowCount = 4; break;
                case eDeskLayout.GRID_16x8: colCount = 16; rowCount = 8; break;
                case eDeskLayout.GRID_16x16: colCount = 16; rowCount = 16; break;

                case eDeskLayout.KEYBOARD_13: colCount = 13; rowCount = 1; isKlaviatur = true; break;
                case eDeskLayout.KEYBOARD_25: colCount = 25; rowCount = 1; isKlaviatur = true; break;
                case eDeskLayout.KEYBOARD_37: colCount = 37; rowCount = 1; isKlaviatur = true; break;
                case eDeskLayout.KEYBOARD_49: colCount = 49; rowCount = 1; isKlaviatur = true; break;
                case eDeskLayout.KEYBOARD_61: colCount = 61; rowCount = 1; isKlaviatur = true; break;
                case eDeskLayout.KEYBOARD_76: colCount = 76; rowCount = 1; isKlaviatur = true; klaviaturOffset = 0; break;
                // With offset -3, key number 4 maps to (4 - 3) % 12 = 1, the first black key of
                // the pattern in getKlaviaturKeyParameter.
                case eDeskLayout.KEYBOARD_88: colCount = 88; rowCount = 1; isKlaviatur = true; klaviaturOffset = -3; break;

                default: colCount = 0; rowCount = 0; break;
            }
            buttonCount = colCount * rowCount;
        }

        /// <summary>
        /// Integer division by the buttons per desk: with 64 buttons, flat index 130 lies on desk
        /// 2. It throws DivideByZeroException while no layout is set and deskButtonCount is 0.
        /// </summary>
        [DebuggerStepThrough()]
        public int GetDeskIndexFromButtonIndex(int btnIndex)
        {
            return btnIndex / deskButtonCount;
        }
        [DebuggerStepThrough()]
        internal int GetFirstDeskButtonIndex(int deskIndex) { return deskIndex * deskButtonCount; }
        [DebuggerStepThrough()]
        internal int GetButtonIndex(int deskIndex, int deskButtonIndex) { return GetFirstDeskButtonIndex(deskIndex) + deskButtonIndex; }

        /// <summary>
        /// Position of a flat index inside its desk: 130 - 128 = 2 with 64 buttons per desk.
        /// </summary>
        [DebuggerStepThrough()]
        public int GetDeskButtonIndex(int btnIndex)
        {
            int first = GetFirstDeskButtonIndex(GetDeskIndexFromButtonIndex(btnIndex));
            return btnIndex - first;
        }
        /// <summary>
        /// Columns run left to right in flat order: with 8 columns, desk position 19 is column 3
        /// (0-based).
        /// </summary>
        [DebuggerStepThrough()]
        internal int GetColumnIndex(int deskButtonIndex) { return deskButtonIndex % deskColCount; }
        /// <summary>
        /// With 8 columns, desk position 19 is row 2, which the grid shows as row letter C.
        /// </summary>
        [DebuggerStepThrough()]
        internal int GetRowIndex(int deskButtonIndex) { return deskButtonIndex / deskColCount; }
        [DebuggerStepThrough()]
        internal static string getRowChar(int rowIndex)
        {
            // Only 26 letters exist, so row 26 and up throw.
            if (rowIndex > 25) throw new ArgumentOutOfRangeException("rowIndex too big. getRowChar() implemented range: A..Z");
            byte[] chasc = System.Text.Encoding.ASCII.GetBytes("A");
            byte aAsAscii = chasc[0];
            // Adds the row to the ASCII code of "A": row 0 gives "A", row 2 gives "C".
            return System.Text.Encoding.ASCII.GetString(new byte[] { (byte)(aAsAscii + rowIndex) });
        }
        #endregion
        #region Desk Listenfunktionen

        /// <summary>
        /// Takes a list row index, not a desk index; they differ when VLJ or test desks are hidden.
        /// Selecting the row may already change ActualDeskIndex through SelectedIndexChanged, and
        /// the assignment that follows is then a no-op. Row indexes outside the list are ignored.
        /// </summary>
        private void showDesk(int deskListIndex)
        {
            if (listView1.InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has switched desks, so a
                // MIDI thread sees the new desk when the call returns.
                listView1.Invoke(new MethodInvoker(delegate () { showDesk(deskListIndex); }));
            }
            else
            {
                if ((deskListIndex >= 0) && (deskListIndex < listView1.Items.Count))
                {
                    if (!listView1.Items[deskListIndex].Selected)
                    {
                        listView1.Items[deskListIndex].Selected = true;
                    }
                    ActualDeskIndex = DeskListIndexToDeskIndex(deskListIndex);
                }
            }
        }
        /// <summary>
        /// Moves forward through the visible rows with wrap-around; does nothing when no row is
        /// selected or jumpDistance is below 1.
        /// </summary>
        public void ShowNextDesk(int jumpDistance = 1)
        {
            if (listView1.InvokeRequired)
            {
                listView1.Invoke(new MethodInvoker(delegate () { ShowNextDesk(jumpDistance); }));
            }
            else
            {
                int idx = GetNextDeskListIndex(jumpDistance);
                if (idx >= 0)
                    showDesk(idx);
            }
        }
        private int GetNextDeskListIndex(int jumpDistance = 1)
        {
            // Returns -1 for "no move" in the same way as an empty selection, and callers skip -1.
            if (jumpDistance < 1) { return -1; }
            if (listView1.SelectedIndices.Count > 0)
            {
                // Wraps at the end: with 5 rows, row 4 plus 1 gives row 0.
                return (listView1.SelectedIndices[0] + jumpDistance) % listView1.Items.Count;
            }
            else
            {
                return -1;
            }
        }
        public void ShowPrevDesk(int jumpDistance = 1)
        {
            if (listView1.InvokeRequired)
            {
                listView1.Invoke(new MethodInvoker(delegate () { ShowPrevDesk(jumpDistance); }));
            }
            else
            {
                int idx = GetPrevDeskListIndex(jumpDistance);
                if (idx >= 0)
                    showDesk(idx);
            }
        }
        private int GetPrevDeskListIndex(int jumpDistance = 1)
        {
            if (jumpDistance < 1) { return -1; }
            if (listView1.SelectedIndices.Count > 0)
            {
                // C# % keeps the sign of the left operand, so row 0 minus 1 with 5 rows gives -1,
                // which the next line turns into 4.
                int tmpIdx = (listView1.SelectedIndices[0] - jumpDistance) % listView1.Items.Count;
                if (tmpIdx < 0) tmpIdx += listView1.Items.Count;
                return tmpIdx;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Row Tags hold desk indexes, set in refreshDeskList; -1 comes back for rows that do not
        /// exist, and GetDeskFeedbackColor turns that into black.
        /// </summary>
        private int DeskListIndexToDeskIndex(int DeskListIndex)
        {
            if (DeskListIndex >= 0 && DeskListIndex < listView1.Items.Count)
            {
                return (int)listView1.Items[DeskListIndex].Tag;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Selects the row of a desk without re-entering the ActualDeskIndex setter:
        /// SelectedIndexChanged is unhooked while Selected is set. A hidden desk has no row, and
        /// then nothing changes.
        /// </summary>
        private void selectDesk(int deskIndex)
        {
            if (listView1.InvokeRequired)
            {
                listView1.Invoke(new MethodInvoker(delegate () { selectDesk(deskIndex); }));
            }
            else
            {
                for (int i = 0; i < listView1.Items.Count; i++)
                {
                    if ((int)listView1.Items[i].Tag == deskIndex)
                    {
                        if (listView1.Items[i].Selected) break;
                        listView1.SelectedIndexChanged -= listView1_SelectedIndexChanged;
                        listView1.Items[i].Selected = true;
                        listView1.SelectedIndexChanged += listView1_SelectedIndexChanged;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Removes the desk's DeskInfo and its panel at the same position, which relies on panels
        /// staying in DeskList order; pba must already be shortened by the caller. An invalid index
        /// throws.
        /// </summary>
        private void deleteDesk(int deskIndex, bool DisableGUIUpdate = false)
        {
            if (listView1.InvokeRequired)
            {
                listView1.Invoke(new MethodInvoker(delegate () { deleteDesk(deskIndex, DisableGUIUpdate); }));
            }
            else
            {
                if (deskIndex >= 0 && deskIndex < DeskList.Count)
                {
                    DeskList.RemoveAt(deskIndex);
                    if (deskPanelContainer.Controls.Count > deskIndex)
                        deskPanelContainer.Controls.RemoveAt(deskIndex);
                    refreshDeskList();
                    return;
                }
                throw new IndexOutOfRangeException("deskIndex out of range: " + deskIndex.ToString());
            }
        }

        /// <summary>
        /// Pads the image list with transparent squares until index exists, then puts the colored
        /// square there. On an empty list, index 2 adds three transparent images and replaces the
        /// third, so each row's ImageIndex can equal its row number.
        /// </summary>
        private void GenerateFeedbackColorToImageList(int index, Color clr, int size, ref ImageList ilist)
        {
            // Generate Bitmaps
            Bitmap glyphColored = new Bitmap(size, size);
            Graphics g1 = Graphics.FromImage(glyphColored);
            g1.FillRectangle(
                new SolidBrush(clr),
                0,
                0,
                glyphColored.Width,
                glyphColored.Height
            );

            Bitmap glyphTransparent = new Bitmap(size, size);
            Graphics g2 = Graphics.FromImage(glyphTransparent);
            g2.FillRectangle(
                new SolidBrush(Color.Transparent),
                0,
                0,
                glyphTransparent.Width,
                glyphTransparent.Height
            );

            // Images.Add appends, so a slot can only be assigned once enough images exist.
            while (ilist.Images.Count <= index)
                ilist.Images.Add(glyphTransparent);
            ilist.Images[index] = glyphColored;
        }

        /// <summary>
        /// Rebuilds the visible rows in place, reusing existing items and trimming extras, then
        /// restores the selection and the shown desk. While GUI updates are disabled it only
        /// records that a refresh is pending.
        /// </summary>
        private void refreshDeskList()
        {
            if (DisableGUIUpdate)
            {
                refreshDeskListAtEnablingGUIUpdate = true;
                return;
            }

            if (listView1.InvokeRequired)
            {
                listView1.Invoke(new MethodInvoker(delegate () { refreshDeskList(); }));
            }
            else
            {
                listView1.BeginUpdate();
                listView1.SmallImageList = listViewImageList;
                // The desk index of the selected row, not the row number, so the same desk can be
                // reselected after rows appear, disappear or move.
                int selIdx = -1;
                if (listView1.SelectedItems.Count > 0)
                {
                    selIdx = (int)listView1.SelectedItems[0].Tag;
                }
                int count = 0;
                for (int i = 0; i < DeskList.Count; i++)
                {
                    bool addToDeskList = true;
                    // A desk that is both a VLJ and a test desk is shown when either checkbox is
                    // on; desks with neither flag are always shown.
                    if (DeskList[i].isVLJDesk && DeskList[i].isTestDesk)
                    {
                        addToDeskList = chkBoxShowVLJ.Checked || chkBoxShowTest.Checked;
                    }
                    else if (DeskList[i].isVLJDesk)
                    {
                        addToDeskList = chkBoxShowVLJ.Checked;
                    }
                    else if (DeskList[i].isTestDesk)
                    {
                        addToDeskList = chkBoxShowTest.Checked;
                    }

                    if (addToDeskList)
                    {
                        // The text uses the desk index, so numbers skip hidden desks: desk 3 named
                        // "Main" shows "3: Main" even in row 1.
                        string s2 = i.ToString() + ": " + DeskList[i].Name;
                        if (count >= listView1.Items.Count)
                        {
                            listView1.Items.Add(s2);
                        }
                        else
                        {
                            listView1.Items[count].Text = s2;
                        }
                        // The square is as tall as the row so it fills the row's image slot. Mono lays
                        // out no rows inside BeginUpdate (an empty rectangle): then the image list's height.
                        GenerateFeedbackColorToImageList(count, DeskList[i].FeedbackColor, Math.Max(listView1.GetItemRect(count).Height, listViewImageList.ImageSize.Height), ref listViewImageList);
                        // Image slot and row number match because GenerateFeedbackColorToImageList
                        // was just called with the row number.
                        listView1.Items[count].ImageIndex = count;
                        // The Tag is what every other method uses to map a row back to its desk.
                        listView1.Items[count].Tag = i;
                        count++;
                    }
                }
                // Removes rows left over from a longer list, from the end so lower indexes stay
                // valid.
                while (listView1.Items.Count > count)
                {
                    listView1.Items.RemoveAt(listView1.Items.Count - 1);
                }
                listView1.EndUpdate();
                // An empty selection selects the first row, which also sets ActualDeskIndex
                // through showDesk.
                if (listView1.SelectedItems.Count == 0)
                {
                    showDesk(0);
                }

                // Resize ListView Width columns and splitter
                listView1.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
                // A few pixels are added beyond the content width; the ColumnWidthChanged handler
                // then moves the splitter to fit.
                listView1.Columns[0].Width += 3;
                // force ActualDeskIndex-Update and Middleboard switch
                if (listView1.SelectedItems.Count > 0)
                {
                    // If the desk that was selected before still has a row, that row is selected
                    // again and ActualDeskIndex follows it. If not, the row picked by showDesk(0)
                    // stays selected.
                    if (selIdx >= 0)
                    {
                        if ((int)listView1.SelectedItems[0].Tag == selIdx)
                        {
                            ActualDeskIndex = (int)listView1.SelectedItems[0].Tag;
                        }
                        else
                        {
                            foreach (ListViewItem lvi in listView1.Items)
                            {
                                if ((int)lvi.Tag == selIdx)
                                {
                                    lvi.Selected = true;
                                    ActualDeskIndex = (int)lvi.Tag;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        ActualDeskIndex = (int)listView1.SelectedItems[0].Tag;
                    }
                }
                else
                {
                    // No row could be selected, e.g. every desk hidden, so the LEDs are refreshed
                    // here because no desk switch will do it.
                    RefreshMidiFeedback();
                }

                showDeskPanel(ActualDeskIndex);
            }
        }

        #endregion

        #region program DeskButtons functions
        /// <summary>
        /// Disabled controls receive no mouse events, so a right-click on a disabled DeskButton
        /// reaches this panel. The child under the pointer is found here and gets its button menu,
        /// with the point converted from panel to button coordinates through screen coordinates.
        /// </summary>
        private void flowLayoutPanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // is Valid Desk
                if (ActualDeskIndex >= 0 && ActualDeskIndex < deskPanelContainer.Controls.Count)
                    if (deskPanelContainer.Controls[ActualDeskIndex].GetType() == typeof(FlowLayoutPanelFlickerFree))
                    {
                        // is Valid Desk Panel
                        FlowLayoutPanelFlickerFree flp = (FlowLayoutPanelFlickerFree)deskPanelContainer.Controls[ActualDeskIndex];
                        // Only direct children are returned, which here are buttons and header
                        // labels.
                        Control child = flp.GetChildAtPoint(e.Location);
                        if (child != null)
                            if (!child.Enabled)
                                // Clicked on a valid button?!?
                                if (child.GetType() == typeof(DeskButton))
                                {
                                    DeskButton btnInstance = (DeskButton)child;
                                    ContextMenuStrip cms = generateButtonContextMenuStrip(btnInstance);
                                    if (cms != null)
                                        cms.Show(btnInstance, btnInstance.PointToClient(flp.PointToScreen(e.Location)));
                                }
                    }
            }
        }

        /// <summary>
        /// Handed to pba for every button as its right-click handler; it opens the same menu that
        /// disabled buttons get through flowLayoutPanel_MouseUp.
        /// </summary>
        private void deskButton_RightClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DeskButton btn = (DeskButton)sender;
                ContextMenuStrip cms = generateButtonContextMenuStrip(btn);
                if (cms != null)
                    cms.Show((DeskButton)sender, e.X, e.Y);
            }
        }
        private ContextMenuStrip generateButtonContextMenuStrip(DeskButton btn)
        {
            // A new menu per click, so the enabled states reflect the button as it is now. The Tag
            // carries the button so each item handler finds it through GetCurrentParent().Tag.
            ContextMenuStrip cms = new ContextMenuStrip()
            {
                Tag = btn,
                ShowImageMargin = false
            };

            // Cms_Opening cancels the menu while user changes are not allowed.
            cms.Opening += Cms_Opening;


            // The items that act on a program (cut, copy, delete, usages, edit) are enabled only
            // for a programmed button.
            bool isProgrammed = pba.GetButtonIsProgrammed(btn.ButtonIndex);
            bool isChecked = pba.GetButtonCheckedState(btn.ButtonIndex);

            ToolStripMenuItem tsmi;

            tsmi = new ToolStripMenuItem
            {
                Text = "Einstellungen",
                Enabled = true,
            };
            tsmi.Click += Tsmi_Settings_Click;
            cms.Items.Add(tsmi);

            cms.Items.Add(new ToolStripSeparator());

            tsmi = new ToolStripMenuItem
            {
                Text = "Ausschneiden",
                Enabled = isProgrammed
            };
            tsmi.Click += Tsmi_Cut_Click;
            cms.Items.Add(tsmi);

            tsmi = new ToolStripMenuItem
            {
                Text = "Kopieren",
                Enabled = isProgrammed
            };
            tsmi.Click += Tsmi_Copy_Click;
            cms.Items.Add(tsmi);

            // Enabled only while the clipboard holds data under the "DeskButtonSaveData" format
            // written by cut and copy.
            tsmi = new ToolStripMenuItem
            {
                Text = "Einfügen",
                Enabled = Clipboard.ContainsData("DeskButtonSaveData")
            };
            tsmi.Click += Tsmi_Paste_Click;
            cms.Items.Add(tsmi);

            cms.Items.Add(new ToolStripSeparator());

            tsmi = new ToolStripMenuItem
            {
                Text = "Löschen",
                Enabled = isProgrammed,
            };
            tsmi.Click += Tsmi_Del_Click;
            cms.Items.Add(tsmi);

            cms.Items.Add(new ToolStripSeparator());

            tsmi = new ToolStripMenuItem
            {
                Text = "Zeige Verwendungen",
                Enabled = isProgrammed && (GetProgramUsages != null)
            };
            tsmi.Click += Tsmi_ShowUsages_Click;
            cms.Items.Add(tsmi);

            cms.Items.Add(new ToolStripSeparator());

            tsmi = new ToolStripMenuItem
            {
                Text = "Bearbeite Programm",
                Enabled = isProgrammed
            };
            tsmi.Click += Tsmi_EditPgm_Click;
            cms.Items.Add(tsmi);

            return cms;
        }

        /// <summary>
        /// A menu is still built for each click, but it never opens while allowUserChanges is
        /// false.
        /// </summary>
        private void Cms_Opening(object sender, CancelEventArgs e)
        {
            if (!allowUserChanges)
                e.Cancel = true;
        }

        /// <summary>
        /// A right-click on a desk button asks its panel for the layout menu too: the button shows
        /// its own menu, so the layout menu opens only on the free desk.
        /// </summary>
        private void DeskContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // SourceControl is the desk panel whose menu was triggered; Cursor.Position is in
            // screen coordinates and is converted to the panel's coordinates before the hit test.
            Control flp = deskContextMenuStrip.SourceControl;
            if (flp.GetChildAtPoint(flp.PointToClient(Cursor.Position)) is DeskButton)
                e.Cancel = true;
        }

        /// <summary>
        /// Static because pba is static; any caller can read a button's data without a Desk
        /// instance once a layout is set.
        /// </summary>
        public static ProgramButtonSaveData.ProgramButtonSaveData GetButtonSaveData(int buttonIndex)
        {
            return pba.GetButtonSaveData(buttonIndex);
        }

        /// <summary>
        /// Opens the settings dialog for one button after a permission request. A toggle button
        /// that is on is hit first so its program is not left running while it is edited, and the
        /// dialog is told it was active. Afterwards the button is hit again when its on state
        /// differs from the dialog's ActivateButton, in both the changed and the unchanged path.
        /// </summary>
        private void EditDeskButtonSettings(int buttonIndex)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.EDIT_DESK_BUTTON_SETTINGS))
            { return; }
            ProgramButtonSaveData.ProgramButtonSaveData pbsd = GetButtonSaveData(buttonIndex);
            EnigmaGUI.DeskButtonSettings f = new EnigmaGUI.DeskButtonSettings(pbsd, GetText, pba.GetButtonInstance(buttonIndex));
            f.GetSlaveBitmap += GetSlaveBitmap;
            f.IsBuildinProgram += IsBuildinProgram;
            if (pbsd.Mode == DeskButtonMode.Toggle && pba.GetButtonCheckedState(buttonIndex))
            {
                f.ActivateButton = true;
                pba.HitButton(buttonIndex); // Um noch aktives Programm zu beenden!
            }
            f.ShowDialog();
            if (f.DataChanged)
            {
                DialogResult dr;
                // Asking only makes sense when other buttons share this button's position set and
                // the programming hash really changed; otherwise only this button is updated.
                if (pba.GetButtonIsProgrammed(buttonIndex) && pba.GetSameButtonPositionIndicesList(buttonIndex).Count > 1)
                {
                    if (pba.GetNewButtonInfo(buttonIndex, pbsd).ProgrammingHash != pba.GetNewButtonInfo(buttonIndex, f.GetData()).ProgrammingHash)
                    {
                        // Yes updates every button that matched the old programming through
                        // UpdateButtonProgram; No reassigns this button only. The default button
                        // is No.
                        dr = MessageBox.Show("Sollen die Änderungen für alle, zuvor gleichen, Buttons übernommen werden?\n" +
                                                "JA: Alle Buttons, die vor der Änderung gleich waren, werhalten die neuen Einstellungen\n" +
                                                "Nein: Nur dieser eine Button erhält die neuen Einstellungen", "Für alle übernehmen?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    }
                    else
                        dr = DialogResult.No;
                }
                else
                { dr = DialogResult.No; }

                // Buttons on several desks may be rebuilt below, so redraws are held back and the
                // caller's setting restored afterwards.
                var oldDisableGUIUpdate = DisableGUIUpdate;
                DisableGUIUpdate = true;
                switch (dr)
                {
                    case DialogResult.Yes: UpdateButtonProgram(GetDeskIndexFromButtonIndex(buttonIndex), GetDeskButtonIndex(buttonIndex), f.GetData()); break;
                    case DialogResult.No: AssignButtonProgram(GetDeskIndexFromButtonIndex(buttonIndex), GetDeskButtonIndex(buttonIndex), f.GetData()); break;
                }
                // Runs before the on state is restored, so a preview from the dialog does not
                // overlap with the restarted program.
                f.killPreviewProgram();

                if (f.GetData().Mode == DeskButtonMode.Toggle && pba.GetButtonCheckedState(buttonIndex) != f.ActivateButton)
                    pba.HitButton(buttonIndex);

                // Every desk holding one of the same-position buttons is rebuilt so all copies
                // show the new text and size.
                foreach (int i in pba.GetSameButtonPositionIndicesList(buttonIndex))
                {
                    buildDesk(GetDeskIndexFromButtonIndex(i), true, true);
                }

                DisableGUIUpdate = oldDisableGUIUpdate;
            }
            else
            {
                // Unchanged data still needs the preview stopped and the toggle state restored,
                // because the button was hit before the dialog opened.
                f.killPreviewProgram();
                if (f.GetData().Mode == DeskButtonMode.Toggle && pba.GetButtonCheckedState(buttonIndex) != f.ActivateButton)
                    pba.HitButton(buttonIndex);
            }
        }

        private void Tsmi_Settings_Click(object sender, EventArgs e)
        {
            var btn = ((DeskButton)((ToolStripMenuItem)sender).GetCurrentParent().Tag);
            EditDeskButtonSettings(btn.ButtonIndex);
        }

        /// <summary>
        /// Stores the button's data on the clipboard, then clears the button; ClearButton requests
        /// the permission a second time.
        /// </summary>
        private void Tsmi_Cut_Click(object sender, EventArgs e)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }
            DeskButton btnInstance = ((DeskButton)((ToolStripMenuItem)sender).GetCurrentParent().Tag);
            int btnIndex = btnInstance.ButtonIndex;
            // Written under a custom format name so the paste item can test for exactly this kind
            // of data.
            Clipboard.SetData("DeskButtonSaveData", GetBtnSaveData(btnIndex));
            ClearButton(btnIndex);
            // Clearing changes the LED of this position, so feedback is sent at once.
            giveMidiFeedback(btnIndex);
        }

        private void Tsmi_Copy_Click(object sender, EventArgs e)
        {
            DeskButton btnInstance = ((DeskButton)((ToolStripMenuItem)sender).GetCurrentParent().Tag);
            int btnIndex = btnInstance.ButtonIndex;
            Clipboard.SetData("DeskButtonSaveData", GetBtnSaveData(btnIndex));
        }

        private void Tsmi_Paste_Click(object sender, EventArgs e)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }
            // The clipboard object is cast back to save data; null ends the paste without a
            // change.
            ProgramButtonSaveData.ProgramButtonSaveData pbsd = (ProgramButtonSaveData.ProgramButtonSaveData)Clipboard.GetData("DeskButtonSaveData");
            if (pbsd != null)
            {
                DeskButton btnInstance = ((DeskButton)((ToolStripMenuItem)sender).GetCurrentParent().Tag);
                int btnIndex = btnInstance.ButtonIndex;
                SetBtnSaveData(btnIndex, pbsd);
                giveMidiFeedback(btnIndex);
            }
        }
        private ProgramButtonSaveData.ProgramButtonSaveData GetBtnSaveData(int btnIndex)
        {
            return pba.GetButtonSaveData(btnIndex);
        }
        /// <summary>
        /// A null value means an empty slot and is skipped, so assigning a desk from saved data
        /// leaves empty slots unprogrammed.
        /// </summary>
        private void SetBtnSaveData(int btnIndex, ProgramButtonSaveData.ProgramButtonSaveData psd)
        {
            if (psd != null)
            {
                // Goes through AssignButtonProgram so the button also gets the current desk button
                // size.
                AssignButtonProgram(GetDeskIndexFromButtonIndex(btnIndex), GetDeskButtonIndex(btnIndex), psd);
            }
        }

        /// <summary>
        /// Holds back redraws while the button is cleared; ClearButton performs its own permission
        /// request as well.
        /// </summary>
        private void Tsmi_Del_Click(object sender, EventArgs e)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }
            DeskButton btnInstance = ((DeskButton)((ToolStripMenuItem)sender).GetCurrentParent().Tag);

            int btnIndex = btnInstance.ButtonIndex;

            // Alle Buttons mit dieser Position löschen
            DisableGUIUpdate = true;
            ClearButton(btnIndex);
            DisableGUIUpdate = false;
        }
        /// <summary>
        /// Public entry that checks the permission on every call before the store clears the
        /// button.
        /// </summary>
        public void ClearButton(int btnIndex)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }
            pba.ClearButton(btnIndex);
        }

        /// <summary>
        /// Needs both a save-data object and the usages callback; the result is shown in a modal
        /// usages form.
        /// </summary>
        private void Tsmi_ShowUsages_Click(object sender, EventArgs e)
        {
            ProgramButtonSaveData.ProgramButtonSaveData pbsd = GetButtonSaveData(((DeskButton)((ToolStripMenuItem)sender).GetCurrentParent().Tag).ButtonIndex);
            if (GetProgramUsages != null && pbsd != null)
            {
                HardwareConfigData.cHardwareConfigData.ProgramUsageResult pur = GetProgramUsages(pbsd.CategoryNo, pbsd.GroupNo, pbsd.PgmNo);
                eucUsagesForm.UsagesForm uf = new eucUsagesForm.UsagesForm();
                uf.ShowDialog(this, pur);
            }
        }

        /// <summary>
        /// Raised by the "Bearbeite Programm" item with the button's save data, so the host can
        /// open its program editor.
        /// </summary>
        public event EditProgramEventHandler EditProgramClick;
        protected virtual void OnEditProgramClick(EditProgramEventArgs e)
        {
            EditProgramClick?.Invoke(this, e);
        }

        private void Tsmi_EditPgm_Click(object sender, EventArgs e)
        {
            DeskButton btn = ((DeskButton)((ToolStripMenuItem)sender).GetCurrentParent().Tag);
            OnEditProgramClick(new EditProgramEventArgs(GetButtonSaveData(btn.ButtonIndex)));
        }

        /// <summary>
        /// Sets the program on exactly one flat index and applies the resolved button size, since a
        /// newly programmed button may not have been sized yet.
        /// </summary>
        public void AssignButtonProgram(int deskIndex, int deskButtonIndex, ProgramButtonSaveData.ProgramButtonSaveData pbsd)
        {
            int ButtonIndex = GetButtonIndex(deskIndex, deskButtonIndex);

            pba.SetProgramToButton(ButtonIndex, pbsd);
            pba.SetButtonSize(ButtonIndex, GetActualDeskButtonSize());
        }

        /// <summary>
        /// Unlike AssignButtonProgram this goes through UpdateProgramToButton, the Yes path of the
        /// "apply to all" question. The button's on state is read first because the update resets
        /// it, and it is set back afterwards.
        /// </summary>
        public void UpdateButtonProgram(int deskIndex, int deskButtonIndex, ProgramButtonSaveData.ProgramButtonSaveData pbsd)
        {
            int ButtonIndex = GetButtonIndex(deskIndex, deskButtonIndex);

            bool isChecked = pba.GetButtonCheckedState(ButtonIndex);

            pba.UpdateProgramToButton(ButtonIndex, pbsd);
            pba.SetButtonSize(ButtonIndex, GetActualDeskButtonSize());

            // Nach Update die Checked-Property wieder auf den vorigen Wert setzen!
            if (isChecked)
            { pba.SetButtonCheckedState(ButtonIndex, true, false); }

        }
        /// <summary>
        /// Returns the positions pba reports for a category, group and program combination.
        /// </summary>
        public List<int> GetProgramAssignements(int category, int group, int pgmNo)
        {
            return pba.GetProgramButtonPosIndicies(category, group, pgmNo);
        }
        public int DeskAdd(DeskInfo deskInfo, bool SwitchToDesk = true)
        {
            return _deskAddAchtungAufpassen(deskInfo, SwitchToDesk);
        }
        /// <summary>
        /// Position is clamped into 0..Count, so the default int.MaxValue appends. pba is grown to
        /// the new total button count, the desk's panel is built and the desk shown if asked. Only
        /// the layout conversion passes explicit positions.
        /// </summary>
        private int _deskAddAchtungAufpassen(DeskInfo deskInfo, bool SwitchToDesk = true, int Position = 2147483647)
        {
            if (Position > DeskList.Count) Position = DeskList.Count;
            if (Position < 0) Position = 0;
            DeskList.Insert(Position, deskInfo);
            // The list is refreshed before the store grows and before the panel exists; under
            // disabled GUI updates this only marks a pending refresh.
            refreshDeskList();
            pba.AddButtons(DeskList.Count * deskButtonCount);
            buildDesk(Position);
            if (SwitchToDesk) ActualDeskIndex = Position;
            return Position;
        }


        /// <summary>
        /// Clears every button of one desk. Without ForceSilent it asks first, but only when at
        /// least one button is programmed; it returns true when the desk was cleared and false when
        /// the user said no.
        /// </summary>
        public bool DeskClear(int DeskNo, bool ForceSilent = false)
        {
            int realIndex = GetButtonIndex(DeskNo, 0);
            bool clearTest = true;
            if (!ForceSilent)
            {
                // Stops at the first programmed button, which is enough to decide whether to ask.
                for (int i = 0; i < deskButtonCount; i++)
                {
                    if (pba.GetButtonIsProgrammed(realIndex + i))
                    {
                        clearTest = false;
                        break;
                    }
                }
            }

            DialogResult dr = DialogResult.Yes;
            if (!clearTest)
                dr = MessageBox.Show("Es befinden sich noch programmierte Buttons auf dem Desk.\nSollen wirklich alle Buttons auf dem Desk gelöscht werden?", "Alle Buttons löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);

            if (dr == DialogResult.Yes)
            {
                for (int i = 0; i < deskButtonCount; i++)
                {
                    pba.ClearButton(realIndex + i);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Two passes: every panel is unbuilt and removed first, then desks are deleted from the
        /// last to the first so the indexes of desks still waiting are not shifted. Since
        /// DeskDelete keeps the last desk, exactly one cleared desk remains when the list was not
        /// empty.
        /// </summary>
        public void DeskDeleteAll(bool ForceSilent = false, bool disableGUIUpdate = false)
        {
            var oldDisableGUIUpdate = DisableGUIUpdate;
            DisableGUIUpdate = true;

            // First unbuild all Desks!
            showLoadStatus("Clearing Desks", null, 0);
            for (int i = 0; i < DeskList.Count; i++)
            {
                showLoadStatus(null, "Desk " + i.ToString() + " of " + DeskList.Count.ToString() + Environment.NewLine + DeskList[i].Name);
                unbuildDesk(i);
                showLoadStatus(null, null, ((double)(i + 1d) / (double)DeskList.Count));
            }
            // Panels are removed here in one go, so deleteDesk below finds no panel at its index
            // and removes only the DeskInfo.
            deskPanelContainer.Controls.Clear();

            // Then delete the Desks
            int counter = 1;
            int deskCount = DeskList.Count;

            showLoadStatus("Deleting Desks", null, 0);
            // Counting down keeps index i valid after each removal.
            for (int i = DeskList.Count - 1; i >= 0; i--)
            {
                showLoadStatus(null, "Desk " + counter.ToString() + " of " + deskCount.ToString() + Environment.NewLine + DeskList[i].Name);
                DeskDelete(i, ForceSilent, disableGUIUpdate);
                showLoadStatus(null, null, ((double)(counter) / (double)deskCount));
                counter++;
            }
            hideLoadStatus();

            refreshDeskList();
            DisableGUIUpdate = oldDisableGUIUpdate;
        }

        /// <summary>
        /// Clears a desk and, if it is not the only one, removes its button block from pba and the
        /// desk itself; the last remaining desk is only cleared. Without ForceSilent the user is
        /// told that desk 0 cannot be deleted.
        /// </summary>
        public void DeskDelete(int DeskNo, bool ForceSilent = false, bool disableGUIUpdate = false)
        {
            var oldDisableGUIUpdate = DisableGUIUpdate;
            DisableGUIUpdate = true;
            if (DeskClear(DeskNo, ForceSilent))
            {
                if (DeskList.Count > 1)
                {
                    // The button block goes first, so the store already matches the shorter
                    // DeskList when deleteDesk refreshes the list.
                    pba.RemoveButtons(GetButtonIndex(DeskNo, 0), deskButtonCount);
                    deleteDesk(DeskNo, disableGUIUpdate);
                }
                else
                {
                    if (!ForceSilent)
                        MessageBox.Show("Desk 0 kann nicht gelöscht werden!", "Desk löschen", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
            // Pulls the shown desk back inside the list, e.g. deleting the last of 4 desks while
            // it is shown moves the view to desk 2.
            if (ActualDeskIndex > DeskList.Count - 1) ActualDeskIndex = DeskList.Count - 1;
            DisableGUIUpdate = oldDisableGUIUpdate;
        }

        /// <summary>
        /// Changes the name and redraws the list; the index must be a valid desk.
        /// </summary>
        public void DeskRename(int DeskNo, string name)
        {
            DeskList[DeskNo].Name = name;
            refreshDeskList();
        }
        /// <summary>
        /// Swaps two desks by content: button programs are exchanged position by position, and the
        /// DeskInfo fields are copied across into the existing objects instead of swapping the list
        /// entries. Both desks need existing panels, otherwise nothing happens.
        /// </summary>
        public void DeskExchange(int DeskNo1, int DeskNo2)
        {
            // Move NICHT anwenden, da hiermit die Midifeedback-Farben verschwinden!!!

            // Check Plausibility
            if (DeskNo1 == DeskNo2) return;
            if (DeskNo1 < 0 || DeskNo1 > DeskList.Count - 1) return;
            if (DeskNo2 < 0 || DeskNo2 > DeskList.Count - 1) return;
            if (DeskNo1 >= deskPanelContainer.Controls.Count) return;
            if (DeskNo2 >= deskPanelContainer.Controls.Count) return;
            if (deskPanelContainer.Controls[DeskNo1].GetType() != typeof(FlowLayoutPanelFlickerFree)) return;
            if (deskPanelContainer.Controls[DeskNo2].GetType() != typeof(FlowLayoutPanelFlickerFree)) return;

            var oldDisableGUIUpdate = DisableGUIUpdate;
            DisableGUIUpdate = true;

            int btnIndex1 = GetButtonIndex(DeskNo1, 0);
            int btnIndex2 = GetButtonIndex(DeskNo2, 0);

            // Exchange Buttons in ProgramButtonAssignements
            for (int i = 0; i < deskButtonCount; i++)
            {
                // Position i of one desk pairs with position i of the other, so the grid
                // arrangement is kept.
                pba.ExchangeProgram(btnIndex1 + i, btnIndex2 + i);
            }
            // Two independent copies are taken first, because writing into the first desk's object
            // would otherwise overwrite data still needed for the second.
            DeskInfo di1_save = new DeskInfo();
            DeskList[DeskNo1].CopyTo(ref di1_save);
            DeskInfo di2_to_1 = new DeskInfo();
            DeskList[DeskNo2].CopyTo(ref di2_to_1);
            DeskInfo di1_to_2 = DeskList[DeskNo1];
            di2_to_1.CopyTo(ref di1_to_2);
            DeskInfo di2_save = DeskList[DeskNo2];
            di1_save.CopyTo(ref di2_save);

            refreshDeskList();
            // The moved desk is now at DeskNo2, so the view follows it.
            ActualDeskIndex = DeskNo2;

            DisableGUIUpdate = oldDisableGUIUpdate;
        }

        public string GetDeskName(int DeskIndex)
        {
            if (DeskIndex < 0 || DeskIndex >= DeskList.Count)
                return string.Empty;
            else
                return DeskList[DeskIndex].Name;
        }

        /// <summary>
        /// Finds a desk by Equals on DeskInfo, which lets VLJ callers pass the objects from
        /// GetVirtualLJDesks. When none matches, the error is logged and 0 returned, so callers
        /// then act on desk 0.
        /// </summary>
        public int GetDeskIndex(DeskInfo di)
        {
            for (int i = 0; i < DeskList.Count; i++)
            {
                if (DeskList[i].Equals(di))
                    return i;
            }
            DebugLog.WriteLogEntry("Error in Desk.GetDeskIndex:\ndi = " + di, LogLevel.ERROR);
            return 0;
        }
        /// <summary>
        /// Only detects re-entry for logging; it does not stop a second call.
        /// </summary>
        bool binSchonDrinInDeskButtonCheckedChanged = false;
        /// <summary>
        /// Called by pba when a button turns on or off. The work is queued instead of done here so
        /// start and stop commands reach the host one at a time and in order; then the worker is
        /// started or woken.
        /// </summary>
        private void deskButton_CheckedChanged(int btnIndex, bool Checked)
        {
            if (binSchonDrinInDeskButtonCheckedChanged)
            {
                DebugLog.WriteLogEntry("bin schon drin! Multipler Aufruf!!!", LogLevel.ERROR);
            }
            binSchonDrinInDeskButtonCheckedChanged = true;

            // The index and new state are captured now, so the queued action does not depend on
            // the button's state at the time it runs.
            Action act = new Action(() =>
            {
                ProcessDeskButton_CheckedChanged(btnIndex, Checked);
            });

            if (act != null)
                StartStopProgramQueue.Enqueue(act);
            else
            { DebugLog.WriteLogEntry("act was null!", LogLevel.ERROR); }


            if (StartStopProgramThread != null)
            {
                switch (StartStopProgramThread.ThreadState)
                {
                    // A thread created with IsBackground = true reports Background together with
                    // Unstarted before its first start.
                    case System.Threading.ThreadState.Unstarted:
                    case System.Threading.ThreadState.Background | System.Threading.ThreadState.Unstarted:
                        StartStopProgramThread.Start();
                        break;
                    // A running background thread reports just Background, because Running is the
                    // zero flag; WaitSleepJoin covers the worker blocked in Sleep or in a lock.
                    case System.Threading.ThreadState.Background:
                    case System.Threading.ThreadState.WaitSleepJoin:
                    case System.Threading.ThreadState.Background | System.Threading.ThreadState.WaitSleepJoin:
                        // The lock pairs with the worker setting the flag, so the worker is
                        // interrupted only once it has really decided to sleep, and the flag is
                        // cleared with the interrupt.
                        lock (StartStopProgramThreadIsInSleepLockObject)
                            if (StartStopProgramThreadIsInSleep)
                            {
                                StartStopProgramThread.Interrupt();
                                StartStopProgramThreadIsInSleep = false;
                            }
                        break;
                    // Any other state is only logged; the action stays queued and runs on a later
                    // wake-up.
                    default:
                        DebugLog.WriteLogEntry("StartStopProgramThread unhandled ThreadState: " + StartStopProgramThread.ThreadState.ToString(), LogLevel.ERROR);
                        break;
                }
            }
            else
            { DebugLog.WriteLogEntry("StartStopProgramQueue Polling Thread is null!", LogLevel.ERROR); }

            binSchonDrinInDeskButtonCheckedChanged = false;
        }
        /// <summary>
        /// Runs on the worker thread. On turns call the start delegate, off turns call the stop
        /// delegate, both with a Desk source holding desk, position and mode. Afterwards LED
        /// feedback is sent for every button at the same position set.
        /// </summary>
        private void ProcessDeskButton_CheckedChanged(int btnIndex, bool Checked)
        {
            ProgramButtonSaveData.ProgramButtonSaveData pbsd = pba.GetButtonSaveData(btnIndex);
            DeskButton.DeskButtonLastCheckDevice lastCheckDevice = pba.GetButtonLastCheckDevice(btnIndex);

            if (Checked)
            {
                if (delegateStartProgram != null)
                { delegateStartProgram(new cProgramEngine.ActivePgmSource(cProgramEngine.ActivePgmSource.SourceType.Desk, GetDeskIndexFromButtonIndex(btnIndex), GetDeskButtonIndex(btnIndex), (int)pbsd.Mode), pbsd.CategoryNo, pbsd.GroupNo, pbsd.PgmNo, pbsd.LayerNo, pbsd.TriggerNo, pbsd.StepTime, pbsd.FadeTime, pbsd.DimmingLevel, pbsd.IgnoreMasterDimmer, pbsd.IgnoreSpeedOverride, pbsd.Repetitions, pbsd.KillOtherProgramsMode); }
                // Only mouse and MIDI presses are recorded; check states set from program-engine
                // events do not move the remembered desk.
                if (lastCheckDevice == DeskButton.DeskButtonLastCheckDevice.Mouse || lastCheckDevice == DeskButton.DeskButtonLastCheckDevice.Midi)
                // Memorize last (only last!) activated Desk
                {
                    // Indexed by position in the desk: button 130 with 64 per desk writes desk 2
                    // into entry 2.
                    ButtonONLastDesk[GetDeskButtonIndex(btnIndex)] = GetDeskIndexFromButtonIndex(btnIndex);
                }
            }
            else
            {
                if (lastCheckDevice == DeskButton.DeskButtonLastCheckDevice.Mouse || lastCheckDevice == DeskButton.DeskButtonLastCheckDevice.Midi)
                // Forget last activated Desk
                {
                    // Cleared before the stop call, so a MIDI key-off arriving meanwhile falls
                    // back to the shown desk.
                    ButtonONLastDesk[GetDeskButtonIndex(btnIndex)] = -1;
                }

                if (delegateStopProgram != null)
                { delegateStopProgram(new cProgramEngine.ActivePgmSource(cProgramEngine.ActivePgmSource.SourceType.Desk, GetDeskIndexFromButtonIndex(btnIndex), GetDeskButtonIndex(btnIndex), (int)pbsd.Mode), pbsd.CategoryNo, pbsd.GroupNo, pbsd.PgmNo, pbsd.LayerNo, pbsd.TriggerNo, pbsd.StepTime, pbsd.FadeTime, pbsd.DimmingLevel, pbsd.IgnoreMasterDimmer, pbsd.IgnoreSpeedOverride, pbsd.Repetitions); }
            }
            // One program can sit on several buttons; all of them get LED feedback, because their
            // lit state may have changed together.
            foreach (int btnIdx in pba.GetSameButtonPositionIndicesList(btnIndex))
            {
                giveMidiFeedback(btnIdx);
            }
        }
        /// <summary>
        /// Worker loop of the static queue: it drains all queued actions in FIFO order, one at a
        /// time, and sleeps without a timeout when the queue is empty until a producer interrupts
        /// it. An exception from one action is logged and the loop continues with the next.
        /// </summary>
        private static void startStopProgramThreadMethod()
        {
            try
            {
                while (true)
                {
                    try
                    {
                        if (StartStopProgramQueue != null)
                        {
                            while (!StartStopProgramQueue.IsEmpty)
                            {
                                Action act;
                                // TryDequeue can only miss if another consumer took the item; this
                                // worker is the only consumer, and a miss is just logged and
                                // retried.
                                bool ret = StartStopProgramQueue.TryDequeue(out act);
                                if (ret)
                                {
                                    if (act != null)
                                        act();
                                    else
                                    { DebugLog.WriteLogEntry("act was null!", LogLevel.ERROR); }
                                }
                                else
                                {
                                    DebugLog.WriteLogEntry("StartStopProgramQueue.TryDequeue failed! Trying again...", LogLevel.WARNING);
                                }
                            }
                        }
                        else
                        { DebugLog.WriteLogEntry("StartStopProgramQueue was null!", LogLevel.ERROR); }
                    }
                    catch (Exception ex)
                    {
                        DebugLog.WriteLogException(ex, "Unexpected Error:", LogLevel.ERROR);
                    }
                    try
                    {
                        // Skips sleeping if new actions arrived during the drain.
                        if (StartStopProgramQueue.IsEmpty)
                        {
                            // The flag is set before sleeping; an Interrupt that arrives between
                            // here and Sleep stays pending and ends the Sleep at once. The queue
                            // is checked again under the lock: an action queued after the check
                            // above finds no sleeping thread to wake.
                            bool sleep;
                            lock (StartStopProgramThreadIsInSleepLockObject)
                                sleep = StartStopProgramThreadIsInSleep = StartStopProgramQueue.IsEmpty;
                            if (sleep)
                                Thread.Sleep(System.Threading.Timeout.Infinite);
                        }
                    }
                    catch (ThreadInterruptedException)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only by an exception outside the inner try blocks; the worker then ends
                // and later actions are only queued.
                DebugLog.WriteLogException(ex, "Unexpected Error:", LogLevel.ERROR);
            }
        }

        /// <summary>
        /// Applies a finished drag. Copy and Link copy a button's program onto the target, or drop
        /// external save data on it, optionally opening the settings dialog. Move exchanges the
        /// programs of two buttons. All cases need the cut/paste permission and a target button
        /// index of 0 or more.
        /// </summary>
        private void deskButton_DragDropFinished(object sender, DeskButton.DeskButtonDragDropEventArgs e)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }
            switch (e.DragDropEffect)
            {
                case DragDropEffects.Copy:
                case DragDropEffects.Link:
                    {
                        // A source index of 0 or more means the drag came from another desk
                        // button; otherwise only the data object in Pbsd describes the source.
                        if (e.SourceData.ButtonIndex >= 0 && e.DestinationData.ButtonIndex >= 0)
                        {
                            ProgramButtonSaveData.ProgramButtonSaveData pbsd = pba.GetButtonSaveData(e.SourceData.ButtonIndex);
                            SetBtnSaveData(e.DestinationData.ButtonIndex, pbsd);
                            giveMidiFeedback(e.SourceData.ButtonIndex);
                            giveMidiFeedback(e.DestinationData.ButtonIndex);
                        }
                        else if (e.SourceData.Pbsd != null && e.DestinationData.ButtonIndex >= 0)
                        {
                            // External data is accepted only with a program number other than 0,
                            // or when it points to the master category and group, which therefore
                            // may use program 0.
                            if (e.SourceData.Pbsd.PgmNo != 0 || (e.SourceData.Pbsd.CategoryNo == cMasterPrograms.MASTER_CATEGORY && e.SourceData.Pbsd.GroupNo == cMasterPrograms.MASTER_GROUP))
                            {
                                SetBtnSaveData(e.DestinationData.ButtonIndex, e.SourceData.Pbsd);
                                giveMidiFeedback(e.DestinationData.ButtonIndex);
                                if (Settings.Actual.DBS_AutoShowAfterDragToDesk)
                                    EditDeskButtonSettings(e.DestinationData.ButtonIndex);
                            }
                        }
                    }
                    break;

                case DragDropEffects.Move:
                    {
                        if (e.SourceData.ButtonIndex >= 0 && e.DestinationData.ButtonIndex >= 0)
                        {
                            pba.ExchangeProgram(e.SourceData.ButtonIndex, e.DestinationData.ButtonIndex);
                            // A temporary button that was held while being moved would keep its
                            // target on, so the target is switched off without changing the
                            // source.
                            if (e.SourceData.ButtonIsChecked && e.SourceData.ButtonMode == DeskButtonMode.Temporary)
                            {
                                pba.SetButtonCheckedState(e.DestinationData.ButtonIndex, false, false);
                            }
                            giveMidiFeedback(e.SourceData.ButtonIndex);
                            giveMidiFeedback(e.DestinationData.ButtonIndex);
                        }
                        else if (e.SourceData.Pbsd != null && e.DestinationData.ButtonIndex >= 0)
                        {
                            if (e.SourceData.Pbsd.PgmNo != 0 || (e.SourceData.Pbsd.CategoryNo == cMasterPrograms.MASTER_CATEGORY && e.SourceData.Pbsd.GroupNo == cMasterPrograms.MASTER_GROUP))
                            {
                                SetBtnSaveData(e.DestinationData.ButtonIndex, e.SourceData.Pbsd);
                                giveMidiFeedback(e.DestinationData.ButtonIndex);
                            }
                        }
                    }
                    break;
            }
        }
        #endregion
        #region init and build functions
        /// <summary>
        /// Position in the list of programmed buttons that anchors the next Virtual LJ step; -1
        /// after VirtualLJInit makes the next step start over. It is one value for the whole
        /// control, shared by all VLJ desks.
        /// </summary>
        int vljMasterIndex;
        /// <summary>
        /// Ping-pong direction: false walks up through the buttons, true walks down.
        /// </summary>
        bool virtualLJPingPongDirection = false;

        /// <summary>
        /// Program-engine callback after a program was started. Only programs started from a desk
        /// light a button, found from the source's desk index and position; the call is moved to
        /// the UI thread first.
        /// </summary>
        public void ActiveProgramAdded(object source, ProgramChangeEventArgs e)
        {
            if (e.AfterChangeProgram == null)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    ActiveProgramAdded(source, e);
                }));
                return;
            }

            lock (lockObjectActiveProgramAdded)
            {
                if (e.AfterChangeProgram.SourceInfo.Type == cProgramEngine.ActivePgmSource.SourceType.Desk)
                {
                    int btnIndex = GetButtonIndex(e.AfterChangeProgram.SourceInfo.Info1, e.AfterChangeProgram.SourceInfo.Info2);
                    // Sets the on state from the engine's side; programs started by other sources
                    // change no button here.
                    pba.SetButtonCheckedState(btnIndex, true, true);
                }
            }
        }

        /// <summary>
        /// Program-engine callback after a program ended. Every button whose programming matches
        /// the ended program is switched off and its LEDs refreshed; for desk-started programs the
        /// button mode must match as well.
        /// </summary>
        public void ActiveProgramRemoved(object source, ProgramChangeEventArgs e)
        {
            if (e.BeforeChangeProgram == null)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    ActiveProgramRemoved(source, e);
                }));
                return;
            }

            lock (lockObjectActiveProgramRemoved)
            {
                // The match uses the program's settings, not the source, so buttons on other desks
                // with identical programming also go off.
                ProgramButtonInfo.EqualityParameters equalityParameters = new ProgramButtonInfo.EqualityParameters()
                {
                    CategoryNo = e.BeforeChangeProgram.Category,
                    GroupNo = e.BeforeChangeProgram.Group,
                    PgmNo = e.BeforeChangeProgram.PgmNo,
                    LayerNo = (int)e.BeforeChangeProgram.Layer,
                    TriggerNo = (int)e.BeforeChangeProgram.Trigger.Mode,
                    StepTime = e.BeforeChangeProgram.StepTime,
                    FadeTime = e.BeforeChangeProgram.FadeTime,
                    DimmingLevel = e.BeforeChangeProgram.DimmingLevel,
                    Repetitions = e.BeforeChangeProgram.Repetitions
                };
                if (e.BeforeChangeProgram.SourceInfo.Type == cProgramEngine.ActivePgmSource.SourceType.Desk)
                {
                    equalityParameters.ButtonMode = (DeskButtonMode)e.BeforeChangeProgram.SourceInfo.Info3;
                }

                // The returned values index pba's list of program buttons, not flat button
                // indexes; uncheckFoundButtons maps them back.
                List<int> foundIndices = pba.FindSameButtons(equalityParameters); // Irgendwelche Kreuz-und-Quer-Bank-Kombinationen...)
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate ()
                    {
                        uncheckFoundButtons(foundIndices);
                    }));
                    return;
                }
                uncheckFoundButtons(foundIndices);
            }
        }

        /// <summary>
        /// Program-engine callback when one program replaces another. Buttons that match the old
        /// program are switched off, except the one that started the new program, so it stays on.
        /// </summary>
        public void ActiveProgramChanged(object source, ProgramChangeEventArgs e)
        {
            if (e.BeforeChangeProgram == null || e.AfterChangeProgram == null)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    ActiveProgramChanged(source, e);
                }));
                return;
            }

            lock (lockObjectActiveProgramChanged)
            {
                ProgramButtonInfo.EqualityParameters equalityParameters = new ProgramButtonInfo.EqualityParameters()
                {
                    CategoryNo = e.BeforeChangeProgram.Category,
                    GroupNo = e.BeforeChangeProgram.Group,
                    PgmNo = e.BeforeChangeProgram.PgmNo,
                    LayerNo = (int)e.BeforeChangeProgram.Layer,
                    TriggerNo = (int)e.BeforeChangeProgram.Trigger.Mode,
                    StepTime = e.BeforeChangeProgram.StepTime,
                    FadeTime = e.BeforeChangeProgram.FadeTime,
                    DimmingLevel = e.BeforeChangeProgram.DimmingLevel,
                    Repetitions = e.BeforeChangeProgram.Repetitions
                };
                List<int> foundIndices = pba.FindSameButtons(equalityParameters); // Irgendwelche Kreuz-und-Quer-Bank-Kombinationen...)
                if (e.AfterChangeProgram.SourceInfo.Type == cProgramEngine.ActivePgmSource.SourceType.Desk)
                {
                    int deskIndex = e.AfterChangeProgram.SourceInfo.Info1;
                    int deskButtonIndex = e.AfterChangeProgram.SourceInfo.Info2;
                    int buttonIndex = GetButtonIndex(deskIndex, deskButtonIndex);

                    // Only the first entry whose position set contains the starting button is
                    // removed, and the search stops there.
                    for (int i = 0; i < foundIndices.Count; i++)
                    {
                        if (pba.GetSameButtonPositionIndicesListFromprogramButtonListIndex(foundIndices[i]).Contains(buttonIndex))
                        {
                            foundIndices.RemoveAt(i);
                            break;
                        }
                    }
                }
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate ()
                    {
                        uncheckFoundButtons(foundIndices);
                    }));
                    return;
                }
                uncheckFoundButtons(foundIndices);
            }
        }
        /// <summary>
        /// Each value is an index into pba's program button list; it is switched off there, and
        /// every flat button index mapped to it gets LED feedback.
        /// </summary>
        private void uncheckFoundButtons(List<int> foundIndices)
        {
            foreach (int i in foundIndices)
            {
                pba.UncheckButton(i);
                foreach (int m in pba.GetSameButtonPositionIndicesListFromprogramButtonListIndex(i))
                {
                    giveMidiFeedback(m);
                }
            }
        }

        /// <summary>
        /// Refreshes the list, re-shows the current desk and rebuilds its panel with GUI updates
        /// held back during the rebuild.
        /// </summary>
        public void RefreshDesk()
        {
            refreshDeskList();
            switchDesk();
            DisableGUIUpdate = true;
            buildDesk(ActualDeskIndex, true, true);
            DisableGUIUpdate = false;
        }
        /// <summary>
        /// Switches the visible desk. Each button of the old desk has its mouse press released on
        /// the UI thread so no button stays held while hidden; then the list row, the panel and the
        /// LEDs follow the current desk.
        /// </summary>
        private void switchDesk(int oldDeskIndex = -1)
        {
            if (oldDeskIndex >= 0)
            {
                int firstBtn = GetFirstDeskButtonIndex(oldDeskIndex);
                int lastBtn = firstBtn + deskButtonCount - 1;
                for (int i = firstBtn; i <= lastBtn; i++)
                {
                    DeskButton deskBtn = pba.GetButtonInstance(i);
                    // The ActualDeskIndex setter can be reached from MIDI and engine threads, so
                    // each button is released on the thread that owns it.
                    if (deskBtn.InvokeRequired)
                    {
                        deskBtn.Invoke(new Action(() =>
                        {
                            deskBtn.DeskButton_ForceMouseRelease();
                        }));
                    }
                    else
                    {
                        deskBtn.DeskButton_ForceMouseRelease();
                    }
                }
            }
            // A desk index beyond the list has no row to select.
            if (actualDeskIndex < DeskList.Count)
            {
                selectDesk(ActualDeskIndex);
            }

            showDeskPanel(actualDeskIndex);
            RefreshMidiFeedback();
        }

        #endregion
        #region DeskLayout

        /// <summary>
        /// Switching headers rebuilds every desk panel, because header labels are created while the
        /// buttons are added.
        /// </summary>
        public bool ShowGridHeaders
        {
            get { return _showGridHeaders; }
            set
            {
                if (value != _showGridHeaders)
                {
                    _showGridHeaders = value;

                    // Update ContextMenu Strip
                    foreach (var tsmi in deskContextMenuStrip.Items)
                    {
                        if (((ToolStripMenuItem)tsmi).Name == "DeskLayoutToolStripMenueItem_ShowGridHeaders")
                        {
                            ((ToolStripMenuItem)tsmi).Checked = _showGridHeaders;
                            break;
                        }
                    }

                    // Redraws are held back for the rebuild and switched on again afterwards.
                    DisableGUIUpdate = true;
                    buildAllDesks(true);
                    DisableGUIUpdate = false;

                    OnShowGridHeadersChanged(new EventArgs());
                }
            }
        }

        public event EventHandler ShowGridHeadersChanged;

        protected virtual void OnShowGridHeadersChanged(EventArgs e)
        {
            ShowGridHeadersChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Alternates rounding down and up of the fractional keyboard header margin from one column
        /// to the next, so the headers do not drift away from the keys; column 0 resets it.
        /// </summary>
        bool toggleHeaderMargin = false;

        /// <summary>
        /// No left margin, so the row label sits against the panel edge and the first button
        /// follows it.
        /// </summary>
        private Padding _generateGridRowHeaderMargin(DeskButton deskBtnInstance)
        {
            return new Padding(0, deskBtnInstance.Margin.Top, deskBtnInstance.Margin.Right, deskBtnInstance.Margin.Bottom);
        }
        /// <summary>
        /// For grids each header copies the button's left and right margin, so it sits exactly
        /// above its button. For keyboards the headers are half a button wide and placed by
        /// computed margins; colIndex is then required and its absence throws.
        /// </summary>
        private Padding _generateGridColHeaderMargin(DeskButton deskBtnInstance, bool isKlaviatur, int colIndex = -1, int klaviaturOffset = 0)
        {
            if (isKlaviatur)
            {
                if (colIndex < 0)
                {
                    ArgumentOutOfRangeException aoore = new ArgumentOutOfRangeException(nameof(colIndex), colIndex, "Beim Klaviatur-Layout muss colIndex angegeben werden!!!");
                    DebugLog.WriteLogException(aoore, null, LogLevel.ERROR);
                    throw aoore;
                }
                // Half of the space left when a half-width header sits in half a button slot.
                // Width 80 with margins 3 and 3: (86 / 2 - 40) / 2 = 1.5, which the next steps
                // round to 1 and 2 by turns.
                double deltaBtnMarginToGridHeaderRaster = ((deskBtnInstance.Width + (deskBtnInstance.DefaultMargin.Left + deskBtnInstance.DefaultMargin.Right)) / 2.0d - _generateGridColWidth(deskBtnInstance, isKlaviatur)) / 2d;
                int marginLeft;
                if (colIndex == 0)
                {
                    toggleHeaderMargin = false;
                }
                if (toggleHeaderMargin)
                {   // Margin wird aufgerundet!
                    marginLeft = (int)Math.Ceiling(deltaBtnMarginToGridHeaderRaster);
                }
                else
                {   // Margin wird abgerundet!
                    marginLeft = (int)Math.Floor(deltaBtnMarginToGridHeaderRaster);
                }
                toggleHeaderMargin = !toggleHeaderMargin;

                // First: Show Header Label (+ spacer?)
                if (colIndex == 0)
                {
                    // Centers the first header on the first key: with width 80, left margin 3 and
                    // header width 40, 40 + 3 - 20 = 23.
                    int g0LeftMargin = (deskBtnInstance.Width / 2 + deskBtnInstance.DefaultMargin.Left) - (_generateGridColWidth(deskBtnInstance, isKlaviatur) / 2);
                    return new Padding(g0LeftMargin, 0, marginLeft, deskBtnInstance.Margin.Bottom);
                }
                else
                {
                    bool isBlackKey, blackKeyBigLeftMargin;
                    // Header columns are 0-based while key numbers start at 1, hence colIndex + 1.
                    getKlaviaturKeyParameter(colIndex + 1, klaviaturOffset, out isBlackKey, out blackKeyBigLeftMargin);
                    if (blackKeyBigLeftMargin)
                    {
                        // Before the black keys flagged by getKlaviaturKeyParameter the header
                        // gets an extra slot of one header width plus two margins.
                        return new Padding(marginLeft + _generateGridColWidth(deskBtnInstance, true) + marginLeft + marginLeft, 0, marginLeft, deskBtnInstance.Margin.Bottom);
                    }
                    else
                    {
                        return new Padding(marginLeft, 0, marginLeft, deskBtnInstance.Margin.Bottom);
                    }
                }
            }
            return new Padding(deskBtnInstance.Margin.Left, 0, deskBtnInstance.Margin.Right, deskBtnInstance.Margin.Bottom);
        }

        /// <summary>
        /// The corner square has no left or top margin, so it lines up with the row labels below
        /// it.
        /// </summary>
        private Padding _generateGridEdgeDummyHeaderMargin(DeskButton deskBtnInstance)
        {
            return new Padding(0, 0, deskBtnInstance.Margin.Right, deskBtnInstance.Margin.Bottom);
        }

        private int _generateGridColWidth(DeskButton deskBtnInstance, bool isKlaviatur)
        {
            if (isKlaviatur)
            {
                // Keyboard headers are half a button wide, 80 gives 40; the cast drops any half
                // pixel.
                return (int)(deskBtnInstance.Width / 2d);
            }
            else
            {
                return deskBtnInstance.Width;
            }
        }

        private int _generateGridRowHeight(DeskButton deskBtnInstance)
        {
            return deskBtnInstance.Height;
        }

        private void removeDeskButtonsFromFlowLayoutPanel(FlowLayoutPanelFlickerFree flp)
        {
            flp.Controls.Clear();
        }

        /// <summary>
        /// Fills a desk panel, starting with the pba button at firstDeskButton. Grids add buttons
        /// row by row with flow breaks after the last column. Keyboards place black keys in a row
        /// above the white keys and use margins to push them between the whites. MIDI feedback is
        /// paused while the buttons move, and colHeaders is refilled even when headers are hidden.
        /// </summary>
        private void addDeskButtonsToFlowLayoutPanel(FlowLayoutPanelFlickerFree flp, int firstDeskButton)
        {
            if (pba == null)
                return;

            bool oldDisableMidiFeedback = disableMidiFeedback;
            disableMidiFeedback = true;

            flp.Controls.Clear();
            // The desk's first button is the size reference for all margins; without it nothing is
            // added.
            DeskButton deskBtnInstance = pba.GetButtonInstance(firstDeskButton);

            // -- Lokale Definition für häufig auftretende Aufrufe... -------
            string actualRowHeaderText;


            // Adds the corner square and one numbered header per column, shown only when headers
            // are on, with a flow break after the last header so buttons start on a new line. The
            // labels are stored either way so SetDeskButtonSize can resize them.
            void addColHeaders(int colCount)
            {
                int contentWidth = 0; // nur Testing
                // Read again because the grid case below moves this variable from button to
                // button.
                deskBtnInstance = pba.GetButtonInstance(firstDeskButton);

                if (deskBtnInstance == null)
                    return;

                // Add Corner square
                Label tmpLabel = new Label()
                {
                    Text = "",
                    AutoSize = false,
                    Width = gridHeaderHeight,
                    Height = gridHeaderHeight,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Margin = _generateGridEdgeDummyHeaderMargin(deskBtnInstance),
                    Tag = JalnoVia.Themes.IGNORE_THEME_TAG
                };
                if (_showGridHeaders)
                {
                    contentWidth += (tmpLabel.Margin.Left + tmpLabel.Width + tmpLabel.Margin.Right);
                    flp.Controls.Add(tmpLabel);
                    flp.SetFlowBreak(tmpLabel, false);
                }
                // Cleared here and not in the caller, so a rebuild starts with only the labels of
                // this panel.
                colHeaders.Clear();
                // Add Headers
                for (int i = 0; i < colCount; i++)
                {
                    tmpLabel = new Label()
                    {
                        Text = (i + 1).ToString(),
                        AutoSize = false,
                        Width = _generateGridColWidth(deskBtnInstance, deskIsKlaviatur),
                        Height = gridHeaderHeight,
                        TextAlign = ContentAlignment.MiddleCenter,
                        Margin = _generateGridColHeaderMargin(deskBtnInstance, deskIsKlaviatur, i, deskKlaviaturOffset),
                        BackColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DGVColumnHeaderFore),
                        ForeColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DGVColumnHeaderBack),
                        Tag = JalnoVia.Themes.IGNORE_THEME_TAG
                    };
                    // Stored before the visibility check, so colHeaders always has one label per
                    // header column.
                    colHeaders.Add(tmpLabel);
                    contentWidth += (tmpLabel.Margin.Left + tmpLabel.Width + tmpLabel.Margin.Right);
                    if (_showGridHeaders)
                        flp.Controls.Add(colHeaders.Last());
                }
                if (_showGridHeaders)
                    flp.SetFlowBreak(colHeaders.Last(), true);
                // Clear row headers
                rowHeaders.Clear();
            }

            // Always sets the row letter that addKey puts into GridPositionText; the label itself
            // is added only when headers are on.
            void addRowHeader(string text)
            {
                actualRowHeaderText = text;
                // Add row-header
                if (_showGridHeaders)
                {
                    Label tmpLabel = new Label()
                    {
                        Text = actualRowHeaderText,
                        AutoSize = false,
                        Width = gridHeaderHeight,
                        Height = _generateGridRowHeight(deskBtnInstance),
                        TextAlign = ContentAlignment.MiddleCenter,
                        Margin = _generateGridRowHeaderMargin(deskBtnInstance),
                        BackColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DGVColumnHeaderFore),
                        ForeColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DGVColumnHeaderBack),
                        Tag = JalnoVia.Themes.IGNORE_THEME_TAG
                    };
                    rowHeaders.Add(tmpLabel);
                    flp.Controls.Add(tmpLabel);
                }
            }

            // Moves one pba button into the panel. deskBtnIndex is the position in the desk, while
            // gridPositionColumn only names it: position 13 on KEYBOARD_37 in row "B", column 1,
            // shows "B2".
            void addKey(int deskBtnIndex, int gridPositionColumn, Padding margin)
            {
                DeskButton deskBtn = pba.GetButtonInstance(firstDeskButton + deskBtnIndex);
                if (deskBtn == null)
                    return;

                // The margin is what places the key, because the flow panel adds controls one
                // after another.
                deskBtn.Margin = margin; // location.X = margin.Left, location.Y = margin.Top
                deskBtn.GridPositionText = actualRowHeaderText + (gridPositionColumn + 1).ToString();
                // A placeholder text makes the tooltip track the button; DeskButtonToolTip_Popup
                // replaces it with the button's own text when shown.
                DeskButtonToolTip.SetToolTip(deskBtn, " ");
                JalnoVia.Themes.SetControlColor(deskBtn);
                deskBtn.RefreshBitmaps();
                flp.Controls.Add(deskBtn);
            }

            void addNewLine()
            {
                // Breaks after the last control added, so it needs at least one control in the
                // panel.
                flp.SetFlowBreak(flp.Controls[flp.Controls.Count - 1], true);
            }

            // Currently the same as a plain line break between keyboard rows.
            void addLineSeparator()
            {
                addNewLine();
            }
            // ------ Lokale Definition für häufig auftretende Aufrufe..........

            if (deskBtnInstance == null)
                return;

            // DefaultMarginen benutzen, da Margin.Left nach dem Hinzufügen im FlowLayoutPanel auf +3 (bei Default-Einstellung) erhöht wird!
            Padding plainMargin = new Padding()
            {
                Top = deskBtnInstance.DefaultMargin.Top,
                Left = deskBtnInstance.DefaultMargin.Left,
                Bottom = deskBtnInstance.DefaultMargin.Bottom,
                Right = deskBtnInstance.DefaultMargin.Right
            };
            // Moves the first black key right by half a button plus one more margin, so it lands
            // between the first two white keys: width 80 and margins 3 give 3 * 2 + 40 = 46.
            Padding marginRightWhiteKeys = new Padding()
            {
                Top = deskBtnInstance.DefaultMargin.Top,
                Left = deskBtnInstance.DefaultMargin.Left * 2 + deskBtnInstance.Width / 2,
                Bottom = deskBtnInstance.DefaultMargin.Bottom,
                Right = deskBtnInstance.DefaultMargin.Right
            };
            // Skips one white key slot before a black key that follows a gap: 3 + 80 + 3 + 3 = 89
            // for width 80 and margins 3.
            Padding marginBlackKeys = new Padding()
            {
                Top = deskBtnInstance.DefaultMargin.Top,
                Left = deskBtnInstance.DefaultMargin.Left + deskBtnInstance.Width + deskBtnInstance.DefaultMargin.Right + deskBtnInstance.DefaultMargin.Left,
                Bottom = deskBtnInstance.DefaultMargin.Bottom,
                Right = deskBtnInstance.DefaultMargin.Right
            };

            // Each keyboard case adds its black keys in one row, then its white keys in the row
            // below. Longer keyboards are split into blocks of rows A, B, C, D so each block fits
            // the column headers.
            switch (DeskLayout)
                {
                    // KEYBOARD_37 : C;C#;D;D#;E;F;F#;G;G#;A;A#;H;C
                    //              WHITEKEYS: C,D,E,F,G,A,H
                    //              BLACKKEYS: C#,D#,F#,G#,A#
                    case eDeskLayout.KEYBOARD_13:

                        // One octave: black keys at positions 1, 3, 6, 8 and 10 above the white
                        // keys 0, 2, 4, 5, 7, 9, 11 and 12.
                        addColHeaders(13);

                        addRowHeader("A");
                        addKey(1, 1, marginRightWhiteKeys);
                        addKey(3, 3, plainMargin);
                        addKey(6, 6, marginBlackKeys);
                        addKey(8, 8, plainMargin);
                        addKey(10, 10, plainMargin);
                        addNewLine();

                        addRowHeader("A");
                        addKey(0, 0, plainMargin);
                        addKey(2, 2, plainMargin);
                        addKey(4, 4, plainMargin);
                        addKey(5, 5, plainMargin);
                        addKey(7, 7, plainMargin);
                        addKey(9, 9, plainMargin);
                        addKey(11, 11, plainMargin);
                        addKey(12, 12, plainMargin);
                        break;

                        /////////////////////////// Extensions ///////////////////////////
                    case eDeskLayout.KEYBOARD_25:

                        // Two octaves in one block of 25 header columns.
                        addColHeaders(25);

                        addRowHeader("A");
                        addKey(1, 1, marginRightWhiteKeys);
                        addKey(3, 3, plainMargin);
                        addKey(6, 6, marginBlackKeys);
                        addKey(8, 8, plainMargin);
                        addKey(10, 10, plainMargin);
                        addKey(13, 13, marginBlackKeys);
                        addKey(15, 15, plainMargin);
                        addKey(18, 18, marginBlackKeys);
                        addKey(20, 20, plainMargin);
                        addKey(22, 22, plainMargin);
                        addNewLine();

                        addRowHeader("A");
                        addKey(0, 0, plainMargin);
                        addKey(2, 2, plainMargin);
                        addKey(4, 4, plainMargin);
                        addKey(5, 5, plainMargin);
                        addKey(7, 7, plainMargin);
                        addKey(9, 9, plainMargin);
                        addKey(11, 11, plainMargin);
                        addKey(12, 12, plainMargin);
                        addKey(14, 14, plainMargin);
                        addKey(16, 16, plainMargin);
                        addKey(17, 17, plainMargin);
                        addKey(19, 19, plainMargin);
                        addKey(21, 21, plainMargin);
                        addKey(23, 23, plainMargin);
                        addKey(24, 24, plainMargin);
                        break;

                    case eDeskLayout.KEYBOARD_37:

                        // Three one-octave blocks under 13 header columns; the position in the
                        // desk keeps counting while the named column restarts per block.
                        addColHeaders(13);

                        addRowHeader("A");
                        addKey(1, 1, marginRightWhiteKeys);
                        addKey(3, 3, plainMargin);
                        addKey(6, 6, marginBlackKeys);
                        addKey(8, 8, plainMargin);
                        addKey(10, 10, plainMargin);
                        addNewLine();

                        addRowHeader("A");
                        addKey(0, 0, plainMargin);
                        addKey(2, 2, plainMargin);
                        addKey(4, 4, plainMargin);
                        addKey(5, 5, plainMargin);
                        addKey(7, 7, plainMargin);
                        addKey(9, 9, plainMargin);
                        addKey(11, 11, plainMargin);
                        addLineSeparator();

                        addRowHeader("B");
                        addKey(13, 1, marginRightWhiteKeys);
                        addKey(15, 3, plainMargin);
                        addKey(18, 6, marginBlackKeys);
                        addKey(20, 8, plainMargin);
                        addKey(22, 10, plainMargin);
                        addNewLine();

                        addRowHeader("B");
                        addKey(12, 0, plainMargin);
                        addKey(14, 2, plainMargin);
                        addKey(16, 4, plainMargin);
                        addKey(17, 5, plainMargin);
                        addKey(19, 7, plainMargin);
                        addKey(21, 9, plainMargin);
                        addKey(23, 11, plainMargin);
                        addLineSeparator();

                        addRowHeader("C");
                        addKey(25, 1, marginRightWhiteKeys);
                        addKey(27, 3, plainMargin);
                        addKey(30, 6, marginBlackKeys);
                        addKey(32, 8, plainMargin);
                        addKey(34, 10, plainMargin);
                        addNewLine();

                        addRowHeader("C");
                        addKey(24, 0, plainMargin);
                        addKey(26, 2, plainMargin);
                        addKey(28, 4, plainMargin);
                        addKey(29, 5, plainMargin);
                        addKey(31, 7, plainMargin);
                        addKey(33, 9, plainMargin);
                        addKey(35, 11, plainMargin);
                        addKey(36, 12, plainMargin);
                        break;

                    case eDeskLayout.KEYBOARD_49:

                        // Two two-octave blocks followed by a one-octave block.
                        addColHeaders(25);

                        addRowHeader("A");
                        addKey(1, 1, marginRightWhiteKeys);
                        addKey(3, 3, plainMargin);
                        addKey(6, 6, marginBlackKeys);
                        addKey(8, 8, plainMargin);
                        addKey(10, 10, plainMargin);
                        addKey(13, 13, marginBlackKeys);
                        addKey(15, 15, plainMargin);
                        addKey(18, 18, marginBlackKeys);
                        addKey(20, 20, plainMargin);
                        addKey(22, 22, plainMargin);
                        addNewLine();

                        addRowHeader("A");
                        addKey(0, 0, plainMargin);
                        addKey(2, 2, plainMargin);
                        addKey(4, 4, plainMargin);
                        addKey(5, 5, plainMargin);
                        addKey(7, 7, plainMargin);
                        addKey(9, 9, plainMargin);
                        addKey(11, 11, plainMargin);
                        addKey(12, 12, plainMargin);
                        addKey(14, 14, plainMargin);
                        addKey(16, 16, plainMargin);
                        addKey(17, 17, plainMargin);
                        addKey(19, 19, plainMargin);
                        addKey(21, 21, plainMargin);
                        addKey(23, 23, plainMargin);
                        addLineSeparator();

                        addRowHeader("B");
                        addKey(25, 1, marginRightWhiteKeys);
                        addKey(27, 3, plainMargin);
                        addKey(30, 6, marginBlackKeys);
                        addKey(32, 8, plainMargin);
                        addKey(34, 10, plainMargin);
                        addKey(37, 13, marginBlackKeys);
                        addKey(39, 15, plainMargin);
                        addKey(42, 18, marginBlackKeys);
                        addKey(44, 20, plainMargin);
                        addKey(46, 22, plainMargin);
                        addNewLine();

                        addRowHeader("B");
                        addKey(24, 0, plainMargin);
                        addKey(26, 2, plainMargin);
                        addKey(28, 4, plainMargin);
                        addKey(29, 5, plainMargin);
                        addKey(31, 7, plainMargin);
                        addKey(33, 9, plainMargin);
                        addKey(35, 11, plainMargin);
                        addKey(36, 12, plainMargin);
                        addKey(38, 14, plainMargin);
                        addKey(40, 16, plainMargin);
                        addKey(41, 17, plainMargin);
                        addKey(43, 19, plainMargin);
                        addKey(45, 21, plainMargin);
                        addKey(47, 23, plainMargin);
                        addKey(48, 24, plainMargin);
                        break;

                    case eDeskLayout.KEYBOARD_61:

                        addColHeaders(25);

                        addRowHeader("A");
                        addKey(1, 1, marginRightWhiteKeys);
                        addKey(3, 3, plainMargin);
                        addKey(6, 6, marginBlackKeys);
                        addKey(8, 8, plainMargin);
                        addKey(10, 10, plainMargin);
                        addKey(13, 13, marginBlackKeys);
                        addKey(15, 15, plainMargin);
                        addKey(18, 18, marginBlackKeys);
                        addKey(20, 20, plainMargin);
                        addKey(22, 22, plainMargin);
                        addNewLine();

                        addRowHeader("A");
                        addKey(0, 0, plainMargin);
                        addKey(2, 2, plainMargin);
                        addKey(4, 4, plainMargin);
                        addKey(5, 5, plainMargin);
                        addKey(7, 7, plainMargin);
                        addKey(9, 9, plainMargin);
                        addKey(11, 11, plainMargin);
                        addKey(12, 12, plainMargin);
                        addKey(14, 14, plainMargin);
                        addKey(16, 16, plainMargin);
                        addKey(17, 17, plainMargin);
                        addKey(19, 19, plainMargin);
                        addKey(21, 21, plainMargin);
                        addKey(23, 23, plainMargin);
                        addLineSeparator();

                        addRowHeader("B");
                        addKey(25, 1, marginRightWhiteKeys);
                        addKey(27, 3, plainMargin);
                        addKey(30, 6, marginBlackKeys);
                        addKey(32, 8, plainMargin);
                        addKey(34, 10, plainMargin);
                        addKey(37, 13, marginBlackKeys);
                        addKey(39, 15, plainMargin);
                        addKey(42, 18, marginBlackKeys);
                        addKey(44, 20, plainMargin);
                        addKey(46, 22, plainMargin);
                        addNewLine();

                        addRowHeader("B");
                        addKey(24, 0, plainMargin);
                        addKey(26, 2, plainMargin);
                        addKey(28, 4, plainMargin);
                        addKey(29, 5, plainMargin);
                        addKey(31, 7, plainMargin);
                        addKey(33, 9, plainMargin);
                        addKey(35, 11, plainMargin);
                        addKey(36, 12, plainMargin);
                        addKey(38, 14, plainMargin);
                        addKey(40, 16, plainMargin);
                        addKey(41, 17, plainMargin);
                        addKey(43, 19, plainMargin);
                        addKey(45, 21, plainMargin);
                        addKey(47, 23, plainMargin);
                        addLineSeparator();

                        addRowHeader("C");
                        addKey(49, 1, marginRightWhiteKeys);
                        addKey(51, 3, plainMargin);
                        addKey(54, 6, marginBlackKeys);
                        addKey(56, 8, plainMargin);
                        addKey(58, 10, plainMargin);
                        addNewLine();

                        addRowHeader("C");
                        addKey(48, 0, plainMargin);
                        addKey(50, 2, plainMargin);
                        addKey(52, 4, plainMargin);
                        addKey(53, 5, plainMargin);
                        addKey(55, 7, plainMargin);
                        addKey(57, 9, plainMargin);
                        addKey(59, 11, plainMargin);
                        addKey(60, 12, plainMargin);
                        break;

                    case eDeskLayout.KEYBOARD_76:

                        // The 76-key layout starts later in the octave, so its first white key is
                        // pushed right past two unused key slots.
                        Padding firstWhiteKeyMargin76 = new Padding()
                        {
                            Top = deskBtnInstance.DefaultMargin.Top,
                            Left = deskBtnInstance.DefaultMargin.Left * 2 + (deskBtnInstance.Width + deskBtnInstance.DefaultMargin.Right) * 2 + deskBtnInstance.DefaultMargin.Left,
                            Bottom = deskBtnInstance.DefaultMargin.Bottom,
                            Right = deskBtnInstance.DefaultMargin.Right
                        };
                        // The first black key is pushed right by half a button plus three full
                        // slots.
                        Padding firstBlackKeyMargin76 = new Padding()
                        {
                            Top = deskBtnInstance.DefaultMargin.Top,
                            Left = deskBtnInstance.DefaultMargin.Left * 2 + deskBtnInstance.Width / 2 + (deskBtnInstance.DefaultMargin.Left + deskBtnInstance.Width + deskBtnInstance.DefaultMargin.Right) * 3,
                            Bottom = deskBtnInstance.DefaultMargin.Bottom,
                            Right = deskBtnInstance.DefaultMargin.Right
                        };

                        // The first block names columns from 5, e.g. position 0 shows column 5, so
                        // later blocks line up with the same header columns.
                        addColHeaders(24);

                        addRowHeader("A");
                        addKey(2, 6, firstBlackKeyMargin76);
                        addKey(4, 8, plainMargin);
                        addKey(6, 10, plainMargin);
                        addKey(9, 13, marginBlackKeys);
                        addKey(11, 15, plainMargin);
                        addKey(14, 18, marginBlackKeys);
                        addKey(16, 20, plainMargin);
                        addKey(18, 22, plainMargin);
                        addNewLine();

                        addRowHeader("A");
                        addKey(0, 4, firstWhiteKeyMargin76);
                        addKey(1, 5, plainMargin);
                        addKey(3, 7, plainMargin);
                        addKey(5, 9, plainMargin);
                        addKey(7, 11, plainMargin);
                        addKey(8, 12, plainMargin);
                        addKey(10, 14, plainMargin);
                        addKey(12, 16, plainMargin);
                        addKey(13, 17, plainMargin);
                        addKey(15, 19, plainMargin);
                        addKey(17, 21, plainMargin);
                        addKey(19, 23, plainMargin);
                        addLineSeparator();

                        addRowHeader("B");
                        addKey(21, 1, marginRightWhiteKeys);
                        addKey(23, 3, plainMargin);
                        addKey(26, 6, marginBlackKeys);
                        addKey(28, 8, plainMargin);
                        addKey(30, 10, plainMargin);
                        addKey(33, 13, marginBlackKeys);
                        addKey(35, 15, plainMargin);
                        addKey(38, 18, marginBlackKeys);
                        addKey(40, 20, plainMargin);
                        addKey(42, 22, plainMargin);
                        addNewLine();

                        addRowHeader("B");
                        addKey(20, 0, plainMargin);
                        addKey(22, 2, plainMargin);
                        addKey(24, 4, plainMargin);
                        addKey(25, 5, plainMargin);
                        addKey(27, 7, plainMargin);
                        addKey(29, 9, plainMargin);
                        addKey(31, 11, plainMargin);
                        addKey(32, 12, plainMargin);
                        addKey(34, 14, plainMargin);
                        addKey(36, 16, plainMargin);
                        addKey(37, 17, plainMargin);
                        addKey(39, 19, plainMargin);
                        addKey(41, 21, plainMargin);
                        addKey(43, 23, plainMargin);
                        addLineSeparator();

                        addRowHeader("C");
                        addKey(45, 1, marginRightWhiteKeys);
                        addKey(47, 3, plainMargin);
                        addKey(50, 6, marginBlackKeys);
                        addKey(52, 8, plainMargin);
                        addKey(54, 10, plainMargin);
                        addKey(57, 13, marginBlackKeys);
                        addKey(59, 15, plainMargin);
                        addKey(62, 18, marginBlackKeys);
                        addKey(64, 20, plainMargin);
                        addKey(66, 22, plainMargin);
                        addNewLine();

                        addRowHeader("C");
                        addKey(44, 0, plainMargin);
                        addKey(46, 2, plainMargin);
                        addKey(48, 4, plainMargin);
                        addKey(49, 5, plainMargin);
                        addKey(51, 7, plainMargin);
                        addKey(53, 9, plainMargin);
                        addKey(55, 11, plainMargin);
                        addKey(56, 12, plainMargin);
                        addKey(58, 14, plainMargin);
                        addKey(60, 16, plainMargin);
                        addKey(61, 17, plainMargin);
                        addKey(63, 19, plainMargin);
                        addKey(65, 21, plainMargin);
                        addKey(67, 23, plainMargin);
                        addLineSeparator();

                        addRowHeader("D");
                        addKey(69, 1, marginRightWhiteKeys);
                        addKey(71, 3, plainMargin);
                        addKey(74, 6, marginBlackKeys);
                        addNewLine();

                        addRowHeader("D");
                        addKey(68, 0, plainMargin);
                        addKey(70, 2, plainMargin);
                        addKey(72, 4, plainMargin);
                        addKey(73, 5, plainMargin);
                        addKey(75, 7, plainMargin);
                        break;

                    case eDeskLayout.KEYBOARD_88:

                        // The 88-key layout starts three keys before the octave boundary, matching
                        // deskKlaviaturOffset -3.
                        Padding firstWhiteKeyMargin88 = new Padding()
                        {
                            Top = deskBtnInstance.DefaultMargin.Top,
                            Left = deskBtnInstance.DefaultMargin.Left * 2 + (deskBtnInstance.Width + deskBtnInstance.DefaultMargin.Right) * 2 + deskBtnInstance.DefaultMargin.Left,
                            Bottom = deskBtnInstance.DefaultMargin.Bottom,
                            Right = deskBtnInstance.DefaultMargin.Right
                        };
                        Padding firstBlackKeyMargin88 = new Padding()
                        {
                            Top = deskBtnInstance.DefaultMargin.Top,
                            Left = deskBtnInstance.DefaultMargin.Left * 2 + deskBtnInstance.Width / 2 + (deskBtnInstance.DefaultMargin.Left + deskBtnInstance.Width + deskBtnInstance.DefaultMargin.Right) * 2,
                            Bottom = deskBtnInstance.DefaultMargin.Bottom,
                            Right = deskBtnInstance.DefaultMargin.Right
                        };

                        // The first block starts at column 1; the following blocks start at column
                        // 4, so the octaves line up under the same header columns.
                        addColHeaders(27);

                        addRowHeader("A");
                        addKey(1, 1, marginRightWhiteKeys);
                        addKey(4, 4, marginBlackKeys);
                        addKey(6, 6, plainMargin);
                        addKey(9, 9, marginBlackKeys);
                        addKey(11, 11, plainMargin);
                        addKey(13, 13, plainMargin);
                        addKey(16, 16, marginBlackKeys);
                        addKey(18, 18, plainMargin);
                        addKey(21, 21, marginBlackKeys);
                        addKey(23, 23, plainMargin);
                        addKey(25, 25, plainMargin);
                        addNewLine();

                        addRowHeader("A");
                        addKey(0, 0, plainMargin);
                        addKey(2, 2, plainMargin);
                        addKey(3, 3, plainMargin);
                        addKey(5, 5, plainMargin);
                        addKey(7, 7, plainMargin);
                        addKey(8, 8, plainMargin);
                        addKey(10, 10, plainMargin);
                        addKey(12, 12, plainMargin);
                        addKey(14, 14, plainMargin);
                        addKey(15, 15, plainMargin);
                        addKey(17, 17, plainMargin);
                        addKey(19, 19, plainMargin);
                        addKey(20, 20, plainMargin);
                        addKey(22, 22, plainMargin);
                        addKey(24, 24, plainMargin);
                        addKey(26, 26, plainMargin);
                        addLineSeparator();

                        addRowHeader("B");
                        addKey(28, 4, firstBlackKeyMargin88);
                        addKey(30, 6, plainMargin);
                        addKey(33, 9, marginBlackKeys);
                        addKey(35, 11, plainMargin);
                        addKey(37, 13, plainMargin);
                        addKey(40, 16, marginBlackKeys);
                        addKey(42, 18, plainMargin);
                        addKey(45, 21, marginBlackKeys);
                        addKey(47, 23, plainMargin);
                        addKey(49, 25, plainMargin);
                        addNewLine();

                        addRowHeader("B");
                        addKey(27, 3, firstWhiteKeyMargin88);
                        addKey(29, 5, plainMargin);
                        addKey(31, 7, plainMargin);
                        addKey(32, 8, plainMargin);
                        addKey(34, 10, plainMargin);
                        addKey(36, 12, plainMargin);
                        addKey(38, 14, plainMargin);
                        addKey(39, 15, plainMargin);
                        addKey(41, 17, plainMargin);
                        addKey(43, 19, plainMargin);
                        addKey(44, 20, plainMargin);
                        addKey(46, 22, plainMargin);
                        addKey(48, 24, plainMargin);
                        addKey(50, 26, plainMargin);
                        addLineSeparator();

                        addRowHeader("C");
                        addKey(52, 4, firstBlackKeyMargin88);
                        addKey(54, 6, plainMargin);
                        addKey(57, 9, marginBlackKeys);
                        addKey(59, 11, plainMargin);
                        addKey(61, 13, plainMargin);
                        addKey(64, 16, marginBlackKeys);
                        addKey(66, 18, plainMargin);
                        addKey(69, 21, marginBlackKeys);
                        addKey(71, 23, plainMargin);
                        addKey(73, 25, plainMargin);
                        addNewLine();

                        addRowHeader("C");
                        addKey(51, 3, firstWhiteKeyMargin88);
                        addKey(53, 5, plainMargin);
                        addKey(55, 7, plainMargin);
                        addKey(56, 8, plainMargin);
                        addKey(58, 10, plainMargin);
                        addKey(60, 12, plainMargin);
                        addKey(62, 14, plainMargin);
                        addKey(63, 15, plainMargin);
                        addKey(65, 17, plainMargin);
                        addKey(67, 19, plainMargin);
                        addKey(68, 20, plainMargin);
                        addKey(70, 22, plainMargin);
                        addKey(72, 24, plainMargin);
                        addKey(74, 26, plainMargin);
                        addLineSeparator();

                        addRowHeader("D");
                        addKey(76, 4, firstBlackKeyMargin88);
                        addKey(78, 6, plainMargin);
                        addKey(81, 9, marginBlackKeys);
                        addKey(83, 11, plainMargin);
                        addKey(85, 13, plainMargin);
                        addNewLine();

                        addRowHeader("D");
                        addKey(75, 3, firstWhiteKeyMargin88);
                        addKey(77, 5, plainMargin);
                        addKey(79, 7, plainMargin);
                        addKey(80, 8, plainMargin);
                        addKey(82, 10, plainMargin);
                        addKey(84, 12, plainMargin);
                        addKey(86, 14, plainMargin);
                        addKey(87, 15, plainMargin);
                        break;
                        /////////////////////////// Extensions ///////////////////////////

                    default:

                        // Grid layouts: one row label per row and buttons in flat order, with a
                        // flow break after the last column.
                        addColHeaders(deskColCount);

                        for (int i = firstDeskButton; i < firstDeskButton + deskButtonCount; i++)
                        {
                            deskBtnInstance = pba.GetButtonInstance(i);
                            if (deskBtnInstance == null)
                                break;

                            // Column from the position in the desk, so the same text is produced
                            // on every desk.
                            int colIndex = GetColumnIndex(GetDeskButtonIndex(i)); // 0-basiert
                            string colText = (colIndex + 1).ToString(); // colIndex (bitte nicht mit CategoryCodes verwechseln!!!) als 1-basierter Wert
                            // Row letter by adding the row to 'A': row 2 gives 'C', so the button
                            // in column 3 of that row shows "C4".
                            char rowText = (char)((int)'A' + GetRowIndex(GetDeskButtonIndex(i)));
                            deskBtnInstance.GridPositionText = rowText.ToString() + colText;

                            // The row label goes in just before the first button of each row.
                            if (_showGridHeaders && colIndex == 0)
                            {
                                rowHeaders.Add(new Label()
                                {
                                    Text = rowText.ToString(),
                                    AutoSize = false,
                                    Width = gridHeaderHeight,
                                    Height = _generateGridRowHeight(deskBtnInstance),
                                    TextAlign = ContentAlignment.MiddleCenter,
                                    Margin = _generateGridRowHeaderMargin(deskBtnInstance),
                                    BackColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DGVColumnHeaderFore),
                                    ForeColor = JalnoVia.Themes.GetColor(JalnoVia.ColorType.DGVColumnHeaderBack),
                                    Tag = JalnoVia.Themes.IGNORE_THEME_TAG
                                });
                                flp.Controls.Add(rowHeaders.Last());
                                flp.SetFlowBreak(rowHeaders.Last(), false);
                            }
                            DeskButtonToolTip.SetToolTip((Control)deskBtnInstance, " ");
                            JalnoVia.Themes.SetControlColor(deskBtnInstance);
                            deskBtnInstance.RefreshBitmaps();
                            flp.Controls.Add(deskBtnInstance);
                            bool lastBtn = false;
                            // Ends the row after the last column so the next button starts a new
                            // line.
                            if (GetColumnIndex(GetDeskButtonIndex(i)) == deskColCount - 1)
                            {
                                lastBtn = true;
                            }
                            flp.SetFlowBreak(deskBtnInstance, lastBtn);
                        }
                        break;
                }
            // Restores the previous flag instead of clearing it, in case the caller had feedback
            // paused as well.
            disableMidiFeedback = oldDisableMidiFeedback;
        }

        /// <summary>
        /// Shows a tooltip only for enabled desk buttons while tooltips are on; all other popups,
        /// such as the panel's placeholder, are canceled. The placeholder is replaced with the
        /// button's ToolTipText while the handler is unhooked, so setting the text does not
        /// re-enter it.
        /// </summary>
        private void DeskButtonToolTip_Popup(object sender, PopupEventArgs e)
        {
            e.Cancel = true;
            if (e.AssociatedControl != null)
            {
                if (e.AssociatedControl.GetType() == typeof(DeskButton))
                {
                    DeskButton btn = (DeskButton)e.AssociatedControl;
                    if (btn.Enabled && ShowButtonToolTips)
                    {
                        this.DeskButtonToolTip.Popup -= DeskButtonToolTip_Popup;
                        this.DeskButtonToolTip.SetToolTip(btn, btn.ToolTipText);
                        this.DeskButtonToolTip.Popup += DeskButtonToolTip_Popup;
                        e.Cancel = false;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a key number into the 12-step pattern: steps 1, 3, 6, 8 and 10 are black keys, and
        /// 1 and 6 also get the wide left margin. Key 13 with offset 0 gives step 1; key 4 with
        /// offset -3 also gives step 1.
        /// </summary>
        private void getKlaviaturKeyParameter(int deskButtonIndex, int KlaviaturOffset, out bool isBlackKey, out bool blackKeyBigLeftMargin)
        {
            switch ((deskButtonIndex + KlaviaturOffset) % 12)
            {
                case 1:
                    isBlackKey = true; blackKeyBigLeftMargin = true; break;
                case 3:
                    isBlackKey = true; blackKeyBigLeftMargin = false; break;
                case 6:
                    isBlackKey = true; blackKeyBigLeftMargin = true; break;
                case 8:
                case 10:
                    isBlackKey = true; blackKeyBigLeftMargin = false; break;
                default:
                    isBlackKey = false; blackKeyBigLeftMargin = false; break;
            }
        }

        #endregion

        /// <summary>
        /// Asks pba to refresh every button's text under an hourglass, with redraws held back
        /// meanwhile.
        /// </summary>
        public void UpdateAllButtonTexts()
        {
            using (new TelteTro.iuClassUtils.HourGlass())
            {
                // Alle ProgramButtons aktualisieren
                DisableGUIUpdate = true;
                pba.UpdateAllButtonTexts();
                DisableGUIUpdate = false;
            }
        }

        /// <summary>
        /// Keeps the selected row in view and switches the shown desk when the row belongs to
        /// another desk.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            belsaRia.ListViewAlwaysSelected listView = (belsaRia.ListViewAlwaysSelected)sender;
            if (listView.SelectedIndices.Count > 0)
            {
                listView.SelectedItems[0].EnsureVisible();

                if (ActualDeskIndex != (int)listView.SelectedItems[0].Tag)
                {
                    ActualDeskIndex = (int)listView.SelectedItems[0].Tag;
                }
            }
        }

        /// <summary>
        /// MIDI_ON_OFF keys address positions in a desk: key-on presses that position on the shown
        /// desk and remembers the desk, key-off releases it on the remembered desk or the shown
        /// one. E.g. key 5 pressed on desk 2 and released after switching to desk 0 releases flat
        /// index 2 * 64 + 5 with 64 buttons per desk. The GO_TO keys react to key-on only.
        /// </summary>
        public void ProcessMidiInput(MidiKeyInputInfo keyInfo, DeskButton.DeskButtonLastCheckDevice device)
        {
            if (keyInfo == null)
                return;

            switch (keyInfo.MidiFuntionType)
            {
                case EMidiFunctionType.MIDI_ON_OFF: // DeskButton MidiOn / MidiOff
                    {
                        int keyIndex = (int)keyInfo.MidiFunctionIndex;
                        // Keys beyond the desk's button count, or beyond the position table, are
                        // ignored.
                        if (keyIndex < deskButtonCount && keyIndex < ButtonONLastDesk.Count)
                        {
                            int deskindex, btnIndex;
                            if (keyInfo.IsOFF)
                            {
                                deskindex = ButtonONLastDesk[keyIndex];
                                if (deskindex < 0)
                                    deskindex = actualDeskIndex;
                                btnIndex = GetButtonIndex(deskindex, keyIndex);

                                pba.MidiKeyUp(btnIndex, device);
                                // Cleared on release so the next key-off without a key-on falls
                                // back to the shown desk.
                                ButtonONLastDesk[keyIndex] = -1;
                                giveMidiFeedback(btnIndex);
                            }
                            else
                            {
                                int btnIndex2 = GetButtonIndex(actualDeskIndex, keyIndex);
                                pba.MidiKeyDown(btnIndex2, device);
                                ButtonONLastDesk[keyIndex] = actualDeskIndex;
                            }
                        }
                    }
                    break;

                case EMidiFunctionType.GO_TO_DESK:
                    {
                        // The MIDI index is a visible row, so hidden desks are skipped when
                        // counting.
                        if (keyInfo.IsON && listView1.Items.Count > (long)keyInfo.MidiFunctionIndex)
                        {
                            showDesk((int)keyInfo.MidiFunctionIndex);
                        }
                    }
                    break;

                case EMidiFunctionType.GO_TO_NEXT_DESK:
                    {
                        if (keyInfo.IsON)
                        {
                            ShowNextDesk(1);
                        }
                    }
                    break;

                case EMidiFunctionType.GO_TO_PREV_DESK:
                    {
                        if (keyInfo.IsON)
                        {
                            ShowPrevDesk(1);
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Assigning a new target immediately sends the full LED state to it.
        /// </summary>
        public MidiFeedback delegateMidiFeedback { get { return _delegateMidiFeedback; } set { _delegateMidiFeedback = value; RefreshMidiFeedback(false); } }
        MidiFeedback _delegateMidiFeedback;
        /// <summary>
        /// Sends the LED state for one desk position. Any flat index is first mapped to the same
        /// position on the shown desk, so the LED always describes the shown desk. When that
        /// position is held on another desk, the LED is set to blink between this button's color
        /// and the other button's color.
        /// </summary>
        private void giveMidiFeedback(int btnIndex)
        {
            if (disableMidiFeedback)
                return;

            try
            {
                int deskButtonIdx = GetDeskButtonIndex(btnIndex);
                int btnIndex1 = GetButtonIndex(actualDeskIndex, deskButtonIdx);

                bool isChecked = pba.GetButtonCheckedState(btnIndex1);

                bool needsBlinking = false;
                int otherButtonIndex = -1;

                // The first other desk with a held button at this position supplies the second
                // color; later desks are not looked at.
                for (int dSearch = 0; dSearch < DeskList.Count; dSearch++)
                {
                    if (dSearch != actualDeskIndex)
                    {
                        otherButtonIndex = GetButtonIndex(dSearch, deskButtonIdx);
                        if (pba.GetButtonIsHolded(otherButtonIndex))
                        {
                            needsBlinking = true;
                            break;
                        }
                    }
                }

                // 0 off, 1 on, 2 off and blinking, 3 on and blinking; the four checks cover every
                // combination of the two flags.
                int stateIndex = -1;
                if (isChecked == false && needsBlinking == false)                   // CheckedState = OFF, Holdstate = OFF               => Color1: OFF; Color2: WILL-BE-ON
                    stateIndex = 0;
                else if (isChecked == true && needsBlinking == false)               // CheckedState =  ON, Holdstate = OFF               => Color1:  ON; Color2: WILL-BE-OFF
                    stateIndex = 1;
                else if (isChecked == false && needsBlinking == true)               // CheckedState = OFF, Holdstate =  ON, OtherButtonOn= => Color1: OFF; Color2: WILL-BE-ON (blink)
                    stateIndex = 2;
                else if (isChecked == true && needsBlinking == true)                // CheckedState =  ON, Holdstate =  ON, OtherButtonOn= => Color1:  ON; Color2: WILL-BE-OFF (blink)
                    stateIndex = 3;

                Color ledEffectColor;
                Color ledEffectColor2;
                bool markDimmed = false;
                bool markDimmed2 = false;
                bool isOffInfo = false;
                switch (stateIndex)
                {
                    case 0:
                        {
                            // Color1: OFF; Color2: WILL-BE-ON
                            ledEffectColor = pba.GetButtonFeedbackColor(btnIndex1);
                            markDimmed = true;
                            ledEffectColor2 = ledEffectColor;
                            markDimmed2 = markDimmed;
                            isOffInfo = true;
                        }
                        break;
                    case 1:
                        {
                            // Color1:  ON; Color2: WILL-BE-OFF
                            ledEffectColor = pba.GetButtonFeedbackColor(btnIndex1);
                            markDimmed = false;
                            ledEffectColor2 = ledEffectColor;
                            markDimmed2 = false;
                        }
                        break;
                    case 2:
                    case 3:
                        {
                            // 2: Color1: OFF; Color2: WILL-BE-ON (blink)
                            // 3: Color1:  ON; Color2: WILL-BE-OFF (blink)
                            ledEffectColor = pba.GetButtonFeedbackColor(btnIndex1);
                            // Each color is dimmed when its own button is off, so the blink shows
                            // both states.
                            markDimmed = !isChecked;
                            ledEffectColor2 = pba.GetButtonFeedbackColor(otherButtonIndex);
                            markDimmed2 = !pba.GetButtonCheckedState(otherButtonIndex);
                            break;
                        }
                    default:
                        {
                            // Error
                            return;
                        }
                }
                MidiFeedbackInfo info = new MidiFeedbackInfo()
                {
                    MidiFuntionType = EMidiFunctionType.MIDI_ON_OFF,
                    MidiFunctionIndex = (uint)deskButtonIdx,
                    EnableLED = true,
                    Color1 = ledEffectColor,
                    Color1_Dimmed = markDimmed,
                    Color2 = ledEffectColor2,
                    Color2_Dimmed = markDimmed2,
                    IsOff = isOffInfo
                };
                if (delegateMidiFeedback != null)
                    delegateMidiFeedback(info);
            }
            catch (Exception ex)
            {
                // Feedback can fail while desks are being changed; the error is logged as a
                // warning so the caller's operation continues.
                DebugLog.WriteLogException(ex, "Error giving Midi-Feedback. It's OK if Desk was actually modified...", LogLevel.WARNING);
            }
        }

        /// <summary>
        /// Sends the complete LED picture: the shown desk's buttons, the colors of the next and
        /// previous desks, one GO_TO_DESK LED per visible row, and off commands for rows that
        /// vanished. With allOff, only null is sent.
        /// </summary>
        public void RefreshMidiFeedback(bool allOff = false)
        {
            if (disableMidiFeedback)
                return;

            if (listView1.InvokeRequired)
            {
                listView1.Invoke(new MethodInvoker(delegate () { RefreshMidiFeedback(allOff); }));
                return;
            }

            if (allOff)
            {
                if (delegateMidiFeedback != null)
                    delegateMidiFeedback(null);
            }
            else
            {
                // DeskButtons
                for (int i = GetButtonIndex(actualDeskIndex, 0); i <= GetButtonIndex(actualDeskIndex, deskButtonCount - 1); i++)
                {
                    // Every position of the shown desk, from its first flat index to its last.
                    giveMidiFeedback(i);
                }

                // Next Desk
                MidiFeedbackInfo info = new MidiFeedbackInfo()
                {
                    MidiFuntionType = EMidiFunctionType.GO_TO_NEXT_DESK,
                    MidiFunctionIndex = 0,
                    EnableLED = true,
                    Color1 = GetDeskFeedbackColor(DeskListIndexToDeskIndex(GetNextDeskListIndex(1))),
                    Color1_Dimmed = true,
                    Color2 = Color.Empty,
                    Color2_Dimmed = false,
                    IsOff = false
                };
                if (delegateMidiFeedback != null)
                    delegateMidiFeedback(info);

                // Prev Desk
                info = new MidiFeedbackInfo()
                {
                    MidiFuntionType = EMidiFunctionType.GO_TO_PREV_DESK,
                    MidiFunctionIndex = 0,
                    EnableLED = true,
                    Color1 = GetDeskFeedbackColor(DeskListIndexToDeskIndex(GetPrevDeskListIndex(1))),
                    Color1_Dimmed = true,
                    Color2 = Color.Empty,
                    Color2_Dimmed = false,
                    IsOff = false
                };
                if (delegateMidiFeedback != null)
                    delegateMidiFeedback(info);

                // Desks
                bool markDimmed = false;
                // The shown desk's row LED is undimmed, all others dimmed and marked off.
                bool isOffInfo = false;
                for (int i = 0; i < listView1.Items.Count; i++)
                {
                    Color ledEffectColor = GetDeskFeedbackColor((int)listView1.Items[i].Tag);

                    if ((int)listView1.Items[i].Tag == ActualDeskIndex)
                    {
                        markDimmed = false;
                        isOffInfo = false;
                    }
                    else
                    {
                        markDimmed = true;
                        isOffInfo = true;
                    }
                    info = new MidiFeedbackInfo()
                    {
                        MidiFuntionType = EMidiFunctionType.GO_TO_DESK,
                        MidiFunctionIndex = (uint)i,
                        EnableLED = true,
                        Color1 = ledEffectColor,
                        Color1_Dimmed = markDimmed,
                        Color2 = ledEffectColor,
                        Color2_Dimmed = markDimmed,
                        IsOff = isOffInfo
                    };
                    if (delegateMidiFeedback != null)
                        delegateMidiFeedback(info);
                }
                // Clear unused leds
                for (int i = listView1.Items.Count; i < lastDeskDirectSelectFeedbackCount; i++)
                {
                    // Switches off LEDs of rows that existed at the last refresh but are gone now,
                    // then remembers the new row count.
                    info = new MidiFeedbackInfo()
                    {
                        MidiFuntionType = EMidiFunctionType.GO_TO_DESK,
                        MidiFunctionIndex = (uint)i,
                        EnableLED = false,
                        IsOff = true
                    };
                    if (delegateMidiFeedback != null)
                        delegateMidiFeedback(info);
                }
                lastDeskDirectSelectFeedbackCount = listView1.Items.Count;
            }
        }
        /// <summary>
        /// Black for any index outside DeskList, e.g. -1 from an empty selection.
        /// </summary>
        private Color GetDeskFeedbackColor(int deskIndex)
        {
            if (deskIndex >= 0 && deskIndex < DeskList.Count)
                return DeskList[deskIndex].FeedbackColor;
            else
                return Color.Black;
        }

        #region ContextMenu-Items

        /// <summary>
        /// Renames the shown desk through a text dialog after the permission request; the change
        /// event is raised even when the dialog was canceled.
        /// </summary>
        private void renameDeskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }
            EnigmaGUI.EnterTextDialog eTD = new EnigmaGUI.EnterTextDialog("Desk umbenennen", "Neuer Desk Name:", DeskList[ActualDeskIndex].Name, false, false);
            if (eTD.ShowDialog() == DialogResult.OK)
            {
                DeskRename(ActualDeskIndex, eTD.NewText);
            }
            eTD.Dispose();

            DeskSettingsChanged?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// Appends a desk named "New Desk", which becomes the shown desk, then offers to rename it;
        /// canceling keeps the default name.
        /// </summary>
        private void addNewDeskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }
            DeskAdd(new DeskInfo() { Name = "New Desk", FeedbackColor = Color.Empty });
            EnigmaGUI.EnterTextDialog eTD = new EnigmaGUI.EnterTextDialog("Desk umbenennen", "Neuer Desk Name:", DeskList[ActualDeskIndex].Name, false, false);
            if (eTD.ShowDialog() == DialogResult.OK)
            {
                DeskRename(ActualDeskIndex, eTD.NewText);
            }
            eTD.Dispose();

            DeskSettingsChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Clears the shown desk, asking first if any button is programmed.
        /// </summary>
        private void clearDeskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }
            DisableGUIUpdate = true;
            DeskClear(ActualDeskIndex);
            DisableGUIUpdate = false;
        }

        /// <summary>
        /// Deletes the shown desk; the last remaining desk is only cleared.
        /// </summary>
        private void deleteDeskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }
            DisableGUIUpdate = true;
            DeskDelete(ActualDeskIndex);
            DisableGUIUpdate = false;

            DeskSettingsChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Appends a copy named "&lt;name&gt; (Copy)" and copies every button of the source desk to
        /// the same positions on the new last desk. The source index is taken before DeskAdd,
        /// because DeskAdd switches the shown desk to the copy.
        /// </summary>
        private void duplicateDeskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }

            DisableGUIUpdate = true;
            int ActionDeskIndex = ActualDeskIndex;
            DeskInfo oldDeskInfo = DeskList[ActionDeskIndex].Clone();
            oldDeskInfo.Name += " (Copy)";
            DeskAdd(oldDeskInfo);
            List<ProgramButtonSaveData.ProgramButtonSaveData> tmpSaveList = new List<ProgramButtonSaveData.ProgramButtonSaveData>();
            tmpSaveList.Clear();
            for (int i = GetButtonIndex(ActionDeskIndex, 0); i < GetButtonIndex(ActionDeskIndex, 0) + deskButtonCount; i++)
            {
                tmpSaveList.Add(pba.GetButtonSaveData(i));
            }
            int DestinationDeskIndex = DeskList.Count - 1;
            for (int i = 0; i < tmpSaveList.Count; i++)
            {
                SetBtnSaveData(GetButtonIndex(DestinationDeskIndex, i), tmpSaveList[i]);
            }
            refreshDeskList();
            DisableGUIUpdate = false;

            DeskSettingsChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Exchanges the shown desk with the desk of the row above, so hidden desks are skipped; on
        /// the first row nothing happens.
        /// </summary>
        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }
            int ActionDeskIndex = ActualDeskIndex;
            int DestinationDeskIndex = ActionDeskIndex - 1;
            if (listView1.SelectedIndices != null && listView1.SelectedIndices.Count > 0 && listView1.SelectedIndices[0] >= 0)
            {
                // Also requires the selected row to be the shown desk, otherwise the move is
                // abandoned.
                if (listView1.SelectedIndices[0] >= 1 && (int)listView1.Items[listView1.SelectedIndices[0]].Tag == ActionDeskIndex)
                {
                    DestinationDeskIndex = (int)listView1.Items[listView1.SelectedIndices[0] - 1].Tag;
                }
                else
                {
                    return;
                }
            }
            DisableGUIUpdate = true;
            DeskExchange(ActionDeskIndex, DestinationDeskIndex);
            DisableGUIUpdate = false;

            DeskSettingsChanged?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// Mirror of move up with the row below; on the last row nothing happens.
        /// </summary>
        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }
            int ActionDeskIndex = ActualDeskIndex;
            int DestinationDeskIndex = ActionDeskIndex + 1;
            if (listView1.SelectedIndices != null && listView1.SelectedIndices.Count > 0 && listView1.SelectedIndices[0] >= 0)
            {
                if (listView1.SelectedIndices[0] < listView1.Items.Count - 1 && (int)listView1.Items[listView1.SelectedIndices[0]].Tag == ActionDeskIndex)
                {
                    DestinationDeskIndex = (int)listView1.Items[listView1.SelectedIndices[0] + 1].Tag;
                }
                else
                {
                    return;
                }
            }
            DisableGUIUpdate = true;
            DeskExchange(ActionDeskIndex, DestinationDeskIndex);
            DisableGUIUpdate = false;

            DeskSettingsChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Rebuilds only the shown desk's panel.
        /// </summary>
        private void refreshDeskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisableGUIUpdate = true;
            buildDesk(ActualDeskIndex, true, true);
            DisableGUIUpdate = false;
        }

        /// <summary>
        /// Rebuilds every desk panel, e.g. after theme or size changes.
        /// </summary>
        private void refreshAllDesksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisableGUIUpdate = true;
            buildAllDesks(true);
            DisableGUIUpdate = false;
        }


        // functions for saving and loading settings

        public HardwareConfigData.DeskSaveData SaveAllDesks()
        {
            // Takes a snapshot with the layout name, cloned desk infos and one ButtonData entry
            // per flat button index, null where a button is empty. Because ButtonData is indexed
            // like the saved layout's flat indexes, _loadAllDesks can find each button's saved
            // desk and position from its index.
            DeskSaveData dsd = new DeskSaveData();
            dsd.DeskLayout = this.DeskLayout.ToString();
            dsd.DeskInfoList = new List<DeskInfo>();
            foreach (DeskInfo di in DeskList)
            {
                dsd.DeskInfoList.Add(di.Clone());
            }
            int totalButtons = DeskList.Count * deskButtonCount;
            for (int i = 0; i < totalButtons; i++)
            {
                if (pba.GetButtonIsProgrammed(i))
                {
                    dsd.ButtonData.Add(pba.GetButtonSaveData(i));
                }
                else
                {
                    dsd.ButtonData.Add(null);
                }
            }
            return dsd;
        }

        /// <summary>
        /// Loads with the layout written in the data, converting button positions if it differs
        /// from the current one.
        /// </summary>
        public void LoadAllDesks(HardwareConfigData.DeskSaveData dsd)
        {
            DisableGUIUpdate = true;

            _loadAllDesks(dsd, false);
            DisableGUIUpdate = false;
        }

        /// <summary>
        /// Desk count and buttons per desk come from this control, the button and program counts
        /// from pba's statistics.
        /// </summary>
        public void GetDeskInformation(out int deskCount, out int buttonsPerDesk, out int programmedButtonCount, out int emptyButtonCount, out int programCount)
        {
            deskCount = DeskList.Count;
            buttonsPerDesk = deskButtonCount;
            var tmp = pba.GetStatisticData();
            programmedButtonCount = tmp.ProgramButtonCount;
            emptyButtonCount = tmp.EmptyButtonCount;
            programCount = tmp.ProgramCount;
        }

        private void DebugStatisticData()
        {
            int deskCount;
            int buttonsPerDesk;
            int programmedButtonCount;
            int emptyButtonCount;
            int programCount;

            GetDeskInformation(out deskCount, out buttonsPerDesk, out programmedButtonCount, out emptyButtonCount, out programCount);

            string s0 = "DeskInfo:";
            s0 += Environment.NewLine + deskCount.ToString("N0").PadLeft(5) + " Desks";
            s0 += Environment.NewLine + DeskLayout.ToString() + " => " + buttonsPerDesk.ToString() + " Buttons per Desk";
            s0 += Environment.NewLine + programmedButtonCount.ToString("N0").PadLeft(5) + " Programmed Buttons";
            s0 += Environment.NewLine + emptyButtonCount.ToString("N0").PadLeft(5) + " Empty Buttons";
            s0 += Environment.NewLine + programCount.ToString("N0").PadLeft(5) + " Different Programs on Desks";
            DebugLog.WriteLogEntry(s0, LogLevel.INFO);
        }


        // Automatic conversion from desk with different Layout sizes!

        private void _loadAllDesks(HardwareConfigData.DeskSaveData dsd, bool ignoreDeskLayout = true)
        {
            // Loading order: validate the data, drop tooltips, reduce to one desk, set the layout
            // if asked, replace pba, create the desks, then place the buttons, converting when the
            // saved layout has a different button count. Validation changes dsd in place, so
            // invalid buttons are already null when they are placed.
            ValidateDeskButtonProgrammings(dsd);
            DeskButtonToolTip.RemoveAll();

            var oldDisableGUIUpdate = DisableGUIUpdate;
            DisableGUIUpdate = true;
            DeskDeleteAll(true, true);
            // Setting the layout here can itself rebuild through the DeskLayout setter, which is
            // why pba is replaced again afterwards.
            if (!ignoreDeskLayout)
                DeskLayout = getDeskLayoutFromString(dsd.DeskLayout);

            // A fresh store for one desk of the current layout; desks added below grow it.
            pba = null;
            pba = new ProgramButtonAssignements(deskButtonCount, this.GetText, deskButton_RightClick, deskButton_CheckedChanged, deskButton_DragDropFinished);

            // Data without desks produces one white "New Desk"; the leftover desk from
            // DeskDeleteAll sits before it and is deleted.
            if (dsd.DeskInfoList == null || dsd.DeskInfoList.Count < 1)
            {
                DeskAdd(new DeskInfo() { Name = "New Desk", FeedbackColor = Color.White }, false);
                if (DeskList.Count > 1)
                {
                    DeskDelete(0, true, true);
                }
                refreshDeskList();
                buildAllDesks(true);
                DisableGUIUpdate = oldDisableGUIUpdate;

                DebugStatisticData();
                return;
            }

            // Create DeskList
            if (DeskList.Count < 1)
            {
                // Empty colors become white in the saved data as well, before the clone is added.
                showLoadStatus("Generating Desks", null, 0);
                for (int i = 0; i < dsd.DeskInfoList.Count; i++)
                {
                    showLoadStatus(null, "Desk " + (i + 1).ToString() + " of " + dsd.DeskInfoList.Count.ToString() + Environment.NewLine + dsd.DeskInfoList[i].Name);
                    if (dsd.DeskInfoList[i].FeedbackColor == Color.Empty)
                        dsd.DeskInfoList[i].FeedbackColor = Color.White;
                    DeskAdd(dsd.DeskInfoList[i].Clone(), false);
                    showLoadStatus(null, null, ((double)(i + 1d) / (double)dsd.DeskInfoList.Count));
                }
            }
            else if (DeskList.Count == 1)
            {
                // The one desk left by DeskDeleteAll is reused for the first saved desk by copying
                // its fields, then the rest are appended.
                showLoadStatus("Generating Desks", null, 0);
                DeskRename(0, dsd.DeskInfoList[0].Name);
                if (dsd.DeskInfoList[0].FeedbackColor == Color.Empty)
                    dsd.DeskInfoList[0].FeedbackColor = Color.White;
                DeskList[0].FeedbackColor = dsd.DeskInfoList[0].FeedbackColor;
                DeskList[0].isTestDesk = dsd.DeskInfoList[0].isTestDesk;
                DeskList[0].isVLJDesk = dsd.DeskInfoList[0].isVLJDesk;
                DeskList[0].VLJBeatCount = dsd.DeskInfoList[0].VLJBeatCount;
                DeskList[0].VLJSelectCount = dsd.DeskInfoList[0].VLJSelectCount;
                DeskList[0].VLJSelectMode = dsd.DeskInfoList[0].VLJSelectMode;
                DeskList[0].VLJTriggerMode = dsd.DeskInfoList[0].VLJTriggerMode;
                showLoadStatus(null, null, ((double)(1d) / (double)dsd.DeskInfoList.Count));
                for (int i = 1; i < dsd.DeskInfoList.Count; i++)
                {
                    showLoadStatus(null, "Desk " + (i + 1).ToString() + " of " + dsd.DeskInfoList.Count.ToString() + Environment.NewLine + dsd.DeskInfoList[i].Name);
                    if (dsd.DeskInfoList[i].FeedbackColor == Color.Empty)
                        dsd.DeskInfoList[i].FeedbackColor = Color.White;
                    DeskAdd(dsd.DeskInfoList[i].Clone(), false);
                    showLoadStatus(null, null, ((double)(i + 1d) / (double)dsd.DeskInfoList.Count));
                }
            }
            else
                throw new Exception("Desk Delete Error");

            // Get Current and old Layout
            int deskConvColCount;
            int deskConvRowCount;
            int deskConvButtonCount;
            bool deskConvIsKlaviatur;
            int deskConvKlaviaturOffset;
            // Counts of the saved layout; comparing them with the current counts picks one of the
            // three placement paths below.
            GetDeskLayoutParameters(getDeskLayoutFromString(dsd.DeskLayout), out deskConvColCount, out deskConvRowCount, out deskConvButtonCount, out deskConvIsKlaviatur, out deskConvKlaviaturOffset);

            // Convert Desk Layout...
            if (this.deskButtonCount > deskConvButtonCount)
            {
                // Larger target: each saved desk first lands at the start of its own new desk,
                // then runs of equal desk names are merged back into one desk.
                DebugLog.WriteLogEntry("Converting Desk-Layout from " + dsd.DeskLayout.ToString() + " to " + DeskLayout.ToString(), LogLevel.INFO);
                Stopwatch sw = new Stopwatch();
                sw.Restart();
                // We must convert
                // #1: Convert Button Programming for first Desks
                showLoadStatus("Converting Desk Phase 1", null, 0);
                // Saved index i goes to desk i / oldCount at position i % oldCount. From 64 to 256
                // buttons, saved index 70 lands on desk 1, position 6, flat index 262.
                for (int i = 0; i < dsd.ButtonData.Count; i++)
                {
                    showLoadStatus(null, "Step " + (i + 1).ToString() + " of " + dsd.ButtonData.Count.ToString());
                    if (dsd.ButtonData[i] != null)
                    {
                        int oldDeskIndex = i / deskConvButtonCount;
                        int oldDeskButtonIndex = i % deskConvButtonCount;
                        int newDeskButtonIndex = oldDeskIndex * this.deskButtonCount + oldDeskButtonIndex;
                        SetBtnSaveData(newDeskButtonIndex, dsd.ButtonData[i]);
                    }
                    showLoadStatus(null, null, ((double)(i + 1d) / (double)dsd.ButtonData.Count));
                }
                // #2: Delete obsolete Desks...
                int actDeskIndx = (int)Math.Floor((double)this.deskButtonCount / (double)deskConvButtonCount);
                // How many old desks fit into one new desk: 256 / 64 = 4, so up to 3 following
                // desks with the same name are merged into one.
                int actDeskCol = 1;
                showLoadStatus("Converting Desk Phase 2", null, 0);
                int maxLoops = DeskList.Count;
                int loopcount = 1;
                for (int i = 0; i < DeskList.Count; i++) // Last Desk is not checked for next desk...
                {
                    showLoadStatus(null, "Step " + loopcount.ToString() + " of " + maxLoops.ToString());
                    if (i + 1 < DeskList.Count)
                    {
                        if (DeskList[i].Name == DeskList[i + 1].Name)
                        {
                            if (actDeskCol < actDeskIndx)
                            {
                                // Move to first Desk
                                int destIndex = (i + 1) * this.deskButtonCount;
                                // The next desk's buttons are copied block by block to slot
                                // actDeskCol * oldCount of the current desk, e.g. the second
                                // 64-button block for actDeskCol 1.
                                int srcIndex = i * this.deskButtonCount + actDeskCol * deskConvButtonCount;
                                for (int j = 0; j < deskConvButtonCount; j++)
                                {
                                    // Only programmed buttons move, and only into empty target
                                    // slots; occupied targets are logged and left alone.
                                    if (pba.GetButtonIsProgrammed(destIndex))
                                    {
                                        if (!pba.GetButtonIsProgrammed(srcIndex))
                                        {
                                            SetBtnSaveData(srcIndex, GetBtnSaveData(destIndex));
                                            ClearButton(destIndex);
                                        }
                                        else
                                            DebugLog.WriteLogException(new Exception("Button (destIndex = " + srcIndex.ToString() + ") is not empty!"), "Error converting Desk", LogLevel.ERROR);
                                    }
                                    destIndex++;
                                    srcIndex++;
                                }
                                // After the merge the absorbed desk is deleted and i steps back,
                                // so the same desk is compared with its new neighbour.
                                DeskDelete(i + 1, true, true);
                                actDeskCol++;
                                i--;
                            }
                            else
                            {
                                actDeskCol = 1;
                            }
                        }
                        else
                        {
                            actDeskCol = 1;
                        }
                    }
                    showLoadStatus(null, null, ((double)(loopcount++) / (double)maxLoops));
                }
                sw.Stop();
                DebugLog.WriteLogEntry("Converting Desk-Layout finished in " + sw.Elapsed.TotalSeconds.ToString() + " seconds...", LogLevel.DATA);

            }
            else if (this.deskButtonCount < deskConvButtonCount)
            {
                // Smaller target: each saved desk is spread over enough new desks, and inserted
                // desks that stay empty are deleted again.
                DebugLog.WriteLogEntry("Converting Desk-Layout from " + dsd.DeskLayout.ToString() + " to " + DeskLayout.ToString(), LogLevel.INFO);
                Stopwatch sw = new Stopwatch();
                sw.Restart();
                // We must convert
                // #1: Insert new additional Desks!
                int insDesksCount = (int)Math.Ceiling((double)deskConvButtonCount / (double)this.deskButtonCount);
                // Ex.: Old: 16x16; New: 8x8; insDesksCount = 16x16/8x8 = 4 => 1 old Desk -> 3 insert-Desks + 1 original Desk

                int maxLoops = (int)dsd.DeskInfoList.Count * (insDesksCount - 1);
                int loopcount = 1;
                showLoadStatus("Converting Desk Phase 1", null, 0);
                for (int i = 0; i < dsd.DeskInfoList.Count; i++)
                {
                    for (int j = 1; j < insDesksCount; j++)
                    {
                        showLoadStatus(null, "Step " + loopcount.ToString() + " of " + maxLoops.ToString());

                        DeskInfo tmpDi = dsd.DeskInfoList[i].Clone();
                        tmpDi.Name = tmpDi.Name + sysDupMarker;
                        // Inserts at i * insDesksCount + j, so saved desk 1 ends up at 4 with its
                        // copies at 5, 6 and 7 when insDesksCount is 4.
                        _deskAddAchtungAufpassen(tmpDi, false, i * insDesksCount + j);
                        showLoadStatus(null, null, ((double)(loopcount++) / (double)maxLoops));
                    }
                }
                // #2: Copy Button by Button, including fill-up-gaps con programming...
                int gap = this.deskButtonCount * insDesksCount - deskConvButtonCount;
                // Unused slots left at the end of each group of new desks: 64 to 13 keys gives 13
                // * 5 - 64 = 1, while 256 to 64 gives 0.
                int destIndex = 0;
                maxLoops = dsd.ButtonData.Count;
                loopcount = 1;
                showLoadStatus("Converting Desk Phase 2", null, 0);
                for (int i = 0; i < dsd.ButtonData.Count / deskConvButtonCount; i++)
                {
                    for (int j = (i * deskConvButtonCount); j < (i + 1) * deskConvButtonCount; j++)
                    {
                        showLoadStatus(null, "Step " + loopcount.ToString() + " of " + maxLoops.ToString());
                        if (dsd.ButtonData[j] != null)
                        {
                            SetBtnSaveData(destIndex, dsd.ButtonData[j]);
                        }
                        destIndex++;
                        showLoadStatus(null, null, ((double)(loopcount++) / (double)maxLoops));
                    }
                    // Skips the gap so the next saved desk starts at the first button of its own
                    // group.
                    destIndex += gap;
                }
                // #3: Adjust Desk-Name...
                maxLoops = DeskList.Count;
                // Phase 3 strips the marker and deletes inserted desks with no programmed button;
                // i steps back after a delete so the next desk is not skipped.
                loopcount = 1;
                showLoadStatus("Converting Desk Phase 3", null, 0);
                for (int i = 0; i < DeskList.Count; i++)
                {
                    showLoadStatus(null, "Step " + loopcount.ToString() + " of " + maxLoops.ToString());
                    if (DeskList[i].Name.EndsWith(sysDupMarker))
                    {
                        DeskList[i].Name = DeskList[i].Name.Substring(0, DeskList[i].Name.Length - sysDupMarker.Length);
                        if (GetProgrammedDeskButtons(i).Count == 0)
                        {
                            DeskDelete(i, true, true);
                            i--;
                            loopcount++;
                        }
                    }
                    showLoadStatus(null, null, ((double)(loopcount++) / (double)maxLoops));
                }
                sw.Stop();
                DebugLog.WriteLogEntry("Converting Desk-Layout finished in " + sw.Elapsed.TotalSeconds.ToString() + " seconds...", LogLevel.DATA);
            }
            else
            {
                // Same Layout
                showLoadStatus("Assigning Buttons", null, 0);
                // Same button count: each saved index is placed at the same flat index.
                for (int i = 0; i < dsd.ButtonData.Count; i++)
                {
                    showLoadStatus(null, (i + 1).ToString() + " of " + dsd.ButtonData.Count.ToString());
                    if (dsd.ButtonData[i] != null)
                    {
                        SetBtnSaveData(i, dsd.ButtonData[i]);
                    }
                    showLoadStatus(null, null, ((double)(i + 1d) / (double)dsd.ButtonData.Count));
                }
            }

            // The new pba buttons get the last requested size, since they were created with
            // default sizes.
            SetDeskButtonSize(lastDeskButtonSize);

            refreshDeskList();
            buildAllDesks(true);
            // After loading, the first desk is shown.
            ActualDeskIndex = 0;
            DisableGUIUpdate = oldDisableGUIUpdate;

            hideLoadStatus();

            DebugStatisticData();
        }

        /// <summary>
        /// Checks saved buttons before loading and changes dsd in place: buttons whose program no
        /// longer exists become null, and trigger 3 buttons with a step time of 0 or less get the
        /// default beat step time. Returns true when anything was changed. Throws if
        /// isExistingProgram is not assigned and a programmed button is present.
        /// </summary>
        private bool ValidateDeskButtonProgrammings(HardwareConfigData.DeskSaveData dsd)
        {
            int faultsCount = 0;
            DebugLog.WriteLogEntry("Validating Desk Button Programming...", LogLevel.DATA);
            showLoadStatus("Validating Desk-Button Programming", null, 0);
            for (int j = 0; j < dsd.ButtonData.Count; j++)
            {
                showLoadStatus(null, "Button " + (j + 1).ToString() + " of " + dsd.ButtonData.Count.ToString());
                if (dsd.ButtonData[j] != null)
                {
                    if (isExistingProgram != null)
                    {
                        if (!isExistingProgram(dsd.ButtonData[j].CategoryNo, dsd.ButtonData[j].GroupNo, dsd.ButtonData[j].PgmNo))
                        {
                            // GetText is used only to put readable names into the log; without it
                            // the raw numbers are written.
                            if (GetText != null)
                            {
                                string tpCat;
                                string tpGrp;
                                string tpPgm;
                                string tpLay;
                                string tpTrg;
                                GetText(dsd.ButtonData[j].CategoryNo, dsd.ButtonData[j].GroupNo, dsd.ButtonData[j].PgmNo, 0, 0, out tpCat, out tpGrp, out tpPgm, out tpLay, out tpTrg);
                                DebugLog.WriteLogEntry("Removing Button (index = " + j.ToString() + ") of non existing program: " + tpCat + " (" + dsd.ButtonData[j].CategoryNo.ToString() + ") / " + tpGrp + " (" + dsd.ButtonData[j].GroupNo.ToString() + ") / " + tpPgm + " (" + dsd.ButtonData[j].PgmNo.ToString() + ")", LogLevel.WARNING);
                            }
                            else
                                DebugLog.WriteLogEntry("Removing Button (index = " + j.ToString() + ") of non existing program: " + dsd.ButtonData[j].CategoryNo.ToString() + " / " + dsd.ButtonData[j].GroupNo.ToString() + " / " + dsd.ButtonData[j].PgmNo.ToString(), LogLevel.WARNING);
                            dsd.ButtonData[j] = null;
                            faultsCount++;
                        }
                        else
                        {
                            if (dsd.ButtonData[j].TriggerNo == 3 && dsd.ButtonData[j].StepTime <= 0)
                            {
                                dsd.ButtonData[j].StepTime = (double)Triggers.Trigger.GetDefaultBeatStepTime();
                                DebugLog.WriteLogEntry("Corrected BeatStepTime to 1/4 for ButtonIndex " + j.ToString() + " (Desk " + GetDeskIndexFromButtonIndex(j) + "/ Button " + GetDeskButtonIndex(j) + ")", LogLevel.INFO);
                                faultsCount++;
                            }
                        }
                    }
                    else
                    {
                        ArgumentNullException ane = new ArgumentNullException("isExistingProgram", "Function must be declared!");
                        DebugLog.WriteLogException(ane, null, LogLevel.ERROR);
                        throw ane;
                    }
                }
                showLoadStatus(null, null, ((double)(j + 1d) / (double)dsd.ButtonData.Count));
            }
            hideLoadStatus();

            if (faultsCount == 0)
            {
                DebugLog.WriteLogEntry("Validated " + dsd.ButtonData.Count.ToString() + " Desk Buttons. Everything ok, no corrections done.", LogLevel.DATA);
                return false;
            }
            else
            {
                DebugLog.WriteLogEntry("Validated " + dsd.ButtonData.Count.ToString() + " Desk Buttons. " + faultsCount.ToString() + " have been corrected!", LogLevel.INFO);
                return true;
            }
        }
        /// <summary>
        /// Collects desks named "[autostart]" in any letter case.
        /// </summary>
        public List<int> GetAutostartDesks()
        {
            List<int> deskIndices = new List<int>();
            for (int i = 0; i < DeskList.Count; i++)
            {
                if (DeskList[i].Name.ToLower() == "[autostart]")
                {
                    deskIndices.Add(i);
                }
            }
            return deskIndices;
        }

        /// <summary>
        /// Returns at once; the task then hands the work to the UI thread and waits there until it
        /// is done.
        /// </summary>
        public void StartAutoStartPrograms()
        {
            System.Threading.Tasks.Task tsk = new System.Threading.Tasks.Task(() =>
            {
                startAutoStartProgramsThreadMethod();
            });
            tsk.Start();
        }
        /// <summary>
        /// Switches on every programmed button of the autostart desks that is not already on, so
        /// buttons already running are not hit again and turned off.
        /// </summary>
        private void startAutoStartProgramsThreadMethod()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    startAutoStartProgramsThreadMethod();
                }));
                return;
            }
            List<int> asdi = GetAutostartDesks();

            foreach (int didx in asdi)
            {
                List<int> pdbi = GetProgrammedDeskButtons(didx);
                foreach (int btnIdx in pdbi)
                {
                    if (!pba.GetButtonCheckedState(btnIdx))
                        pba.HitButton(btnIdx);
                }
            }
        }

        /// <summary>
        /// Returns the DeskInfo objects themselves, so GetDeskIndex can find them again by Equals.
        /// </summary>
        public List<DeskInfo> GetVirtualLJDesks()
        {
            List<DeskInfo> retlist = new List<DeskInfo>();
            for (int i = 0; i < DeskList.Count; i++)
            {
                if (DeskList[i].isVLJDesk)
                {
                    retlist.Add(DeskList[i]);
                }
            }
            return retlist;
        }
        /// <summary>
        /// Flat indexes of programmed buttons in ascending order; the Virtual LJ steps count
        /// positions in this list.
        /// </summary>
        public List<int> GetProgrammedDeskButtons(int deskIndex)
        {
            int first = GetButtonIndex(deskIndex, 0);
            int last = first + deskButtonCount;
            List<int> list = new List<int>();
            for (int i = first; i < last; i++)
            {
                if (pba.GetButtonIsProgrammed(i))
                {
                    list.Add(i);
                }
            }
            return list;
        }
        public List<int> GetCheckedButtons()
        {
            return pba.GetCheckedButtons();
        }
        public string GetButtonGridPositionText(int ButtonIndex)
        {
            return pba.GetButtonGridPositionText(ButtonIndex);
        }

        /// <summary>
        /// Makes the next VirtualLJStartNextProgram start its sequence from the beginning.
        /// </summary>
        public void VirtualLJInit()
        {
            vljMasterIndex = -1;
        }
        /// <summary>
        /// One Virtual LJ step on a VLJ desk: every programmed button is switched off, the next
        /// positions are picked by VLJSelectMode, and the buttons at those positions are hit.
        /// Positions index the list of programmed buttons, so empty slots on the desk are never
        /// chosen.
        /// </summary>
        public void VirtualLJStartNextProgram(DeskInfo deskInfo)
        {
            if (deskInfo == null)
                return;
            if (!deskInfo.isVLJDesk)
                return;
            int deskIndex = GetDeskIndex(deskInfo);
            List<int> buttonsInDesk = GetProgrammedDeskButtons(deskIndex);
            // A desk without programmed buttons has nothing to step through.
            if (buttonsInDesk.Count == 0)
                return;
            // Buttons are switched off through pba directly, not hit, before the new selection is
            // hit.
            foreach (int btnIndex in buttonsInDesk)
            {
                pba.SetButtonCheckedState(btnIndex, false, false);
            }
            int old_vljMasterIndex = vljMasterIndex;

            // Never picks more buttons than are programmed: 3 programmed with VLJSelectCount 5
            // picks 3.
            int vljSelectCount = Math.Min(buttonsInDesk.Count, deskInfo.VLJSelectCount);
            switch (deskInfo.VLJSelectMode)
            {
                // Random choice: with a select count of 1, the same button is never picked twice
                // in a row.
                case DeskInfo.E_VLJSelectMode.SM_Randomize:
                    {
                        if (deskInfo.VLJSelectCount == 1)
                        {
                            vljMasterIndex = VirtualLJRandom.Next(0, buttonsInDesk.Count);
                            // A repeat moves on to the next position with wrap-around: 4 buttons,
                            // old 3, random 3 gives 4, which wraps to 0.
                            if (vljMasterIndex == old_vljMasterIndex)
                            {
                                vljMasterIndex++;
                                if (vljMasterIndex >= buttonsInDesk.Count)
                                    vljMasterIndex = 0;
                            }
                            vljNextIndicies.Clear();
                            vljNextIndicies.Add(vljMasterIndex);
                        }
                        else
                        {
                            // Ensure right count of random programs!
                            vljNextIndicies.Clear();
                            // Draws the wanted number of positions and drops duplicates, then
                            // tries up to 5 more draws to fill up; the set can still end smaller.
                            for (int i = 0; i < vljSelectCount; i++)
                                vljNextIndicies.Add(VirtualLJRandom.Next(0, buttonsInDesk.Count));
                            vljNextIndicies = vljNextIndicies.Distinct().ToList();

                            for (int retry = 5; vljNextIndicies.Count < vljSelectCount && retry > 0; retry--)
                            {
                                vljNextIndicies.Add(VirtualLJRandom.Next(0, buttonsInDesk.Count));
                                vljNextIndicies = vljNextIndicies.Distinct().ToList();
                            }
                        }
                        break;
                    }
                // Forward starts at 0 and steps by 1; the jump variant steps by the select count.
                // With 5 buttons and count 2 the jump variant gives {0,1}, {2,3}, {4,0}.
                case DeskInfo.E_VLJSelectMode.SM_Forward:
                case DeskInfo.E_VLJSelectMode.SM_Forward_Jump:
                    {
                        if (vljMasterIndex < 0)
                            vljMasterIndex = 0;
                        else
                            switch (deskInfo.VLJSelectMode)
                            {
                                case DeskInfo.E_VLJSelectMode.SM_Forward:
                                    vljMasterIndex = (vljMasterIndex + 1) % buttonsInDesk.Count;
                                    break;
                                case DeskInfo.E_VLJSelectMode.SM_Forward_Jump:
                                    vljMasterIndex = (vljMasterIndex + vljSelectCount) % buttonsInDesk.Count;
                                    break;
                            }

                        vljNextIndicies.Clear();
                        for (int i = 0; i < vljSelectCount; i++)
                        {
                            vljNextIndicies.Add((vljMasterIndex + i) % buttonsInDesk.Count);
                        }
                        vljNextIndicies = vljNextIndicies.Distinct().ToList();
                    }
                    break;
                // Backward starts at the last full block, e.g. 5 buttons and count 2 start at 3
                // with {3,4}, then steps back by 1 or by the count.
                case DeskInfo.E_VLJSelectMode.SM_Backward:
                case DeskInfo.E_VLJSelectMode.SM_Backward_Jump:
                    {
                        if (vljMasterIndex < 0)
                        {
                            vljMasterIndex = (buttonsInDesk.Count - vljSelectCount);
                            vljMasterIndex %= buttonsInDesk.Count;
                        }
                        else
                            switch (deskInfo.VLJSelectMode)
                            {
                                case DeskInfo.E_VLJSelectMode.SM_Backward:
                                    vljMasterIndex = (vljMasterIndex - 1) % buttonsInDesk.Count;
                                    break;
                                case DeskInfo.E_VLJSelectMode.SM_Backward_Jump:
                                    vljMasterIndex = (vljMasterIndex - vljSelectCount) % buttonsInDesk.Count;
                                    break;
                            }
                        // C# % can leave a negative value, e.g. (0 - 2) % 5 = -2, which becomes 3
                        // here.
                        if (vljMasterIndex < 0)
                            vljMasterIndex += buttonsInDesk.Count;

                        vljNextIndicies.Clear();
                        for (int i = 0; i < vljSelectCount; i++)
                        {
                            vljNextIndicies.Add((vljMasterIndex + i) % buttonsInDesk.Count);
                        }
                        vljNextIndicies = vljNextIndicies.Distinct().ToList();
                    }
                    break;
                // Walks up and back down. The start is one step below 0 so the first upward step
                // lands on 0. With 5 buttons and count 1 the sequence is 0,1,2,3,4,3,2,1,0,1,...
                case DeskInfo.E_VLJSelectMode.SM_PingPong:
                case DeskInfo.E_VLJSelectMode.SM_PingPong_Jump:
                    {
                        if (vljMasterIndex < 0)
                        {
                            if (deskInfo.VLJSelectMode == DeskInfo.E_VLJSelectMode.SM_PingPong_Jump)
                                vljMasterIndex = -vljSelectCount;
                            else
                                vljMasterIndex = -1;
                            virtualLJPingPongDirection = false;
                        }
                        if (virtualLJPingPongDirection)
                        {
                            switch (deskInfo.VLJSelectMode)
                            {
                                case DeskInfo.E_VLJSelectMode.SM_PingPong:
                                    vljMasterIndex--;
                                    if (vljMasterIndex < 0)
                                    {
                                        // Going below 0 turns around one position above 0, so 0 is
                                        // not repeated.
                                        vljMasterIndex = 1;
                                        virtualLJPingPongDirection = false;
                                    }
                                    break;
                                case DeskInfo.E_VLJSelectMode.SM_PingPong_Jump:
                                    vljMasterIndex -= vljSelectCount;
                                    if (vljMasterIndex < 0)
                                    {
                                        vljMasterIndex = vljSelectCount;
                                        virtualLJPingPongDirection = false;
                                    }
                                    break;
                            }
                            vljNextIndicies.Clear();
                            for (int i = 0; i < vljSelectCount; i++)
                            {
                                vljNextIndicies.Add((vljMasterIndex + i) % buttonsInDesk.Count);
                            }
                            vljNextIndicies = vljNextIndicies.Distinct().ToList();
                        }
                        else
                        {
                            switch (deskInfo.VLJSelectMode)
                            {
                                case DeskInfo.E_VLJSelectMode.SM_PingPong:
                                    vljMasterIndex++;
                                    // Passing the end turns around one step before the last start
                                    // position, so the last position is not repeated.
                                    if ((vljMasterIndex + vljSelectCount - 1) >= buttonsInDesk.Count)
                                    {
                                        vljMasterIndex = buttonsInDesk.Count - vljSelectCount - 1;
                                        virtualLJPingPongDirection = true;
                                    }
                                    break;
                                case DeskInfo.E_VLJSelectMode.SM_PingPong_Jump:
                                    vljMasterIndex += vljSelectCount;
                                    if ((vljMasterIndex + vljSelectCount - 1) >= buttonsInDesk.Count)
                                    {
                                        vljMasterIndex = buttonsInDesk.Count - vljSelectCount - vljSelectCount;
                                        virtualLJPingPongDirection = true;
                                    }
                                    break;
                            }
                            vljNextIndicies.Clear();
                            for (int i = 0; i < vljSelectCount; i++)
                            {
                                vljNextIndicies.Add((vljMasterIndex + i) % buttonsInDesk.Count);
                            }
                            vljNextIndicies = vljNextIndicies.Distinct().ToList();
                        }
                        break;
                    }
            }
            // Positions outside the programmed list are skipped rather than hit.
            foreach (int idx in vljNextIndicies)
            {
                if (idx >= 0 && idx < buttonsInDesk.Count)
                    pba.HitButton(buttonsInDesk[idx]);
            }
        }
        /// <summary>
        /// Switches off every programmed button of a VLJ desk without touching vljMasterIndex, so
        /// the next step continues the sequence.
        /// </summary>
        public void VirtualLJStop(DeskInfo deskInfo)
        {
            if (deskInfo == null)
                return;
            if (!deskInfo.isVLJDesk)
                return;
            int deskIndex = GetDeskIndex(deskInfo);
            List<int> buttonsInDesk = GetProgrammedDeskButtons(deskIndex);
            foreach (int btnIndex in buttonsInDesk)
            {
                pba.SetButtonCheckedState(btnIndex, false, false);
            }
        }
        #endregion


        private void deskListContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (!allowUserChanges)
                e.Cancel = true;
        }

        /// <summary>
        /// While a desk button is dragged over a row, that row is selected, which shows its desk so
        /// the drop can land on one of its buttons; the list itself accepts no drop.
        /// </summary>
        private void listView1_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DeskButton.DeskButtonDragDropData)))
            {
                e.Effect = DragDropEffects.None;
                belsaRia.ListViewAlwaysSelected lv = (belsaRia.ListViewAlwaysSelected)sender;
                Point pos = lv.PointToClient(new Point(e.X, e.Y));
                ListViewItem lvi = lv.GetItemAt(pos.X, pos.Y);
                if (lvi != null)
                {
                    int selIdx = lvi.Index;
                    if (selIdx != -1)
                        lv.Items[selIdx].Selected = true;
                }
            }
        }

        /// <summary>
        /// Raised after desk-level edits (rename, add, delete, duplicate, move, settings) so the
        /// host can react to the change.
        /// </summary>
        public event EventHandler DeskSettingsChanged;
        private void deskSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!UserPermissions.Permissions.RequestUserRight(UserPermissions.UserRightFlags.CUT_PASTE_DELETE_DESK_BUTTON))
            { return; }
            // The DeskList entry is replaced by the DeskInfo the dialog returns, then the list is
            // redrawn.
            EnigmaGUI.DeskSettings ds = new EnigmaGUI.DeskSettings(DeskList[ActualDeskIndex]);
            ds.ShowDialog();
            DeskList[ActualDeskIndex] = ds.GetDeskInfo();
            refreshDeskList();

            DeskSettingsChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Sets the splitter to the desk name column's width plus 10 pixels, but only when that
        /// value leaves both panels their minimum sizes.
        /// </summary>
        private void autoSetDeskListWidth()
        {
            int newDistance = listView1.Columns[0].Width + 10;

            if (newDistance >= splitContainer1.Panel1MinSize && newDistance <= (splitContainer1.Width - splitContainer1.Panel2MinSize))
            {
                splitContainer1.SplitterDistance = newDistance;
            }
        }
        private void listView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (e.ColumnIndex == 0)
                autoSetDeskListWidth();
        }
        private void splitContainer1_DoubleClick(object sender, EventArgs e)
        {
            autoSetDeskListWidth();
        }

        /// <summary>
        /// A width change resizes the list area; a height change re-resolves the button size,
        /// because AUTO depends on the panel height.
        /// </summary>
        private void Desk_SizeChanged(object sender, EventArgs e)
        {
            DisableGUIUpdate = true;
            if (this.Size.Width != lastDeskSize.Width)
                autoSetDeskListWidth();
            if (this.Size.Height != lastDeskSize.Height)
                SetDeskButtonSize(lastDeskButtonSize);
            lastDeskSize = this.Size;
            DisableGUIUpdate = false;
        }

        /// <summary>
        /// Changing a visibility checkbox rebuilds the list and tells listeners.
        /// </summary>
        private void chkBoxShowVLJ_CheckedChanged(object sender, EventArgs e)
        {
            refreshDeskList();
            OnShowVLJDesksChanged(EventArgs.Empty);
        }
        private void chkBoxShowTest_CheckedChanged(object sender, EventArgs e)
        {
            refreshDeskList();
            OnShowTestDesksChanged(EventArgs.Empty);
        }

        public bool ShowVLJDesks
        {
            get { return chkBoxShowVLJ.Checked; }
            set
            {
                if (value != chkBoxShowVLJ.Checked)
                {
                    chkBoxShowVLJ.Checked = value;
                    OnShowVLJDesksChanged(EventArgs.Empty);
                }
            }
        }
        public bool ShowTestDesks
        {
            get { return chkBoxShowTest.Checked; }
            set
            {
                if (value != chkBoxShowTest.Checked)
                {
                    chkBoxShowTest.Checked = value;
                    OnShowTestDesksChanged(EventArgs.Empty);
                }
            }
        }
        public event EventHandler ShowVLJDesksChanged;
        protected virtual void OnShowVLJDesksChanged(EventArgs e)
        {
            ShowVLJDesksChanged?.Invoke(this, e);
        }
        public event EventHandler ShowTestDesksChanged;
        protected virtual void OnShowTestDesksChanged(EventArgs e)
        {
            ShowTestDesksChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Stores the requested mode, gives every pba button the resolved size and re-sizes the
        /// stored header labels. Button 0 is the reference because all buttons share one size.
        /// </summary>
        public void SetDeskButtonSize(EDeskButtonSizeMode sizeMode)
        {
            lastDeskButtonSize = sizeMode;
            if (pba != null)
            {
                pba.SetButtonSize(GetActualDeskButtonSize());
                DeskButton dbtn = pba.GetButtonInstance(0);
                if (dbtn != null)
                {
                    // Adjust grid header sizes
                    for (int i = 0; i < colHeaders.Count; i++)
                    {
                        colHeaders[i].Width = _generateGridColWidth(dbtn, deskIsKlaviatur);
                        colHeaders[i].Margin = _generateGridColHeaderMargin(dbtn, deskIsKlaviatur, i, deskKlaviaturOffset);
                    }
                    for (int i = 0; i < rowHeaders.Count; i++)
                    {
                        rowHeaders[i].Height = _generateGridRowHeight(dbtn);
                        rowHeaders[i].Margin = _generateGridRowHeaderMargin(dbtn);
                    }
                }
            }
        }

        /// <summary>
        /// AUTO is resolved from the desk area's height: below 848 pixels, or 863 with headers
        /// shown, buttons are 80x80, otherwise 100x100. Explicit modes pass through unchanged.
        /// </summary>
        public EDeskButtonSizeMode GetActualDeskButtonSize()
        {
            if (lastDeskButtonSize == EDeskButtonSizeMode.AUTO)
            {
                int decisionHeight = 848;
                if (_showGridHeaders)
                    decisionHeight += 15;
                if (deskPanelContainer.Height < decisionHeight)
                {
                    return EDeskButtonSizeMode.Size80x80;
                }
                else
                {
                    return EDeskButtonSizeMode.Size100x100;
                }
            }
            else return lastDeskButtonSize;
        }

        /// <summary>
        /// Creates an empty desk panel filling the container, with the shared layout menu and the
        /// mouse-up handler that serves disabled buttons. The placeholder tooltip is always
        /// canceled by DeskButtonToolTip_Popup, because the panel is not a DeskButton.
        /// </summary>
        private FlowLayoutPanelFlickerFree generateNewDeskPanel()
        {
            FlowLayoutPanelFlickerFree flp = new FlowLayoutPanelFlickerFree();

            flp.AllowDrop = true;
            flp.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            flp.Location = new Point(0, 0);
            flp.Margin = new Padding(0);
            flp.Size = deskPanelContainer.Size;
            flp.AutoScroll = true;
            flp.CausesValidation = false;
            flp.ContextMenuStrip = this.deskContextMenuStrip;
            flp.MouseUp += flowLayoutPanel_MouseUp;
            DeskButtonToolTip.SetToolTip((Control)flp, "DummyText");

            return flp;
        }
    }
}
