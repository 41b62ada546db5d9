/*
 * Shows the track list held by an AutoDetection object in a grid, with a detail panel for the
 * selected track and a text filter. Show fills the grid from the current list and subscribes to
 * track and status events. Later events may come from another thread, so they are marshalled onto
 * the UI thread before TrackToList adds or overwrites a row. Each row's Tag holds its index into
 * the detection's track list; selection, like toggling and filtering all use that index to reach
 * the TrackInfo. The handlers are removed again when the form closes.
 */
using EnigmaSettings;
using JalnoVia;
using evreVo;
using TelteTro;
using Shazam;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace shazam
{
	public partial class TrackListForm : Form
	{
		/// <summary>
		/// Set only by the first Show call that passes a non-null source; every handler below
		/// dereferences it, so Show must run before any of them.
		/// </summary>
		private AutoDetection shazamAutoDetection;
		/// <summary>
		/// True while the filter box has text; TrackToList then leaves the selection alone so a new
		/// track does not jump to a row that may be hidden.
		/// </summary>
		private bool ListIsFiltered = false;
		/// <summary>
		/// Captured in Show after the theme is applied, so clearing the filter restores the themed
		/// colours rather than the designer defaults.
		/// </summary>
		private Color tbFilterTextOriginalForeColor;
		private Color tbFilterTextOriginalBackColor;

		public TrackListForm()
		{
            InitializeComponent();
		}

		/// <summary>
		/// Hides Form.Show so the form cannot be opened without a detection source.
		/// </summary>
		new public void Show()
		{
			throw new Exception("Please use Show(shazam.AutoDetection ad) !");
		}

		public void Show(IWin32Window owner, AutoDetection ad)
		{
            Themes.SetControlColor(this, true);

			tbFilterTextOriginalBackColor = this.tbFilterText.BackColor;
			tbFilterTextOriginalForeColor = this.tbFilterText.ForeColor;

			// Subscribing only once keeps repeated Show calls from attaching duplicate handlers.
			if (shazamAutoDetection == null && ad != null)
			{
				shazamAutoDetection = ad;
				shazamAutoDetection.OnTrackChanged += TrackChanged;
				shazamAutoDetection.OnStatusChanged += StatusChanged;
			}
			System.Collections.Generic.List<TrackInfo> infoList = ad.GetTrackList();
			for (int i = 0; i < infoList.Count; i++)
			{
				// Only the last track passes AutoSetSelection, so selection follows the newest
				// entry once instead of jumping through every row.
				TrackToList(new AutoDetection.TrackEventArgs { TrackList = infoList, ChangedIndex = i, SignalTooLow = false }, (i == infoList.Count - 1));
			}
			if (dataGridView1.Rows.Count > 0)
			{
				dataGridView1.Rows[dataGridView1.Rows.Count - 1].Selected = true;
				dataGridView1.FirstDisplayedScrollingRowIndex = dataGridView1.Rows.Count - 1;
			}
			UpdateStatus(shazamAutoDetection.LastStatus);

			// When the form is already open, calling Show only refreshes its contents and focus.
			if (!Visible)
			{
				base.Show(owner); // important: non modal form
				iuFormPositionUtils.RestoreWindowPosition(this, Settings.Actual.SHAZAM_FormPositionPatameters);
			}
			tbFilterText.Focus();
		}

		private void TrackChanged(object source, AutoDetection.TrackEventArgs e)
		{
			UpdateTrack(e);
		}

		private void StatusChanged(object source, AutoDetection.StatusEventArgs e)
		{
			UpdateStatus(e);
		}

		private void UpdateTrack(AutoDetection.TrackEventArgs e)
		{
			// Invoke blocks the detection thread until the UI thread has updated the grid; an
			// exception from that call is logged, not rethrown.
			if (this.InvokeRequired)
			{
				try
				{
					this.Invoke((MethodInvoker)(() =>
					{
						UpdateTrack(e);
					}));
				}
				catch (Exception ex)
				{
					DebugLog.WriteLogException(ex, "Error invoking UpdateTrack(): ", LogLevel.Error);
				}
			}
			else
			{
				TrackToList(e, true);
			}
		}

		private void UpdateStatus(AutoDetection.StatusEventArgs e)
		{
			if (this.InvokeRequired)
			{
				try
				{
					this.Invoke((MethodInvoker)(() =>
					{
						UpdateStatus(e);
					}));
				}
				catch (Exception ex)
				{
					DebugLog.WriteLogException(ex, "Error invoking UpdateStatus(): ", LogLevel.Error);
				}
			}
			else
			{
				// The window title doubles as the status display.
				this.Text = "Track List   " + AutoDetection.GetStatusText(e.Status, e.Value, e.Text);
			}
		}

		private void TrackToList(AutoDetection.TrackEventArgs e, bool AutoSetSelection)
		{
			// Out-of-range indexes and low-signal results are ignored, so a failed recognition
			// never creates a row.
			if (e != null && e.TrackList != null && e.ChangedIndex >= 0 && e.ChangedIndex < e.TrackList.Count && !e.SignalTooLow)
			{
				TrackInfo track = e.TrackList[e.ChangedIndex];
				int OldRowPosition = -1;
				// Defaults to true so that with nothing selected, the new track is selected
				// automatically.
				bool LastWasSelected = true;
				if (dataGridView1.SelectedRows != null && dataGridView1.SelectedRows.Count > 0)
				{
					OldRowPosition = dataGridView1.SelectedRows[0].Index;
					// The view follows new tracks only if the user was already on the last row.
					LastWasSelected = OldRowPosition == dataGridView1.Rows.Count - 1;
				}

				// add or replace
				if (e.ChangedIndex >= dataGridView1.RowCount)
				{
					// add
					int newRow = dataGridView1.Rows.Add();
					// Grid rows are assumed to sit at the same position as their tracks: with 3
					// rows and ChangedIndex 3 a row is appended; with ChangedIndex 1, row 1 is
					// overwritten.
					dataGridView1.Rows[newRow].Tag = newRow; // hiddenvalue for track-index in dataset-list
					dataGridView1.Rows[newRow].Cells[colNumber.Index].Value = e.ChangedIndex;
					dataGridView1.Rows[newRow].Cells[colTime.Index].Value = track.DTStart.ToString("HH:mm:ss");
					dataGridView1.Rows[newRow].Cells[colArtist.Index].Value = track.Artist;
					dataGridView1.Rows[newRow].Cells[colTitle.Index].Value = track.Title;
					dataGridView1.Rows[newRow].Cells[colYear.Index].Value = track.Year;
					if (track.Like)
					{
						dataGridView1.Rows[newRow].Cells[colLike.Index].Value = Shazam.Properties.Resources.star_24;
					}
					else
					{
						dataGridView1.Rows[newRow].Cells[colLike.Index].Value = Shazam.Properties.Resources.star_24_grau;
					}
				}
				else
				{
					// replace
					dataGridView1.Rows[e.ChangedIndex].Tag = e.ChangedIndex; // hiddenvalue for track-index in dataset-list
					dataGridView1.Rows[e.ChangedIndex].Cells[colNumber.Index].Value = e.ChangedIndex;
					dataGridView1.Rows[e.ChangedIndex].Cells[colTime.Index].Value = track.DTStart.ToString("HH:mm:ss");
					dataGridView1.Rows[e.ChangedIndex].Cells[colArtist.Index].Value = track.Artist;
					dataGridView1.Rows[e.ChangedIndex].Cells[colTitle.Index].Value = track.Title;
					dataGridView1.Rows[e.ChangedIndex].Cells[colYear.Index].Value = track.Year;
					if (track.Like)
					{
						dataGridView1.Rows[e.ChangedIndex].Cells[colLike.Index].Value = Shazam.Properties.Resources.star_24;
					}
					else
					{
						dataGridView1.Rows[e.ChangedIndex].Cells[colLike.Index].Value = Shazam.Properties.Resources.star_24_grau;
					}
				}

				if (!ListIsFiltered)
				{
					if (AutoSetSelection && LastWasSelected)
					{
						dataGridView1.Rows[dataGridView1.RowCount - 1].Selected = true;
						dataGridView1.FirstDisplayedScrollingRowIndex = dataGridView1.RowCount - 1;

						TrackToLabels(e);
					}
					else if (OldRowPosition >= 0 && OldRowPosition < dataGridView1.Rows.Count)
					{
						dataGridView1.Rows[OldRowPosition].Selected = true;
					}
				}
				// Reapplied after every change so an added or rewritten row obeys the current
				// filter text.
				DoFilter();
			}
		}

		private void TrackToLabels(AutoDetection.TrackEventArgs e)
		{
			if (e != null)
			{
				TrackInfo track;
				// A valid index fills the panel from the track; otherwise every line shows a
				// placeholder and the like box is disabled.
				if (e.TrackList != null && e.ChangedIndex >= 0 && e.ChangedIndex < e.TrackList.Count)
				{
					track = e.TrackList[e.ChangedIndex];
					pictureBox1.Image = track.Image;
					pictureBox1.Visible = (pictureBox1.Image != null);
					lblResult.Text = track.Artist + System.Environment.NewLine + track.Title;
					lblResult.Text += System.Environment.NewLine + track.Label;
					lblResult.Text += System.Environment.NewLine + track.Product;
					lblResult.Text += System.Environment.NewLine + track.Year;
					linkLabel1.Text = track.ShareUri;
					linkLabel1.Links.Clear();
					// The whole label text is one link whose LinkData is the share URI, which the
					// click handler prefers over the visible text.
					linkLabel1.Links.Add(0, track.ShareUri.Length, track.ShareUri);
					checkBox1.Checked = track.Like;
					checkBox1.Enabled = true;
				}
				else
				{
					pictureBox1.Image = null;
					pictureBox1.Visible = (pictureBox1.Image != null);
					string noMatch;
					if (e.SignalTooLow)
					{
						noMatch = "<no signal>";
						// For a specific culture such as de-DE the parent culture's language is
						// "de", which selects the German placeholder.
						if (System.Globalization.CultureInfo.CurrentCulture.Parent.TwoLetterISOLanguageName == "de")
						{ noMatch = "<kein Signal>"; }
					}
					else
					{
						noMatch = "<unknown>";
						if (System.Globalization.CultureInfo.CurrentCulture.Parent.TwoLetterISOLanguageName == "de")
						{ noMatch = "<unbekannt>"; }
					}

					// Five placeholder lines match the five lines (artist, title, label, product,
					// year) of the matched layout.
					lblResult.Text = noMatch;
					lblResult.Text += System.Environment.NewLine + noMatch;
					lblResult.Text += System.Environment.NewLine + noMatch;
					lblResult.Text += System.Environment.NewLine + noMatch;
					lblResult.Text += System.Environment.NewLine + noMatch;
					linkLabel1.Text = string.Empty;
					linkLabel1.Links.Clear();
					checkBox1.Checked = false;
					checkBox1.Enabled = false;
				}
			}

		}

		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string target;
			if (e.Link.LinkData != null)
			{
				target = e.Link.LinkData.ToString();
			}
			else
			{
				target = linkLabel1.Text.Substring(e.Link.Start, e.Link.Length);
			}
			if (!target.Contains("://"))
			{
				target = "http://" + target;
			}
			Process.Start(new ProcessStartInfo(target));
			linkLabel1.LinkVisited = true;
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBox1.Checked)
			{
				checkBox1.Image = Shazam.Properties.Resources.star_24;
			}
			else
			{
				checkBox1.Image = Shazam.Properties.Resources.star_24_grau;
			}
			// This handler also runs when TrackToLabels sets Checked in code and the value
			// changes, so the selected row's track receives the box's value in that case too.
			System.Collections.Generic.List<TrackInfo> infoList = shazamAutoDetection.GetTrackList();
			if (dataGridView1.SelectedRows != null && dataGridView1.SelectedRows.Count > 0 &&
				dataGridView1.SelectedRows[0].Tag != null && (int)(dataGridView1.SelectedRows[0].Tag) >= 0 && (int)(dataGridView1.SelectedRows[0].Tag) < infoList.Count)
			{
				int trackIndex = (int)(dataGridView1.SelectedRows[0].Tag);
				infoList[trackIndex].Like = checkBox1.Checked;
				// Rewrites only that row to update its star; false keeps the current selection
				// where it is.
				TrackToList(new AutoDetection.TrackEventArgs { TrackList = infoList, ChangedIndex = trackIndex, SignalTooLow = false }, false);
			}

		}

		private void dataGridView1_SelectionChanged(object sender, EventArgs e)
		{
			DataGridView dataGrid = (DataGridView)sender;
			// The Tag is bounds-checked against the current list because the list may be shorter
			// than the grid or have changed.
			System.Collections.Generic.List<TrackInfo> infoList = shazamAutoDetection.GetTrackList();
			if (dataGrid.SelectedRows != null && dataGrid.SelectedRows.Count > 0 &&
				dataGrid.SelectedRows[0].Tag != null && (int)(dataGrid.SelectedRows[0].Tag) >= 0 && (int)(dataGrid.SelectedRows[0].Tag) < infoList.Count)
			{
				TrackToLabels(new AutoDetection.TrackEventArgs { TrackList = infoList, ChangedIndex = (int)(dataGrid.SelectedRows[0].Tag), SignalTooLow = false });
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			System.Collections.Generic.List<TrackInfo> infoList = shazamAutoDetection.GetTrackList();
			if (infoList != null && infoList.Count > 0)
			{
				// Suggests a timestamped file name; nothing is offered when the list is empty.
				saveFileDialog1.FileName = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".csv";
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					shazamAutoDetection.SaveTrackList(infoList, saveFileDialog1.FileName);
				}
			}
		}

		private void dataGridView1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			DataGridView dataGrid = (DataGridView)sender;
			System.Collections.Generic.List<TrackInfo> infoList = shazamAutoDetection.GetTrackList();
			if (dataGrid.SelectedRows != null && dataGrid.SelectedRows.Count > 0 &&
				dataGrid.SelectedRows[0].Tag != null && (int)(dataGrid.SelectedRows[0].Tag) >= 0 && (int)(dataGrid.SelectedRows[0].Tag) < infoList.Count)
			{
				// The row's star is not set here; changing the like box in TrackToLabels raises
				// checkBox1_CheckedChanged, which redraws the row through TrackToList.
				infoList[(int)(dataGrid.SelectedRows[0].Tag)].Like = !infoList[(int)(dataGrid.SelectedRows[0].Tag)].Like;  // toggle the like-value
				TrackToLabels(new AutoDetection.TrackEventArgs { TrackList = infoList, ChangedIndex = (int)(dataGrid.SelectedRows[0].Tag), SignalTooLow = false });
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			dataGridView1.Rows[1].Visible = !dataGridView1.Rows[1].Visible;
		}

		private void pictureBox2_Click(object sender, EventArgs e)
		{
			// Clearing the text raises TextChanged, which resets the colours and reruns the
			// filter.
			this.tbFilterText.Text = string.Empty;
		}

		private void tbFilterText_TextChanged(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(this.tbFilterText.Text))
			{
				this.tbFilterText.BackColor = this.tbFilterTextOriginalBackColor;
				this.tbFilterText.ForeColor = this.tbFilterTextOriginalForeColor;
			}
			else
			{
				// Yellow marks that the grid is showing a filtered subset.
				this.tbFilterText.BackColor = Color.Yellow;
				this.tbFilterText.ForeColor = Color.Black;
			}
			DoFilter();
		}

		private void DoFilter()
		{
			System.Collections.Generic.List<TrackInfo> infoList = shazamAutoDetection.GetTrackList();
			// Lower-cased once here; artist and title are lower-cased per track, so "beat" matches
			// an artist "The Beatles".
			string filtertext = this.tbFilterText.Text.ToLower();
			ListIsFiltered = !string.IsNullOrEmpty(filtertext);

			for (int i = 0; i < infoList.Count; i++)
			{
				// check if grid is up to date (displays listing correctly)
				if (dataGridView1.Rows.Count > i)
				{
					if (string.IsNullOrEmpty(filtertext))
					{
						// no fiter --> everything is visible
						dataGridView1.Rows[i].Visible = true;
					}
					else
					{
						// with filter ->
						TrackInfo track = infoList[i];
						// Null fields count as empty strings, so a track without a title can still
						// match on artist; the year is compared without lower-casing.
						if ((track.Artist ?? "").ToLower().Contains(filtertext) ||
							(track.Title ?? "").ToLower().Contains(filtertext) ||
							(track.Year ?? "").Contains(filtertext))
						{
							dataGridView1.Rows[i].Visible = true;
						}
						else
						{
							dataGridView1.Rows[i].Visible = false;
						}
					}
				}
			}
		}

		private void tbFilterText_MouseClick(object sender, MouseEventArgs e)
		{
			this.tbFilterText.SelectAll();
		}

		private void tbFilterText_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape clears the filter through the same TextChanged path as the search icon.
			if (e.KeyCode == Keys.Escape)
			{
				this.tbFilterText.Text = string.Empty;
			}
		}

		private void TrackListForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Detaches from the longer-lived detection object so its events no longer reach this
			// closed form.
			shazamAutoDetection.OnTrackChanged -= TrackChanged;
			shazamAutoDetection.OnStatusChanged -= StatusChanged;
		}

		private void TrackListForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A user close records that the form should not reopen at startup; shutdown, owner or
			// application exit record that it should. Any other reason saves neither position nor
			// flag.
			switch (e.CloseReason)
			{
				case CloseReason.UserClosing:
					// Save position
					iuFormPositionUtils.SaveWindowPosition(this, Settings.Actual.SHAZAM_FormPositionPatameters);
					Settings.Actual.SHAZAM_ShowFormAtStartup = false;
					break;

				case CloseReason.WindowsShutDown:
				case CloseReason.MdiFormClosing:
				case CloseReason.FormOwnerClosing:
				case CloseReason.ApplicationExitCall:
					// Save position
					iuFormPositionUtils.SaveWindowPosition(this, Settings.Actual.SHAZAM_FormPositionPatameters);
					Settings.Actual.SHAZAM_ShowFormAtStartup = true;
					break;
			}
		}

		private void TrackListForm_Paint(object sender, PaintEventArgs e)
		{
			// Draws the theme's border on every repaint of the form.
			Themes.DrawFormBorder(sender, e.Graphics);
		}
	}
}
