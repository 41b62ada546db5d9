/*
 * A WinForms user control for editing group programs. Four cascading list boxes pick the category,
 * group, program and step. A grid shows function values: row 0 holds one checkbox per column, each
 * later row holds one function, and cell Tags carry the defined byte values. Edits arrive through
 * context menus and a 0–255 track bar and go to ManualValueToDataGridView or
 * ManualFunctionValueToDataGridView, which set the crossfade flag, write the value and copy its
 * activation across blocks of virtual effect functions. The 256-entry manual arrays are filled for
 * the selected row and read by the track bar. A program selection requested before the Load event
 * is stored and applied once Load runs.
 */
using BitmapBuilder;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Triggers;

namespace allaNix
{
    public partial class ProgramEdit : UserControl
    {
        public ProgramRenamedDelegate ProgramRenamed;

        public CheckProgramUsageDelegate CheckProgramUsage;

        /// <summary>
        /// Returns usage information for one program, addressed by category, group and program
        /// number, through the hardware configuration's result type.
        /// </summary>
        public delegate HardwareConfigData.cHardwareConfigData.ProgramUsageResult GetProgramUsagesDelegate(int CategoryNo, int GroupNo, int PgmNo);

        public GetProgramUsagesDelegate GetProgramUsages;

        /// <summary>
        /// Function indexes of the pan and tilt functions; -1 means none is known. Grid row =
        /// function index + 1, because row 0 is the checkbox row.
        /// </summary>
        private int ManualSelectedPanFunctionNo = -1;
        private int ManualSelectedTiltFunctionNo = -1;
        /// <summary>
        /// The manual arrays are indexed by a byte value (0–255). They give the value, display
        /// text, bitmap, and next and previous value for each position of the current function, and
        /// the track bar reads them.
        /// </summary>
        private readonly byte[] ManualFunctionValueArray = new byte[256];
        private readonly string[] ManualFunctionTextArray = new string[256];
        private readonly byte[] ManualFunctionNextValueArray = new byte[256];
        private readonly byte[] ManualFunctionPrevValueArray = new byte[256];

        private readonly BitmapSaveData[] ManualFunctionBitmapSaveDataArray = new BitmapSaveData[256];

        private readonly byte[] ManualPanValueArray = new byte[256];

        private readonly string[] ManualPanTextArray = new string[256];

        private readonly byte[] ManualTiltValueArray = new byte[256];

        private readonly string[] ManualTiltTextArray = new string[256];

        /// <summary>
        /// Category and group the grid currently shows. SynchronizeVirtualActivation indexes hcd
        /// with these, so they must be set before any cell write.
        /// </summary>
        public int ManualSelectedCategory = -1;
        public int ManualSelectedGroup = -1;
        private int ManualSelectedPgmNo = -1;
        private int ManualSelectedStep = -1;
        private double ManualSelectedStepTime = 0d;
        private double ManualSelectedFadeTime = 0d;
        private int ManualSelectedRepetitions;
        /// <summary>
        /// Dimming level as a fraction. SetPreviewData multiplies by 100 for the percent control,
        /// so 1 means 100.
        /// </summary>
        private double ManualSelectedDimmingLevel = 1;
        private Trigger ManualSelectedTrigger = new Trigger(Trigger.TriggerMode._TRIG_PGM_PREVIEW_PREV);

        public int ColumnWidth = 160;

        private _3DxMouse._3DxMouse my3DxMouse;
        private sSpaceMouseValues SpaceMouseValues;

        /// <summary>
        /// Bitmap edge lengths in pixels that are passed to BitmapSaveData.GetBitmap. The context
        /// menu uses the smaller size.
        /// </summary>
        private const int FUNCTION_VALUE_BITMAP_SIZE = 32;
        private const int FUNCTION_BITMAP_SIZE = 32;
        private const int CONTEXT_MENU_BITMAP_SIZE = 16;

        HardwareConfigData.cHardwareConfigData hcd;
        /// <summary>
        /// Setting the configuration starts a new selection at once by calling SelectProgram with
        /// all default arguments.
        /// </summary>
        public HardwareConfigData.cHardwareConfigData HCD
        {
            get => hcd;
            set
            {
                hcd = value;
                SelectProgram();
            }
        }
        public DMXOut.cDMXout dmxout;

        /// <summary>
        /// Selection asked for through SelectProgram before Load has run. ProgamEdit_Load replays
        /// it.
        /// </summary>
        private int firstLoadCategory = -1;
        private int firstLoadGroup = -1;
        private int firstLoadPgm = -1;
        private int firstLoadStep = -1;

        private bool isLoaded = false;

        /// <summary>
        /// Pan and tilt values in the selected column, captured when the grid selection changes.
        /// They default to 128 when no pan or tilt function exists or its cell holds no defined
        /// value.
        /// </summary>
        private byte LastPanValue;
        private byte LastTiltValue;

