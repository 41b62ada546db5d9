/*
 * Supplies the application's colour theme: a static current theme picks the global tool strip
 * renderer, GetColor maps each ColorType to a concrete colour for that theme, and SetControlColor
 * walks a control tree applying those colours by exact control type. GetColor also writes the
 * per-theme button style flags that SetControlColor later reads, so button styling follows the
 * current theme only once GetColor has run under it. DrawFormBorder paints a white frame on
 * dark-theme forms and hooks ResizeEnd so the frame is redrawn after resizing. Two nested
 * ToolStripSystemRenderer subclasses draw hosted-control images, and the dark one also recolours
 * strip backgrounds, borders, arrows and check marks.
 */
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows.Forms.DataVisualization.Charting;
using System.Reflection;

//internal
using evreVo;
using torvaDor;
using eucDIPSwitch;
using belsaRia;
using torroRa;

namespace JalnoVia
{
	public static class Themes
	{
		/// <summary>
		/// Assigning a theme swaps the global tool strip renderer at once, but controls that
		/// already exist keep their colours until SetControlColor is called on them again.
		/// </summary>
		public static Theme SelectedTheme
		{
			get { return actualTheme; }
			set
			{
				actualTheme = value;
				// ToolStripManager.Renderer is process-wide, so every tool strip that takes its
				// renderer from the manager switches together.
				setRenderers();
			}
		}

		/// <summary>
		/// Only Theme.Dark gets the dark renderer; any other value, not just WindowsStandard, falls
		/// back to the standard renderer.
		/// </summary>
		private static void setRenderers()
		{
			if (actualTheme == Theme.Dark) ToolStripManager.Renderer = new CynerelToolStripRenderer_Dark();
			else ToolStripManager.Renderer = new CynerelToolStripRenderer_WindowsStandard();
		}


		/// <summary>
		/// The backing field for SelectedTheme; assigning it directly would skip setRenderers and
		/// leave the old tool strip renderer in place.
		/// </summary>
		private static Theme actualTheme = Theme.WindowsStandard;
		/// <summary>
		/// This field and flatStyle are written only inside GetColor, on each call, and read when
		/// SetControlColor themes a ButtonBase, so they hold whatever the most recent GetColor call
		/// set.
		/// </summary>
		private static bool useVisualStylesBackColor = true;
		private static FlatStyle flatStyle = FlatStyle.Standard;


		/// <summary>
		/// Picks black or white text for a background by perceived brightness, using the
		/// 0.299/0.587/0.114 luma weights. White (255,255,255) gives a = 0 and returns Black; pure
		/// blue (0,0,255) gives a = 1 - 29.07/255 ≈ 0.886 and returns White; grey 128 gives a ≈
		/// 0.498, just under 0.5, so it returns Black.
		/// </summary>
		public static Color ContrastColor(this Color backColor)
		{
			double a = 1 - (0.299 * backColor.R + 0.587 * backColor.G + 0.114 * backColor.B) / 255;
			if (a < 0.5)
			{
				return Color.Black;
			}
			else
			{
				return Color.White;
			}
		}

		/// <summary>
		/// Moves each channel of ForeColor toward BackColor by keeping only 1/factor of their
		/// difference. Integer division truncates toward zero. For fore (241,241,241), back
		/// (37,37,38) and factor 2: R = 204/2 + 37 = 139 and B = 203/2 + 38 = 139, giving
		/// (139,139,139).
		/// </summary>
		public static Color DimColorToBackground(Color ForeColor, Color BackColor, int factor)
		{
			// For factor >= 1 each channel stays between the two inputs, so it remains within
			// 0..255. Factor 1 returns ForeColor unchanged, and factor 0 throws
			// DivideByZeroException.
			int R = ((ForeColor.R - BackColor.R) / factor) + BackColor.R;
			int G = ((ForeColor.G - BackColor.G) / factor) + BackColor.G;
			int B = ((ForeColor.B - BackColor.B) / factor) + BackColor.B;
			// The three-argument FromArgb makes the result fully opaque, whatever alpha the inputs
			// carried.
			return Color.FromArgb(R, G, B);
		}

