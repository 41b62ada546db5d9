/*
 * Shows live DMX output in the ProgramEdit value grid and builds the per-row value context menus,
 * with each grid column holding one slave of the selected group and each row from index 1 holding
 * one of that slave's functions. GenerateDGVRow gives every row a ContextMenuStrip tagged with the
 * row's function. On opening, cmsAddValueChangeItems rebuilds that strip's items, tagging each
 * action with an enumCMSSpecialValues member and each plain value with its int 0..255, and
 * cmsValue_ItemClicked dispatches on whether that tag is negative.
 * ActualVisibleCellContextMenuStrip is shared by value menus and selection menus, so opening one
 * closes any other.
 */
using BitmapBuilder;
using DMX_Slave;
using EffectData;
using torroRa;
using FileUtils;
using HardwareConfigData;
using ModelAssignements;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JalnoVia;

namespace allaNix{  public partial class ProgramEdit : UserControl  {

  /// <summary>
  /// Fills every non-activated cell with the value the DMX output currently sends, so the grid
  /// shows live output wherever the program defines nothing; activated cells are never overwritten.
  /// </summary>
  private void ActualDMXValuesToDGV()
  {
  if (enableAvtualValuesToDGV == false) return;
  // After ClearAll both selections are -1 and pass this check, but the grid then has no columns,
  // so the loop below does nothing.
  if (ManualSelectedCategory == 0 || ManualSelectedGroup == 0) return;

  for (int columncount = 0; columncount < dgvValueView.Columns.Count; columncount++)
    {
    // Column index doubles as slave index; extra columns beyond the group's slave list are
    // ignored.
    if (columncount >= hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].Slave.Count) break;
    cDMXSlave slave = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].Slave[columncount];
    if (slave != null)
      {
      byte[] actualValues;
      // actualValues holds the slave's AdressCount channels starting at StartAdress, so index 0 is
      // the slave's first channel.
      dmxout.GetDMXBuffer(slave.DMXLine, out actualValues, slave.StartAdress, slave.AdressCount);

      // Row 0 is skipped; row r shows function r-1 and channel r-1, e.g. row 3 reads
      // FunctionList[2] and actualValues[2].
      for (int rowCount = 1; rowCount < dgvValueView.Rows.Count; rowCount++)
        {
        if (rowCount - 1 >= slave.FunctionList.Count) break;
        var definedByteValue = GetDeviceValue(rowCount, columncount);
        // An empty cell gets a fresh deactivated value, so it is filled with live output like any
        // other inactive cell.
        if (definedByteValue == null) { definedByteValue = new GroupPrograms.cGroupPrograms.cDefinedByteValue(); definedByteValue.DeactivateValue(); }

        if (!definedByteValue.isActivated)
          {
          definedByteValue.Value = actualValues[rowCount - 1];
          definedByteValue.Text = slave.FunctionList[rowCount - 1].GetTextFromValue(definedByteValue.Value);
          // Deactivated again after setting Value and Text, so the written value stays marked as
          // live output and is replaced on the next pass.
          definedByteValue.DeactivateValue();
          SetDeviceValue(rowCount, columncount,
                         definedByteValue,
                         slave.FunctionList[rowCount - 1].GetBitmapSaveDataFromValue(definedByteValue.Value));
          }
        }
      }
    }
  }

  private void timerActualDMXValuesToDGV_Tick(object sender, EventArgs e)
  {
  ActualDMXValuesToDGV();
  }


  #region cmsValue Events (ContextMenuStrip)

  #region cmsSelection Events (ContextMenuStrip but no Value-calculation)

    /// <summary>
    /// Passes the three numbers spelled in the item text to ApplyCheckPattern; two-part texts such
    /// as "4/4" pass 0,4,4, so "1/1" and "0/1/1" make the same call. Text that matches no item does
    /// nothing.
    /// </summary>
    void cmsDGVValueView_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      if (e.ClickedItem.Text == "INVERT") { InvertCheckPattern(); return; }
      // ALL and NONE use int.MaxValue as the second or first argument respectively.
      if (e.ClickedItem.Text == "ALL") { ApplyCheckPattern(0,int.MaxValue,0); return; }
      if (e.ClickedItem.Text == "NONE") { ApplyCheckPattern(int.MaxValue,0,0); return; }
      if (e.ClickedItem.Text == "1/1") { ApplyCheckPattern(0,1,1); return; }
      if (e.ClickedItem.Text == "2/2") { ApplyCheckPattern(0,2,2); return; }
      if (e.ClickedItem.Text == "3/3") { ApplyCheckPattern(0,3,3); return; }
      if (e.ClickedItem.Text == "4/4") { ApplyCheckPattern(0,4,4); return; }
      if (e.ClickedItem.Text == "6/6") { ApplyCheckPattern(0,6,6); return; }
      if (e.ClickedItem.Text == "8/8") { ApplyCheckPattern(0,8,8); return; }
      if (e.ClickedItem.Text == "12/12") { ApplyCheckPattern(0,12,12); return; }
      if (e.ClickedItem.Text == "16/16") { ApplyCheckPattern(0,16,16); return; }
      if (e.ClickedItem.Text == "0/1/1") { ApplyCheckPattern(0,1,1); return; }
      if (e.ClickedItem.Text == "1/1/1") { ApplyCheckPattern(1,1,1); return; }
      if (e.ClickedItem.Text == "0/2/2") { ApplyCheckPattern(0,2,2); return; }
      if (e.ClickedItem.Text == "1/2/2") { ApplyCheckPattern(1,2,2); return; }
      if (e.ClickedItem.Text == "2/2/2") { ApplyCheckPattern(2,2,2); return; }
      if (e.ClickedItem.Text == "0/1/2") { ApplyCheckPattern(0,1,2); return; }
      if (e.ClickedItem.Text == "1/1/2") { ApplyCheckPattern(1,1,2); return; }
      if (e.ClickedItem.Text == "2/1/2") { ApplyCheckPattern(2,1,2); return; }
      if (e.ClickedItem.Text == "0/1/3") { ApplyCheckPattern(0,1,3); return; }
      if (e.ClickedItem.Text == "1/1/3") { ApplyCheckPattern(1,1,3); return; }
      if (e.ClickedItem.Text == "2/1/3") { ApplyCheckPattern(2,1,3); return; }
      if (e.ClickedItem.Text == "3/1/3") { ApplyCheckPattern(3,1,3); return; }
    }


  #endregion
    /// <summary>
    /// Every exit path restores the default cursor that the first line replaces with the wait
    /// cursor.
    /// </summary>
    void cmsValue_Opening(object sender, CancelEventArgs e)
    {
    this.Cursor = Cursors.WaitCursor;
    ContextMenuStrip cms = (ContextMenuStrip) sender;
    // GenerateDGVRow creates each strip with Text "0", so the menu stays blocked while Text keeps
    // that value, and also whenever no cell is selected.
    if (cms.Text == "0" || dgvValueView.SelectedCells.Count == 0)
      {
      this.Cursor = Cursors.Default;
      e.Cancel = true;
      return;
      }

    // The strip's Tag is the row's function, set in GenerateDGVRow; menus for functions that are
    // not visible are cancelled here.
    cDMXSlave.cFunction slaveFunction = (cDMXSlave.cFunction) cms.Tag;
    if (!slaveFunction.isVisibleFunction)
      {
      this.Cursor = Cursors.Default;
      e.Cancel = true;
      return;
      }

    cmsAddValueChangeItems(cms, slaveFunction);
    e.Cancel = false;
    this.Cursor = Cursors.Default;
    }


    /// <summary>
    /// Rebuilds the strip's items from scratch on each opening. Special actions carry
    /// enumCMSSpecialValues tags and value entries carry int tags 0..255; cmsValue_ItemClicked
    /// treats a negative tag as an action, so the enum members must stay negative. The label and
    /// separators have no Tag and are ignored on click.
    /// </summary>
    private void cmsAddValueChangeItems(ContextMenuStrip cms, cDMXSlave.cFunction SlaveFunction)
    {
    List<ToolStripItem> menuItemList = new List<ToolStripItem>();

    menuItemList.Add(new ToolStripLabel(SlaveFunction.Name));
    menuItemList.Add(new ToolStripSeparator());

    menuItemList.Add(new ToolStripMenuItem("CLEAR") { Tag = enumCMSSpecialValues.Clear });
    menuItemList.Add(new ToolStripMenuItem("CAPTURE") { Tag = enumCMSSpecialValues.Capture });
    menuItemList.Add(new ToolStripMenuItem("Set to default value") { Tag = enumCMSSpecialValues.SetToDefaultValue });
    // Always true when called from cmsValue_Opening, which cancels invisible functions before this
    // point.
    if (SlaveFunction.isVisibleFunction == true)
      {
      menuItemList.Add(new ToolStripMenuItem("Copy to selected") { Tag = enumCMSSpecialValues.CopyToSelected });
      menuItemList.Add(new ToolStripMenuItem("Copy to all") { Tag = enumCMSSpecialValues.CopyToAll });
      menuItemList.Add(new ToolStripMenuItem("Copy to all program steps") { Tag = enumCMSSpecialValues.CopyToAllProgramSteps });

      // X-fade items appear only for functions whose XFadeType allows cross-fading.
      if (SlaveFunction.XFadeType != cDMXSlave.enumDMXSlaveFunctionXFadeType.XFadeDisabled)
        {
        menuItemList.Add(new ToolStripSeparator());
        menuItemList.Add(new ToolStripMenuItem("Enable X-Fade") { Tag = enumCMSSpecialValues.EnableXFade });
        menuItemList.Add(new ToolStripMenuItem("Disable X-Fade") { Tag = enumCMSSpecialValues.DisableXFade });
        }

      menuItemList.Add(new ToolStripSeparator());

      // The handler is detached while the trackbar is preset, so setting Value here does not raise
      // cmsValueTrackBar_ValueChanged as if the user had moved it.
      cmsValueTrackBar.ValueChanged -= cmsValueTrackBar_ValueChanged;
      cmsValueTrackBar.Value = (int)cmsValueAtOpening.Value;
      cmsValueTrackBar.ValueTag = cmsValueTrackBar.Value;
      // ValueRightClick gets the function's ZeroValue, its default value.
      cmsValueTrackBar.ValueRightClick = SlaveFunction.ZeroValue;
      cmsValueTrackBar.ValueChanged += cmsValueTrackBar_ValueChanged;

      cmsValueTrackBar.ValuePreText = cmsValueAtOpening.Text + Environment.NewLine;
      cmsValueTrackBar.ValueFontColor = Themes.GetColor(ColorType.HighlightText);


      // ManualFunctionBitmapSaveDataArray is indexed by DMX value 0..255, like the text and value
      // arrays used below.
      BitmapSaveData bmpsd = ManualFunctionBitmapSaveDataArray[cmsValueTrackBar.Value];
      if (bmpsd != null) cmsValueTrackBar.Image = bmpsd.GetBitmap(16, BitmapGenerator.EShape.Circle);
      else cmsValueTrackBar.Image = null;

      menuItemList.Add(cmsValueTrackBar);
      //**************************************  Value-Menu


      if (SlaveFunction.NumberType == cDMXSlave.enumDMXSlaveFunctionNumerType.FixedList)
        {
        menuItemList.Add(new ToolStripSeparator());
        for (int t = 0; t < SlaveFunction.FixedValueList.Count; t++)
          {
          // Entries whose text starts with '!' are left out of the menu, as GenerateDGVRow hides
          // rows whose function name starts with '!'.
          if (SlaveFunction.FixedValueList[t].Text[0] != '!')
            {
            string text;
            // Variable entries show their range, e.g. "10: Strobe (10-19)"; fixed entries show
            // only "Value: Text".
            if (SlaveFunction.FixedValueList[t].isVariable)
              text = SlaveFunction.FixedValueList[t].Value + ": " + SlaveFunction.FixedValueList[t].Text + " (" + SlaveFunction.FixedValueList[t].Min + "-" + SlaveFunction.FixedValueList[t].Max + ")";
            else
              text = SlaveFunction.FixedValueList[t].Value + ": " + SlaveFunction.FixedValueList[t].Text;

            // The entry equal to ZeroValue is marked as the default.
            if (SlaveFunction.FixedValueList[t].Value == SlaveFunction.ZeroValue) text += " (default)";

            // The int Tag is the entry's Value, which cmsValue_ItemClicked uses as the index into
            // the manual arrays.
            if (SlaveFunction.FixedValueList[t].BitmapSaveData != null)
              menuItemList.Add(new ToolStripMenuItem(text, SlaveFunction.FixedValueList[t].BitmapSaveData.GetBitmap(16, BitmapGenerator.EShape.Circle)) { Tag = Convert.ToInt32(SlaveFunction.FixedValueList[t].Value) } );
            else
              menuItemList.Add(new ToolStripMenuItem(text) { Tag = Convert.ToInt32(SlaveFunction.FixedValueList[t].Value) });
            }
          }
        }
      else
        {
        // Add in any case  0-0 fix and if available also ZeroValue (at 1-127 especially if it is != 0)
        menuItemList.Add(new ToolStripSeparator());
        // Non-list functions get quick-pick entries only: 0 and 255 always, 128 for signed types,
        // plus ZeroValue when it lies elsewhere. For example, a raw function with ZeroValue 64
        // gives 0, "64 (default)" and 255.
        string text = ManualFunctionValueArray[0] + ": " + ManualFunctionTextArray[0];
        // Here and below, "(default)" is appended when ZeroValue equals the value stored at that
        // index.
        if (SlaveFunction.ZeroValue == ManualFunctionValueArray[0]) text += " (default)";

        menuItemList.Add(new ToolStripMenuItem(text) { Tag = Convert.ToInt32(0) });

        // A ZeroValue of 1..127 gets its own entry, always marked as default.
        if (SlaveFunction.ZeroValue > 0 && SlaveFunction.ZeroValue < 128)
          {
          text = ManualFunctionValueArray[SlaveFunction.ZeroValue] + ": " + ManualFunctionTextArray[SlaveFunction.ZeroValue];
          text += " (default)";
          menuItemList.Add(new ToolStripMenuItem(text) { Tag = Convert.ToInt32(SlaveFunction.ZeroValue) });
          }

        // Add in any any case 128-256 und option if available also ZeroValue at 128-254 especially if it is != 128)
        switch (SlaveFunction.NumberType)
          {
          // Signed types always offer 128. For example, PercentSigned with ZeroValue 128 lists 0,
          // 128 marked default, and 255.
          case cDMXSlave.enumDMXSlaveFunctionNumerType.RawSigned:
          case cDMXSlave.enumDMXSlaveFunctionNumerType.PercentSigned:
            {
            text = ManualFunctionValueArray[128] + ": " + ManualFunctionTextArray[128];
            if (SlaveFunction.ZeroValue == ManualFunctionValueArray[128]) text += " (default)";

            menuItemList.Add(new ToolStripMenuItem(text) { Tag = Convert.ToInt32(128) });
            break;
            }
          default:
            {
            // Unsigned types list 128 only when it is the ZeroValue.
            if (SlaveFunction.ZeroValue == 128)
              {
              text = ManualFunctionValueArray[SlaveFunction.ZeroValue] + ": " + ManualFunctionTextArray[SlaveFunction.ZeroValue];
              if (SlaveFunction.ZeroValue == ManualFunctionValueArray[SlaveFunction.ZeroValue]) text += " (default)";
              menuItemList.Add(new ToolStripMenuItem(text) { Tag = Convert.ToInt32(SlaveFunction.ZeroValue) });
              }
            break;
            }
          }

        // A ZeroValue of 129..254 gets its own entry, which is always marked default.
        if (SlaveFunction.ZeroValue > 128 && SlaveFunction.ZeroValue < 255)
          {
          text = ManualFunctionValueArray[SlaveFunction.ZeroValue] + ": " + ManualFunctionTextArray[SlaveFunction.ZeroValue];
          text += " (default)";
          menuItemList.Add(new ToolStripMenuItem(text) { Tag = Convert.ToInt32(SlaveFunction.ZeroValue) });
          }

        text = ManualFunctionValueArray[255] + ": " + ManualFunctionTextArray[255];
        if (SlaveFunction.ZeroValue == ManualFunctionValueArray[255]) text += " (default)";
        menuItemList.Add(new ToolStripMenuItem(text) { Tag = Convert.ToInt32(255) });
        }
      }
    // Items are swapped inside Suspend/ResumeLayout, so the strip lays out once for the whole new
    // list.
    cms.SuspendLayout();
    cms.Items.Clear();
    cms.Items.AddRange(menuItemList.ToArray());
    cms.ResumeLayout();
    }


    /// <summary>
    /// Applies the clicked entry. Negative tags select a special action, and tags 0..255 write that
    /// DMX value through the manual text, value and bitmap arrays to the grid.
    /// </summary>
    void cmsValue_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
    ToolStripItem cmsMenuItem = e.ClickedItem;
    if (cmsMenuItem.Tag == null) return;

    //In Case of double clicking on overflow icon, CurrentParent does not help.
    cDMXSlave.cFunction slaveFunction = (cDMXSlave.cFunction)e.ClickedItem.GetCurrentParent().Tag;
    // When the current parent carries no function, the owner item and then its owner are tried in
    // turn.
    if (slaveFunction == null && e.ClickedItem.OwnerItem.Tag.GetType() == typeof(cDMXSlave.cFunction))
      slaveFunction = (cDMXSlave.cFunction)e.ClickedItem.OwnerItem.Tag;
    if (slaveFunction == null && e.ClickedItem.OwnerItem.OwnerItem != null && e.ClickedItem.OwnerItem.OwnerItem.Tag.GetType() == typeof(cDMXSlave.cFunction))
      slaveFunction = (cDMXSlave.cFunction)e.ClickedItem.OwnerItem.OwnerItem.Tag;

    if ((int) cmsMenuItem.Tag < 0)
      {
      switch ((enumCMSSpecialValues)cmsMenuItem.Tag)
        {
        case enumCMSSpecialValues.Clear:
          {
          // Clear and SetToDefaultValue both write the ZeroValue entry and differ only in the
          // fourth argument, false here and true below.
          ManualValueToDataGridView(ManualFunctionTextArray[slaveFunction.ZeroValue], ManualFunctionValueArray[slaveFunction.ZeroValue], ManualFunctionBitmapSaveDataArray[slaveFunction.ZeroValue], false, false, SetXFadeMode.SetToDefault);
          break;
          }
        case enumCMSSpecialValues.SetToDefaultValue:
          {
          ManualValueToDataGridView(ManualFunctionTextArray[slaveFunction.ZeroValue], ManualFunctionValueArray[slaveFunction.ZeroValue], ManualFunctionBitmapSaveDataArray[slaveFunction.ZeroValue], true, false, SetXFadeMode.SetToDefault);
          break;
          }
        case enumCMSSpecialValues.CopyToSelected:
          {
          // Exceptions, for example a current cell with no Tag, are swallowed and the action
          // silently does nothing.
          try
            {
            if (dgvValueView.CurrentCell.Tag.GetType() == typeof(GroupPrograms.cGroupPrograms.cDefinedByteValue))
              {
              byte bVal = ((GroupPrograms.cGroupPrograms.cDefinedByteValue)dgvValueView.CurrentCell.Tag).Value;
              bool isActivated = ((GroupPrograms.cGroupPrograms.cDefinedByteValue)dgvValueView.CurrentCell.Tag).isActivated;
              bool CanXfade = ((GroupPrograms.cGroupPrograms.cDefinedByteValue)dgvValueView.CurrentCell.Tag).CanXFade;
              // The source cell's CanXFade decides whether the targets get X-fade set or cleared.
              var SetMode = SetXFadeMode.ClearXFade;
              if (CanXfade == true) SetMode = SetXFadeMode.SetXFade;
              ManualValueToDataGridView(ManualFunctionTextArray[bVal], ManualFunctionValueArray[bVal], ManualFunctionBitmapSaveDataArray[bVal], isActivated, false, SetMode);
              }
            }
          catch {}
            break;
          }
        case enumCMSSpecialValues.CopyToAll:
          {
          try
            {
            if (dgvValueView.CurrentCell.Tag.GetType() == typeof(GroupPrograms.cGroupPrograms.cDefinedByteValue))
              {
              byte bVal = ((GroupPrograms.cGroupPrograms.cDefinedByteValue)dgvValueView.CurrentCell.Tag).Value;
              bool isActivated = ((GroupPrograms.cGroupPrograms.cDefinedByteValue)dgvValueView.CurrentCell.Tag).isActivated;
              bool CanXfade = ((GroupPrograms.cGroupPrograms.cDefinedByteValue)dgvValueView.CurrentCell.Tag).CanXFade;
              var SetMode = SetXFadeMode.ClearXFade;
              if (CanXfade == true) SetMode = SetXFadeMode.SetXFade;
              // Same as CopyToSelected except the fifth argument is true.
              ManualValueToDataGridView(ManualFunctionTextArray[bVal], ManualFunctionValueArray[bVal], ManualFunctionBitmapSaveDataArray[bVal], isActivated, true, SetMode);
              }
            }
          catch {}
          break;
          }
        case enumCMSSpecialValues.Capture:
          {
          try
            {
            if (dgvValueView.CurrentCell.Tag.GetType() == typeof(GroupPrograms.cGroupPrograms.cDefinedByteValue))
              {
              byte bVal = ((GroupPrograms.cGroupPrograms.cDefinedByteValue)dgvValueView.CurrentCell.Tag).Value;
              // Re-writes the current cell's own value as true, leaving X-fade at default only if
              // the cell was inactive.
              ManualValueToDataGridView(ManualFunctionTextArray[bVal], ManualFunctionValueArray[bVal], ManualFunctionBitmapSaveDataArray[bVal], true, false, SetXFadeMode.SetToDefaultIfItWasInactive);
              }
            }
          catch {}
          break;
          }
        case enumCMSSpecialValues.CopyToAllProgramSteps:
          {
          try
            {
            // Each selected defined-value cell is written into every step of the selected program,
            // so a program with 8 steps gets 8 writes per cell.
            for (int SelectedCount = 0; SelectedCount < dgvValueView.SelectedCells.Count; SelectedCount++)
              {
              int r = dgvValueView.SelectedCells[SelectedCount].RowIndex;
              int c = dgvValueView.SelectedCells[SelectedCount].ColumnIndex;
              if (dgvValueView.Rows[r].Cells[c].Tag.GetType() == typeof(GroupPrograms.cGroupPrograms.cDefinedByteValue))
                {
                for (int PGM_Step = 0, n = hcd.ModelAssignementDefinition.Category[ManualSelectedCategory].Group[ManualSelectedGroup].ProgramList.PGM[ManualSelectedPgmNo].Step.Count; PGM_Step < n; PGM_Step++)
                  {
                  ValueToHardwareConfigData(r, c, (GroupPrograms.cGroupPrograms.cDefinedByteValue)dgvValueView.Rows[r].Cells[c].Tag, PGM_Step);
                  }
                }
              }
            }
          catch {}
            break;
          }
        case enumCMSSpecialValues.EnableXFade:
          {
          EnableXFadeOnSelectedCells();
          break;
          }
        case enumCMSSpecialValues.DisableXFade:
          {
          DisableXFadeOnSelectedCells();
          break;
          }
        }
      }
    else if ((int)cmsMenuItem.Tag <= 255)
      {
      // Tags 0..255 index the manual arrays directly and leave the X-fade state unchanged.
      ManualValueToDataGridView(ManualFunctionTextArray[(int) cmsMenuItem.Tag], ManualFunctionValueArray[(int) cmsMenuItem.Tag], ManualFunctionBitmapSaveDataArray[(int) cmsMenuItem.Tag], true, false, SetXFadeMode.DoNotChange);
      }
    }

    /// <summary>
    /// Returns CanXFade of the first activated defined-value cell in SelectedCells order. It
    /// returns false when there is no such cell or when an exception occurs.
    /// </summary>
    private bool GetSelectedCellsXFade()
    {
    try
      {
      for (int SelectedCount = 0; SelectedCount < dgvValueView.SelectedCells.Count; SelectedCount++)
        {
        int r = dgvValueView.SelectedCells[SelectedCount].RowIndex;
        int c = dgvValueView.SelectedCells[SelectedCount].ColumnIndex;
        var value = dgvValueView.Rows[r].Cells[c];
        if (value.Tag.GetType() == typeof(GroupPrograms.cGroupPrograms.cDefinedByteValue))
          {
          GroupPrograms.cGroupPrograms.cDefinedByteValue definedByteValue = (GroupPrograms.cGroupPrograms.cDefinedByteValue)value.Tag;
          if (definedByteValue.isActivated) return definedByteValue.CanXFade;
          }
        }
      }
    catch {}
    return false;
    }

    /// <summary>
    /// Sets X-fade on every activated selected cell and writes each one back with SetDeviceValue;
    /// inactive cells are skipped. The try encloses the whole loop, so an exception stops the cells
    /// not yet handled.
    /// </summary>
    private void EnableXFadeOnSelectedCells()
    {
    try
      {
      for (int SelectedCount = 0; SelectedCount < dgvValueView.SelectedCells.Count; SelectedCount++)
        {
        int r = dgvValueView.SelectedCells[SelectedCount].RowIndex;
        int c = dgvValueView.SelectedCells[SelectedCount].ColumnIndex;
        var value = dgvValueView.Rows[r].Cells[c];
        if (value.Tag.GetType() == typeof(GroupPrograms.cGroupPrograms.cDefinedByteValue))
          {
          GroupPrograms.cGroupPrograms.cDefinedByteValue definedByteValue = (GroupPrograms.cGroupPrograms.cDefinedByteValue)value.Tag;
          if (definedByteValue.isActivated)
            {
            SetXFade(ref definedByteValue, r, c, SetXFadeMode.SetXFade);
            SetDeviceValue(r, c, definedByteValue);
            }
          }
        }
      }
    catch {}
    }

    /// <summary>
    /// Mirror of EnableXFadeOnSelectedCells that clears X-fade instead of setting it.
    /// </summary>
    private void DisableXFadeOnSelectedCells()
    {
    try
      {
      for (int SelectedCount = 0; SelectedCount < dgvValueView.SelectedCells.Count; SelectedCount++)
        {
        int r = dgvValueView.SelectedCells[SelectedCount].RowIndex;
        int c = dgvValueView.SelectedCells[SelectedCount].ColumnIndex;
        var value = dgvValueView.Rows[r].Cells[c];
        if (value.Tag.GetType() == typeof(GroupPrograms.cGroupPrograms.cDefinedByteValue))
          {
          GroupPrograms.cGroupPrograms.cDefinedByteValue definedByteValue = (GroupPrograms.cGroupPrograms.cDefinedByteValue)value.Tag;
          if (definedByteValue.isActivated)
            {
            SetXFade(ref definedByteValue, r, c, SetXFadeMode.ClearXFade);
            SetDeviceValue(r, c, definedByteValue);
            }
          }
        }
      }
    catch {}
    }

    #endregion

    /// <summary>
    /// Adds one 40-pixel, read-only row for a function, with its name and icon in the header and
    /// the function stored in both the row Tag and the menu Tag, where the menu handlers read it.
    /// </summary>
    private void GenerateDGVRow(System.Windows.Forms.DataGridView dgv, cDMXSlave.cFunction function, string prefix = "")
    {
    int Row = dgv.Rows.Add();
    dgv.Rows[Row].Height = 40;
    dgv.Rows[Row].HeaderCell = new TextAndImageRowHeaderCell { Value = prefix + function.Name };
    if (function.BitmapSaveData != null)
      (dgv.Rows[Row].HeaderCell as TextAndImageRowHeaderCell).Image = function.BitmapSaveData.GetBitmap(32, BitmapGenerator.EShape.Circle);
    else
      (dgv.Rows[Row].HeaderCell as TextAndImageRowHeaderCell).Image = BitmapSaveData.GetEmptyBitmap(32);

    DataGridViewCellStyle cellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleCenter };

    dgv.Rows[Row].DefaultCellStyle = cellStyle;
    dgv.Rows[Row].ReadOnly = true;
    dgv.Rows[Row].Tag = function;

    // Functions named with a leading '!' stay in the grid but are hidden.
    if (function.Name.StartsWith("!")) dgv.Rows[Row].Visible = false;

    ContextMenuStrip cms = new ContextMenuStrip();

    cms.ShowImageMargin = true;
    cms.Opening += new System.ComponentModel.CancelEventHandler(cmsValue_Opening);
    cms.Tag = function;
    // Text "0" makes cmsValue_Opening cancel this menu while the value is unchanged.
    cms.Text = "0";
    cms.ItemClicked += new ToolStripItemClickedEventHandler(cmsValue_ItemClicked);
    cms.Closed += CmsValue_Closed;
    cms.Opened += CmsValue_Opened;
    dgv.Rows[Row].ContextMenuStrip = cms;
    }

    /// <summary>
    /// Closes any menu already open before recording this one. Closing it raises its Closed
    /// handler, which clears the field, so the assignment must follow the Close.
    /// </summary>
    private void CmsValue_Opened(object sender, EventArgs e)
    {
    ActualVisibleCellContextMenuStrip?.Close();
    ActualVisibleCellContextMenuStrip = (ContextMenuStrip)sender;
    }

    private void CmsValue_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
    ActualVisibleCellContextMenuStrip = null;
    }

    /// <summary>
    /// Shares ActualVisibleCellContextMenuStrip with the value menus, so a selection menu and a
    /// value menu are never open together.
    /// </summary>
    private void CmsSelection_Opened(object sender, EventArgs e)
    {
    ActualVisibleCellContextMenuStrip?.Close();
    ActualVisibleCellContextMenuStrip = (ContextMenuStrip)sender;
    }

    private void CmsSelection_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
    ActualVisibleCellContextMenuStrip = null;
    }

    /// <summary>
    /// Resets the editor: the grid, the four selection indices set to -1, the list boxes and the
    /// preview trigger combo box.
    /// </summary>
    public void ClearAll(bool disableControl = true)
    {
    dgvValueView.Rows.Clear();
    dgvValueView.Columns.Clear();

    ManualSelectedCategory = -1;
    ManualSelectedGroup = -1;
    ManualSelectedPgmNo = -1;
    ManualSelectedStep = -1;

    lbCategory.Items.Clear();
    lbGroup.Items.Clear();
    lbPgm.Items.Clear();
    lbStep.Items.Clear();
    comboBoxPreviewTriggerSelect.Items.Clear();
    // The control ends up enabled only when disableControl is false.
    this.Enabled = disableControl == false;
    }
  }
}
