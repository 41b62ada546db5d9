using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using HashTools;
using ProgramButtonSaveData;
using DeskElements;
using evreVo;
using EnigmaSettings;

namespace DeskElements
{
    /// <summary>
    /// Container class for program button parameters. Does not contain any GUI elements like labels or checkboxes.
    /// </summary>
    public class ProgramButtonInfo : IEquatable<ProgramButtonInfo>
    {
        // Delegates
        /// <summary>
        /// Request from ProgramButtonInfo for Text, according to Category, Group, Program, Layer and Trigger numbers
        /// </summary>
        /// <param name="CategoryNo">Number of Category: 1..n</param>
        /// <param name="GroupNo">Number of Group: 1..n</param>
        /// <param name="ProgramNo">Number of Program: 1..n</param>
        /// <param name="LayerNo">Number of Layer: 1..2</param>
        /// <param name="TriggerNo">Number of Trigger: 1..n</param>
        /// <param name="CategoryText">Text for Category</param>
        /// <param name="GroupText">Text for Group</param>
        /// <param name="ProgramText">Text for Program</param>
        /// <param name="LayerText">Text for Layer</param>
        /// <param name="TriggerText">Text for Trigger</param>
        public delegate void GetTextDelegate(int CategoryNo, int GroupNo, int ProgramNo, int LayerNo, int TriggerNo, out string CategoryText, out string GroupText, out string ProgramText, out string LayerText, out string TriggerText);

        /// <summary>
        /// Tells the main program (master) that the button is checked or unchecked
        /// </summary>
        /// <param name="BtnIndex"></param>
        /// <param name="Checked"></param>
        public delegate void BtnCheckedChangedDelegate(int BtnIndex, bool Checked);

        /// <summary>
        /// Tells the main program (master) that there is a click with the rigth mouse button on the button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void BtnRightClickDelegate(object sender, MouseEventArgs e);


        // The text request delegate
        public GetTextDelegate GetText = null;

        // The checked changed event delegate
        public BtnCheckedChangedDelegate BtnCheckedChanged = null;

        // The rigth mouse btn click delegate
        public BtnRightClickDelegate BtnRightClick = null;

        // The drag&drop finished event delegate
        public event EventHandler<DeskButton.DeskButtonDragDropEventArgs> BtnDragDropFinished;

        // The list with UI program button positions
        private readonly List<int> uiPositionIndices = new List<int>();

        // The list with DeskButton UI elements
        private readonly List<DeskButton> uiButtonInstances = new List<DeskButton>();

        // The bitmap store for C# graphics
        private readonly DeskButtonBitmapStore ButtonBitmapStore = new DeskButtonBitmapStore();

        // last mdik keydown btn index
        private int LastMidiKeyDownBtnIndex = -1;


        // ### Program Button Properties ###
        private ProgramButtonSaveData.EKillOtherPrograms _killOtherProgramsMode = ProgramButtonSaveData.EKillOtherPrograms.KILL_ALL;

        // ### End Program Button Properties ### 


        // ### Button text field

        private string buttonText = String.Empty;


        // ### Button mode field

        private ProgramButtonSaveData.DeskButtonMode mode = ProgramButtonSaveData.DeskButtonMode.Temporary;


        // ### Button Feedback Color

        private Color feedbackColor = Color.Transparent;


        // ### Ignore MasterDimmer field ###
        private bool _ignoreMasterDimmer = false;


        // ### Ignore SpeedOverride field ###
        private bool _ignoreSpeedOverride = false;


        // ### Show GridPosition field ###
        private bool showGridPositionText = false;


        // ### isProgrammed field ###
        private bool _isProgrammed = false;


        // ### Locked field
        private bool locked = false;

        /// <summary>
        /// Last DeskButtonSizeMode when GEN_DeskButtonSize was not TwoRaws
        /// </summary>
        private EDeskButtonSizeMode lastDeskButtonSize = EDeskButtonSizeMode.Size80x80;

        // ### update in progress
        private bool updateInProgress = false;

        /// <summary>
        /// Constructor for the container class
        /// </summary>
        public ProgramButtonInfo()
        {
            // TwoRows is never taken over from the settings; in that case the size stays
            // SingleRow. SetButtonSize can still set TwoRows later.
            if (Settings.Actual.GEN_DeskButtonSize != EDeskButtonSizeMode.AUTO)
            {
                this.lastDeskButtonSize = Settings.Actual.GEN_DeskButtonSize;
            }
        }

        /// <summary>
        /// Allocate a program button to a dedicated position in the desk
        /// </summary>
        /// <param name="UIPositionIndex"></param>
        /// <param name="useThisInstance"></param>
        public void AllocationAdd(int UIPositionIndex, DeskButton useThisInstance = null)
        {
            // A position that is already allocated is ignored. uiPositionIndices and
            // uiButtonInstances are parallel lists, where entry n of one belongs to entry n of the
            // other. Entry 0 is the master and bitmap sender; every other entry is a receiver, and
            // all of them share one ButtonBitmapStore. The position is stored first, so isAssigned
            // is already true when the texts are filled in below.
            if (!uiPositionIndices.Contains(UIPositionIndex))
            {
                // Add the position index
                uiPositionIndices.Add(UIPositionIndex);

                // Get new button instance
                DeskButton newBtn = useThisInstance;
                // A null instance means a new DeskButton is built here. A given instance is
                // rewired to this object instead.
                if (newBtn == null)
                {
                    newBtn = GetNewButtonInstance();

                    // ButtonIndex holds the UI position. deskButton_CheckedChanged uses it to tell
                    // the instance that raised the event apart from the others.
                    newBtn.ButtonIndex = UIPositionIndex;

                    // If this is the first button instance then declare it as the bitmap sender
                    if (uiButtonInstances.Count == 0)
                    {
                        newBtn.PaintMode = EDeskButtonPaintMode.BitmapSender;
                    }
                    else
                    {
                        newBtn.PaintMode = EDeskButtonPaintMode.BitmapReceiver;
                    }

                    // Add the new button instance
                    uiButtonInstances.Add(newBtn);
                }
                else
                {
                    // Useing this instance external instance

                    newBtn.KillAllEventSubscriptions();
                    // The old subscriptions were dropped just above, so these handlers are
                    // attached exactly once.
                    newBtn.CheckedChangedWithStatus += new EventHandler<DeskButton.DeskButtonCheckedChangedEventArgs>(this.deskButton_CheckedChanged);
                    newBtn.DragDropFinished += new EventHandler<DeskButton.DeskButtonDragDropEventArgs>(this.deskButton_DragDropFinished);

                    newBtn.ButtonIndex = UIPositionIndex;

                    // A new button gets lastDeskButtonSize through its constructor; an instance
                    // passed in is given it here.
                    newBtn.SizeMode = lastDeskButtonSize;

                    // If this is the first button instance then declare it as the bitmap sender
                    if (uiButtonInstances.Count == 0)
                    {
                        newBtn.PaintMode = EDeskButtonPaintMode.BitmapSender;
                    }
                    else
                    {
                        newBtn.PaintMode = EDeskButtonPaintMode.BitmapReceiver;
                    }

                    // Set the bitmap store
                    newBtn.BitmapStoreExtern = this.ButtonBitmapStore;

                    // Add the new button instance
                    uiButtonInstances.Add(newBtn);
                }

                // Update the content of the new button instance
                if (uiButtonInstances.Count > 0)
                {
                    // Update the text fromn save data
                    UpdateButtonText(newBtn);

                    // Syncrhonize parameters
                    this.SynchronizeButtonParameters(uiButtonInstances[0], ref newBtn);

                    // Synchronize checked state
                    this.SynchronizeButtonCheckedState(uiButtonInstances[0], ref newBtn);
                }
            }
        }