        /// <summary>
        /// The defined value of the cell whose menu or selection was opened last, captured in
        /// ShowCellContextMenu and dgvValueView_SelectionChanged.
        /// </summary>
        private GroupPrograms.cGroupPrograms.cDefinedByteValue cmsValueAtOpening = new GroupPrograms.cGroupPrograms.cDefinedByteValue();
        /// <summary>
        /// Track bar shown in a context menu. Its 0–255 range matches the 256-entry manual arrays
        /// that its handler indexes with the current value.
        /// </summary>
        private readonly torroRa.TrackBarMenuItem cmsValueTrackBar = new torroRa.TrackBarMenuItem
        {
            AutoSize = false,
            Width = 250,
            Height = 80,
            Margin = new Padding(3, 0, 3, 3),
            Minimum = 0,
            Maximum = 255,
            SmallChange = 1,
            LargeChange = 5,
            TickFrequency = 10,
            TickStyle = TickStyle.BottomRight,
            ShowValue = true,
            ValueFont = new Font("Segoe UI", 14, FontStyle.Bold),
            ValueRightClick = 0,
            ShowButtons = true,
            ButtonStep = 1
        };
        private object ManualFunction = null;
        public bool EnableReadActualValuesToDGV = false;
        private ContextMenuStrip ActualVisibleCellContextMenuStrip = null;

        private bool disableAddRemoveProgram = false;

        private double AutoTickSpeed_Pan;
        private double AutoTickSpeed_Tilt;
        private double AutoTickSpeed_Common;

        private int autoTickCounterPan;
        private int autoTickCounterTilt;
        private int autoTickCounterCommon;

        private FormWindowState ParentWindowStateBevoreDragToDesk = FormWindowState.Normal; //can be Normal or Maximized

        private System.ComponentModel.IContainer components;
        private DataGridView dgvValueView;
        private ToolStrip toolStripPGMEdit;
        private ToolStripButton tsButton_PGMPrev;
        private ToolStripButton tsButton_PGMNext;
        private ToolStripButton tsButton_PGMNew;
        private ToolStripButton tsButton_PGMRename;
        private ToolStripButton tsButton_PGMDelete;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton tsWideSpacer1;
        private ToolStripButton tsButton_PGMStepPrev;
        private ToolStripButton tsButton_PGMStepNext;
        private ToolStripButton tsButton_PGMStepNew;
        private ToolStripButton tsButton_PGMStepDelete;
        private iuToolstripNumericUpDown.ToolstripNumericUpDown tsNud_PGMStepPresetTime;
        private iuToolstripNumericUpDown.ToolstripNumericUpDown tsNud_PGMStepPresetFade;
        private ToolStripSeparator toolStripButton2;
        private ToolStripButton tsWideSpacer2;
        private Label lblValueViewSelectInfo;
        private System.Windows.Forms.Timer timerActualDMXValuesToDGV;
        private GroupBox groupBox1;
        private Label lbl_PGM_PreviewFade;
        private Label lbl_PGM_PreviewStep;
        private CheckBox cb_PGM_PreviewIgnoreFadeAtPause;
        private CheckBox cbButton_PGM_PreviewPlay;
        private CheckBox cbButton_PGM_PreviewOutput;
        private Label label1;
        private ComboBox comboBoxPreviewTriggerSelect;
        private ImageList imageListOutput;
        private ImageList imageListPlayPause;
        private CheckedListBox clb3dMouseAxisSelect;
        private ToolTip toolTip;
        private CheckBox cb_ShowInactiveValues;
        private ToolStripButton tsButton_PGMDuplicate;
        private iuToolstripNumericUpDown.ToolstripNumericUpDown tsNud_PGMNextStep;
        private Button btnExport;
        private Button btnImport;
        private Label lblPGMPreviewRepetitions;
        private NumericUpDown nud_PGM_PreviewRepetitions;
        private Label lblPGMPreviewDimmingLevel;
        private NumericUpDown nud_PGM_PreviewDimmingLevel;
        private ToolStripButton tsButton_PGMStepClear;
        private Label lblDragToButton;
        private FractionalUpDown fud_PGM_PreviewStep;
        private FractionalUpDown fud_PGM_PreviewFade;
        private Label label4;
        private Label label3;
        private Label label2;
        private ListBox lbPgm;
        private ListBox lbGroup;
        private ListBox lbCategory;
        private Label label5;
        private ListBox lbStep;
        private DeskElements.DeskButton deskButton1;
        private Button btnShowUsages;
        private ToolStripButton tsButton_PGMStepUp;
        private ToolStripButton tsButton_PGMStepDown;
        private PictureBox pictureBoxModel;
        private System.Windows.Forms.Timer tmrValueTick;