		/// <summary>
		/// Resolves a colour in two steps: first the current theme, then the requested type. Some
		/// cases call GetColor recursively so that derived entries follow their base colour. A type
		/// missing from the current theme's switch, or a theme other than the two handled, falls
		/// out of the outer switch, is logged and throws.
		/// </summary>
		public static Color GetColor(ColorType type)
		{
			switch (actualTheme)
			{
				case Theme.WindowsStandard:
					{
						// Side effect: every lookup under this theme resets the shared button
						// style flags to standard visual styles.
						useVisualStylesBackColor = true;
						flatStyle = FlatStyle.Standard;
						switch (type)
						{
							case ColorType.WindowBack:
								return Color.FromKnownColor(KnownColor.Window);
							case ColorType.WindowFore:
								return Color.FromKnownColor(KnownColor.WindowText);
							case ColorType.Highlight:
								return Color.FromKnownColor(KnownColor.Highlight);
							case ColorType.HighlightText:
								return Color.FromKnownColor(KnownColor.HighlightText);
							case ColorType.ButtonBack:
								return Color.FromKnownColor(KnownColor.Control);
							case ColorType.ButtonFore:
								return Color.FromKnownColor(KnownColor.ControlText);
							case ColorType.ButtonBorder:
								// Color.Empty means "no theme colour" here; the standard theme
								// never reaches the control-colouring code that would assign
								// these, because SetControlColor returns early for it.
								return Color.Empty;
							case ColorType.ButtonMouseOver:
								return Color.Empty;
							case ColorType.ButtonMouseDown:
								return Color.Empty;
							case ColorType.ControlBorder:
								return Color.FromKnownColor(KnownColor.ControlDark);
							case ColorType.PropertyGridCategoryBackground:
								return Color.FromKnownColor(KnownColor.InactiveBorder);
							case ColorType.PropertyGridCategoryFore:
								return Color.FromKnownColor(KnownColor.ControlText);
							case ColorType.SpectrumBack:
								// Spectrum colours reuse the window colours, so changing
								// WindowBack or WindowFore changes them too.
								return GetColor(ColorType.WindowBack);
							case ColorType.SpectrumFore:
								return GetColor(ColorType.WindowFore);
							case ColorType.SpectrumBarBack:
								return Color.WhiteSmoke;
							case ColorType.SpectrumBarFore:
								return Color.DodgerBlue;
							case ColorType.SpectrumBarSelectedBack:
								return Color.Lime;
							case ColorType.SpectrumBarSelectedFore:
								return Color.Magenta;
							case ColorType.SpectrumLineFore:
								return Color.Red;
							case ColorType.DMXConfigNodeLineVirual:
								return Color.FromKnownColor(KnownColor.DodgerBlue);
							case ColorType.DMXConfigNodeLineDMX:
								return Color.FromKnownColor(KnownColor.Black);
							case ColorType.DMXConfigNodeLineArtNet:
								return Color.FromKnownColor(KnownColor.Linen);
							case ColorType.DMXConfigNodeFunction:
								return Color.FromKnownColor(KnownColor.Black);
							case ColorType.DMXConfigFreeAdress:
								return Color.FromKnownColor(KnownColor.SteelBlue);
							case ColorType.DMXConfigUnassignedSlave:
								return Color.FromKnownColor(KnownColor.DarkOrange);
							case ColorType.DMXConfigAssignedSlave:
								return Color.FromKnownColor(KnownColor.Black);
							case ColorType.DIPSwitchBack:
								return Color.FromKnownColor(KnownColor.SteelBlue);
							case ColorType.DIPSwitchFore:
								return Color.FromKnownColor(KnownColor.White);
							case ColorType.DGVBack:
								return Color.FromKnownColor(KnownColor.AppWorkspace);
							case ColorType.DGVCellBack:
								return Color.Empty;
							case ColorType.DGVCellFore:
								return Color.Empty;
							case ColorType.DGVColumnHeaderBack:
								return Color.Empty;
							case ColorType.DGVColumnHeaderFore:
								return Color.Empty;
							case ColorType.DGVRowHeaderBack:
								return Color.Empty;
							case ColorType.DGVRowHeaderFore:
								return Color.Empty;
							case ColorType.DMXDataViewValueChanged:
								return Color.FromKnownColor(KnownColor.OrangeRed);
							case ColorType.DMXDataViewHardwareTest:
								return Color.FromKnownColor(KnownColor.Yellow);
							case ColorType.DMXDataViewUnlicensedAddress:
								return Color.FromKnownColor(KnownColor.DodgerBlue);
							case ColorType.DMXDataViewValueUnchanged:
								return Color.FromKnownColor(KnownColor.DarkGray);
							case ColorType.DGVCellForeDeviceMissing:
								return Color.FromKnownColor(KnownColor.GrayText);
						}
						break;
					}
				case Theme.Dark:
					{
						// Dark lookups switch buttons to flat style and turn off visual-style back
						// colours, so the FlatAppearance colours set by SetControlColor take
						// effect.
						useVisualStylesBackColor = false;
						flatStyle = FlatStyle.Flat;
						switch (type)
						{
							case ColorType.WindowBack:
								return Color.FromArgb(37, 37, 38);
							case ColorType.WindowFore:
								return Color.FromArgb(241, 241, 241);
							case ColorType.Highlight:
								return Color.FromKnownColor(KnownColor.DodgerBlue);
							case ColorType.HighlightText:
								return Color.FromKnownColor(KnownColor.White);
							case ColorType.ButtonBack:
								return Color.FromArgb(45, 45, 48);
							case ColorType.ButtonFore:
								// Many dark entries are defined through WindowFore, ButtonBack and
								// ButtonFore, so editing those three base values ripples through
								// buttons, grids and the node views.
								return GetColor(ColorType.WindowFore);
							case ColorType.ButtonBorder:
								return Color.FromArgb(51, 153, 255);
							case ColorType.ButtonMouseOver:
								return Color.FromArgb(62, 62, 64);
							case ColorType.ButtonMouseDown:
								return Color.FromKnownColor(KnownColor.ControlDark);
							case ColorType.ControlBorder:
                                return Color.FromArgb(100, 100, 110);
							case ColorType.PropertyGridCategoryBackground:
								return Color.FromArgb(65, 65, 65);
							case ColorType.PropertyGridCategoryFore:
								return Color.FromKnownColor(KnownColor.DodgerBlue);
							case ColorType.SpectrumBack:
								return GetColor(ColorType.WindowBack);
							case ColorType.SpectrumFore:
								return GetColor(ColorType.WindowFore);
							case ColorType.SpectrumBarBack:
								return GetColor(ColorType.ButtonBack);
							case ColorType.SpectrumBarFore:
								return Color.DodgerBlue;
							case ColorType.SpectrumBarSelectedBack:
								return Color.DarkGreen;
							case ColorType.SpectrumBarSelectedFore:
								return Color.OrangeRed;
							case ColorType.SpectrumLineFore:
								return Color.OrangeRed;
							case ColorType.DMXConfigNodeLineVirual:
								return Color.FromKnownColor(KnownColor.DodgerBlue);
							case ColorType.DMXConfigNodeLineDMX:
								return GetColor(ColorType.WindowFore);
							case ColorType.DMXConfigNodeLineArtNet:
								return Color.FromKnownColor(KnownColor.Lime);
							case ColorType.DMXConfigNodeFunction:
								return GetColor(ColorType.WindowFore);
							case ColorType.DMXConfigFreeAdress:
								return Color.FromKnownColor(KnownColor.DodgerBlue);
							case ColorType.DMXConfigUnassignedSlave:
								return Color.FromKnownColor(KnownColor.OrangeRed);
							case ColorType.DMXConfigAssignedSlave:
								return GetColor(ColorType.WindowFore);
							case ColorType.DIPSwitchBack:
								return Color.FromKnownColor(KnownColor.DarkRed);
							case ColorType.DIPSwitchFore:
								return Color.FromKnownColor(KnownColor.White);
							case ColorType.DGVBack:
								return GetColor(ColorType.ButtonBack);
							case ColorType.DGVCellBack:
								return GetColor(ColorType.WindowBack);
							case ColorType.DGVCellFore:
								return GetColor(ColorType.WindowFore);
							case ColorType.DGVColumnHeaderBack:
								return GetColor(ColorType.ButtonBack);
							case ColorType.DGVColumnHeaderFore:
								return GetColor(ColorType.ButtonFore);
							case ColorType.DGVRowHeaderBack:
								return GetColor(ColorType.ButtonBack);
							case ColorType.DGVRowHeaderFore:
								return GetColor(ColorType.ButtonFore);

							case ColorType.DMXDataViewValueChanged:
								return Color.FromKnownColor(KnownColor.OrangeRed);
							case ColorType.DMXDataViewHardwareTest:
								return Color.FromKnownColor(KnownColor.Yellow);
							case ColorType.DMXDataViewUnlicensedAddress:
								return Color.FromKnownColor(KnownColor.DodgerBlue);
							case ColorType.DMXDataViewValueUnchanged:
								return Color.FromKnownColor(KnownColor.Gray);
							case ColorType.DGVCellForeDeviceMissing:
								// Dims the cell text halfway toward the cell background: with
								// (241,241,241) over (37,37,38) and factor 2 this traced value is
								// (139,139,139).
								return DimColorToBackground(GetColor(ColorType.DGVCellFore), GetColor(ColorType.DGVCellBack), 2);
						}
						break;
					}
			}
			// Reached only when the type has no case in the active theme's switch, so every new
			// ColorType needs an entry in both themes.
			evreVo.DebugLog.WriteLogEntry("Unable to get Theme Color (type = " + type.ToString() + ")", LogLevel.Error);
			throw new NotImplementedException("Unable to get Theme Color Type (type = " + type.ToString() + ")");
		}