        /// <summary>
        /// Free an allocated button instance. If the program button SaveData are not needed anywhere _anymore, please make sure this method gets called,
        /// because otherwise the button instance evade table gets bigger and bigger. Press event handlers are freed up automaticaly.
        /// </summary>
        /// <param name="UIPositionIndex"></param>
        /// <param name="doNotDisposeInstance"></param>
        /// <returns></returns>
        public DeskButton AllocationRemove(int UIPositionIndex, bool doNotDisposeInstance = false)
        {
            // Find the index
            int deskIndex = uiPositionIndices.IndexOf(UIPositionIndex);
            // Unlike AllocationMove and SetDeskButtonInstance, an unknown position throws here.
            if (deskIndex < 0)
            {
                // An element with this position index is not found
                throw new ArgumentException("UIPositionIndex not found in List. Value = " + UIPositionIndex.ToString());
            }

            // check if click callback was called to auto uncheck the button
            if (uiPositionIndices.Count == 1)
            {
                // When the last position goes, the button is unchecked while an instance still
                // exists. Once the list is empty, isChecked and SetCheckedState can no longer run.
                if (isChecked == true)
                {
                    SetCheckedState(false);
                }
            }

            // Remove position index
            uiPositionIndices.RemoveAt(deskIndex);

            DeskButton btnInstance = null;

            // With doNotDisposeInstance the caller receives the instance and owns it. It is not
            // disposed and keeps its subscriptions to this object's handlers. Otherwise null is
            // returned.
            if (doNotDisposeInstance)
            {
                btnInstance = uiButtonInstances[deskIndex];
            }
            else
            {
                // Free the button instance
                FreeDeskButtonInstance(uiButtonInstances[deskIndex]);
            }

            uiButtonInstances[deskIndex] = null;

            // Remove the desk button instance
            uiButtonInstances.RemoveAt(deskIndex);

            // Is there no sender
            if (deskIndex == 0)
            {
                // Removing entry 0 moves the next instance into the master slot, so it must become
                // the bitmap sender. Removing any other entry leaves the sender in place.
                if (uiButtonInstances.Count > 0)
                {
                    uiButtonInstances[0].PaintMode = EDeskButtonPaintMode.BitmapSender;
                }
            }

            return btnInstance;
        }

        /// <summary>
        /// Move the UISourcePositionIndex to the UIDestPositionIndex
        /// </summary>
        /// <param name="UISourcePositionIndex"></param>
        /// <param name="UIDestPositionIndex"></param>
        public void AllocationMove(int UISourcePositionIndex, int UIDestPositionIndex)
        {
            // Find the index
            int deskIndex = uiPositionIndices.IndexOf(UISourcePositionIndex);
            // An unknown source position is ignored. Only the position number changes; the
            // instance keeps its slot, so its paint mode stays the same as before.
            if (deskIndex == -1)
            {
                return;
            }

            // found, set new index
            uiPositionIndices[deskIndex] = UIDestPositionIndex;

            // set the button index
            uiButtonInstances[deskIndex].ButtonIndex = UIDestPositionIndex;

            // Is it the bitmap sender
            if (deskIndex == 0)
            {
                uiButtonInstances[deskIndex].PaintMode = EDeskButtonPaintMode.BitmapSender;
            }
            else
            {
                uiButtonInstances[deskIndex].PaintMode = EDeskButtonPaintMode.BitmapReceiver;
            }
        }

        /// <summary>
        /// Performance a health check on the button instance <-> ui-position index allocations
        /// </summary>
        /// <returns></returns>
        public bool AllocationsCheck(bool autoRepair = true)
        {
            // The result is true when the list counts differ or a position appears more than once.
            // Null entries and wrong paint modes are only logged, and paint modes are repaired
            // when autoRepair is set. Neither changes the result.
            bool healthOk = false;

            // Check for same amount
            if (uiButtonInstances.Count != uiPositionIndices.Count)
            {
                healthOk = true;
                DebugLog.WriteLogEntry("List count does not match: uiButtonInstances.Count = " + uiButtonInstances.Count.ToString() + " / uiPositionIndices.Count = " + uiPositionIndices.Count.ToString());
            }
            
            // Check for double indices in uiPositionIndices
            var dups = uiPositionIndices.GroupBy(x => x)
                                        .Where(group => group.Count() > 1)
                                        .Select(group => group.Key)
                                        .ToList();
            if (dups.Count > 0)
            {
                healthOk = true;
                foreach (int item in dups)
                {
                    DebugLog.WriteLogEntry("Duplicate Position Indices: " + item.ToString());
                }
            }

            // Check the button instances and their paint modes
            for (int i = 0; i < uiButtonInstances.Count; ++i)
            {
                if (uiButtonInstances[i] == null)
                {
                    DebugLog.WriteLogEntry("ButtonInstance is null: " + i.ToString());
                }
                else if (i == 0)
                {
                    if (uiButtonInstances[i].PaintMode != EDeskButtonPaintMode.BitmapSender)
                    {
                        DebugLog.WriteLogEntry("ButtonInstance[" + i.ToString() + "].PaintMode != BitmapSender. PaintMode = " + uiButtonInstances[i].PaintMode.ToString());
                        if (autoRepair)
                        {
                            uiButtonInstances[i].PaintMode = EDeskButtonPaintMode.BitmapSender;
                        }
                    }
                }
                else
                {
                    if (uiButtonInstances[i].PaintMode != EDeskButtonPaintMode.BitmapReceiver)
                    {
                        DebugLog.WriteLogEntry("ButtonInstance[" + i.ToString() + "].PaintMode != BitmapReceiver. PaintMode = " + uiButtonInstances[i].PaintMode.ToString());
                        if (autoRepair)
                        {
                            uiButtonInstances[i].PaintMode = EDeskButtonPaintMode.BitmapReceiver;
                        }
                    }
                }
            }
            
            return healthOk;
        }

        /// <summary>
        /// Common Button Text
        /// </summary>
        public string ButtonText
        {
            get
            {
                // Throws before the first AllocationAdd, like every member that calls
                // CheckForBasicInstance.
                CheckForBasicInstance();

                return this.buttonText;
            }
            set
            {
                CheckForBasicInstance();

                // Only the master receives the text; the other instances get it from the sync
                // below, which waits while BeginUpdate is active. The caption is not part of
                // ProgrammingHash.
                this.buttonText = value;

                // set text of main 
                uiButtonInstances[0].Text = value;

                // Syncrhonize parameters
                SynchronizeAllButtonParameters();
            }
        }


        /// <summary>
        /// Button Mode
        /// </summary>
        public ProgramButtonSaveData.DeskButtonMode Mode
        {
            get
            {
                CheckForBasicInstance();

                return this.mode;
            }
            set
            {
                CheckForBasicInstance();

                // Mode is hashed, so the hash is recomputed after the master changes.
                this.mode = value;

                // Rewrite the hash
                uiButtonInstances[0].Mode = this.mode;
                CalcHash();

                // Syncrhonize parameters
                SynchronizeAllButtonParameters();
            }
        }


        /// <summary>
        /// Button Feedback Color
        /// </summary>
        public Color FeedbackColor
        {
            get
            {
                CheckForBasicInstance();

                return this.feedbackColor;
            }
            set
            {
                CheckForBasicInstance();

                // FeedbackColor is not hashed, so no CalcHash is needed here.
                this.feedbackColor = value;
                uiButtonInstances[0].FeedbackColor = this.feedbackColor;

                // Syncrhonize parameters
                SynchronizeAllButtonParameters();
            }
        }