        /// <summary>
        /// Each list box binds Value and Text, matching the ValueTextPair items that
        /// getIndexFromValue searches by Value.
        /// </summary>
        public ProgramEdit()
        {
            InitializeComponent();

            lbCategory.ValueMember = "Value";
            lbCategory.DisplayMember = "Text";

            lbGroup.ValueMember = "Value";
            lbGroup.DisplayMember = "Text";

            lbPgm.ValueMember = "Value";
            lbPgm.DisplayMember = "Text";

            lbStep.ValueMember = "Value";
            lbStep.DisplayMember = "Text";
        }

        /// <summary>
        /// Before Load, only records the request and returns. After Load it needs hcd, rejects
        /// master programs, and clamps a missing program to the minimum selection. For example,
        /// (-1,-1,-1,-1) becomes (1,1,0,0) and is checked again. It then selects down the list
        /// boxes as far as each number is found. The step number is clamped only on that
        /// missing-program path, so an existing program given StepNo -1 ends with no step selected.
        /// </summary>
        public void SelectProgram(int CategoryNo = -1, int GroupNo = -1, int PgmNo = -1, int StepNo = -1)
        {
            if (!isLoaded)
            {
                firstLoadCategory = CategoryNo;
                firstLoadGroup = GroupNo;
                firstLoadPgm = PgmNo;
                firstLoadStep = StepNo;
                return;
            }

            // Without a configuration there is nothing to check against, and the control keeps its
            // current Enabled state.
            if (hcd is null)
                return;

            // isMaster is reported along with existence. A master program is refused both before
            // and after clamping.
            var exists = hcd.ModelAssignementDefinition.IsExistingProgram(CategoryNo, GroupNo, PgmNo, out var isMaster);

            if (isMaster)
            {
                Exception e = new Exception("Unexpected Master-Program. Only Group-Programs can be edited with BravaRex. For Master-Programs use MasterProgramEdit!");
                evreVo.DebugLog.WriteLogException(e);
                FileUtils.FileHandling.ShowErrorMessageBox(e);
                return;
            }

            if (!exists)    //try to normalize the selection to get a very simple program
            {
                //minimum = Category 1 group 1 Pgm 0 Step 0
                if (CategoryNo < 1)
                    CategoryNo = 1;
                if (GroupNo < 1)
                    GroupNo = 1;
                if (PgmNo < 0)
                    PgmNo = 0;
                if (StepNo < 0)
                    StepNo = 0;

                exists = hcd.ModelAssignementDefinition.IsExistingProgram(CategoryNo, GroupNo, PgmNo, out isMaster);

                if (isMaster)
                {
                    Exception e = new Exception("Unexpected Master-Program. Only Group-Programs can be edited with BravaRex. For Master-Programs use MasterProgramEdit!");
                    evreVo.DebugLog.WriteLogException(e);
                    FileUtils.FileHandling.ShowErrorMessageBox(e);
                    return;
                }
            }

            // When even the clamped selection does not exist, no list is reloaded, but the control
            // is still enabled below.
            if (exists)
            {
                // Each list is searched only after its parent list has been assigned a selection,
                // so the group, program and step lists must hold the items for that parent by
                // then.
                LoadCategoryList();

                var indexC = getIndexFromValue(lbCategory, CategoryNo);
                if (indexC != -1)
                {
                    lbCategory.SelectedIndex = indexC;
                    var indexG = getIndexFromValue(lbGroup, GroupNo);
                    if (indexG != -1)
                    {
                        lbGroup.SelectedIndex = indexG;
                        var indexP = getIndexFromValue(lbPgm, PgmNo);
                        if (indexP != -1)
                        {
                            lbPgm.SelectedIndex = indexP;
                            var indexS = getIndexFromValue(lbStep, StepNo);
                            if (indexS != -1)
                            {
                                lbStep.SelectedIndex = indexS;
                            }
                        }
                    }
                }
            }

            Enabled = true;
        }

        /// <summary>
        /// Stores the trigger and pushes the timing values into the preview controls. A level of
        /// 0.75 shows as 75 in the dimming control. The preview controls are then refreshed.
        /// </summary>
        public void SetPreviewData(Trigger previewTrigger, double stepTime, double fadeTime, int repetitions, double level)
        {
            ManualSelectedTrigger = previewTrigger;
            fud_PGM_PreviewStep.Value = (decimal)stepTime;
            fud_PGM_PreviewFade.Value = (decimal)fadeTime;
            nud_PGM_PreviewRepetitions.Value = repetitions;
            nud_PGM_PreviewDimmingLevel.Value = (decimal)(level * 100);

            SetPreviewProgramControls();
        }

