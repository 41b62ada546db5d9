/*
 * Keeps its own copy of the engine's running programs and redraws the list view from that copy
 * after each change. SetActiveProgramsData loads a full snapshot from cProgramEngine. The three
 * public handlers, which the caller subscribes to the engine's events, add, remove or replace
 * single entries. Because those handlers run on another thread, the list is only touched under its
 * lock, and drawing is sent to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ModelAssignements;
using ProgramEngine;

namespace Enigma2Kxx
{
    /// <summary>
    /// Lists the programs running on the program engine. The list follows the engine's change
    /// events (they arrive on the engine's event thread) and is drawn on the UI thread.
    /// </summary>
    public class ActiveProgramsViewForm : Form
    {
        private readonly ListView lvPrograms = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true };
        /// <summary>
        /// Shared by the engine's event thread and the UI thread. Every access is made under a lock
        /// on this list.
        /// </summary>
        private readonly List<ProgramChangeData> activePrograms = new List<ProgramChangeData>();
        /// <summary>
        /// Null until SetActiveProgramsData runs. The name texts are then blank, so a category
        /// shows as "3: ".
        /// </summary>
        private cModelAssignementDefinitions mad;

        public ActiveProgramsViewForm()
        {
            Text = "Active programs";
            ClientSize = new System.Drawing.Size(900, 300);
            StartPosition = FormStartPosition.CenterParent;
            foreach (string column in new[] { "Layer:120", "Category:130", "Group:100", "Program:130", "Trigger:120", "Step time:60", "Fade time:60", "Dimming:60", "Repetitions:70", "Source:80" })
            {
                // Each column spec is "header:width", split at the colon.
                lvPrograms.Columns.Add(column.Split(':')[0], int.Parse(column.Split(':')[1]));
            }
            Controls.Add(lvPrograms);
            VisibleChanged += (s, e) => RefreshList();
            FormClosing += (s, e) =>
            {
                // Hide instead of closing when the user clicks the X
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    // The form object stays alive and keeps following engine events while hidden.
                    // Other close reasons, such as application exit, close it for real.
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        /// <summary>
        /// A new configuration: program names come from its definitions, and the list starts over
        /// from the programs the engine holds now.
        /// </summary>
        public void SetActiveProgramsData(cModelAssignementDefinitions mad)
        {
            this.mad = mad;
            lock (activePrograms)
            {
                activePrograms.Clear();
                // The engine's current state replaces whatever the list held before.
                activePrograms.AddRange(cProgramEngine.GetAllActivePrograms().Select(p => new ProgramChangeData(p)));
            }
            RefreshList();
        }

        public void ActiveProgramAdded(object source, ProgramChangeEventArgs e)
        {
            lock (activePrograms)
            {
                // Added without checking for duplicates.
                activePrograms.Add(e.AfterChangeProgram);
            }
            RefreshList();
        }

        public void ActiveProgramRemoved(object source, ProgramChangeEventArgs e)
        {
            lock (activePrograms)
            {
                // Found through the program's state before the change. If no entry matches,
                // nothing is removed.
                int index = activePrograms.FindIndex(p => IsSameProgram(p, e.BeforeChangeProgram));
                if (index >= 0)
                {
                    activePrograms.RemoveAt(index);
                }
            }
            RefreshList();
        }

        public void ActiveProgramChanged(object source, ProgramChangeEventArgs e)
        {
            lock (activePrograms)
            {
                int index = activePrograms.FindIndex(p => IsSameProgram(p, e.BeforeChangeProgram));
                if (index >= 0)
                {
                    // Replaced in place, which keeps the row order. An unknown program is added
                    // instead, so a missed add event is made up for here.
                    activePrograms[index] = e.AfterChangeProgram;
                }
                else
                {
                    activePrograms.Add(e.AfterChangeProgram);
                }
            }
            RefreshList();
        }

        /// <summary>
        /// One start of a program: its place and its source (with the time it was started).
        /// </summary>
        private static bool IsSameProgram(ProgramChangeData a, ProgramChangeData b)
        {
            // Step time, fade time, dimming and repetitions are not compared, so a program still
            // matches after those values change.
            return a.Layer == b.Layer && a.Category == b.Category && a.Group == b.Group && a.PgmNo == b.PgmNo && a.SourceInfo.Equals(b.SourceInfo);
        }

        private void RefreshList()
        {
            // Without a window handle, BeginInvoke cannot be used. Changes that arrive before the
            // form is first shown stay in the list and are drawn by VisibleChanged.
            if (!IsHandleCreated || IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                // BeginInvoke does not wait, so the engine thread is never blocked by drawing.
                BeginInvoke((Action)RefreshList);
                return;
            }
            ListViewItem[] items;
            // Rows are built under the lock, and the control is filled outside it, so the event
            // handlers wait only while the rows are built.
            lock (activePrograms)
            {
                items = activePrograms.Select(p => new ListViewItem(new[]
                {
                    p.Layer.ToString(),
                    p.Category.ToString() + ": " + mad?.GetCategoryText(p.Category),
                    p.Group.ToString() + ": " + mad?.GetGroupText(p.Category, p.Group),
                    p.PgmNo.ToString() + ": " + mad?.GetProgramText(p.Category, p.Group, p.PgmNo),
                    Triggers.Trigger.GetDisplayNameFromTrigger(p.Trigger.Mode),
                    p.StepTime.ToString("0.00"),
                    p.FadeTime.ToString("0.00"),
                    (p.DimmingLevel * 100.0).ToString("0") + "%",
                    p.Repetitions.ToString(),
                    p.SourceInfo.Type.ToString()
                })).ToArray();
            }
            lvPrograms.BeginUpdate();
            // All rows are replaced on every refresh, so any selection is lost.
            lvPrograms.Items.Clear();
            lvPrograms.Items.AddRange(items);
            lvPrograms.EndUpdate();
        }
    }
}