        #region "Properties" 

        /// <summary>
        /// Category: 1..n
        /// </summary>
        public int CategoryNo { get; private set; }


        /// <summary>
        /// Group: 1..n
        /// </summary>
        public int GroupNo { get; private set; }


        /// <summary>
        /// Pgm: 1..n
        /// </summary>
        public int PgmNo { get; private set; }


        /// <summary>
        /// Layer 1..2
        /// </summary>
        public int LayerNo { get; private set; }


        /// <summary>
        /// Trigger 1..n
        /// </summary>
        public int TriggerNo { get; private set; }


        /// <summary>
        /// Step Time of the program. 
        /// 
        /// StepTime is almost the same as PlayTime, expect the LightFX-PLs play time is excluded (sometime downt workd).
        /// </summary>
        public double StepTime { get; private set; }


        /// <summary>
        /// Fade Time of the program
        /// </summary>
        public double FadeTime { get; private set; }


        /// <summary>
        /// Dimming Level: 0..1
        /// </summary>
        public double DimmingLevel { get; private set; }


        /// <summary>
        /// Repetitions of the Program: 0..n
        /// </summary>
        public int Repetitions { get; private set; }


        /// <summary>
        /// Returns the Hashcode of the current parameters inside objectr. This hash is used for "isProgrammed".
        /// </summary>
        public int ProgrammingHash { get; private set; }

        /// <summary>
        /// Ignore MasterDimmer value during playback
        /// </summary>
        public bool IgnoreMasterDimmer
        {
            get
            {
                return this._ignoreMasterDimmer;
            }
            set
            {
                // The flag reaches the trigger and info text only on the next UpdateButtonText;
                // this setter refreshes the hash alone.
                this._ignoreMasterDimmer = value;

                // Recalculate the hash
                CalcHash();
            }
        }


        /// <summary>
        /// Ignore SpeedOverride value during playback
        /// </summary>
        public bool IgnoreSpeedOverride
        {
            get
            {
                return this._ignoreSpeedOverride;
            }
            set
            {
                this._ignoreSpeedOverride = value;

                // Recalculate the hash
                CalcHash();
            }
        }


        /// <summary>
        /// How should the kill other programs command work
        /// </summary>
        public ProgramButtonSaveData.EKillOtherPrograms KillOtherProgramsMode
        {
            get
            {
                return _killOtherProgramsMode;
            }
            set
            {
                _killOtherProgramsMode = value;

                // Recalculate the hash
                CalcHash();
            }
        }


        /// <summary>
        /// Description of the category
        /// </summary>
        public string CategoryText
        {
            get
            {
                CheckForBasicInstance();

                // These texts come from the master, which holds what the last UpdateButtonText
                // wrote.
                return uiButtonInstances[0].CategoryText;
            }
        }


        /// <summary>
        /// Description of the group
        /// </summary>
        public string GroupText
        {
            get
            {
                CheckForBasicInstance();

                return uiButtonInstances[0].GroupText;
            }
        }


        /// <summary>
        /// Description of the program
        /// </summary>
        public string PgmText
        {
            get
            {
                CheckForBasicInstance();

                return uiButtonInstances[0].ProgramText;
            }
        }


        /// <summary>
        /// Description of the layer
        /// </summary>
        public string LayerText
        {
            get
            {
                CheckForBasicInstance();

                return uiButtonInstances[0].LayerText;
            }
        }


        /// <summary>
        /// Description of the trigger
        /// </summary>
        public string TriggerText
        {
            get
            {
                CheckForBasicInstance();

                return uiButtonInstances[0].TriggerText;
            }
        }


        /// <summary>
        /// Description of the Assi-IDs
        /// </summary>
        public string AssiIDText
        {
            get
            {
                CheckForBasicInstance();

                return uiButtonInstances[0].AssiIDText;
            }
        }


        /// <summary>
        /// Description text of a desk position
        /// </summary>
        public string GetInfoText(int UIPositionIndex)
        {
            // An unknown position yields an empty string rather than an exception.
            int deskIndex = uiPositionIndices.IndexOf(UIPositionIndex);
            if (deskIndex >= 0)
            {
                return uiButtonInstances[deskIndex].InfoText;
            }

            return string.Empty;
        }

        /// <summary>
        /// Grid position text of a desk position
        /// </summary>
        public string GetGridPositionText(int UIPositionIndex)
        {
            int deskIndex = uiPositionIndices.IndexOf(UIPositionIndex);
            if (deskIndex >= 0)
            {
                return uiButtonInstances[deskIndex].GridPositionText;
            }

            return string.Empty;
        }


        /// <summary>
        /// Show the grid position as text
        /// </summary>
        public bool ShowGridPositionText
        {
            get
            {
                CheckForBasicInstance();

                return this.showGridPositionText;
            }
            set
            {
                CheckForBasicInstance();

                this.showGridPositionText = value;
                uiButtonInstances[0].ShowGridPosition = this.showGridPositionText;

                // Syncrhonize parameters
                SynchronizeAllButtonParameters();
            }
        }
        #endregion

        #region "Set/Get-Parameters"

        /// <summary>
        /// Property to get the checked-state
        /// </summary>
        public bool isChecked
        {
            get
            {
                CheckForBasicInstance();

                return uiButtonInstances[0].Checked;
            }
        }


        /// <summary>
        /// Set the button check state
        /// </summary>
        /// <param name="checkedState"></param>
        public void SetCheckedState(bool checkedState)
        {
            // Marshals to the master's UI thread. Invoke blocks until the repeated call has run
            // there, and that call then takes the direct path.
            if (uiButtonInstances[0].InvokeRequired)
            {
                uiButtonInstances[0].Invoke(new MethodInvoker(delegate 
                { 
                    SetCheckedState(checkedState); 
                }));
                return;
            }

            CheckForBasicInstance();

            // Assigning an unchanged state is skipped.
            if (uiButtonInstances[0].Checked != checkedState)
            {
                uiButtonInstances[0].Checked = checkedState;
            }
        }


        /// <summary>
        /// Set the check state of a (and all connected) Desk-Button without calling the 
        /// CheckedChanged event. This is the preferred way to set the checked state 
        /// of a DeskButton from external. A check change has to be made by running the 
        /// HitButton method. Using HitButton will call the event.
        /// </summary>
        /// <param name="checkedState"></param>
        public void SetCheckedStateWithoutChangeEvent(bool checkedState)
        {
            if (uiButtonInstances[0].InvokeRequired)
            {
                uiButtonInstances[0].Invoke(new MethodInvoker(delegate 
                { 
                    SetCheckedStateWithoutChangeEvent(checkedState); 
                }));
                return;
            }

            // When the state already matches, nothing happens, and the copies are not touched
            // either.
            if (uiButtonInstances[0].Checked == checkedState)
            {
                return;
            }

            // Set the new checked state
            uiButtonInstances[0].SetCheckedWithoutEvent(checkedState);

            // Syncrhonize parameters
            for (int i = 1; i < uiButtonInstances.Count; ++i)
            {
                // The master changes without the checked event, so deskButton_CheckedChanged does
                // not mirror the state. The copies are updated here instead.
                DeskButton tempBtn = uiButtonInstances[i];
                SynchronizeButtonCheckedState(uiButtonInstances[0], ref tempBtn);
                uiButtonInstances[i] = tempBtn;
            }
        }


        /// <summary>
        /// Hit the button as a local user
        /// </summary>
        public void HitButton()
        {
            // Marshals to the master's UI thread, like SetCheckedState.
            if (uiButtonInstances[0].InvokeRequired)
            {
                uiButtonInstances[0].Invoke(new MethodInvoker(delegate
                {
                    HitButton();
                }));
                return;
            }

            CheckForBasicInstance();

            // Just hit the button as a local user
            uiButtonInstances[0].DeskButton_HitButton();
        }