		/// <summary>
		/// A control whose Tag is this exact object, compared by reference, is skipped by
		/// SetControlColor together with all of its children.
		/// </summary>
		public static readonly object IGNORE_THEME_TAG = new object();

		/// <summary>
		/// Kept apart from SetControlColor: Mono's PropertyGrid lacks several of these colour
		/// properties, and a missing one would stop SetControlColor from compiling at run time.
		/// </summary>
		private static void SetPropertyGridColor(PropertyGrid grid)
		{
			// The border, category-splitter and disabled-text colours are borrowed from the button
			// and control-border entries; no ColorType is dedicated to them.
			grid.ViewBackColor = GetColor(ColorType.WindowBack);
			grid.ViewForeColor = GetColor(ColorType.WindowFore);
			grid.ViewBorderColor = GetColor(ColorType.ButtonBorder);
			grid.LineColor = GetColor(ColorType.PropertyGridCategoryBackground);
			grid.CategoryForeColor = GetColor(ColorType.PropertyGridCategoryFore);
			grid.CategorySplitterColor = GetColor(ColorType.ButtonBack);
			grid.HelpBackColor = GetColor(ColorType.ButtonBack);
			grid.HelpForeColor = GetColor(ColorType.ButtonFore);
			grid.HelpBorderColor = GetColor(ColorType.ButtonBorder);
			grid.CommandsBackColor = GetColor(ColorType.ButtonBack);
			grid.CommandsForeColor = GetColor(ColorType.ButtonFore);
			grid.CommandsBorderColor = GetColor(ColorType.ButtonBorder);
			grid.DisabledItemForeColor = GetColor(ColorType.ControlBorder);
			grid.SelectedItemWithFocusBackColor = GetColor(ColorType.Highlight);
			grid.SelectedItemWithFocusForeColor = GetColor(ColorType.HighlightText);
		}