        /// <summary>
        /// Linear search that returns the first index whose ValueTextPair.Value equals value, or
        /// -1. Null items are skipped, and every other item must be a ValueTextPair or the cast
        /// throws.
        /// </summary>
        private int getIndexFromValue(ListBox lb, int value)
        {
            for (int i = 0; i < lb.Items.Count; i++)
            {
                if (lb.Items[i] != null && ((iuValueTextPair.ValueTextPair)lb.Items[i]).Value == value)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// isLoaded must be set before the replay. Otherwise SelectProgram would only store the
        /// pending selection again.
        /// </summary>
        private void ProgamEdit_Load(object sender, EventArgs e)
        {
            isLoaded = true;

            SelectProgram(firstLoadCategory, firstLoadGroup, firstLoadPgm, firstLoadStep);

            evreVo.DebugLog.WriteLogEntry("Connecting 3D Mouse...");
            Connect3dMouse();
            evreVo.DebugLog.WriteLogEntry("Joystick/Gamepad...");
            JoystickDevice.JoystickDevice.Connect(JoystickUpdateCallback);

            // The first three axes of the 3D mouse start checked. The Play button stays disabled
            // until enabled elsewhere.
            clb3dMouseAxisSelect.SetItemChecked(0, true);
            clb3dMouseAxisSelect.SetItemChecked(1, true);
            clb3dMouseAxisSelect.SetItemChecked(2, true);

            cbButton_PGM_PreviewPlay.Image = imageListPlayPause.Images["Play32"];
            cbButton_PGM_PreviewPlay.Enabled = false;

            dgvValueView.MouseWheel += dgvValueView_MouseWheel;
        }

        /// <summary>
        /// Only row 0, the checkbox row, is handled here. Its cell value is flipped between
        /// TrueValue and FalseValue by hand when the cell is clicked.
        /// </summary>
        private void dgvValueView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvValueView.ReadOnly)
                return;

            if (e.RowIndex == 0 && e.ColumnIndex >= 0 && e.ColumnIndex < dgvValueView.ColumnCount)
            {
                //checkbox has not reacted to this MouseClick so if the checkbox is clicked we have to toggle it
                DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)dgvValueView.Rows[0].Cells[e.ColumnIndex];
                if (cell.Value == cell.TrueValue)
                    cell.Value = cell.FalseValue;
                else
                    cell.Value = cell.TrueValue;
            }
        }

        private void dgvValueView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                ShowCellContextMenu(e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Shows the context menu of a value row (row 1 and up), placed at the cell's right edge
        /// and vertical middle. If the first selected cell is not the clicked one, the selection is
        /// reduced to the clicked cell. No menu appears when the clicked cell ends up unselected,
        /// for example when nothing was selected.
        /// </summary>
        private void ShowCellContextMenu(int RowIndex, int ColumnIndex, bool AutoSelectFirst = true)
        {
            if (dgvValueView.ReadOnly)
                return;

            if (RowIndex >= 1 && RowIndex < dgvValueView.Rows.Count && ColumnIndex >= 0 && ColumnIndex < dgvValueView.Columns.Count)
            {
                if (dgvValueView.SelectedCells.Count >= 1)
                {
                    if (dgvValueView.SelectedCells[0].RowIndex != RowIndex || dgvValueView.SelectedCells[0].ColumnIndex != ColumnIndex)
                    {
                        dgvValueView.ClearSelection();
                        dgvValueView.Rows[RowIndex].Cells[ColumnIndex].Selected = true;
                    }
                }

                if (dgvValueView.SelectedCells.Contains(dgvValueView.Rows[RowIndex].Cells[ColumnIndex]))
                {
                    dgvValueView.CurrentCell = dgvValueView.Rows[RowIndex].Cells[ColumnIndex];

                    // The row menu's Text is set to "1" around Show and set back to "0" right
                    // after Show returns.
                    dgvValueView.Rows[RowIndex].ContextMenuStrip.Text = "1";
                    Rectangle rect = dgvValueView.GetCellDisplayRectangle(ColumnIndex, RowIndex, true);

                    // The cell's Tag is expected to be a cDefinedByteValue; any other type makes
                    // this cast throw.
                    cmsValueAtOpening = (GroupPrograms.cGroupPrograms.cDefinedByteValue)dgvValueView.Rows[RowIndex].Cells[ColumnIndex].Tag;

                    dgvValueView.Rows[RowIndex].ContextMenuStrip.Show(dgvValueView, rect.Right, (rect.Top + rect.Height / 2));

                    // With a menu tracked as visible and AutoSelectFirst set, a Down key press is
                    // sent so keyboard selection moves onto the first menu item.
                    if (ActualVisibleCellContextMenuStrip != null && AutoSelectFirst)
                        SendKeys.SendWait("{DOWN}");
                    dgvValueView.Rows[RowIndex].ContextMenuStrip.Text = "0";
                }
            }
        }

        /// <summary>
        /// Opens the context menu attached to the row-0 checkbox cell of the column, placed like
        /// the value-cell menu. It needs at least one row.
        /// </summary>
        private void ShowSelectionContextMenu(int ColumnIndex, bool AutoSelectFirst = true)
        {
            if (dgvValueView.ReadOnly)
                return;

            if (ColumnIndex >= 0 && ColumnIndex < dgvValueView.Columns.Count)
            {
                if (dgvValueView.Rows.Count > 0)
                {
                    Rectangle rect = dgvValueView.GetCellDisplayRectangle(ColumnIndex, 0, true);

                    dgvValueView.Rows[0].Cells[ColumnIndex].ContextMenuStrip.Show(dgvValueView, rect.Right, (rect.Top + rect.Height / 2));

                    if (ActualVisibleCellContextMenuStrip != null && AutoSelectFirst)
                        SendKeys.SendWait("{DOWN}");
                }
            }
        }

        /// <summary>
        /// Returns the index of the first highlighted menu item, or -1 when the menu is null or no
        /// item is highlighted.
        /// </summary>
        private int GetCMSSelectedIndex(ContextMenuStrip cms)
        {
            if (cms == null)
                return -1;
            else
            {
                for (int i = 0; i < cms.Items.Count; i++)
                {
                    if (cms.Items[i].Selected)
                        return i;
                }
                return -1;
            }
        }

        private void dgvValueView_MouseWheel(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// A row-header click selects only the row's column-0 cell, instead of the whole row, and
        /// makes it current.
        /// </summary>
        private void dgvValueView_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dgvValueView.ReadOnly)
                return;

            //row select
            dgvValueView.ClearSelection();
            dgvValueView.Rows[e.RowIndex].Cells[0].Selected = true;
            if (dgvValueView.SelectedCells.Count > 0)
                dgvValueView.CurrentCell = dgvValueView.SelectedCells[0];
        }