        /// <summary>
        /// Returns the programmed state
        /// </summary>
        public bool isProgrammed
        {
            get 
            { 
                return this._isProgrammed; 
            }
        }


        /// <summary>
        /// Is the program displayed on at least one position
        /// </summary>
        public bool isAssigned
        {
            get
            {
                return uiPositionIndices.Count > 0;
            }
        }

        /// <summary>
        /// lock the button, assigning new programm is prevented
        /// </summary>
        public bool Locked {
            get { return locked; }
            set {
                locked = value;

                // Set locked state for all underlying instances
                for (int i = 0; i < uiButtonInstances.Count; ++i)
                {
                    // Null or disposed entries are skipped.
                    if (uiButtonInstances[i] != null && ! uiButtonInstances[i].IsDisposed)
                    {
                        uiButtonInstances[i].Locked = locked;
                    }
                }
            }
        }


        /// <summary>
        /// Returns the number of allocated uiButtonInstances
        /// </summary>
        /// <returns></returns>
        public int GetInstancesCount()
        {
            return uiButtonInstances.Count;
        }


        /// <summary>
        /// Returns the number of allocated uiButtonInstances
        /// </summary>
        /// <returns></returns>
        public int GetInstancesCountNotNull()
        {
            // Only instances that are neither null nor disposed are counted; GetInstancesCount
            // counts every entry.
            int count = 0;

            for (int i = 0; i < uiButtonInstances.Count; ++i)
            {
                if (uiButtonInstances[i] != null && !uiButtonInstances[i].IsDisposed)
                {
                    count += 1;
                }
            }

            return count;
        }
        #endregion

        #region "Assign Program"

        /// <summary>
        /// Assign a program to the button
        /// </summary>
        /// <param name="categoryNo"></param>
        /// <param name="groupNo"></param>
        /// <param name="pgmNo"></param>
        /// <param name="layerNo"></param>
        /// <param name="triggerNo"></param>
        /// <param name="stepTime"></param>
        /// <param name="fadeTime"></param>
        /// <param name="dimmingLevel"></param>
        /// <param name="repetitions"></param>
        public void AssignProgram(int categoryNo, int groupNo, int pgmNo, int layerNo, int triggerNo, double stepTime, double fadeTime, double dimmingLevel, int repetitions)
        {
            // Throws before the first AllocationAdd. A category of 0 makes UpdateButtonText blank
            // the button and sets isProgrammed to false.
            CheckForBasicInstance();

            // Save new parameters
            CategoryNo = categoryNo;
            GroupNo = groupNo;
            PgmNo = pgmNo;
            LayerNo = layerNo;
            TriggerNo = triggerNo;
            StepTime = stepTime;
            FadeTime = fadeTime;
            DimmingLevel = dimmingLevel;
            Repetitions = repetitions;

            // Calc and save new hash code
            CalcHash();

            // Update the button caption and mode
            UpdateButtonText();
        }

        /// <summary>
        /// Update button caption and mode
        /// </summary>
        public void UpdateButtonText()
        {
            // Without any position there is no master to write to, so the texts and isProgrammed
            // stay unchanged.
            if (isAssigned)
            {
                // Create the save data object
                ProgramButtonSaveData.ProgramButtonSaveData saveData = new ProgramButtonSaveData.ProgramButtonSaveData();
                saveData.CategoryNo = CategoryNo;
                saveData.GroupNo = GroupNo;
                saveData.PgmNo = PgmNo;
                saveData.LayerNo = LayerNo;
                saveData.TriggerNo = TriggerNo;
                saveData.StepTime = StepTime;
                saveData.FadeTime = FadeTime;
                saveData.Repetitions = Repetitions;
                saveData.DimmingLevel = DimmingLevel;
                saveData.IgnoreMasterDimmer = IgnoreMasterDimmer;
                saveData.IgnoreSpeedOverride = IgnoreSpeedOverride;
                saveData.KillOtherProgramsMode = KillOtherProgramsMode;
                saveData.ButtonText = ButtonText;
                saveData.FeedbackColor = FeedbackColor;
                saveData.Mode = Mode;

                // Only the master is written here; the other instances are filled by the sync
                // below. isProgrammed is taken from this result.
                this._isProgrammed = UpdateButtonText(uiButtonInstances[0],  saveData, this.GetText);
            }

            // Syncrhonize parameters
            SynchronizeAllButtonParameters();
        }


        /// <summary>
        /// Update button caption and mode
        /// </summary>
        public void UpdateButtonText(DeskButton btnInstance)
        {
            // This overload fills only the given instance and does not sync the others;
            // AllocationAdd syncs them itself. It still overwrites isProgrammed.
            if (isAssigned)
            {
                // Create the save data object
                ProgramButtonSaveData.ProgramButtonSaveData saveData = new ProgramButtonSaveData.ProgramButtonSaveData();
                saveData.CategoryNo = CategoryNo;
                saveData.GroupNo = GroupNo;
                saveData.PgmNo = PgmNo;
                saveData.LayerNo = LayerNo;
                saveData.TriggerNo = TriggerNo;
                saveData.StepTime = StepTime;
                saveData.FadeTime = FadeTime;
                saveData.Repetitions = Repetitions;
                saveData.DimmingLevel = DimmingLevel;
                saveData.IgnoreMasterDimmer = IgnoreMasterDimmer;
                saveData.IgnoreSpeedOverride = IgnoreSpeedOverride;
                saveData.KillOtherProgramsMode = KillOtherProgramsMode;
                saveData.ButtonText = ButtonText;
                saveData.FeedbackColor = FeedbackColor;
                saveData.Mode = Mode;

                this._isProgrammed = UpdateButtonText(btnInstance, saveData, this.GetText);
            }
        }