		/// <summary>
		/// Colours a control according to its exact runtime type or its immediate base type, not
		/// the full inheritance chain, so a subclass two levels below a listed type matches no
		/// branch. Only the first matching branch runs. With setAllChildControls it then recurses
		/// into Controls, carrying the same flag down.
		/// </summary>
		public static void SetControlColor(Control control, bool setAllChildControls = false)
		{
			switch (actualTheme)
			{
				case Theme.WindowsStandard:
					{
						// The standard theme leaves every control untouched, children included, so
						// switching back from Dark does not restore the earlier colours.
						return;
					}
			}

			bool goToNextLevel = true;

			Type t = control.GetType();
			// Comparisons against BaseType catch direct subclasses; for example, a form class
			// deriving straight from Form matches, while one deriving from another custom form
			// does not.
			Type basetype = control.GetType().BaseType;

			// This check comes before any colour is set and before the recursion, so a tagged
			// control shields its whole subtree.
			if (control.Tag == IGNORE_THEME_TAG) return;

			string type = t.ToString();

			string basestype = basetype.ToString();

			// Form and direct ContainerControl subclasses get window colours. PropertyGrid is
			// excluded from the container branch because it derives from ContainerControl and
			// needs the dedicated grid colours further down.
			if (basetype == typeof(Form))
			{
				control.BackColor = GetColor(ColorType.WindowBack);
				control.ForeColor = GetColor(ColorType.WindowFore);
			}
			else if (basetype == typeof(ContainerControl) && t != typeof(PropertyGrid))
			{
				control.BackColor = GetColor(ColorType.WindowBack);
				control.ForeColor = GetColor(ColorType.WindowFore);
			}
			else if (basetype == typeof(ButtonBase))
			{
				((ButtonBase)control).FlatStyle = flatStyle;
				((ButtonBase)control).FlatAppearance.BorderColor = GetColor(ColorType.ButtonBorder);
				((ButtonBase)control).FlatAppearance.MouseOverBackColor = GetColor(ColorType.ButtonMouseOver);
				((ButtonBase)control).FlatAppearance.MouseDownBackColor = GetColor(ColorType.ButtonMouseDown);

				((ButtonBase)control).UseVisualStyleBackColor = useVisualStylesBackColor;
				// Button, CheckBox and RadioButton derive directly from ButtonBase and so land in
				// this branch. Button gets button colours and CheckBox gets window colours, while
				// RadioButton receives only the flat-style settings above.
				if (t == typeof(Button))
				{
					control.BackColor = GetColor(ColorType.ButtonBack);
					control.ForeColor = GetColor(ColorType.ButtonFore);
				}
				else if (t == typeof(System.Windows.Forms.CheckBox))
				{
					((System.Windows.Forms.CheckBox)control).BackColor = GetColor(ColorType.WindowBack);
					((System.Windows.Forms.CheckBox)control).ForeColor = GetColor(ColorType.WindowFore);
				}
			}
			else if (basetype == typeof(System.Windows.Forms.CheckBox))
			{
				// Matches subclasses of CheckBox, which fall through the ButtonBase test because
				// their immediate base is CheckBox.
				control.BackColor = GetColor(ColorType.ButtonBack);
				control.ForeColor = GetColor(ColorType.ButtonFore);
			}
			else if (t == typeof(TextBox))
			{
				control.BackColor = GetColor(ColorType.ButtonBack);
				control.ForeColor = GetColor(ColorType.ButtonFore);
			}
			else if (t == typeof(Label))
			{
				// A transparent back colour lets the label show its parent's already themed
				// background.
				control.BackColor = Color.FromKnownColor(KnownColor.Transparent);
				control.ForeColor = GetColor(ColorType.ButtonFore);
			}
			else if (t == typeof(NumericUpDown))
			{
				control.BackColor = GetColor(ColorType.ButtonBack);
				control.ForeColor = GetColor(ColorType.ButtonFore);
			}
			else if (t == typeof(GroupBox))
			{
				control.BackColor = GetColor(ColorType.WindowBack);
				control.ForeColor = GetColor(ColorType.WindowFore);
			}
			else if (t == typeof(ComboBox) || basetype == typeof(ComboBox))
			{
				control.BackColor = GetColor(ColorType.ButtonBack);
				control.ForeColor = GetColor(ColorType.ButtonFore);
			}
			else if (t == typeof(ToolStrip))
			{
				control.BackColor = GetColor(ColorType.ButtonBack);
			}
			else if (t == typeof(BindingNavigator))
			{
				control.BackColor = GetColor(ColorType.ButtonBack);
			}
			else if (t == typeof(FullSpectrumView))
			{
				control.BackColor = GetColor(ColorType.SpectrumBack);
				control.ForeColor = GetColor(ColorType.SpectrumFore);
				((FullSpectrumView)control).BarBackColor = GetColor(ColorType.SpectrumBarBack);
				((FullSpectrumView)control).BarForeColor = GetColor(ColorType.SpectrumBarFore);
				((FullSpectrumView)control).BarSelectedBackColor = GetColor(ColorType.SpectrumBarSelectedBack);
				((FullSpectrumView)control).BarSelectedForeColor = GetColor(ColorType.SpectrumBarSelectedFore);
				((FullSpectrumView)control).LinieForeColor = GetColor(ColorType.SpectrumLineFore);
			}
			else if (t == typeof(Chart))
			{
				control.BackColor = GetColor(ColorType.WindowBack);

				foreach (ChartArea area in ((Chart)control).ChartAreas)
				{
					area.BackColor = GetColor(ColorType.ButtonBack);

					foreach (Axis axis in area.Axes)
					{
						axis.LabelStyle.ForeColor = GetColor(ColorType.ButtonFore);
						axis.TitleForeColor = GetColor(ColorType.ButtonFore);
					}
				}
			}
			else if (t == typeof(TreeView))
			{
				control.BackColor = GetColor(ColorType.ButtonBack);
				control.ForeColor = GetColor(ColorType.ButtonFore);
			}
			else if (t == typeof(TabControl))
			{
				// Colours each tab page here; when children are also processed, the TabPage branch
				// later overrides their BackColor with WindowBack and keeps the ForeColor set
				// here.
				foreach (TabPage tabpage in ((TabControl)control).TabPages)
				{
					tabpage.BackColor = GetColor(ColorType.ButtonBack);
					tabpage.ForeColor = GetColor(ColorType.ButtonFore);
				}
			}
			else if (t == typeof(DIPSwitch))
			{
				control.BackColor = GetColor(ColorType.DIPSwitchBack);
				control.ForeColor = GetColor(ColorType.DIPSwitchFore);
				// DIPSwitch draws with its own two colours, so its child controls are deliberately
				// left out of the recursive pass.
				goToNextLevel = false;
			}
			else if (t == typeof(DataGridView))
			{
				((DataGridView)control).BackgroundColor = GetColor(ColorType.DGVBack);

				((DataGridView)control).DefaultCellStyle.BackColor = GetColor(ColorType.DGVCellBack);
				((DataGridView)control).DefaultCellStyle.ForeColor = GetColor(ColorType.DGVCellFore);

				((DataGridView)control).RowTemplate.DefaultCellStyle.BackColor = GetColor(ColorType.DGVCellBack);
				((DataGridView)control).RowTemplate.DefaultCellStyle.ForeColor = GetColor(ColorType.DGVCellFore);

				((DataGridView)control).AlternatingRowsDefaultCellStyle.BackColor = GetColor(ColorType.DGVCellBack);
				((DataGridView)control).AlternatingRowsDefaultCellStyle.ForeColor = GetColor(ColorType.DGVCellFore);

				((DataGridView)control).ColumnHeadersDefaultCellStyle.BackColor = GetColor(ColorType.DGVColumnHeaderBack);
				((DataGridView)control).ColumnHeadersDefaultCellStyle.ForeColor = GetColor(ColorType.DGVColumnHeaderFore);

				((DataGridView)control).RowHeadersDefaultCellStyle.BackColor = GetColor(ColorType.DGVRowHeaderBack);
				((DataGridView)control).RowHeadersDefaultCellStyle.ForeColor = GetColor(ColorType.DGVRowHeaderFore);
			}
			else if (t == typeof(ListBox))
			{
				control.BackColor = GetColor(ColorType.ButtonBack);
				control.ForeColor = GetColor(ColorType.ButtonFore);
			}
			else if (t == typeof(ListView))
			{
				control.BackColor = GetColor(ColorType.ButtonBack);
				control.ForeColor = GetColor(ColorType.ButtonFore);
			}
			else if (t == typeof(ListViewAlwaysSelected))
			{
				control.BackColor = GetColor(ColorType.ButtonBack);
				control.ForeColor = GetColor(ColorType.ButtonFore);
			}
			else if (t == typeof(TrackBarWithValue))
			{
				control.BackColor = GetColor(ColorType.ButtonBack);
				control.ForeColor = GetColor(ColorType.ButtonFore);
				((TrackBarWithValue)control).ValueFontColor = GetColor(ColorType.ButtonFore);
			}
			else if (type == "System.Windows.Forms.PropertyGridInternal.PropertyGridView")
			{
				try
				{
					// PropertyGridView is an internal type, so it is matched by name and its
					// owning grid is read through the public OwnerGrid property by reflection.
					PropertyInfo outerGridInfo = control.GetType().GetProperty("OwnerGrid", BindingFlags.Instance | BindingFlags.Public);

					if (outerGridInfo != null && outerGridInfo.CanRead)
					{
						object notNull = outerGridInfo.GetValue(control);

						if (notNull != null && notNull.GetType() == typeof(PropertyGrid))
						{
							// Recolours the owning grid through the PropertyGrid branch without
							// recursing; the exact-type check keeps subclasses of PropertyGrid out
							// of this path.
							SetControlColor((PropertyGrid)outerGridInfo.GetValue(control));
						}
					}
				}
				catch (System.Exception ex)
				{
					// A failed reflection lookup is only logged, so theming carries on for the
					// remaining controls.
					evreVo.DebugLog.WriteLogException(ex, "Error setting Theme to PropertyGrid:", LogLevel.Error);
				}
			}
			else if (t == typeof(PropertyGrid))
			{
				SetPropertyGridColor((PropertyGrid)control);
			}
			else if (t == typeof(TabPage))
			{
				((TabPage)control).BackColor = GetColor(ColorType.WindowBack);
			}
			else if (t == typeof(ContextMenuStrip))
			{
				((ContextMenuStrip)control).BackColor = GetColor(ColorType.ButtonBack);
				((ContextMenuStrip)control).ForeColor = GetColor(ColorType.ButtonFore);
			}

			// Recursion happens only when the caller asked for it and the branch above did not
			// stop it, for example for DIPSwitch.
			if (setAllChildControls && goToNextLevel && control.Controls != null)
			{
				foreach (Control c in control.Controls)
				{
					SetControlColor(c, setAllChildControls);
				}
			}

		}

