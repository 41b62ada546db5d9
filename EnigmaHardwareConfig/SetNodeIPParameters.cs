/*
 * Edits an IPParameters object in place. On load, the object's Command flags pick one of five mode
 * radio buttons, and its IP and mask fill the address fields. On OK, the chosen mode, IP and mask
 * are written back into the same object and the dialog closes with DialogResult.OK, while Cancel
 * leaves the object untouched. The radio handlers uncheck the other modes and enable only the
 * address fields the chosen mode uses. Two preset buttons fill in an address derived from the
 * node's MAC and OEM code, so the caller reads the result through its own reference after
 * ShowDialog.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using ArtNET;
using Themes = JalnoVia.Themes;

// ReSharper disable once CheckNamespace
namespace EnigmaHardwareConfig
{
    public partial class SetNodeIPParameters : Form
    {
        #region Constructor

        /// <summary>
        /// Caller-owned object: it is read on load and its Command, Ip and SubnetMask are
        /// overwritten on OK.
        /// </summary>
        private IPParameters ipPara;
        public SetNodeIPParameters(IPParameters para)
        {
            InitializeComponent();
            Themes.SetControlColor(this, true);
            // With null, the constructor only presets Cancel and leaves ipPara null, and the Load
            // handler then closes the form.
            if (para == null)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }

            ipPara = para;

        }

        #endregion

        #region Events

        private void SetNodeIPParameters_Load(object sender, EventArgs e)
        {
            // Catches the null case from the constructor; without this, IPParaToFields would throw
            // when it reads para.Command.
            if (ipPara == null)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            IPParaToFields(ipPara);

            UseWaitCursor = false;
            Cursor = Cursors.Default;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            FieldsToIPPara(ipPara);

            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        #region

        /// <summary>
        /// Plain data holder passed into and out of the dialog. MAC and OemCode are only read here,
        /// to decide whether the preset address buttons are enabled and to feed them.
        /// </summary>
        public class IPParameters
        {
            public IPAddress Ip;
            public IPAddress SubnetMask;

            public bool DHCP_Enabled;
            public EArtIpProgCommand Command;

            public System.Net.NetworkInformation.PhysicalAddress MAC;
            public UInt16 OemCode;
        }

        #endregion

        #region private methods

        private void IPParaToFields(IPParameters para)
        {
            // Only the five combinations that FieldsToIPPara produces select a button. Any other
            // value, such as EMPTY, a bare PROGRAM_BY_MAC_AND_PERSISTENT or a bare
            // RESET_TO_DEFAULT, leaves the designer default "Set IP and Mask" checked.
            switch (para.Command)
            {

                case EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_IP | EArtIpProgCommand.PROGRAM_SUBNET:
                    rbSetIpAndMask.Checked = true;
                    break;
                case EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_IP:
                    rbSetIP.Checked = true;
                    break;
                case EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_SUBNET:
                    rbSetMask.Checked = true;
                    break;
                case EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.RESET_TO_DEFAULT:
                    rbSetDefault.Checked = true;
                    break;
                case EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.DHCP_ENABLE:
                    rbEnableDHCP.Checked = true;
                    break;
                case EArtIpProgCommand.EMPTY:
                case EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT:
                case EArtIpProgCommand.RESET_TO_DEFAULT:
                    //Should not be here
                    break;


            }


            ipControl_IP.IPAddress = para.Ip;
            ipControlMask.IPAddress = para.SubnetMask;

            // The preset buttons need a MAC other than None and a nonzero OEM code, since their
            // click handlers derive the address from both.
            if ((para.MAC != null) && (!para.MAC.Equals(System.Net.NetworkInformation.PhysicalAddress.None)) && (para.OemCode != 0))
            {
                btnArtnetIp2.Enabled = true;
                btnArtnetIp10.Enabled = true;
            }
            else
            {
                btnArtnetIp2.Enabled = false; btnArtnetIp10.Enabled = false;

            }
        }

        private void FieldsToIPPara(IPParameters para)
        {
            if (rbSetIpAndMask.Checked)
            {
                para.Command = EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_IP | EArtIpProgCommand.PROGRAM_SUBNET;
                para.Ip = ipControl_IP.IPAddress;
                para.SubnetMask = ipControlMask.IPAddress;
            }
            else if (rbSetIP.Checked)
            {
                para.Command = EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_IP;
                para.Ip = ipControl_IP.IPAddress;
                para.SubnetMask = IPAddress.Parse("0.0.0.0");
            }
            else if (rbSetMask.Checked)
            {
                para.Command = EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_SUBNET;
                para.Ip = IPAddress.Parse("0.0.0.0");
                para.SubnetMask = ipControlMask.IPAddress;
            }
            else if (rbSetDefault.Checked)
            {
                para.Command = EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.RESET_TO_DEFAULT;
                para.Ip = IPAddress.Parse("0.0.0.0");
                para.SubnetMask = IPAddress.Parse("0.0.0.0");
            }
            else if (rbEnableDHCP.Checked)
            {
                para.Command = EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.DHCP_ENABLE;
                para.Ip = IPAddress.Parse("0.0.0.0");
                para.SubnetMask = IPAddress.Parse("0.0.0.0");
            }
        }

        /// <summary>
        /// The IP field is enabled only for the two modes that send an IP, and the mask field only
        /// for the two that send a mask. Disabled fields keep their text, but FieldsToIPPara
        /// ignores them.
        /// </summary>
        private void setFieldVisibility()
        {
            //IP
            if ((rbSetIP.Checked) || (rbSetIpAndMask.Checked))
            {
                ipControl_IP.Enabled = true;
            }
            else
            {
                ipControl_IP.Enabled = false;
            }
            //Mask
            if ((rbSetMask.Checked) || (rbSetIpAndMask.Checked))
            {
                ipControlMask.Enabled = true;
            }
            else
            {
                ipControlMask.Enabled = false;
            }
        }

        #endregion

        private void RbSetIpAndMask_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only for the button that became checked. Unchecking the others raises their
            // handlers too, but those do nothing because their Checked is now false. The cast
            // assumes the handler is attached to radio buttons only.
            if (((RadioButton)sender).Checked)
            {
                rbSetIP.Checked = false;
                rbSetMask.Checked = false;
                rbSetDefault.Checked = false;
                rbEnableDHCP.Checked = false;
                setFieldVisibility();
            }
        }

        private void RbSetIP_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                rbSetIpAndMask.Checked = false;
                rbSetMask.Checked = false;
                rbSetDefault.Checked = false;
                rbEnableDHCP.Checked = false;
                setFieldVisibility();
            }
        }

        private void RbSetMask_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                rbSetIpAndMask.Checked = false;
                rbSetIP.Checked = false;
                rbSetDefault.Checked = false;
                rbEnableDHCP.Checked = false;
                setFieldVisibility();
            }
        }

        private void RbSetDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                rbSetIpAndMask.Checked = false;
                rbSetIP.Checked = false;
                rbSetMask.Checked = false;
                rbEnableDHCP.Checked = false;
                setFieldVisibility();
            }
        }

        private void RbEnableDHCP_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                rbSetIpAndMask.Checked = false;
                rbSetIP.Checked = false;
                rbSetMask.Checked = false;
                rbSetDefault.Checked = false;
                setFieldVisibility();
            }
        }

        /// <summary>
        /// Fills the IP from the MAC and OEM code (false selects the 2.x.x.x preset) with mask
        /// 255.0.0.0. It then selects "Set IP and Mask" so both fields are enabled and both are
        /// sent on OK. The button is enabled only when ipPara has a usable MAC and OEM code.
        /// </summary>
        private void BtnArtnetIp2_Click(object sender, EventArgs e)
        {
            ipControl_IP.IPAddress = Helpers.GenerateArtNetIPFromMAC(ipPara.MAC, false, ipPara.OemCode);
            ipControlMask.IPAddress = IPAddress.Parse("255.0.0.0");
            rbSetIpAndMask.Checked = true;     
        }

        /// <summary>
        /// Same as the 2.x.x.x preset, but passes true to get the 10.x.x.x address.
        /// </summary>
        private void BtnArtnetIp10_Click(object sender, EventArgs e)
        {
            ipControl_IP.IPAddress = Helpers.GenerateArtNetIPFromMAC(ipPara.MAC, true, ipPara.OemCode);
            ipControlMask.IPAddress = IPAddress.Parse("255.0.0.0");
            rbSetIpAndMask.Checked = true;
        }

        /// <summary>
        /// Redraws the themed form border on every paint.
        /// </summary>
        private void SetNodeIPParameters_Paint(object sender, PaintEventArgs e)
        {
            Themes.DrawFormBorder(sender, e.Graphics);
        }
    }
}