        /// <summary>
        /// Update master button caption and mode
        /// </summary>
        /// <param name="deskBtn"></param>
        /// <param name="saveData"></param>
        /// <param name="GetText"></param>
        /// <returns></returns>
        public static bool UpdateButtonText(DeskButton deskBtn, ProgramButtonSaveData.ProgramButtonSaveData saveData, GetTextDelegate GetText)
        {
            // Begin update
            deskBtn.BeginUpdate();

            // Update button caption according to category, group and program No.
            bool isProgrammedTemp;
            // Category 0 marks the empty button: every text is blanked and the result is false.
            // Any other category, even one GetText cannot resolve, counts as programmed.
            if (saveData.CategoryNo == 0)
            {
                isProgrammedTemp = false;

                EmptyButton(deskBtn);
            }
            else
            {
                // Button is programmed
                isProgrammedTemp = true;

                // audible and visible
                deskBtn.Enabled = true;

                deskBtn.FeedbackColor = saveData.FeedbackColor;
                
                // button caption
                deskBtn.Text = saveData.ButtonText;

                // set button mode
                deskBtn.Mode = saveData.Mode;


                // Options for individual display elements
                string categoryText;
                string groupText;
                string progText;
                string layerText;
                string triggerText;

                // Without a GetText delegate, every label shows "???".
                if (GetText != null)
                {
                    GetText(saveData.CategoryNo, saveData.GroupNo, saveData.PgmNo, saveData.LayerNo, saveData.TriggerNo, 
                            out categoryText, out groupText, out progText, out layerText, out triggerText);
                }
                else
                {
                    categoryText = "???";
                    groupText = "???";
                    progText = "???";
                    layerText = "???";
                    triggerText = "???";
                }

                // Layer 1 shows ▼, layer 2 shows ▬ and layer 3 shows ▲. Any other layer shows "?".
                string layerChar = "?";
                if (saveData.LayerNo == 3)
                {
                    layerChar = "▲";  // U+25B2
                }
                else if (saveData.LayerNo == 1)
                {
                    layerChar = "▼";  // U+25BC
                }
                else if (saveData.LayerNo == 2)
                {
                    layerChar = "▬";  // U+25AC
                }

                
                // Write caption to btn
                deskBtn.CategoryText = categoryText;
                deskBtn.GroupText = groupText;
                deskBtn.ProgramText = progText;
                deskBtn.LayerText = layerText;

                // A kill mode not listed here leaves the prefix empty, the same as NoKill.
                string killChr = string.Empty;
                switch(saveData.KillOtherProgramsMode)
                {
                    case EKillOtherPrograms.KILL_ALL:
                        killChr = "K ";
                        break;
                    case EKillOtherPrograms.KILL_LAYER:
                        killChr = "k ";
                        break;
                    case EKillOtherPrograms.KILL_NONE:
                        killChr = "";
                        break;
                }

                string noDimm = string.Empty;
                if (saveData.IgnoreMasterDimmer)
                {
                    noDimm = "i";
                }

                string noSpeed = string.Empty;
                if (saveData.IgnoreSpeedOverride)
                {
                    noSpeed = "i";
                }

                // Example: Kill mode, layer 1, IgnoreSpeedOverride on, trigger text "T1", 2
                // repetitions, IgnoreMasterDimmer off and DimmingLevel 0.75 give "K ▼ iT1 2 75".
                // The "i" before the trigger marks IgnoreSpeedOverride, and one before the level
                // marks IgnoreMasterDimmer. N0 rounds the percentage to a whole number in the
                // current culture.
                deskBtn.TriggerText = killChr + layerChar + " " + noSpeed + triggerText + " " + saveData.Repetitions.ToString() + " " + noDimm + (saveData.DimmingLevel * 100.0).ToString("N0");
                // Category 3, group 12 and program 7 give "03-12-0007". Values wider than the pad
                // width are printed in full, not cut.
                deskBtn.AssiIDText = string.Format("{0:D2}-{1:D2}-{2:D4}", saveData.CategoryNo, saveData.GroupNo, saveData.PgmNo);

                // Output to info text
                string infoText = string.Empty;
                // N3 gives three decimals, so 1.5 becomes "1.500" in the current culture.
                // DimmingLevel is written unformatted below, so 0.75 shows as "0.75" in the info
                // text but as "75" in the trigger text.
                infoText += "Step Time: " + saveData.StepTime.ToString("N3");
                infoText += "\nFade Time: " + saveData.FadeTime.ToString("N3");
                infoText += "\nRepetitions: " + saveData.Repetitions.ToString();
                infoText += "\nDimming Level: " + saveData.DimmingLevel.ToString();
                infoText += "\nToggle: ";
                if (saveData.Mode == DeskButtonMode.Toggle)
                {
                    infoText += "true";
                }
                else
                {
                    infoText += "false";
                }
                infoText += "\nKill Mode: ";
                infoText += saveData.KillOtherProgramsMode.ToString();
                infoText += "\nIgnore Master Dimmer: ";
                infoText += saveData.IgnoreMasterDimmer.ToString();
                infoText += "\nIgnore Speed Override: ";
                infoText += saveData.IgnoreSpeedOverride.ToString();

                deskBtn.InfoText = infoText;
            }

            // Finish update
            deskBtn.EndUpdate();

            //return the programmed state
            return isProgrammedTemp;
        }

        /// <summary>
        /// Make a B L A N K button
        /// </summary>
        /// <param name="deskBtn"></param>
        private static void EmptyButton(DeskButton deskBtn)
        {
            // Not audible and visible
            deskBtn.Enabled = false;
 
            deskBtn.FeedbackColor = Color.Transparent;

            deskBtn.BeginUpdate();

            // Erase caption text
            deskBtn.Text = string.Empty;
            deskBtn.CategoryText = string.Empty;
            deskBtn.GroupText = string.Empty;
            deskBtn.ProgramText = string.Empty;
            deskBtn.LayerText = string.Empty;
            deskBtn.TriggerText = string.Empty;
            deskBtn.AssiIDText = string.Empty;
            deskBtn.InfoText = string.Empty;

            //set btn mode
            deskBtn.Mode = DeskButtonMode.Temporary;

            deskBtn.EndUpdate();
        }

        #endregion


        /// <summary>
        /// Udpate parameters within all "slave" ButtonInstance elements
        /// </summary>
        private void SynchronizeAllButtonParameters()
        {
            // While BeginUpdate is active, the copies are left alone until EndUpdate. With no
            // instance there is nothing to sync.
            if (updateInProgress)
            {
                return;
            }

            if (uiButtonInstances.Count <= 0)
            {
                return;
            }

            CheckForBasicInstance();
            
            // Set the paintmode for the master button
            uiButtonInstances[0].PaintMode = EDeskButtonPaintMode.BitmapSender;

            // Syncrhonize parameters
            for (int i = 1; i < uiButtonInstances.Count; ++i)
            {
                // A list element cannot be passed by ref, hence the local that is written back.
                // Paint modes are set again on every sync, which keeps entry 0 the sender and all
                // others receivers.
                DeskButton tempBtn = uiButtonInstances[i];
                SynchronizeButtonParameters(uiButtonInstances[0], ref tempBtn);
                uiButtonInstances[i] = tempBtn;

                // Set the paintmode for the slave button
                uiButtonInstances[i].PaintMode = EDeskButtonPaintMode.BitmapReceiver;
            }
        }

        /// <summary>
        /// Synchronize the parameters of the destination DeskButton with the source DeskButton
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        private void SynchronizeButtonParameters(DeskButton source, ref DeskButton dest)
        {
            // Only the display values below are copied. Checked state goes through
            // SynchronizeButtonCheckedState, and size goes through SetButtonSize.
            dest.BeginUpdate();

            // Copy all overlapping properties

            dest.Enabled = source.Enabled;
            dest.FeedbackColor = source.FeedbackColor;
            dest.Text = source.Text;
            dest.CategoryText = source.CategoryText;
            dest.GroupText = source.GroupText;
            dest.ProgramText = source.ProgramText;
            dest.LayerText = source.LayerText;
            dest.TriggerText = source.TriggerText;
            dest.AssiIDText = source.AssiIDText;
            dest.InfoText = source.InfoText;
            dest.Mode = source.Mode;

            dest.EndUpdate();
        }

        /// <summary>
        /// Try to coalesce the update of visual elements of the button and try to speed up up the update
        /// procedure using c# begin / end update methods.
        /// 
        /// Use this when a lot of visual related elements in the ButtonInfo are updated to speed up the GUI update procedure.
        /// </summary>
        public void BeginUpdate()
        {
            // updateInProgress is a plain flag, not a counter. After nested BeginUpdate calls, the
            // first EndUpdate already turns syncing back on.
            updateInProgress = true;

            CheckForBasicInstance();
            uiButtonInstances[0].BeginUpdate();
        }


        /// <summary>
        /// Try to coalesce the update of visual elements of the button and try to speed up up the update
        /// procedure using c# begin / end update methods.
        /// 
        /// Use this when a lot of visual related elements in the ButtonInfo are updated to speed up the GUI update procedure.
        /// </summary>
        public void EndUpdate()
        {
            updateInProgress = false;

            CheckForBasicInstance();
            uiButtonInstances[0].EndUpdate();

            // The copies were skipped while the flag was set, so they are brought up to date once
            // here.
            this.SynchronizeAllButtonParameters();
        }

