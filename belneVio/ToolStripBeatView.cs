/*
 * Hosts a BeatView control so it can sit on a ToolStrip, and re-exposes that control's events and
 * properties on the strip item. The constructor creates the BeatView and hands it to
 * ToolStripControlHost. The BeatView property casts it back, and every member below reads, writes
 * or subscribes through that property. The item keeps no state of its own.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;


namespace belneVio
{
    [DefaultProperty("Items")]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class ToolStripBeatView : ToolStripControlHost
    {
        /// <summary>
        /// Each item owns a fresh BeatView, which the base class stores as Control for the BeatView
        /// property to recover.
        /// </summary>
        public ToolStripBeatView()
            : base(new BeatView())
        {
           
        }

        /// <summary>
        /// Hidden from the property grid. The as cast cannot yield null here, because the
        /// constructor always passes a BeatView.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public BeatView BeatView
        {
            get
            {
                return Control as BeatView;
            }
        }

        /// <summary>
        /// Add and remove go straight to the hosted control, so handlers are stored on BeatView and
        /// the item keeps no delegate list of its own.
        /// </summary>
        [Browsable(true)]
        public event MouseEventHandler TapMouseDown
        {
            add
            {
                BeatView.TapMouseDown += value;
            }

            remove
            {
                BeatView.TapMouseDown -= value;
            }
        }
        
        [Browsable(true)]
        public event MouseEventHandler SyncMouseDown
        {
            add
            {
                BeatView.SyncMouseDown += value;
            }

            remove
            {
                BeatView.SyncMouseDown -= value;
            }

        }

        /// <summary>
        /// Forwarded like the mouse events above, so handlers wired on the item are attached to
        /// BeatView.
        /// </summary>
        [Browsable(true)]
        public event EventHandler BPMSouceChanged
        {
            add
            {
                BeatView.BPMSouceChanged += value;
            }

            remove
            {
                BeatView.BPMSouceChanged -= value;
            }

        }
     

        /// <summary>
        /// The value passes through unchanged; this item adds no checks of its own.
        /// </summary>
        [Browsable(true)]
        public double BPM
        {
            get
            {               
                return BeatView.BPM;
            }
            set
            {                
                BeatView.BPM = value;
            }
        }

        
        [Browsable(true)]
        public int Beat
        {
            get
            {
                return BeatView.Beat;
            }
            set
            {
                BeatView.Beat = value;
            }
        }


        /// <summary>
        /// Named after the EBPMSource members; each of these colours is stored on BeatView.
        /// </summary>
        [Browsable(true)]
        public Color BeatForeColorAutoFullRange
        {
            get
            {
                return BeatView.BeatForeColorAutoFullRange;
            }
            set
            {
                BeatView.BeatForeColorAutoFullRange = value;
            }                
        }


        [Browsable(true)]
        public Color BeatForeColorAutoHipHop
        {
            get
            {
                return BeatView.BeatForeColorAutoHipHop;
            }
            set
            {
                BeatView.BeatForeColorAutoHipHop = value;
            }
        }


        [Browsable(true)]
        public Color BeatForeColorManual
        {
            get
            {
                return BeatView.BeatForeColorManual;
            }
            set
            {
                BeatView.BeatForeColorManual = value;
            }
        }


        /// <summary>
        /// Read-only: it has no setter, so the property grid shows it but cannot change it.
        /// </summary>
        [Browsable(true)]
        public Color ActualBeatForeColor
        {
            get
            {
                return BeatView.ActualBeatForeColor;
            }
            
        }


        [Browsable(true)]
        public Color BeatBackColor
        {
            get
            {
                return BeatView.BeatBackColor;
            }
            set
            {
                BeatView.BeatBackColor = value;
            }
        }

        /// <summary>
        /// Read-only, like SyncDateTime below; both report times held by BeatView.
        /// </summary>
        [Browsable(true)]
        public DateTime TapDateTime
        {
            get
            {
                return BeatView.TapDateTime;
            }           
        }


        [Browsable(true)]
        public DateTime SyncDateTime
        {
            get
            {
                return BeatView.SyncDateTime;
            }
           
        }


        /// <summary>
        /// Takes an EBPMSource value and forwards it unchanged.
        /// </summary>
        [Browsable(true)]
        public EBPMSource Mode
        {
            get
            {
                return BeatView.Mode;
            }
            set
            {
                BeatView.Mode = value;
            }
        }
    }
}