		/// <summary>
		/// Lets handlers that receive only an object pass it on; anything whose immediate base type
		/// is not Form is ignored.
		/// </summary>
		public static void DrawFormBorder(Object obj, Graphics g)
		{
			if (obj.GetType().BaseType == typeof(Form))
			{
				DrawFormBorder((Form)obj, g);
			}
		}

		public static void DrawFormBorder(Form frm, Graphics g)
		{
			switch (actualTheme)
			{
				case Theme.WindowsStandard:
					{
						//draw nothing
						return;
					}
			}

			float width = 2;
			// Topmost forms get a frame twice as thick (4 instead of 2) so they stand out.
			if (frm.TopMost) width = 4;
			Pen penWhite = new Pen(Color.White, width);
			// With Inset alignment the stroke lies inside the given shape, keeping the frame
			// within the client area.
			penWhite.Alignment = PenAlignment.Inset;

			switch (frm.FormBorderStyle)
			{
				case FormBorderStyle.None:
					// Borderless forms get a full rectangle around the client area.
					g.DrawRectangle(penWhite, frm.ClientRectangle);
					break;
				default:
					// The open polyline draws only the left, bottom and right edges, from (1,0)
					// down to the bottom-left, across to the bottom-right, and back up to
					// (width-1, 0); the top edge is not drawn.
					g.DrawLines(penWhite, new Point[] { new Point(0 +1 ,0),
                                                        new Point(0 +1 , frm.ClientSize.Height-1 ),
                                                        new Point(frm.ClientSize.Width-1, frm.ClientSize.Height-1),
                                                        new Point(frm.ClientSize.Width-1, 0 ) });
					break;
			}

			//is removed first, so not added twice
			frm.ResizeEnd -= Frm_ResizeEnd;
			// Removing the handler before adding it keeps exactly one subscription, no matter how
			// often DrawFormBorder runs for the same form.
			frm.ResizeEnd += Frm_ResizeEnd;
		}