        /// <summary>
        /// Synchronize the check state of the destination DeskButton with the source DeskButton
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        private void SynchronizeButtonCheckedState(DeskButton source, ref DeskButton dest)
        {
            dest.SetCheckedWithoutEvent(source.Checked);
        }

        /// <summary>
        /// Get a new DeskButton instance
        /// </summary>
        /// <returns></returns>
        private DeskButton GetNewButtonInstance()
        {
            // The size comes from lastDeskButtonSize, so instances created later match the last
            // SetButtonSize call.
            DeskButton newBtn = new DeskButton(this.lastDeskButtonSize);

            // Set default parameters
            newBtn.BitmapStoreExtern = this.ButtonBitmapStore;   // Set the bitmap store
            newBtn.Mode = DeskButtonMode.Temporary;           // Set mode to Momentary


            // The UI events
            newBtn.MouseUp += new MouseEventHandler(this.deskButton_MouseUp);
            // FreeDeskButtonInstance detaches these same three handlers before disposing the
            // button.
            newBtn.CheckedChangedWithStatus += new EventHandler<DeskButton.DeskButtonCheckedChangedEventArgs>(this.deskButton_CheckedChanged);
            newBtn.DragDropFinished += new EventHandler<DeskButton.DeskButtonDragDropEventArgs>(this.deskButton_DragDropFinished);

            // Syncrhonize parameters
            if (this.uiButtonInstances.Count > 0)
            {
                this.SynchronizeButtonParameters(uiButtonInstances[0], ref newBtn);

                // Synchronize checked state
                this.SynchronizeButtonCheckedState(uiButtonInstances[0], ref newBtn);
            }

            return newBtn;
        }
        
        /// <summary>
        /// Stop event handlers. Call this when a button instance is not used any more
        /// </summary>
        /// <param name="btnInstance"></param>
        private void FreeDeskButtonInstance(DeskButton btnInstance)
        {
            // The UI events
            btnInstance.MouseUp -= new MouseEventHandler(this.deskButton_MouseUp);
            // Removing a newly created delegate works because removal matches delegates by target
            // and method, not by delegate instance.
            btnInstance.CheckedChangedWithStatus -= new EventHandler<DeskButton.DeskButtonCheckedChangedEventArgs>(this.deskButton_CheckedChanged);
            btnInstance.DragDropFinished -= new EventHandler<DeskButton.DeskButtonDragDropEventArgs>(this.deskButton_DragDropFinished);

            // Dispose
            btnInstance.Dispose();
        }

        /// <summary>
        /// Checked state of a deskButton was changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deskButton_CheckedChanged(object sender, DeskButton.DeskButtonCheckedChangedEventArgs e)
        {
            // save the state in local variable
            int btnIndex = e.ButtonIndex;
            bool btnChecked = e.Checked;

            // Syncrhonize parameters
            for (int i = 0; i < uiButtonInstances.Count; ++i)
            {
                // If the checkbox is "checked" the action has to be run on the gui thread
                if (uiButtonInstances[i].InvokeRequired)
                {
                    // Invoke blocks until the lambda has run, so the captured loop variable i
                    // still holds the current index.
                    uiButtonInstances[i].Invoke(new Action(() =>
                    {
                        // Not checked then this is not holded any more
                        if (btnChecked == false)
                        {
                            // Unchecking clears Holded on every instance, including the one that
                            // raised the event.
                            uiButtonInstances[i].Holded = false;
                        }

                        // The instance that raised the event is skipped. SetCheckedWithoutEvent
                        // keeps the copies from raising the event again, so the callback below
                        // runs once per change.
                        if (uiButtonInstances[i].ButtonIndex != btnIndex && uiButtonInstances[i].Checked != btnChecked)
                        {
                            uiButtonInstances[i].SetCheckedWithoutEvent(btnChecked);
                        }
                    }));
                }
                else
                {
                    // Not checked then this is not holded any more
                    if (btnChecked == false)
                    {
                        uiButtonInstances[i].Holded = false;
                    }

                    if (uiButtonInstances[i].ButtonIndex != btnIndex && uiButtonInstances[i].Checked != btnChecked)
                    {
                        uiButtonInstances[i].SetCheckedWithoutEvent(btnChecked);
                    }
                }
            }

            // Callback
            BtnCheckedChanged?.Invoke(btnIndex, btnChecked);
        }


        /// <summary>
        /// Drag&Drop of a deskButton was finished
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deskButton_DragDropFinished(object sender, DeskButton.DeskButtonDragDropEventArgs e)
        {
            // The original sender is passed on unchanged.
            BtnDragDropFinished?.Invoke(sender, e);
        }

        

        /// <summary>
        /// Calculate hash
        /// </summary>
        private void CalcHash()
        {
            // An allocated instance is required here even though no instance is read.
            // AssignProgram and the setters for Mode, IgnoreMasterDimmer, IgnoreSpeedOverride and
            // KillOtherProgramsMode all end up here, so they throw before the first AllocationAdd.
            CheckForBasicInstance();

            // Thirteen values go into the hash: the five numbers, StepTime, FadeTime,
            // DimmingLevel, Repetitions, Mode, the kill mode and the two ignore flags. ButtonText
            // and FeedbackColor are left out, so changing the caption or the colour leaves
            // ProgrammingHash as it is.
            ProgrammingHash = Hash.CalcCombinedHash(CategoryNo.GetHashCode(),
                                                    GroupNo.GetHashCode(),
                                                    PgmNo.GetHashCode(),
                                                    LayerNo.GetHashCode(),
                                                    TriggerNo.GetHashCode(), 
                                                    StepTime.GetHashCode(), 
                                                    FadeTime.GetHashCode(), 
                                                    DimmingLevel.GetHashCode(),
                                                    Repetitions.GetHashCode(),
                                                    ((int)Mode).GetHashCode(),
                                                    KillOtherProgramsMode.GetHashCode(),
                                                    IgnoreMasterDimmer.GetHashCode(),
                                                    IgnoreSpeedOverride.GetHashCode());
        }


        /// <summary>
        /// Check for an instance
        /// </summary>
        private void CheckForBasicInstance()
        {
            // Every member that reads the master calls this first. With no allocation it throws a
            // plain Exception.
            if (uiButtonInstances.Count <= 0)
            {
                throw new Exception("No ButtonInnstance available. Please use AllocationAdd() first!");
            }
        }


        /// <summary>
        /// Returns the DeskButton instance for a given index
        /// </summary>
        /// <param name="UIPositionIndex"></param>
        /// <returns></returns>
        public DeskButton GetDeskButtonInstance(int UIPositionIndex)
        {
            int deskIndex = uiPositionIndices.IndexOf(UIPositionIndex);
            // Unknown positions throw here. GetHoldedState and GetLastCheckDevice go through this
            // method, so they throw too.
            if (deskIndex < 0)
            {
                // An element with this position index is not found
                throw new ArgumentException("UIPositionIndex not found in List. Value = " + UIPositionIndex.ToString());
            }

            return uiButtonInstances[deskIndex];
        }


