/*
 * Turns two float levels into a pair of 20-segment bar meters built from Panel controls. Setting
 * LevelLeft or LevelRight adds LevelOffset, finds the first entry in Schwellen that the sum is
 * below, and lights that many segments by switching each panel's BackColor between an ON and an
 * OFF colour, filling the green group, then the yellow group, then the red group. Layout is
 * handled separately: LedSize, Orientation and Space only store a value and invalidate, and the
 * Paint handler then resizes and repositions all 40 panels into two columns (vertical) or two rows
 * (horizontal), with Space between the channels. The panels are the only state the level setters
 * and the layout code share, so a level can be set before or after any layout change. LevelOffset
 * only shows once a level is set again.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralnoRia
{
    public partial class M1VolumeView : UserControl
    {
        #region Constructor

        /// <summary>
        /// No level is applied while the control is built, so both meters start dark even though
        /// LevelLeft and LevelRight already report 0.
        /// </summary>
        public M1VolumeView()
        {
            // Creates the 40 panels with their designer sizes, positions and OFF colours; every
            // other member touches these panels, so this has to run before anything else in the
            // constructor.
            InitializeComponent();
            // Queues a paint, and the Paint handler then replaces the fixed designer positions
            // with ones computed from LedSize, Orientation and Space. With the defaults (20x10,
            // Vertical, 10) the computed layout lands on the designer's coordinates: left column
            // at x = 1, right column at x = 33, tops from 1 to 229.
            this.Invalidate();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Added to every raw level before the threshold comparison. The default of 0 compares raw
        /// values directly, a positive offset lights more segments and a negative one lights fewer.
        /// </summary>
        private float _levelOffset = 0;
        /// <summary>
        /// Exposed without browsable attributes, unlike LedSize, Orientation and Space.
        /// </summary>
        public float LevelOffset
        {
            get { return _levelOffset; }
            // Stores the value only and neither recomputes the lit segments nor invalidates.
            // Example: after LevelLeft = -3 with offset 0, eight segments are lit. Setting
            // LevelOffset = 4 leaves those eight lit until LevelLeft is written again, when -3 + 4
            // = 1 lights twelve.
            set { _levelOffset = value; }
        }

        /// <summary>
        /// The raw value last written to LevelLeft, before the offset is added; the setter derives
        /// _levelL from it.
        /// </summary>
        private float _levelInputL = 0;
        /// <summary>
        /// The offset-adjusted left level. The getter returns it, and it is the value compared
        /// against Schwellen. It is 0 before the first assignment, while the panels still show
        /// their OFF colours.
        /// </summary>
        private float _levelL = 0;
        /// <summary>
        /// Reading this does not return what was written: with LevelOffset = 2, writing -5 and then
        /// reading gives -3. Because the setter changes control properties, it needs the usual
        /// WinForms rule that a control's properties are set on the thread that created it.
        /// </summary>
        public float LevelLeft
        {
            get { return _levelL; }
            set
            {
                // Raw value kept separately from the adjusted one, so both exist after the call.
                _levelInputL = value;
                // The offset is read at the moment of the set, so the sum reflects whatever
                // LevelOffset held at that instant.
                _levelL = (float)(_levelInputL + _levelOffset);
                // The chain tests the ascending thresholds in order and stops at the first one the
                // level is below. If it stops at Schwellen[k], exactly k segments are lit, and if
                // no test passes all 20 are lit. Every branch writes all 20 panels, so a falling
                // level turns off segments that a higher earlier level had lit. No segment keeps a
                // stale colour whichever way the level moves.
                if (_levelL < Schwellen[0])
                {
                    // Level below Schwellen[0] (-24), which includes very large negative values
                    // and negative infinity. Every segment takes its OFF colour, giving the same
                    // dark look the designer set up.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeOFF;
                    this.panel_L_GN11.BackColor = clrGnOFF;
                    this.panel_L_GN10.BackColor = clrGnOFF;
                    this.panel_L_GN9.BackColor = clrGnOFF;
                    this.panel_L_GN8.BackColor = clrGnOFF;
                    this.panel_L_GN7.BackColor = clrGnOFF;
                    this.panel_L_GN6.BackColor = clrGnOFF;
                    this.panel_L_GN5.BackColor = clrGnOFF;
                    this.panel_L_GN4.BackColor = clrGnOFF;
                    this.panel_L_GN3.BackColor = clrGnOFF;
                    this.panel_L_GN2.BackColor = clrGnOFF;
                    this.panel_L_GN1.BackColor = clrGnOFF;
                }
                else if (_levelL < Schwellen[1])
                {
                    // Range -24 <= level < -22.5. A level of exactly -24 lands here because the
                    // first test is strict. One segment is lit: GN1, which sits at the bottom of
                    // the column in vertical layout and at the left end of the row in horizontal
                    // layout.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeOFF;
                    this.panel_L_GN11.BackColor = clrGnOFF;
                    this.panel_L_GN10.BackColor = clrGnOFF;
                    this.panel_L_GN9.BackColor = clrGnOFF;
                    this.panel_L_GN8.BackColor = clrGnOFF;
                    this.panel_L_GN7.BackColor = clrGnOFF;
                    this.panel_L_GN6.BackColor = clrGnOFF;
                    this.panel_L_GN5.BackColor = clrGnOFF;
                    this.panel_L_GN4.BackColor = clrGnOFF;
                    this.panel_L_GN3.BackColor = clrGnOFF;
                    this.panel_L_GN2.BackColor = clrGnOFF;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[2])
                {
                    // Range -22.5 <= level < -19.5. GN1 and GN2 are lit. Each later branch lights
                    // exactly one more segment than the branch before it, always the next one
                    // along from GN1 towards R4.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeOFF;
                    this.panel_L_GN11.BackColor = clrGnOFF;
                    this.panel_L_GN10.BackColor = clrGnOFF;
                    this.panel_L_GN9.BackColor = clrGnOFF;
                    this.panel_L_GN8.BackColor = clrGnOFF;
                    this.panel_L_GN7.BackColor = clrGnOFF;
                    this.panel_L_GN6.BackColor = clrGnOFF;
                    this.panel_L_GN5.BackColor = clrGnOFF;
                    this.panel_L_GN4.BackColor = clrGnOFF;
                    this.panel_L_GN3.BackColor = clrGnOFF;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[3])
                {
                    // Range -19.5 <= level < -16.5, three green segments. Example: a raw -20 with
                    // LevelOffset 2 gives -18, which is not below -24, -22.5 or -19.5 but is below
                    // -16.5, so it stops here.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeOFF;
                    this.panel_L_GN11.BackColor = clrGnOFF;
                    this.panel_L_GN10.BackColor = clrGnOFF;
                    this.panel_L_GN9.BackColor = clrGnOFF;
                    this.panel_L_GN8.BackColor = clrGnOFF;
                    this.panel_L_GN7.BackColor = clrGnOFF;
                    this.panel_L_GN6.BackColor = clrGnOFF;
                    this.panel_L_GN5.BackColor = clrGnOFF;
                    this.panel_L_GN4.BackColor = clrGnOFF;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[4])
                {
                    // Range -16.5 <= level < -13.5, four green segments (GN1 to GN4). At this end
                    // of the scale the thresholds are 3 apart, so each segment covers a span of 3.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeOFF;
                    this.panel_L_GN11.BackColor = clrGnOFF;
                    this.panel_L_GN10.BackColor = clrGnOFF;
                    this.panel_L_GN9.BackColor = clrGnOFF;
                    this.panel_L_GN8.BackColor = clrGnOFF;
                    this.panel_L_GN7.BackColor = clrGnOFF;
                    this.panel_L_GN6.BackColor = clrGnOFF;
                    this.panel_L_GN5.BackColor = clrGnOFF;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[5])
                {
                    // Range -13.5 <= level < -10.5, five green segments (GN1 to GN5). The other
                    // fifteen, including all yellow and red ones, stay in their OFF colours.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeOFF;
                    this.panel_L_GN11.BackColor = clrGnOFF;
                    this.panel_L_GN10.BackColor = clrGnOFF;
                    this.panel_L_GN9.BackColor = clrGnOFF;
                    this.panel_L_GN8.BackColor = clrGnOFF;
                    this.panel_L_GN7.BackColor = clrGnOFF;
                    this.panel_L_GN6.BackColor = clrGnOFF;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[6])
                {
                    // Range -10.5 <= level < -7.5, six green segments (GN1 to GN6).
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeOFF;
                    this.panel_L_GN11.BackColor = clrGnOFF;
                    this.panel_L_GN10.BackColor = clrGnOFF;
                    this.panel_L_GN9.BackColor = clrGnOFF;
                    this.panel_L_GN8.BackColor = clrGnOFF;
                    this.panel_L_GN7.BackColor = clrGnOFF;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[7])
                {
                    // Range -7.5 <= level < -4.5, seven green segments (GN1 to GN7). This is the
                    // last step of width 3 below zero. Next the spacing narrows to 2.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeOFF;
                    this.panel_L_GN11.BackColor = clrGnOFF;
                    this.panel_L_GN10.BackColor = clrGnOFF;
                    this.panel_L_GN9.BackColor = clrGnOFF;
                    this.panel_L_GN8.BackColor = clrGnOFF;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[8])
                {
                    // Range -4.5 <= level < -2.5, eight green segments. Example: -3 is below none
                    // of the first eight thresholds, -24 through -4.5, but is below Schwellen[8] =
                    // -2.5, so GN1 to GN8 light.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeOFF;
                    this.panel_L_GN11.BackColor = clrGnOFF;
                    this.panel_L_GN10.BackColor = clrGnOFF;
                    this.panel_L_GN9.BackColor = clrGnOFF;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[9])
                {
                    // Range -2.5 <= level < -1.5, nine green segments (GN1 to GN9). From here up
                    // to 2.5 the thresholds are 1 apart, so the meter is finest around zero.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeOFF;
                    this.panel_L_GN11.BackColor = clrGnOFF;
                    this.panel_L_GN10.BackColor = clrGnOFF;
                    this.panel_L_GN9.BackColor = clrGnON;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[10])
                {
                    // Range -1.5 <= level < -0.5, ten green segments (GN1 to GN10). Only GN11 of
                    // the green group is still off.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeOFF;
                    this.panel_L_GN11.BackColor = clrGnOFF;
                    this.panel_L_GN10.BackColor = clrGnON;
                    this.panel_L_GN9.BackColor = clrGnON;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[11])
                {
                    // Range -0.5 <= level < 0.5, eleven segments: the whole green group and
                    // nothing else. A level of exactly 0 lands here, so zero is shown as a full
                    // green group with all yellow and red segments off.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeOFF;
                    this.panel_L_GN11.BackColor = clrGnON;
                    this.panel_L_GN10.BackColor = clrGnON;
                    this.panel_L_GN9.BackColor = clrGnON;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[12])
                {
                    // Range 0.5 <= level < 1.5, twelve segments. G1 is the first panel switched to
                    // clrGeON (yellow), on top of all eleven green ones.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeOFF;
                    this.panel_L_G1.BackColor = clrGeON;
                    this.panel_L_GN11.BackColor = clrGnON;
                    this.panel_L_GN10.BackColor = clrGnON;
                    this.panel_L_GN9.BackColor = clrGnON;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[13])
                {
                    // Range 1.5 <= level < 2.5, thirteen segments: all green plus G1 and G2.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeOFF;
                    this.panel_L_G2.BackColor = clrGeON;
                    this.panel_L_G1.BackColor = clrGeON;
                    this.panel_L_GN11.BackColor = clrGnON;
                    this.panel_L_GN10.BackColor = clrGnON;
                    this.panel_L_GN9.BackColor = clrGnON;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[14])
                {
                    // Range 2.5 <= level < 4.5, fourteen segments: all green plus G1 to G3. The
                    // spacing widens again to 2 here, and to 3 from 4.5 up.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeOFF;
                    this.panel_L_G3.BackColor = clrGeON;
                    this.panel_L_G2.BackColor = clrGeON;
                    this.panel_L_G1.BackColor = clrGeON;
                    this.panel_L_GN11.BackColor = clrGnON;
                    this.panel_L_GN10.BackColor = clrGnON;
                    this.panel_L_GN9.BackColor = clrGnON;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[15])
                {
                    // Range 4.5 <= level < 7.5, fifteen segments: all green plus G1 to G4. Only G5
                    // of the yellow group is still off.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeOFF;
                    this.panel_L_G4.BackColor = clrGeON;
                    this.panel_L_G3.BackColor = clrGeON;
                    this.panel_L_G2.BackColor = clrGeON;
                    this.panel_L_G1.BackColor = clrGeON;
                    this.panel_L_GN11.BackColor = clrGnON;
                    this.panel_L_GN10.BackColor = clrGnON;
                    this.panel_L_GN9.BackColor = clrGnON;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[16])
                {
                    // Range 7.5 <= level < 10.5, sixteen segments: both the green and the yellow
                    // groups are fully lit, and all four red segments are still off.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtOFF;
                    this.panel_L_G5.BackColor = clrGeON;
                    this.panel_L_G4.BackColor = clrGeON;
                    this.panel_L_G3.BackColor = clrGeON;
                    this.panel_L_G2.BackColor = clrGeON;
                    this.panel_L_G1.BackColor = clrGeON;
                    this.panel_L_GN11.BackColor = clrGnON;
                    this.panel_L_GN10.BackColor = clrGnON;
                    this.panel_L_GN9.BackColor = clrGnON;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[17])
                {
                    // Range 10.5 <= level < 13.5, seventeen segments. R1 is the first panel
                    // switched to clrRtON (Color.Red).
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtOFF;
                    this.panel_L_R1.BackColor = clrRtON;
                    this.panel_L_G5.BackColor = clrGeON;
                    this.panel_L_G4.BackColor = clrGeON;
                    this.panel_L_G3.BackColor = clrGeON;
                    this.panel_L_G2.BackColor = clrGeON;
                    this.panel_L_G1.BackColor = clrGeON;
                    this.panel_L_GN11.BackColor = clrGnON;
                    this.panel_L_GN10.BackColor = clrGnON;
                    this.panel_L_GN9.BackColor = clrGnON;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[18])
                {
                    // Range 13.5 <= level < 16.5, eighteen segments: everything except R3 and R4.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtOFF;
                    this.panel_L_R2.BackColor = clrRtON;
                    this.panel_L_R1.BackColor = clrRtON;
                    this.panel_L_G5.BackColor = clrGeON;
                    this.panel_L_G4.BackColor = clrGeON;
                    this.panel_L_G3.BackColor = clrGeON;
                    this.panel_L_G2.BackColor = clrGeON;
                    this.panel_L_G1.BackColor = clrGeON;
                    this.panel_L_GN11.BackColor = clrGnON;
                    this.panel_L_GN10.BackColor = clrGnON;
                    this.panel_L_GN9.BackColor = clrGnON;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else if (_levelL < Schwellen[19])
                {
                    // Range 16.5 <= level < 19.5, nineteen segments. Only R4 stays off; it sits at
                    // the top of the column in vertical layout and at the right end of the row in
                    // horizontal layout.
                    this.panel_L_R4.BackColor = clrRtOFF;
                    this.panel_L_R3.BackColor = clrRtON;
                    this.panel_L_R2.BackColor = clrRtON;
                    this.panel_L_R1.BackColor = clrRtON;
                    this.panel_L_G5.BackColor = clrGeON;
                    this.panel_L_G4.BackColor = clrGeON;
                    this.panel_L_G3.BackColor = clrGeON;
                    this.panel_L_G2.BackColor = clrGeON;
                    this.panel_L_G1.BackColor = clrGeON;
                    this.panel_L_GN11.BackColor = clrGnON;
                    this.panel_L_GN10.BackColor = clrGnON;
                    this.panel_L_GN9.BackColor = clrGnON;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
                else
                {
                    // Level of 19.5 or more, including positive infinity: all 20 segments lit. A
                    // NaN level also lands here, because every comparison with NaN is false, so no
                    // earlier branch is taken.
                    this.panel_L_R4.BackColor = clrRtON;
                    this.panel_L_R3.BackColor = clrRtON;
                    this.panel_L_R2.BackColor = clrRtON;
                    this.panel_L_R1.BackColor = clrRtON;
                    this.panel_L_G5.BackColor = clrGeON;
                    this.panel_L_G4.BackColor = clrGeON;
                    this.panel_L_G3.BackColor = clrGeON;
                    this.panel_L_G2.BackColor = clrGeON;
                    this.panel_L_G1.BackColor = clrGeON;
                    this.panel_L_GN11.BackColor = clrGnON;
                    this.panel_L_GN10.BackColor = clrGnON;
                    this.panel_L_GN9.BackColor = clrGnON;
                    this.panel_L_GN8.BackColor = clrGnON;
                    this.panel_L_GN7.BackColor = clrGnON;
                    this.panel_L_GN6.BackColor = clrGnON;
                    this.panel_L_GN5.BackColor = clrGnON;
                    this.panel_L_GN4.BackColor = clrGnON;
                    this.panel_L_GN3.BackColor = clrGnON;
                    this.panel_L_GN2.BackColor = clrGnON;
                    this.panel_L_GN1.BackColor = clrGnON;
                }
            }
        }

        /// <summary>
        /// The raw value last written to LevelRight, before the offset is added.
        /// </summary>
        private float _levelInputR = 0;
        /// <summary>
        /// The offset-adjusted right level, returned by the getter; it is 0 until the first
        /// assignment even though the right meter is dark.
        /// </summary>
        private float _levelR = 0;
        /// <summary>
        /// Mirrors LevelLeft with the panel_R_ panels. Both channels share LevelOffset and
        /// Schwellen, so equal inputs always light equal numbers of segments on each side.
        /// </summary>
        public float LevelRight
        {
            get { return _levelR; }
            set
            {
                // The raw value is kept apart from the adjusted value computed on the next line.
                _levelInputR = value;
                // Uses the offset as it stands now; a later LevelOffset change only shows after
                // the next LevelRight assignment.
                _levelR = (float)(_levelInputR + _levelOffset);
                // Same first-match search over ascending thresholds as the left setter: stopping
                // at Schwellen[k] lights k segments. Each branch rewrites all 20 right-channel
                // panels.
                if (_levelR < Schwellen[0])
                {
                    // Right level below -24: every right panel goes to its OFF colour, the same
                    // look the designer gives it.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeOFF;
                    this.panel_R_GN11.BackColor = clrGnOFF;
                    this.panel_R_GN10.BackColor = clrGnOFF;
                    this.panel_R_GN9.BackColor = clrGnOFF;
                    this.panel_R_GN8.BackColor = clrGnOFF;
                    this.panel_R_GN7.BackColor = clrGnOFF;
                    this.panel_R_GN6.BackColor = clrGnOFF;
                    this.panel_R_GN5.BackColor = clrGnOFF;
                    this.panel_R_GN4.BackColor = clrGnOFF;
                    this.panel_R_GN3.BackColor = clrGnOFF;
                    this.panel_R_GN2.BackColor = clrGnOFF;
                    this.panel_R_GN1.BackColor = clrGnOFF;
                }
                else if (_levelR < Schwellen[1])
                {
                    // Right level from -24 up to just under -22.5: only GN1 lit, the bottom of the
                    // right column or the left end of the lower row.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeOFF;
                    this.panel_R_GN11.BackColor = clrGnOFF;
                    this.panel_R_GN10.BackColor = clrGnOFF;
                    this.panel_R_GN9.BackColor = clrGnOFF;
                    this.panel_R_GN8.BackColor = clrGnOFF;
                    this.panel_R_GN7.BackColor = clrGnOFF;
                    this.panel_R_GN6.BackColor = clrGnOFF;
                    this.panel_R_GN5.BackColor = clrGnOFF;
                    this.panel_R_GN4.BackColor = clrGnOFF;
                    this.panel_R_GN3.BackColor = clrGnOFF;
                    this.panel_R_GN2.BackColor = clrGnOFF;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[2])
                {
                    // Right level in [-22.5, -19.5): GN1 and GN2 lit.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeOFF;
                    this.panel_R_GN11.BackColor = clrGnOFF;
                    this.panel_R_GN10.BackColor = clrGnOFF;
                    this.panel_R_GN9.BackColor = clrGnOFF;
                    this.panel_R_GN8.BackColor = clrGnOFF;
                    this.panel_R_GN7.BackColor = clrGnOFF;
                    this.panel_R_GN6.BackColor = clrGnOFF;
                    this.panel_R_GN5.BackColor = clrGnOFF;
                    this.panel_R_GN4.BackColor = clrGnOFF;
                    this.panel_R_GN3.BackColor = clrGnOFF;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[3])
                {
                    // Right level in [-19.5, -16.5): GN1 to GN3 lit.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeOFF;
                    this.panel_R_GN11.BackColor = clrGnOFF;
                    this.panel_R_GN10.BackColor = clrGnOFF;
                    this.panel_R_GN9.BackColor = clrGnOFF;
                    this.panel_R_GN8.BackColor = clrGnOFF;
                    this.panel_R_GN7.BackColor = clrGnOFF;
                    this.panel_R_GN6.BackColor = clrGnOFF;
                    this.panel_R_GN5.BackColor = clrGnOFF;
                    this.panel_R_GN4.BackColor = clrGnOFF;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[4])
                {
                    // Right level in [-16.5, -13.5): GN1 to GN4 lit.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeOFF;
                    this.panel_R_GN11.BackColor = clrGnOFF;
                    this.panel_R_GN10.BackColor = clrGnOFF;
                    this.panel_R_GN9.BackColor = clrGnOFF;
                    this.panel_R_GN8.BackColor = clrGnOFF;
                    this.panel_R_GN7.BackColor = clrGnOFF;
                    this.panel_R_GN6.BackColor = clrGnOFF;
                    this.panel_R_GN5.BackColor = clrGnOFF;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[5])
                {
                    // Right level in [-13.5, -10.5): GN1 to GN5 lit.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeOFF;
                    this.panel_R_GN11.BackColor = clrGnOFF;
                    this.panel_R_GN10.BackColor = clrGnOFF;
                    this.panel_R_GN9.BackColor = clrGnOFF;
                    this.panel_R_GN8.BackColor = clrGnOFF;
                    this.panel_R_GN7.BackColor = clrGnOFF;
                    this.panel_R_GN6.BackColor = clrGnOFF;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[6])
                {
                    // Right level in [-10.5, -7.5): GN1 to GN6 lit.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeOFF;
                    this.panel_R_GN11.BackColor = clrGnOFF;
                    this.panel_R_GN10.BackColor = clrGnOFF;
                    this.panel_R_GN9.BackColor = clrGnOFF;
                    this.panel_R_GN8.BackColor = clrGnOFF;
                    this.panel_R_GN7.BackColor = clrGnOFF;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[7])
                {
                    // Right level in [-7.5, -4.5): GN1 to GN7 lit.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeOFF;
                    this.panel_R_GN11.BackColor = clrGnOFF;
                    this.panel_R_GN10.BackColor = clrGnOFF;
                    this.panel_R_GN9.BackColor = clrGnOFF;
                    this.panel_R_GN8.BackColor = clrGnOFF;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[8])
                {
                    // Right level in [-4.5, -2.5): GN1 to GN8 lit. Example: a raw -6 with
                    // LevelOffset 3 gives -3 and stops here.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeOFF;
                    this.panel_R_GN11.BackColor = clrGnOFF;
                    this.panel_R_GN10.BackColor = clrGnOFF;
                    this.panel_R_GN9.BackColor = clrGnOFF;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[9])
                {
                    // Right level in [-2.5, -1.5): GN1 to GN9 lit; the thresholds are 1 apart from
                    // here to 2.5.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeOFF;
                    this.panel_R_GN11.BackColor = clrGnOFF;
                    this.panel_R_GN10.BackColor = clrGnOFF;
                    this.panel_R_GN9.BackColor = clrGnON;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[10])
                {
                    // Right level in [-1.5, -0.5): GN1 to GN10 lit.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeOFF;
                    this.panel_R_GN11.BackColor = clrGnOFF;
                    this.panel_R_GN10.BackColor = clrGnON;
                    this.panel_R_GN9.BackColor = clrGnON;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[11])
                {
                    // Right level in [-0.5, 0.5): the full green group of eleven, with a level of
                    // exactly 0 landing here.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeOFF;
                    this.panel_R_GN11.BackColor = clrGnON;
                    this.panel_R_GN10.BackColor = clrGnON;
                    this.panel_R_GN9.BackColor = clrGnON;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[12])
                {
                    // Right level in [0.5, 1.5): G1 joins the green group, twelve lit.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeOFF;
                    this.panel_R_G1.BackColor = clrGeON;
                    this.panel_R_GN11.BackColor = clrGnON;
                    this.panel_R_GN10.BackColor = clrGnON;
                    this.panel_R_GN9.BackColor = clrGnON;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[13])
                {
                    // Right level in [1.5, 2.5): thirteen lit, up to G2.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeOFF;
                    this.panel_R_G2.BackColor = clrGeON;
                    this.panel_R_G1.BackColor = clrGeON;
                    this.panel_R_GN11.BackColor = clrGnON;
                    this.panel_R_GN10.BackColor = clrGnON;
                    this.panel_R_GN9.BackColor = clrGnON;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[14])
                {
                    // Right level in [2.5, 4.5): fourteen lit, up to G3.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeOFF;
                    this.panel_R_G3.BackColor = clrGeON;
                    this.panel_R_G2.BackColor = clrGeON;
                    this.panel_R_G1.BackColor = clrGeON;
                    this.panel_R_GN11.BackColor = clrGnON;
                    this.panel_R_GN10.BackColor = clrGnON;
                    this.panel_R_GN9.BackColor = clrGnON;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[15])
                {
                    // Right level in [4.5, 7.5): fifteen lit, up to G4.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeOFF;
                    this.panel_R_G4.BackColor = clrGeON;
                    this.panel_R_G3.BackColor = clrGeON;
                    this.panel_R_G2.BackColor = clrGeON;
                    this.panel_R_G1.BackColor = clrGeON;
                    this.panel_R_GN11.BackColor = clrGnON;
                    this.panel_R_GN10.BackColor = clrGnON;
                    this.panel_R_GN9.BackColor = clrGnON;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[16])
                {
                    // Right level in [7.5, 10.5): green and yellow groups complete, red all off,
                    // sixteen lit.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtOFF;
                    this.panel_R_G5.BackColor = clrGeON;
                    this.panel_R_G4.BackColor = clrGeON;
                    this.panel_R_G3.BackColor = clrGeON;
                    this.panel_R_G2.BackColor = clrGeON;
                    this.panel_R_G1.BackColor = clrGeON;
                    this.panel_R_GN11.BackColor = clrGnON;
                    this.panel_R_GN10.BackColor = clrGnON;
                    this.panel_R_GN9.BackColor = clrGnON;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[17])
                {
                    // Right level in [10.5, 13.5): R1 switches to Color.Red, seventeen lit.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtOFF;
                    this.panel_R_R1.BackColor = clrRtON;
                    this.panel_R_G5.BackColor = clrGeON;
                    this.panel_R_G4.BackColor = clrGeON;
                    this.panel_R_G3.BackColor = clrGeON;
                    this.panel_R_G2.BackColor = clrGeON;
                    this.panel_R_G1.BackColor = clrGeON;
                    this.panel_R_GN11.BackColor = clrGnON;
                    this.panel_R_GN10.BackColor = clrGnON;
                    this.panel_R_GN9.BackColor = clrGnON;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[18])
                {
                    // Right level in [13.5, 16.5): eighteen lit, R3 and R4 still off.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtOFF;
                    this.panel_R_R2.BackColor = clrRtON;
                    this.panel_R_R1.BackColor = clrRtON;
                    this.panel_R_G5.BackColor = clrGeON;
                    this.panel_R_G4.BackColor = clrGeON;
                    this.panel_R_G3.BackColor = clrGeON;
                    this.panel_R_G2.BackColor = clrGeON;
                    this.panel_R_G1.BackColor = clrGeON;
                    this.panel_R_GN11.BackColor = clrGnON;
                    this.panel_R_GN10.BackColor = clrGnON;
                    this.panel_R_GN9.BackColor = clrGnON;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else if (_levelR < Schwellen[19])
                {
                    // Right level in [16.5, 19.5): nineteen lit, only R4 off.
                    this.panel_R_R4.BackColor = clrRtOFF;
                    this.panel_R_R3.BackColor = clrRtON;
                    this.panel_R_R2.BackColor = clrRtON;
                    this.panel_R_R1.BackColor = clrRtON;
                    this.panel_R_G5.BackColor = clrGeON;
                    this.panel_R_G4.BackColor = clrGeON;
                    this.panel_R_G3.BackColor = clrGeON;
                    this.panel_R_G2.BackColor = clrGeON;
                    this.panel_R_G1.BackColor = clrGeON;
                    this.panel_R_GN11.BackColor = clrGnON;
                    this.panel_R_GN10.BackColor = clrGnON;
                    this.panel_R_GN9.BackColor = clrGnON;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
                else
                {
                    // Right level of 19.5 or more, positive infinity or NaN: all 20 right segments
                    // lit.
                    this.panel_R_R4.BackColor = clrRtON;
                    this.panel_R_R3.BackColor = clrRtON;
                    this.panel_R_R2.BackColor = clrRtON;
                    this.panel_R_R1.BackColor = clrRtON;
                    this.panel_R_G5.BackColor = clrGeON;
                    this.panel_R_G4.BackColor = clrGeON;
                    this.panel_R_G3.BackColor = clrGeON;
                    this.panel_R_G2.BackColor = clrGeON;
                    this.panel_R_G1.BackColor = clrGeON;
                    this.panel_R_GN11.BackColor = clrGnON;
                    this.panel_R_GN10.BackColor = clrGnON;
                    this.panel_R_GN9.BackColor = clrGnON;
                    this.panel_R_GN8.BackColor = clrGnON;
                    this.panel_R_GN7.BackColor = clrGnON;
                    this.panel_R_GN6.BackColor = clrGnON;
                    this.panel_R_GN5.BackColor = clrGnON;
                    this.panel_R_GN4.BackColor = clrGnON;
                    this.panel_R_GN3.BackColor = clrGnON;
                    this.panel_R_GN2.BackColor = clrGnON;
                    this.panel_R_GN1.BackColor = clrGnON;
                }
            }
        }

        /// <summary>
        /// Starts at 20x10, the size every panel has in the designer, so the first paint keeps the
        /// panels the same size.
        /// </summary>
        private System.Drawing.Size _ledSize = new System.Drawing.Size(20, 10);

        /// <summary>
        /// Lets the property grid show and edit the value, so a form designer can change the
        /// segment size.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Size LedSize
        {
            get { return _ledSize; }
            set
            {
                // Any Size is accepted, including zero or negative dimensions; nothing here clamps
                // it. Widths or heights under 5 also shrink the gap between segments in the Paint
                // handler.
                _ledSize = value;
                // Only the Paint handler applies the new size, so this invalidation is what makes
                // it take effect.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Vertical by default, which gives the two-column layout the designer draws.
        /// </summary>
        private Orientation _orientation = Orientation.Vertical;

        /// <summary>
        /// Shown in the property grid. The type is System.Windows.Forms.Orientation, whose only
        /// values are Horizontal and Vertical, the two cases the Paint handler lays out.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                // The change becomes visible only through the repaint requested next, when the
                // Paint handler rebuilds every panel position.
                _orientation = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gap in pixels between the two channels, added on top of the one-pixel paddings. The
        /// default of 10 separates the columns at x = 1 and x = 33.
        /// </summary>
        private int _space = 10;

        /// <summary>
        /// Shown in the property grid. Any int is accepted, and a negative value moves the second
        /// channel back towards the first.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public int Space
        {
            get { return _space; }
            set
            {
                // Repaints so the Paint handler recomputes the second channel's start position
                // from the new gap.
                _space = value;
                this.Invalidate();
            }
        }

        #endregion Properties

        #region Constants

        /// <summary>
        /// Each group has an OFF/ON colour pair. The OFF colours equal the BackColors in
        /// InitializeComponent, so a new control already looks like a level below -24.
        /// </summary>
        private static readonly Color clrRtOFF = Color.DarkRed;
        /// <summary>
        /// Color.Red is assigned only in the three top branches of each setter and the final else
        /// branch, that is at 10.5 and above.
        /// </summary>
        private static readonly Color clrRtON = Color.Red;
        /// <summary>
        /// The OFF colour of the five-panel middle group.
        /// </summary>
        private static readonly Color clrGeOFF = Color.Olive;
        private static readonly Color clrGeON = Color.Yellow;
        /// <summary>
        /// The OFF colour of the eleven-panel group that lights first.
        /// </summary>
        private static readonly Color clrGnOFF = Color.DarkGreen;
        private static readonly Color clrGnON = Color.Lime;

        /// <summary>
        /// Twenty ascending thresholds, one per segment. The setters index entries 0 to 19
        /// directly, so the array must keep 20 entries in ascending order or the count of lit
        /// segments stops matching the branch index. The spacing is 1.5 at the bottom, then 3 up to
        /// -4.5, 2 to -2.5, 1 to 2.5, 2 to 4.5 and 3 above that.
        /// </summary>
        private static readonly float[] Schwellen = { -24, -22.5F, -19.5F, -16.5F, -13.5F, -10.5F, -7.5F, -4.5F, -2.5F, -1.5F, -0.5F, 0.5F, 1.5F, 2.5F, 4.5F, 7.5F, 10.5F, 13.5F, 16.5F, 19.5F };

        #endregion Constants

        #region--Events

        /// <summary>
        /// Runs on every paint of the control and rebuilds the layout of all 40 panels from
        /// LedSize, Orientation and Space. Any position or size set on a panel from elsewhere is
        /// overwritten at the next paint. It does not touch colours, so levels and layout stay
        /// independent.
        /// </summary>
        private void M1VolumeView_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
        {
            #region ---Events

            // Defers layout handling while 40 panels each change size, margin, Left and Top; the
            // matching ResumeLayout at the end applies everything at once.
            this.SuspendLayout();

            // One pixel of padding on every side. The positioning arithmetic below uses these
            // values to space the segments apart, and each panel also receives p as its Margin.
            Padding p = new Padding(1, 1, 1, 1);
            // A segment shorter than 5 pixels loses its bottom pixel of spacing. Example: height 4
            // gives a vertical step of 4 + 0 + 1 = 5 instead of 6.
            if (this.LedSize.Height < 5) p.Bottom = 0;
            // Likewise a segment narrower than 5 pixels loses its right pixel. Example: width 4
            // gives a horizontal step of 4 + 0 + 1 = 5, and in vertical layout the channel gap
            // shrinks by one pixel.
            if (this.LedSize.Width < 5) p.Right = 0;

            #region --Panel's Size/Margin

            // All left-channel panels receive the same size, so the step between segments is
            // constant along the whole bar.
            this.panel_L_GN1.Size = this.LedSize; this.panel_L_GN1.Margin = p;
            this.panel_L_GN2.Size = this.LedSize; this.panel_L_GN2.Margin = p;
            this.panel_L_GN3.Size = this.LedSize; this.panel_L_GN3.Margin = p;
            this.panel_L_GN4.Size = this.LedSize; this.panel_L_GN4.Margin = p;
            this.panel_L_GN5.Size = this.LedSize; this.panel_L_GN5.Margin = p;
            this.panel_L_GN6.Size = this.LedSize; this.panel_L_GN6.Margin = p;
            this.panel_L_GN7.Size = this.LedSize; this.panel_L_GN7.Margin = p;
            this.panel_L_GN8.Size = this.LedSize; this.panel_L_GN8.Margin = p;
            this.panel_L_GN9.Size = this.LedSize; this.panel_L_GN9.Margin = p;
            this.panel_L_GN10.Size = this.LedSize; this.panel_L_GN10.Margin = p;
            this.panel_L_GN11.Size = this.LedSize; this.panel_L_GN11.Margin = p;
            this.panel_L_G1.Size = this.LedSize; this.panel_L_G1.Margin = p;
            this.panel_L_G2.Size = this.LedSize; this.panel_L_G2.Margin = p;
            this.panel_L_G3.Size = this.LedSize; this.panel_L_G3.Margin = p;
            this.panel_L_G4.Size = this.LedSize; this.panel_L_G4.Margin = p;
            this.panel_L_G5.Size = this.LedSize; this.panel_L_G5.Margin = p;
            this.panel_L_R1.Size = this.LedSize; this.panel_L_R1.Margin = p;
            this.panel_L_R2.Size = this.LedSize; this.panel_L_R2.Margin = p;
            this.panel_L_R3.Size = this.LedSize; this.panel_L_R3.Margin = p;
            this.panel_L_R4.Size = this.LedSize; this.panel_L_R4.Margin = p;

            // The right channel gets the same size and margin, so both bars are the same length in
            // either orientation.
            this.panel_R_GN1.Size = this.LedSize; this.panel_R_GN1.Margin = p;
            this.panel_R_GN2.Size = this.LedSize; this.panel_R_GN2.Margin = p;
            this.panel_R_GN3.Size = this.LedSize; this.panel_R_GN3.Margin = p;
            this.panel_R_GN4.Size = this.LedSize; this.panel_R_GN4.Margin = p;
            this.panel_R_GN5.Size = this.LedSize; this.panel_R_GN5.Margin = p;
            this.panel_R_GN6.Size = this.LedSize; this.panel_R_GN6.Margin = p;
            this.panel_R_GN7.Size = this.LedSize; this.panel_R_GN7.Margin = p;
            this.panel_R_GN8.Size = this.LedSize; this.panel_R_GN8.Margin = p;
            this.panel_R_GN9.Size = this.LedSize; this.panel_R_GN9.Margin = p;
            this.panel_R_GN10.Size = this.LedSize; this.panel_R_GN10.Margin = p;
            this.panel_R_GN11.Size = this.LedSize; this.panel_R_GN11.Margin = p;
            this.panel_R_G1.Size = this.LedSize; this.panel_R_G1.Margin = p;
            this.panel_R_G2.Size = this.LedSize; this.panel_R_G2.Margin = p;
            this.panel_R_G3.Size = this.LedSize; this.panel_R_G3.Margin = p;
            this.panel_R_G4.Size = this.LedSize; this.panel_R_G4.Margin = p;
            this.panel_R_G5.Size = this.LedSize; this.panel_R_G5.Margin = p;
            this.panel_R_R1.Size = this.LedSize; this.panel_R_R1.Margin = p;
            this.panel_R_R2.Size = this.LedSize; this.panel_R_R2.Margin = p;
            this.panel_R_R3.Size = this.LedSize; this.panel_R_R3.Margin = p;
            this.panel_R_R4.Size = this.LedSize; this.panel_R_R4.Margin = p;

            #endregion

            #region ---Panel's Position

            // Both starting coordinates come from the one-pixel padding, so the first segment of
            // the left channel sits at (1, 1). LeftTop then advances in vertical layout and
            // LeftLeft in horizontal layout.
            int LeftLeft = p.Top;
            int LeftTop = p.Left;
            // Assigned in each case of the switch before use, because the second channel's start
            // depends on the orientation.
            int RightLeft;
            int RightTop;

            // Only Vertical and Horizontal are handled. The order of placement differs between
            // them: vertical places R4 first at the top, horizontal places GN1 first at the left,
            // so in both layouts the bar fills away from GN1.
            switch (this._orientation)
            {
                case Orientation.Vertical:

                    // The right column starts one segment width, both side paddings and Space to
                    // the right of the left column. Default: 1 + 20 + 1 + 10 + 1 = 33, the
                    // designer's x for the right panels.
                    RightLeft = LeftLeft + this.LedSize.Width + p.Right + this.Space + p.Left;
                    // Both columns start at the same top, so matching segments line up side by
                    // side.
                    RightTop = LeftTop;

                    //L
                    //Red
                    this.panel_L_R4.Left = LeftLeft;
                    // R4, the last segment to light, goes at the top of the column so the vertical
                    // meter fills from the bottom upward.
                    this.panel_L_R4.Top = LeftTop;

                    // The vertical step is the segment height plus the bottom and top paddings: 10
                    // + 1 + 1 = 12 by default, so R3 sits at 13, R2 at 25 and R1 at 37.
                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_R3.Left = LeftLeft;
                    this.panel_L_R3.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_R2.Left = LeftLeft;
                    this.panel_L_R2.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_R1.Left = LeftLeft;
                    this.panel_L_R1.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    // The yellow group follows the red one downward; with the defaults G5 sits at
                    // 49 and G1 at 97.
                    this.panel_L_G5.Left = LeftLeft;
                    this.panel_L_G5.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_G4.Left = LeftLeft;
                    this.panel_L_G4.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_G3.Left = LeftLeft;
                    this.panel_L_G3.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_G2.Left = LeftLeft;
                    this.panel_L_G2.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_G1.Left = LeftLeft;
                    this.panel_L_G1.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    // The green group starts below G1; with the defaults GN11 is at 109, the tenth
                    // step down from 1.
                    this.panel_L_GN11.Left = LeftLeft;
                    this.panel_L_GN11.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_GN10.Left = LeftLeft;
                    this.panel_L_GN10.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_GN9.Left = LeftLeft;
                    this.panel_L_GN9.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_GN8.Left = LeftLeft;
                    this.panel_L_GN8.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_GN7.Left = LeftLeft;
                    this.panel_L_GN7.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_GN6.Left = LeftLeft;
                    this.panel_L_GN6.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_GN5.Left = LeftLeft;
                    this.panel_L_GN5.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_GN4.Left = LeftLeft;
                    this.panel_L_GN4.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_GN3.Left = LeftLeft;
                    this.panel_L_GN3.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_L_GN2.Left = LeftLeft;
                    this.panel_L_GN2.Top = LeftTop;

                    LeftTop = LeftTop + (this.LedSize.Height + p.Bottom + p.Top);
                    // GN1, the first segment to light, ends at the bottom. With the defaults its
                    // top is 1 + 19 * 12 = 229, so the bar's lower edge is at 239, inside the
                    // 240-pixel designer height.
                    this.panel_L_GN1.Left = LeftLeft;
                    this.panel_L_GN1.Top = LeftTop;

                    //R
                    //Red
                    this.panel_R_R4.Left = RightLeft;
                    // The right column repeats the left column's steps from RightTop, so it lands
                    // on the same tops at x = RightLeft.
                    this.panel_R_R4.Top = RightTop;

                    // The same step as the left column, so both columns stay in line even when the
                    // small-size rules above drop a padding pixel.
                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_R3.Left = RightLeft;
                    this.panel_R_R3.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_R2.Left = RightLeft;
                    this.panel_R_R2.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_R1.Left = RightLeft;
                    this.panel_R_R1.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_G5.Left = RightLeft;
                    this.panel_R_G5.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_G4.Left = RightLeft;
                    this.panel_R_G4.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_G3.Left = RightLeft;
                    this.panel_R_G3.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_G2.Left = RightLeft;
                    this.panel_R_G2.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_G1.Left = RightLeft;
                    this.panel_R_G1.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_GN11.Left = RightLeft;
                    this.panel_R_GN11.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_GN10.Left = RightLeft;
                    this.panel_R_GN10.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_GN9.Left = RightLeft;
                    this.panel_R_GN9.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_GN8.Left = RightLeft;
                    this.panel_R_GN8.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_GN7.Left = RightLeft;
                    this.panel_R_GN7.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_GN6.Left = RightLeft;
                    this.panel_R_GN6.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_GN5.Left = RightLeft;
                    this.panel_R_GN5.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_GN4.Left = RightLeft;
                    this.panel_R_GN4.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_GN3.Left = RightLeft;
                    this.panel_R_GN3.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_GN2.Left = RightLeft;
                    this.panel_R_GN2.Top = RightTop;

                    RightTop = RightTop + (this.LedSize.Height + p.Bottom + p.Top);
                    this.panel_R_GN1.Left = RightLeft;
                    // Last right segment, GN1, at (33, 229) with the defaults, matching the
                    // designer.
                    this.panel_R_GN1.Top = RightTop;

                    // The horizontal case below is never reached in the same paint, so the right
                    // column never receives row positions.
                    break;

                // Horizontal layout uses two rows, left channel on top and right channel below,
                // each filling from left to right.
                case Orientation.Horizontal:

                    // The lower row starts at the same x as the upper one, so matching segments
                    // stack directly above each other.
                    RightLeft = LeftLeft;
                    // The lower row sits one segment height, both vertical paddings and Space
                    // below the upper one. Default: 1 + 10 + 1 + 10 + 1 = 23.
                    RightTop = LeftTop + this.LedSize.Height + p.Bottom + this.Space + p.Top;
                    //--L
                    //green
                    this.panel_L_GN1.Left = LeftLeft;
                    // Here the coordinate advances right after Left is set, not before. The step
                    // is width plus right and left padding, 20 + 1 + 1 = 22 by default, so GN2
                    // starts at 23.
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    // Every segment in a row shares the same Top, so the order of the Left and Top
                    // assignments does not matter here.
                    this.panel_L_GN1.Top = LeftTop;

                    this.panel_L_GN2.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_GN2.Top = LeftTop;

                    this.panel_L_GN3.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_GN3.Top = LeftTop;

                    this.panel_L_GN4.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_GN4.Top = LeftTop;

                    this.panel_L_GN5.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_GN5.Top = LeftTop;

                    this.panel_L_GN6.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_GN6.Top = LeftTop;

                    this.panel_L_GN7.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_GN7.Top = LeftTop;

                    this.panel_L_GN8.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_GN8.Top = LeftTop;

                    this.panel_L_GN9.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_GN9.Top = LeftTop;

                    this.panel_L_GN10.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_GN10.Top = LeftTop;

                    // GN11 closes the green run at 1 + 10 * 22 = 221 with the defaults.
                    this.panel_L_GN11.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_GN11.Top = LeftTop;

                    // The yellow group continues the row to the right of the green one, in the
                    // same order in which the setters light it.
                    this.panel_L_G1.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_G1.Top = LeftTop;

                    this.panel_L_G2.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_G2.Top = LeftTop;

                    this.panel_L_G3.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_G3.Top = LeftTop;

                    this.panel_L_G4.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_G4.Top = LeftTop;

                    this.panel_L_G5.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_G5.Top = LeftTop;

                    // The red group takes the right end of the row, R1 first.
                    this.panel_L_R1.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_R1.Top = LeftTop;

                    this.panel_L_R2.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_R2.Top = LeftTop;

                    this.panel_L_R3.Left = LeftLeft;
                    LeftLeft = LeftLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_L_R3.Top = LeftTop;

                    // R4 ends the row at 1 + 19 * 22 = 419 with the defaults, right edge 439.
                    // LeftLeft is not advanced after it because nothing follows.
                    this.panel_L_R4.Left = LeftLeft;
                    this.panel_L_R4.Top = LeftTop;

                    //--R
                    //green
                    this.panel_R_GN1.Left = RightLeft;
                    // The lower row uses the same step as the upper one, so every right segment
                    // sits directly under its left counterpart.
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_GN1.Top = RightTop;

                    this.panel_R_GN2.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_GN2.Top = RightTop;

                    this.panel_R_GN3.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_GN3.Top = RightTop;

                    this.panel_R_GN4.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_GN4.Top = RightTop;

                    this.panel_R_GN5.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_GN5.Top = RightTop;

                    this.panel_R_GN6.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_GN6.Top = RightTop;

                    this.panel_R_GN7.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_GN7.Top = RightTop;

                    this.panel_R_GN8.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_GN8.Top = RightTop;

                    this.panel_R_GN9.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_GN9.Top = RightTop;

                    this.panel_R_GN10.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_GN10.Top = RightTop;

                    this.panel_R_GN11.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_GN11.Top = RightTop;

                    this.panel_R_G1.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_G1.Top = RightTop;

                    this.panel_R_G2.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_G2.Top = RightTop;

                    this.panel_R_G3.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_G3.Top = RightTop;

                    this.panel_R_G4.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_G4.Top = RightTop;

                    this.panel_R_G5.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_G5.Top = RightTop;

                    this.panel_R_R1.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_R1.Top = RightTop;

                    this.panel_R_R2.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_R2.Top = RightTop;

                    this.panel_R_R3.Left = RightLeft;
                    RightLeft = RightLeft + this.LedSize.Width + p.Right + p.Left;
                    this.panel_R_R3.Top = RightTop;

                    // R4 of the right channel closes the lower row at the same x as the upper
                    // row's R4.
                    this.panel_R_R4.Left = RightLeft;
                    this.panel_R_R4.Top = RightTop;

                    // There is no default branch, so any value outside the two enum cases would
                    // leave the panels where they were.
                    break;
            }
            #endregion
            // Ends the suspension from the start of the handler and applies the new sizes and
            // positions together.
            this.ResumeLayout();

            #endregion//Events end
        }

        #endregion Events

    }
}