        /// <summary>
        /// Closes any open value menu and then normalizes the selection. A selection starting in
        /// row 0 is left alone.
        /// </summary>
        private void dgvValueView_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvValueView.ReadOnly)
                return;

            ActualVisibleCellContextMenuStrip?.Close();

            if (dgvValueView.SelectedCells.Count > 0)
            {
                if (dgvValueView.SelectedCells[0].RowIndex == 0)
                    return; //no changes, only display tools
            }

            //check if any checkbox was already checked - there are active values in this column and it's the first selection in there
            bool iFirstOperation = false;
            for (int col = 0; col < dgvValueView.Columns.Count; col++)
            {
                if (dgvValueView.Rows[0].Cells[col].GetType() == typeof(DataGridViewCheckBoxCell))
                {
                    DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)dgvValueView.Rows[0].Cells[col];
                    if (chk.Value == chk.TrueValue)
                    {
                        iFirstOperation = true;
                        break;
                    }
                }
            }
            //only select one row - with no alt-key pressed
            if (iFirstOperation && (ModifierKeys & Keys.Alt) != Keys.Alt && dgvValueView.SelectedCells.Count > 0)
            {
                int lastrow = dgvValueView.SelectedCells[dgvValueView.SelectedCells.Count - 1].RowIndex;

                for (int col = 0; col < dgvValueView.Columns.Count; col++)
                {
                    if (dgvValueView.Rows[0].Cells[col].GetType() == typeof(DataGridViewCheckBoxCell))
                    {
                        DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)dgvValueView.Rows[0].Cells[col];
                        dgvValueView.Rows[lastrow].Cells[col].Selected = chk.Value == chk.TrueValue;
                    }
                }
            }

            //avoid selections on more than one row
            if (dgvValueView.SelectedCells.Count >= 2)
            {
                int lastrow = dgvValueView.SelectedCells[dgvValueView.SelectedCells.Count - 1].RowIndex;

                for (int i = dgvValueView.SelectedCells.Count - 2; i >= 0; i--)
                {
                    if (dgvValueView.SelectedCells[i].RowIndex != lastrow)
                    {
                        dgvValueView.ClearSelection();    //deselect all
                        break;
                    }
                }
            }

            if (dgvValueView.SelectedCells.Count > 0)
            {
                EnsureVisibleRow(dgvValueView, dgvValueView.SelectedCells[0].RowIndex);
                // Rebuilds the manual arrays for the selected function. The function index is the
                // row minus 1, so row 3 gives function 2.
                BuildManualValueArray(ManualSelectedCategory, ManualSelectedGroup, dgvValueView.SelectedCells[0].RowIndex - 1, ManualFunctionValueArray, ManualFunctionTextArray, ManualFunctionBitmapSaveDataArray, ManualFunctionNextValueArray, ManualFunctionPrevValueArray);

                //Check the Pan and Tilt offsets
                object value = dgvValueView.Rows[dgvValueView.SelectedCells[0].RowIndex].Cells[dgvValueView.SelectedCells[0].ColumnIndex].Tag;

                // Pan and tilt are read from their own rows in the selected column, so a later
                // offset starts from the values in this column.
                if (value.GetType() == typeof(GroupPrograms.cGroupPrograms.cDefinedByteValue))
                {
                    cmsValueAtOpening = (GroupPrograms.cGroupPrograms.cDefinedByteValue)value;

                    LastPanValue = 128;
                    if (ManualSelectedPanFunctionNo >= 0)
                    {
                        object valuePan = dgvValueView.Rows[ManualSelectedPanFunctionNo + 1].Cells[dgvValueView.SelectedCells[0].ColumnIndex].Tag;
                        if (valuePan.GetType() == typeof(GroupPrograms.cGroupPrograms.cDefinedByteValue))
                            LastPanValue = ((GroupPrograms.cGroupPrograms.cDefinedByteValue)valuePan).Value;
                    }

                    LastTiltValue = 128;
                    if (ManualSelectedTiltFunctionNo >= 0)
                    {
                        object valueTilt = dgvValueView.Rows[ManualSelectedTiltFunctionNo + 1].Cells[dgvValueView.SelectedCells[0].ColumnIndex].Tag;
                        if (valueTilt.GetType() == typeof(GroupPrograms.cGroupPrograms.cDefinedByteValue))
                            LastTiltValue = ((GroupPrograms.cGroupPrograms.cDefinedByteValue)valueTilt).Value;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the viewport of the given <see cref="DataGridView"/> to the desired row (only function rows).
        /// </summary>
        /// <param name="view">View to change.</param>
        /// <param name="rowToShow">Row of the view to show.</param>
        private static void EnsureVisibleRow(DataGridView view, int rowToShow)
        {
            // Scrolls so rowToShow is visible together with the row above it. If firstDisplayed is
            // 10, rowToShow 5 scrolls to 4. Rows below the view are brought in as the last visible
            // row: with 8 rows displayed and firstDisplayed 10, rowToShow 20 scrolls to 13. Frozen
            // rows are never made the first scrolling row.
            if (rowToShow >= 0 && rowToShow < view.RowCount)
            {
                int displayedRows = view.DisplayedRowCount(false);
                int firstDisplayed = view.FirstDisplayedScrollingRowIndex;
                if (rowToShow - 1 < firstDisplayed) //bring into view from above
                {
                    if (rowToShow - 1 >= 0)
                    {
                        if (!view.Rows[rowToShow - 1].Frozen)
                            view.FirstDisplayedScrollingRowIndex = rowToShow - 1;
                    }
                    else if (!view.Rows[rowToShow].Frozen)
                        view.FirstDisplayedScrollingRowIndex = rowToShow;
                }
                else if (rowToShow >= firstDisplayed + displayedRows) //bring into view from below
                {
                    if (!view.Rows[rowToShow - displayedRows + 1].Frozen)
                        view.FirstDisplayedScrollingRowIndex = rowToShow - displayedRows + 1;
                }
            }
        }

        /// <summary>
        /// ValueTag holds the last accepted value. Moving up (Value &gt; ValueTag) jumps to the
        /// next-value entry for the new position, and moving down jumps to the previous-value
        /// entry. So from ValueTag 10, Value 11 becomes ManualFunctionNextValueArray[11].
        /// </summary>
        private void cmsValueTrackBar_ValueChanged(object sender, EventArgs e)
        {
            bool negative = cmsValueTrackBar.Value > cmsValueTrackBar.ValueTag;
            bool positive = cmsValueTrackBar.Value < cmsValueTrackBar.ValueTag;

            byte value = Convert.ToByte(cmsValueTrackBar.Value);
            if (negative)
                value = ManualFunctionNextValueArray[value];
            if (positive)
                value = ManualFunctionPrevValueArray[value];

            if (negative || positive)
            {
                // The handler is detached while the corrected value is set, so that assignment
                // cannot raise this handler again. ValueTag is updated only when a jump happened.
                cmsValueTrackBar.ValueChanged -= cmsValueTrackBar_ValueChanged;
                cmsValueTrackBar.Value = value;
                cmsValueTrackBar.ValueTag = cmsValueTrackBar.Value;
                cmsValueTrackBar.ValueChanged += cmsValueTrackBar_ValueChanged;
            }

            cmsValueTrackBar.ValuePreText = ManualFunctionTextArray[value] + Environment.NewLine;
            BitmapSaveData sav = ManualFunctionBitmapSaveDataArray[value];
            if (sav != null)
                cmsValueTrackBar.Image = sav.GetBitmap(CONTEXT_MENU_BITMAP_SIZE);
            else
                cmsValueTrackBar.Image = null;

            // Writes the chosen entry to the selected cells as an active value. The crossfade flag
            // is reset to the function default only for cells that were inactive before.
            ManualValueToDataGridView(ManualFunctionTextArray[value], ManualFunctionValueArray[value], ManualFunctionBitmapSaveDataArray[value], true, false, SetXFadeMode.SetToDefaultIfItWasInactive);
        }

        /// <summary>
        /// Decides CanXFade on the new value. SetXFade and ClearXFade force it. DoNotChange copies
        /// the old cell's flag. SetToDefault takes the function's default, which is on only for
        /// XFadeDefaultON. SetToDefaultIfItWasInactive uses that default only when an inactive cell
        /// becomes active and otherwise keeps the old flag. In the last two cell-based modes, a
        /// null cell or a cell of another type leaves the flag as it is.
        /// </summary>
        private void SetXFade(ref GroupPrograms.cGroupPrograms.cDefinedByteValue newDefinedValue, int row, int column, SetXFadeMode Mode)
        {
            // The grid row's Tag holds the DMX slave function for that row. Only the two default
            // modes use it.
            DMX_Slave.cDMXSlave.cFunction func = (DMX_Slave.cDMXSlave.cFunction)dgvValueView.Rows[row].Tag;

            switch (Mode)
            {
                case SetXFadeMode.SetXFade:
                    {
                        newDefinedValue.CanXFade = true;
                        break;
                    }
                case SetXFadeMode.ClearXFade:
                    {
                        newDefinedValue.CanXFade = false;
                        break;
                    }
                case SetXFadeMode.DoNotChange:
                    {
                        var cell = GetDeviceValue(row, column);
                        if (cell != null)
                        {
                            if (cell.GetType() == typeof(GroupPrograms.cGroupPrograms.cDefinedByteValue))
                            {
                                var old = (GroupPrograms.cGroupPrograms.cDefinedByteValue)cell;
                                newDefinedValue.CanXFade = old.CanXFade;
                            }
                        }
                        break;
                    }
                case SetXFadeMode.SetToDefaultIfItWasInactive:
                    {
                        var cell = GetDeviceValue(row, column);
                        if (cell != null)
                        {
                            if (cell.GetType() == typeof(GroupPrograms.cGroupPrograms.cDefinedByteValue))
                            {
                                var old = (GroupPrograms.cGroupPrograms.cDefinedByteValue)cell;
                                if (!old.isActivated && newDefinedValue.isActivated)
                                    newDefinedValue.CanXFade = func.XFadeType == DMX_Slave.cDMXSlave.enumDMXSlaveFunctionXFadeType.XFadeDefaultON;
                                else
                                    newDefinedValue.CanXFade = old.CanXFade;
                            }
                        }
                        break;
                    }
                case SetXFadeMode.SetToDefault:
                    {
                        newDefinedValue.CanXFade = func.XFadeType == DMX_Slave.cDMXSlave.enumDMXSlaveFunctionXFadeType.XFadeDefaultON;
                        break;
                    }

            }
        }

        /// <summary>
        /// Builds one defined value from the text and byte, inactive when active is false. With
        /// toAll it is written to every column of the first selected cell's row; otherwise it is
        /// written to each selected cell. Every write is followed by virtual-activation syncing.
        /// </summary>
        private void ManualValueToDataGridView(string text, byte value, BitmapSaveData bitmapSaveData, bool active, bool toAll, SetXFadeMode XFadeMode)
        {
            GroupPrograms.cGroupPrograms.cDefinedByteValue val = new GroupPrograms.cGroupPrograms.cDefinedByteValue
            {
                Text = text, Value = value
            };

            if (!active)
                val.DeactivateValue();

            if (toAll)
            {
                int row = dgvValueView.SelectedCells[0].RowIndex;

                for (int col = 0; col < dgvValueView.Columns.Count; col++)
                {
                    SetXFade(ref val, row, col, XFadeMode);
                    SetDeviceValue(row, col, val, bitmapSaveData);
                    SynchronizeVirtualActivation(row, col);
                }
            }
            else
            {
                for (int i = 0; i < dgvValueView.SelectedCells.Count; i++)
                {
                    int row = dgvValueView.SelectedCells[i].RowIndex;
                    int col = dgvValueView.SelectedCells[i].ColumnIndex;
                    SetXFade(ref val, row, col, XFadeMode);
                    SetDeviceValue(row, col, val, bitmapSaveData);
                    SynchronizeVirtualActivation(row, col);
                }
            }
        }

        /// <summary>
        /// Writes a value into one function's row (FunctionNo + 1) for the union of selected
        /// columns and checked columns. With column 2 selected and columns 2 and 5 checked, it
        /// writes to 2 and 5. This path always uses SetToDefaultIfItWasInactive.
        /// </summary>
        private void ManualFunctionValueToDataGridView(int FunctionNo, string text, byte value, BitmapSaveData bitmapSaveData, bool active)
        {
            GroupPrograms.cGroupPrograms.cDefinedByteValue val = new GroupPrograms.cGroupPrograms.cDefinedByteValue
            {
                Text = text, Value = value
            };

            if (!active)
                val.DeactivateValue();

            int row = FunctionNo + 1;

            //create a list of selected and visible columns
            List<int> cols = new List<int>();
            for (int selectedCellIndex = 0; selectedCellIndex < dgvValueView.SelectedCells.Count; selectedCellIndex++)
            {
                cols.Add(dgvValueView.SelectedCells[selectedCellIndex].ColumnIndex);
            }
            for (int ColIndex = 0; ColIndex < dgvValueView.ColumnCount; ColIndex++)
            {
                // Every cell in row 0 is cast to a checkbox cell here, so the row must hold only
                // checkbox cells.
                DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)dgvValueView.Rows[0].Cells[ColIndex];
                if (chk.Value == chk.TrueValue)
                {
                    cols.Add(ColIndex);
                }
            }

            //Remove dupplicates
            cols = cols.Distinct().ToList();

            //ApplyToColumns
            foreach (var columnIndex in cols)
            {
                SetXFade(ref val, row, columnIndex, SetXFadeMode.SetToDefaultIfItWasInactive);
                SetDeviceValue(row, columnIndex, val, bitmapSaveData);
                SynchronizeVirtualActivation(row, columnIndex);
            }
        }

        /// <summary>
        /// Rows after the slave's own functions hold virtual effect functions in blocks of
        /// EffectVirtualFunctionCount. The written cell's activation is copied to the other rows of
        /// its block in the same column. For example, with 10 slave functions and a block size of
        /// 4, row 17 is function 6, its block is 4–7, and rows 15, 16 and 18 are updated.
        /// </summary>
        private void SynchronizeVirtualActivation(int sourceRow, int sourceCol)
        {
            var slave = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].GetGroupSlave();
            // Without a group slave there is no row layout to map, so nothing is synced.
            if (slave == null)
                return;

            // Negative results are ordinary slave function rows, which have no virtual block.
            int funcNo = sourceRow - 1 - slave.FunctionList.Count;
            if (funcNo < 0)
                return;

            // Integer division rounds funcNo down to the start of its block.
            int VirtShiftStart = funcNo / EffectData.ProgramEffectData.EffectVirtualFunctionCount * EffectData.ProgramEffectData.EffectVirtualFunctionCount;

            //get active function state
            var currentval = GetDeviceValue(sourceRow, sourceCol);

            //apply it to all other functions of this block
            for (int shiftOffset = VirtShiftStart; shiftOffset < VirtShiftStart + EffectData.ProgramEffectData.EffectVirtualFunctionCount; shiftOffset++)
            {
                if (shiftOffset != funcNo)
                    SetDGVValueActiveState(shiftOffset + slave.FunctionList.Count + 1, sourceCol, currentval.isActivated);
            }
        }

        /// <summary>
        /// Changes only the activation flag, on a clone of the stored value. It writes only when
        /// the state actually differs, so a matching cell is left untouched.
        /// </summary>
        private void SetDGVValueActiveState(int row, int col, bool newActiveState)
        {
            var deviceValue = GetDeviceValue(row, col);

            if (deviceValue != null && deviceValue.isActivated != newActiveState)
            {
                var deviceValueClone = deviceValue.Clone();
                deviceValueClone.isActivated = newActiveState;

                SetDeviceValue(row, col, deviceValueClone);
            }
        }

        /// <summary>
        /// Fills the row-0 checkboxes: the first offsetcount columns are cleared, then runs of
        /// checkcount checked and uncheckcount unchecked alternate. With offset 1, check 2, uncheck
        /// 1 and six columns the result is F,T,T,F,T,T. If either count is 0, the counter stays 0
        /// when that run begins, and every later column keeps its previous checkbox state.
        /// </summary>
        private void ApplyCheckPattern(int offsetcount, int checkcount, int uncheckcount)
        {
            int off = offsetcount;
            bool on = true;
            int cnt = checkcount;

            for (int col = 0; col < dgvValueView.Columns.Count; col++)
            {
                DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)dgvValueView.Rows[0].Cells[col];

                if (col < off)  //Offset
                {
                    chk.Value = chk.FalseValue;
                }
                else
                {
                    if (cnt > 0)
                    {
                        if (on == true)
                            chk.Value = chk.TrueValue;
                        else
                            chk.Value = chk.FalseValue;

                        cnt--;
                        if (cnt == 0)
                        {
                            if (on)
                                cnt = uncheckcount;
                            else
                                cnt = checkcount;
                            on = !on;
                        }
                    }
                }
            }

            // Clears the selection and re-selects column 0 of the current row, so that the grid
            // has one current cell again.
            dgvValueView.ClearSelection(); //deselect all

            if (dgvValueView.CurrentRow != null)
                dgvValueView.Rows[dgvValueView.CurrentRow.Index].Cells[0].Selected = true;

            if (dgvValueView.SelectedCells.Count > 0)
                dgvValueView.CurrentCell = dgvValueView.SelectedCells[0];
        }
    }
}