        /// <summary>
        /// Set the DeskButton instance to a new one
        /// </summary>
        /// <param name="newInstance"></param>
        /// <param name="oldUIPositionIndex"></param>
        /// <param name="newUIPositionIndex"></param>
        public void SetDeskButtonInstance(DeskButton newInstance, int oldUIPositionIndex, int newUIPositionIndex)
        {
            // An unknown old position is ignored. isChecked is read before the swap, so the
            // checked state still comes from the current master even when slot 0 is replaced.
            int deskIndex = uiPositionIndices.IndexOf(oldUIPositionIndex);
            if (deskIndex < 0)
            {
                // An element with this position index is not found. Do nothing
                return;
            }

            // Stop events
            newInstance.KillAllEventSubscriptions();

            // The bitmap store
            newInstance.BitmapStoreExtern = this.ButtonBitmapStore;

            // Sync checked state
            newInstance.SetCheckedWithoutEvent(this.isChecked);

            // Set paintmode to Sender
            if (deskIndex == 0)
            {
                // In the master slot the new instance is filled straight from the save data. Other
                // slots get their texts from the sync at the end.
                newInstance.PaintMode = EDeskButtonPaintMode.BitmapSender;

                // Update Button
                this._isProgrammed = UpdateButtonText(newInstance, this.GetSaveData(), this.GetText);
            }
            else
            {
                newInstance.PaintMode = EDeskButtonPaintMode.BitmapReceiver;
            }

            // Activate the event
            newInstance.CheckedChangedWithStatus += new EventHandler<DeskButton.DeskButtonCheckedChangedEventArgs>(this.deskButton_CheckedChanged);
            // Old subscriptions were removed above, so these handlers are attached once.
            newInstance.DragDropFinished += new EventHandler<DeskButton.DeskButtonDragDropEventArgs>(this.deskButton_DragDropFinished);

            // Store new ui position index
            uiPositionIndices[deskIndex] = newUIPositionIndex;

            // Store new instance
            uiButtonInstances[deskIndex] = newInstance;

            // Syncrhonize parameters
            SynchronizeAllButtonParameters();
        }

        /// <summary>
        /// Set the size mode of the desk buttons
        /// </summary>
        /// <param name="sizeMode"></param>
        public void SetButtonSize(EDeskButtonSizeMode sizeMode)
        {
            // An unchanged size does nothing. Otherwise every instance is resized, and new ones
            // pick up the stored size.
            if (this.lastDeskButtonSize != sizeMode)
            {
                this.lastDeskButtonSize = sizeMode;

                // Change all instances
                for (int i = 0; i < uiButtonInstances.Count; ++i)
                {
                    uiButtonInstances[i].SizeMode = sizeMode;
                }
            }
        }


        /// <summary>
        /// Returns the holded state of a UI ButtonIndex
        /// </summary>
        /// <param name="UIPositionIndex"></param>
        /// <returns></returns>
        public bool GetHoldedState(int UIPositionIndex)
        {
            return this.GetDeskButtonInstance(UIPositionIndex).Holded;
        }


        /// <summary>
        /// Returns the last device that was used to check the state of the DeskButton
        /// </summary>
        /// <param name="UIPositionIndex"></param>
        /// <returns></returns>
        public DeskButton.DeskButtonLastCheckDevice GetLastCheckDevice(int UIPositionIndex)
        {
            return this.GetDeskButtonInstance(UIPositionIndex).LastCheckDevice;
        }

        /// <summary>
        /// get assigned btn positions
        /// </summary>
        /// <returns></returns>
        public List<int> GetBtnPositionIndicesList()
        {
            // The live internal list is returned, so changes made through it are not mirrored in
            // the instance list.
            return this.uiPositionIndices;
        }


        /// <summary>
        /// MouseButton Event was received
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deskButton_MouseUp(object sender, MouseEventArgs e)
        {
            BtnRightClick?.Invoke(sender, e);
        }


        /// <summary>
        /// Fake a keydown for the underlying DeskButton instance according to the UI position index
        /// </summary>
        /// <param name="UIPositionIndex"></param>
        public void MidiKeyDown(int UIPositionIndex, DeskButton.DeskButtonLastCheckDevice device)
        {
            int deskIndex = uiPositionIndices.IndexOf(UIPositionIndex);
            // An unknown position is logged and ignored here rather than thrown.
            if (deskIndex < 0)
            {
                // An element with this position index is not found
                DebugLog.WriteLogException(new ArgumentException("UIPositionIndex not found in List. Value = " + UIPositionIndex.ToString()));
                return;
            }

            // memorize btn id. keydown and keyup should happen on same button, 
            // procesing mouse drag events might crah the program due activating and desactivating buttons with keyup and keydown random order
            LastMidiKeyDownBtnIndex = UIPositionIndex;

            // If the checkbox is "checked" the action has to be run on the gui thread
            if (uiButtonInstances[deskIndex].InvokeRequired)
            {
                uiButtonInstances[deskIndex].Invoke(new Action(() =>
                {
                    uiButtonInstances[deskIndex].MidiKeyDown(device);
                } ));
                return;
            }

            uiButtonInstances[deskIndex].MidiKeyDown(device);
        }


        /// <summary>
        /// Fake a keyup for the underlying DeskButton instance according to the UI position index
        /// </summary>
        /// <param name="UIPositionIndex"></param>
        public void MidiKeyUp(int UIPositionIndex, DeskButton.DeskButtonLastCheckDevice device)
        {
            int deskIndex = uiPositionIndices.IndexOf(UIPositionIndex);
            // A key up is passed on only for the position that saw the last key down. A release on
            // another position, or one before any key down (the field starts at -1), just clears
            // Holded at that position.
            if (deskIndex < 0)
            {
                // An element with this position index is not found
                DebugLog.WriteLogException(new ArgumentException("UIPositionIndex not found in List. Value = " + UIPositionIndex.ToString()));
                return;
            }

            // same btn ?
            if (UIPositionIndex == LastMidiKeyDownBtnIndex)
            {
                // same button released, proceed with keydown event

                // If the checkbox is "checked" the action has to be run on the gui thread
                if (uiButtonInstances[deskIndex].InvokeRequired)
                {
                    uiButtonInstances[deskIndex].Invoke(new Action(() =>
                    {
                        uiButtonInstances[deskIndex].MidiKeyUp(device);
                    }));
                }
                else
                {
                    uiButtonInstances[deskIndex].MidiKeyUp(device);
                }
            } else {
                if (uiButtonInstances[deskIndex].InvokeRequired)
                {
                    uiButtonInstances[deskIndex].Invoke(new Action(() =>
                    {
                        uiButtonInstances[deskIndex].Holded = false;
                    }));
                } else {
                    uiButtonInstances[deskIndex].Holded = false;
                }
                
                // some button released while draggin over another button. no keydown event proceeding needed
            }
        }


        /// <summary>
        /// Returns Save data from this button
        /// </summary>
        /// <returns></returns>
        public ProgramButtonSaveData.ProgramButtonSaveData GetSaveData()
        {
            // Reads ButtonText, Mode and FeedbackColor, so it throws without an allocated
            // instance.
            return new ProgramButtonSaveData.ProgramButtonSaveData()
            {
                ButtonText = ButtonText,
                CategoryNo = CategoryNo,
                GroupNo = GroupNo,
                PgmNo = PgmNo,
                LayerNo = LayerNo,
                TriggerNo = TriggerNo,
                StepTime = StepTime,
                FadeTime = FadeTime,
                DimmingLevel = DimmingLevel,
                Repetitions = Repetitions,
                Mode = Mode,
                FeedbackColor = FeedbackColor,
                KillOtherProgramsMode = KillOtherProgramsMode,
                IgnoreMasterDimmer = IgnoreMasterDimmer,
                IgnoreSpeedOverride = IgnoreSpeedOverride
            };
        }


        // ### Compare functions ###
        #region "Compare Functions"

        #region "Comparable overrides"

        /// <summary>
        /// Compare this element with anther
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // The exact type is compared, so an instance of a derived type is never equal to a
            // base instance.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            ProgramButtonInfo other = (ProgramButtonInfo)obj;
            return Equals(other);
        }

