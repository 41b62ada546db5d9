/*
 * Gathers the desk list, a layout string and the button data into one XML-serialisable object,
 * with both lists created empty. ChangeCategoryGroup moves or removes buttons by their category
 * and group numbers and reports how many of each it did. A removed button becomes a null slot, so
 * list positions and count stay the same.
 */
using ProgramButtonSaveData;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SavedButton = ProgramButtonSaveData.ProgramButtonSaveData;
using DMXInterface;
using DMX_Slave;
using HashTools;
using Triggers;
using ModelAssignements;

namespace HardwareConfigData
{
	/// <summary>
	/// A lot of device/keyboard/application related configuration
	/// </summary>
	[Serializable]
	public class DeskSaveData
    {
        #region fields
        public List<DeskInfo> DeskInfoList;

        public string DeskLayout;

        public List<ProgramButtonSaveData.ProgramButtonSaveData> ButtonData;

        [XmlAnyElement]
        public System.Xml.XmlElement[] FutureElements;

        #endregion

        #region constructors
		public DeskSaveData()
		{
            DeskInfoList = new List<DeskInfo>();
            ButtonData = new List<ProgramButtonSaveData.ProgramButtonSaveData>();
		}
	#endregion

        #region MigrationCode
        /// <summary>
        /// Each change is {old category, old group, new category, new group}, so each array needs
        /// four items. A button takes only the first change that matches it, and a negative new
        /// value deletes the button. For example, with {1,2,3,4} then {3,4,5,6}, a button at 1/2
        /// ends at 3/4, not 5/6.
        /// </summary>
        internal void ChangeCategoryGroup(List<int[]> changes, out int changeCount, out int deleteCount)
        {
            changeCount = 0;
            deleteCount = 0;
            for (int i = 0; i < ButtonData.Count; i++)
            {
                if (ButtonData[i] != null)
                {
                    foreach (int[] item in changes)
                    {
                        if ((ButtonData[i].CategoryNo == item[0]) && (ButtonData[i].GroupNo == item[1]))
                        {
                            if ((item[2] >= 0) && (item[3] >= 0))
                            {
                                ButtonData[i].CategoryNo = item[2];
                                ButtonData[i].GroupNo = item[3];
                                changeCount++;
                            }
                            else
                            {
                                ButtonData[i] = null;
                                deleteCount++;
                            }

                            break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