		/// <summary>
		/// Invalidating raises Paint again, so a border drawn from the paint path is redrawn at the
		/// form's new size once resizing ends.
		/// </summary>
		private static void Frm_ResizeEnd(object sender, EventArgs e)
		{
			if (sender != null && sender.GetType().BaseType == typeof(Form))
			{
				//invoking renderer
				((Form)sender).Invalidate();
			}
		}

		#region ToolStrip-Classes

		/////////////////////////////////////////////////////////////////////

		class CynerelToolStripRenderer_WindowsStandard : ToolStripSystemRenderer
		{
			/// <summary>
			/// After the system margin is drawn, each item that hosts a control and has an Image
			/// gets that image drawn into the margin by hand.
			/// </summary>
			protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
			{
				base.OnRenderImageMargin(e);

				// ToList takes a snapshot of the matching items before drawing begins.
				e.ToolStrip.Items.OfType<ToolStripControlHost>().ToList().ForEach(item =>
				{
					if (item.Image != null)
					{
						Size imgSize = item.GetCurrentParent().ImageScalingSize;
						Point imgLocat = item.Bounds.Location;
						// The image sits at x = 5 and is centred vertically, shifted down one
						// pixel: an item 22 pixels high with a 16-pixel image is drawn at top + 3
						// + 1 = top + 4.
						imgLocat = new Point(5, item.Bounds.Top + (item.Bounds.Height - imgSize.Height) / 2 + 1);
						Rectangle imgRect = new Rectangle(imgLocat, imgSize);
						e.Graphics.DrawImage(item.Image, imgRect, new Rectangle(Point.Empty, item.Image.Size), GraphicsUnit.Pixel);
					}
				});
			}
		}