        /// <summary>
        /// Compare this element with anther
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(ProgramButtonInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // This reads ButtonText, Mode and FeedbackColor of the other object, which throw when
            // it has no allocated instance. EqualsParameters reads the same values of this object,
            // so the same holds for it.
            EqualityParameters eP = new EqualityParameters()
            {
                CategoryNo = other.CategoryNo,
                GroupNo = other.GroupNo,
                PgmNo = other.PgmNo,
                TriggerNo = other.TriggerNo,
                LayerNo = other.LayerNo,
                StepTime = other.StepTime,
                FadeTime = other.FadeTime,
                DimmingLevel = other.DimmingLevel,
                Repetitions = other.Repetitions,
                IgnoreMasterDimmer = other.IgnoreMasterDimmer,
                IgnoreSpeedOverride = other.IgnoreSpeedOverride,
                ButtonMode = other.Mode,
                KillOtherProgramsMode = other.KillOtherProgramsMode,
                FeedbackColor = other.FeedbackColor,
                ButtonText = other.ButtonText
            };
            return EqualsParameters(eP);
        }

        /// <summary>
        /// Get the objects hashcode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // ProgrammingHash covers every setting Equals compares except ButtonText and
            // FeedbackColor, so two equal objects still hash alike. The value changes whenever a
            // hashed setting changes. An instance used as a dictionary or set key is therefore no
            // longer found after such a change. The hash stays 0 until CalcHash first runs.
            return ProgrammingHash;
        }

        /// <summary>
        /// Use helper class to compare elemnets. The goal is to eliminate redundant code here in class DeskPositionSaveData.
        /// </summary>
        /// <param name="equalityParameters"></param>
        /// <returns></returns>
        public bool EqualsParameters(EqualityParameters equalityParameters)
        {
            // Use the type structures here to get the correct intellisense behaviour

            if (equalityParameters.PgmNo != null)
            {
                // Only fields that are set in the parameter object are compared, and a null field
                // is skipped. An EqualityParameters with every field null therefore matches any
                // button, which lets callers match on a few settings only.
                int? pgmNoTemp = (int?)equalityParameters.PgmNo;
                int pgmNo = (int)PgmNo;

                if (!(pgmNoTemp == pgmNo))
                {
                    return false;
                }
            }

            if (equalityParameters.ButtonMode != null)
            {
                ProgramButtonSaveData.DeskButtonMode? buttonModeTemp = (ProgramButtonSaveData.DeskButtonMode?)equalityParameters.ButtonMode;
                ProgramButtonSaveData.DeskButtonMode buttonMode = (ProgramButtonSaveData.DeskButtonMode)Mode;

                if (!(buttonModeTemp == buttonMode))
                {
                    return false;
                }
            }

            if (equalityParameters.KillOtherProgramsMode != null)
            {
                ProgramButtonSaveData.EKillOtherPrograms? killOtherProgramsModeTemp = (ProgramButtonSaveData.EKillOtherPrograms?)equalityParameters.KillOtherProgramsMode;
                ProgramButtonSaveData.EKillOtherPrograms killOtherProgramsMode = (ProgramButtonSaveData.EKillOtherPrograms)KillOtherProgramsMode;

                if (!(killOtherProgramsModeTemp == killOtherProgramsMode))
                {
                    return false;
                }
            }

            if (equalityParameters.GroupNo != null)
            {
                int? groupNoTemp = (int?)equalityParameters.GroupNo;
                int groupNo = (int)GroupNo;

                if (!(groupNoTemp == groupNo))
                {
                    return false;
                }
            }

            if (equalityParameters.CategoryNo != null)
            {
                int? categoryNoTemp = (int?)equalityParameters.CategoryNo;
                int categoryNo = (int)CategoryNo;

                if (!(categoryNoTemp == categoryNo))
                {
                    return false;
                }
            }

            if (equalityParameters.TriggerNo != null)
            {
                int? triggerNoTemp = (int?)equalityParameters.TriggerNo;
                int triggerNo = (int)TriggerNo;

                if (!(triggerNoTemp == triggerNo))
                {
                    return false;
                }
            }

            if (equalityParameters.LayerNo != null)
            {
                int? layerNoTemp = (int?)equalityParameters.LayerNo;
                int layerNo = (int)LayerNo;

                if (!(layerNoTemp == layerNo))
                {
                    return false;
                }
            }

            if (equalityParameters.StepTime != null)
            {
                double? stepTimeTemp = (double?)equalityParameters.StepTime;
                double stepTime = (double)StepTime;

                // Doubles are compared exactly with ==, so a StepTime computed as 0.1 + 0.2 does
                // not match one of 0.3.
                if (!(stepTimeTemp == stepTime))
                {
                    return false;
                }
            }

            if (equalityParameters.FadeTime != null)
            {
                double? fadeTimeTemp = (double?)equalityParameters.FadeTime;
                double fadeTime = (double)FadeTime;

                if (!(fadeTimeTemp == fadeTime))
                {
                    return false;
                }
            }

            if (equalityParameters.DimmingLevel != null)
            {
                double? dimmingLevelTemp = (double?)equalityParameters.DimmingLevel;
                double dimmingLevel = (double)DimmingLevel;

                if (!(dimmingLevelTemp == dimmingLevel))
                {
                    return false;
                }
            }

            if (equalityParameters.IgnoreMasterDimmer != null)
            {
                bool? ignoreMasterDimmerTemp = (bool?)equalityParameters.IgnoreMasterDimmer;
                bool ignoreMasterDimmer = (bool)IgnoreMasterDimmer;

                if (!(ignoreMasterDimmerTemp == ignoreMasterDimmer))
                {
                    return false;
                }
            }

            if (equalityParameters.IgnoreSpeedOverride != null)
            {
                bool? ignoreSpeedOverrideTemp = (bool?)equalityParameters.IgnoreSpeedOverride;
                bool ignoreSpeedOverride = (bool)IgnoreSpeedOverride;

                if (!(ignoreSpeedOverrideTemp == ignoreSpeedOverride))
                {
                    return false;
                }
            }

            if (equalityParameters.Repetitions != null)
            {
                int? repetitionsTemp = (int?)equalityParameters.Repetitions;
                int repetitions = (int)Repetitions;

                if (!(repetitionsTemp == repetitions))
                {
                    return false;
                }
            }

            if (equalityParameters.FeedbackColor != null)
            {
                Color? feedbackColorTemp = (Color?)equalityParameters.FeedbackColor;
                Color feedbackColor = (Color)FeedbackColor;

                // Color equality also compares the name and the known-colour state, not just the
                // ARGB value, so Color.Red does not match Color.FromArgb(255, 0, 0).
                if (!(feedbackColorTemp == feedbackColor))
                {
                    return false;
                }
            }

            // string type is not nullable
            if (equalityParameters.ButtonText != null) 
            {
                // An empty string is still compared; only null skips this check.
                if (equalityParameters.ButtonText != ButtonText)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion


        /// <summary>
        /// Class for Comparison of ProgramButtonInfo class
        /// </summary>
        public class EqualityParameters
        {
            // Ein nullable int wird darin abgelegt.
            public int? CategoryNo;
            public int? GroupNo;
            public int? PgmNo;
            public int? TriggerNo;
            public int? LayerNo;
            public double? StepTime;
            public double? FadeTime;
            public double? DimmingLevel;
            public bool? IgnoreMasterDimmer;
            public bool? IgnoreSpeedOverride;
            public int? Repetitions;
            public DeskButtonMode? ButtonMode;
            public EKillOtherPrograms? KillOtherProgramsMode;
            public Color? FeedbackColor;
            public string ButtonText;
        }

        #endregion
    }
}