		/////////////////////////////////////////////////////////////////////

		class CynerelToolStripRenderer_Dark : ToolStripSystemRenderer
		{
			/// <summary>
			/// Unlike the standard renderer, this one does not call the base method, so no system
			/// image-margin background appears under the dark menus; only the hosted-control images
			/// are drawn.
			/// </summary>
			protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
			{
				// Uses the same placement rule as the standard renderer: x = 5, centred vertically
				// plus one pixel.
				e.ToolStrip.Items.OfType<ToolStripControlHost>().ToList().ForEach(item =>
				{
					if (item.Image != null)
					{
						Size imgSize = item.GetCurrentParent().ImageScalingSize;
						Point imgLocat = item.Bounds.Location;
						imgLocat = new Point(5, item.Bounds.Top + (item.Bounds.Height - imgSize.Height) / 2 + 1);
						Rectangle imgRect = new Rectangle(imgLocat, imgSize);
						e.Graphics.DrawImage(item.Image, imgRect, new Rectangle(Point.Empty, item.Image.Size), GraphicsUnit.Pixel);
					}
				});
			}

			/// <summary>
			/// The colours are set on the strip itself before the base method paints, so the base
			/// background already uses the dark ButtonBack.
			/// </summary>
			protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
			{
				e.ToolStrip.BackColor = GetColor(ColorType.ButtonBack);
				e.ToolStrip.ForeColor = GetColor(ColorType.ButtonFore);
				// Derives a bold font from the current font on every background render.
				e.ToolStrip.Font = new Font(e.ToolStrip.Font, FontStyle.Bold);

				base.OnRenderToolStripBackground(e);
			}

			/// <summary>
			/// Only drop-downs get a 1-pixel white frame; the width and height are reduced by one
			/// so the right and bottom lines stay inside the strip.
			/// </summary>
			protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
			{
				ToolStrip ts = e.ToolStrip;
				Graphics g = e.Graphics;
				Rectangle rc = new Rectangle(Point.Empty, ts.Size);

                // ContextMenuStrip also derives from ToolStripDropDown, so both branches draw the
                // same frame; ordinary tool strips get no border.
                if (ts is ContextMenuStrip)
                {
                using (Pen darkPenWhite = new Pen(Color.White, 1) { Alignment = PenAlignment.Inset })
                    g.DrawRectangle(darkPenWhite, rc.Left, rc.Top, rc.Width - 1, rc.Height - 1);
                }
                else if (ts is ToolStripDropDown)
                {
                using (Pen darkPenWhite = new Pen(Color.White, 1) { Alignment = PenAlignment.Inset })
                    g.DrawRectangle(darkPenWhite, rc.Left, rc.Top, rc.Width - 1, rc.Height - 1);
                }
                else
                {
                //draw nothing (renderer doesn't have a border than)
            }

			}

            /// <summary>
            /// Forces white submenu and drop-down arrows so they stay visible on the dark
            /// ButtonBack.
            /// </summary>
            protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
            {
				//Set Arrow Color
				e.ArrowColor = Color.White;
				base.OnRenderArrow(e);
            }

			/// <summary>
			/// Recolours the check-mark glyph to white by remapping the one listed colour during
			/// the draw; the base method is not called, so no system check background is painted.
			/// </summary>
			protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
			{
				Image img = e.Image;

				Graphics graph = e.Graphics;

				// A single-entry remap table changes only that exact ARGB value; every other pixel
				// of the image keeps its colour.
				ColorMap[] map = new ColorMap[1];
				map[0] = new ColorMap();
				map[0].OldColor = Color.FromArgb(255, 4, 2, 4);// the standard image for ToolStrips has this color
				map[0].NewColor = Color.White;//my needed color

				// create an image attribute to adjust the Image color
				ImageAttributes attr = new ImageAttributes();

				// SetRemapTable applies the table through the ImageAttributes passed to DrawImage
				// below, so the remap affects only that draw call and not the image itself.
				attr.SetRemapTable(map);

				//the Rectangle where the Image will be rendered on the ToolStrip.  ("The Destination")
				Rectangle rect = new Rectangle(0, 0, img.Width, img.Height);

				//The Graphic Object for rendering in "The Destination" ToolStrip
				// Render the Image - (parameter: Image, "The Destination", "The Source", "Width of 'The Source'", "Height of 'The Source'", "GraphicssUnit: that is what to be rendered")
				graph.DrawImage(img, rect, 0, 0, rect.Width, rect.Height, GraphicsUnit.Pixel, attr);
			}

		}

		#endregion
	}

}
