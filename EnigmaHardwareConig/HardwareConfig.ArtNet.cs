/*
 * Handlers on the hardware-configuration form for its model trees, DMX-config and interface
 * context menus, tab changes, the lock picture and painting, plus the form's disposal. Selecting a
 * node in either model tree shows the owning DMX slave's image and brand, model and GUID text in
 * the panel that belongs to that tree. For Art-Net nodes, the context menu's Opening handler saves
 * the screen mouse position in the menu's Tag. The "program IP" handler reads that position back
 * to find the node under the cursor. It then gets current or proposed IP settings, lets the user
 * edit and confirm them, sends them and waits briefly for a reply.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Net;

using DMXIn;
using DMXOut;
using DMX_Slave;
using DMXInterface;
using HardwareConfigData;
using ModelAssignements;
using JalnoVia;
using eucDIPSwitch;
using FileUtils;
using EnigmaHardwareConfig;
using Syroot.Windows.IO;
using GroupPrograms;
using BitmapBuilder;
using ArtNET;
using evreVo;
using System.Threading;
using License;

namespace EnigmaHardwareConig
{
  public partial class HardwareConfig : System.Windows.Forms.Form
  {
    /// <summary>
    /// Finds the slave from the node's own Tag or, failing that, from its parent's Tag, so a child
    /// node shows its owning slave. The tree view the node belongs to decides which picture and
    /// label pair gets updated.
    /// </summary>
    private void RefreshModelInfo(TreeNode selectedNode)
    {
      DMX_Slave.cDMXSlave slave = null;
      if (selectedNode != null)
      {
        // The check is on the exact runtime type, so a Tag of a type derived from cDMXSlave is not
        // treated as a slave here.
        if (selectedNode.Tag != null && (selectedNode.Tag.GetType() == typeof(DMX_Slave.cDMXSlave)))
        {
          slave = (DMX_Slave.cDMXSlave)selectedNode.Tag;
        }
        else if (selectedNode.Parent != null)
        {
          if (selectedNode.Parent.Tag != null && (selectedNode.Parent.Tag.GetType() == typeof(DMX_Slave.cDMXSlave)))
          {
            slave = (DMX_Slave.cDMXSlave)selectedNode.Parent.Tag;
          }
        }
      }

      // A node from any tree other than these two leaves both panels unchanged.
      if (selectedNode.TreeView == tvModels)
      {
        if (slave != null)
        {
          pbModelImage.Image = slave.ModelImage;
          // Produces three lines: brand, model, then "GUID: " followed by the GUID string.
          lblModelInfo.Text = slave.Brand + Environment.NewLine + slave.Model + Environment.NewLine + @"GUID: " + slave.GUIDString;
        }
        else
        {
          // With no slave found, the panel is cleared rather than left showing the previous
          // selection.
          pbModelImage.Image = null;
          lblModelInfo.Text = string.Empty;
        }
      }
      else if (selectedNode.TreeView == tvUsedModels)
      {
        if (slave != null)
        {
          pbUsedModelImage.Image = slave.ModelImage;
          lblUsedModelInfo.Text = slave.Brand + Environment.NewLine + slave.Model + Environment.NewLine + @"GUID: " + slave.GUIDString;
        }
        else
        {
          pbUsedModelImage.Image = null;
          lblUsedModelInfo.Text = string.Empty;
        }
      }
    }

    private void tvModels_AfterSelect(object sender, TreeViewEventArgs e)
    {
      // Only the model tree also updates the menu enables; the used-models tree below refreshes
      // just the info panel.
      this.SetMenuEnables(e.Node);
      this.RefreshModelInfo(e.Node);
    }

    private void TvUsedModels_AfterSelect(object sender, TreeViewEventArgs e)
    {      
      this.RefreshModelInfo(e.Node);
    }

    /// <summary>
    /// Builds a multi-line tooltip, for example "Brand Model [16ch]" for a slave with an
    /// AdressCount of 16. It then adds lines for the model type, GUID and created/modified
    /// timestamps. A null slave gives an empty string.
    /// </summary>
    private string GenrateSlaveNodeTooltipText(DMX_Slave.cDMXSlave slave)
    {
      if (slave == null)
      {
        return string.Empty;
      }

      string tooltip = slave.Brand + @" " + slave.Model + @" [" + slave.AdressCount.ToString() + "ch]";
      if (slave.isBuildinModel)
      {
        tooltip += "\nType: Buildin-Model";
      }
      else
      {
        tooltip += "\nType: User-Model";
      }

      tooltip += "\nGUID: " + slave.GUIDString;
      tooltip += "\nCreated: " + slave.TimestampModelCreated_String;
      tooltip += "\nModified: " + slave.TimestampModelLastChange_String;

      return tooltip;
    }

    /// <summary>
    /// The model menu is enabled only while the Models tab is the selected tab and disabled on
    /// every other tab.
    /// </summary>
    private void tabControlMaster_Selected(object sender, TabControlEventArgs e)
    {
      if(e.TabPage == this.tabPageModels)
      {
        this.modelToolStripMenuItem.Enabled = true;
      }
      else
      {
        this.modelToolStripMenuItem.Enabled = false;
      }
    }

    /// <summary>
    /// Acts on the selected node of the DMX-config tree, passing the menu item's Checked state as
    /// the new pan-reverse flag; with no selection nothing happens.
    /// </summary>
    private void SlaveReversePanToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
      TreeNode selectedNode = this.tvDMXConfig.SelectedNode;
      if (selectedNode != null)
      {
        this.SetNodePanReverse(selectedNode, tsmi.Checked);
      }
    }

    /// <summary>
    /// Same as the pan handler, but for the tilt-reverse flag.
    /// </summary>
    private void SlaveReverseTiltToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
      TreeNode selectedNode = this.tvDMXConfig.SelectedNode;
      if (selectedNode != null)
      {
        this.SetNodeTiltReverse(selectedNode, tsmi.Checked);
      }
    }

    /// <summary>
    /// A double-click can only clear the lock; this handler never sets it.
    /// </summary>
    private void pictureBoxLock_DoubleClick(object sender, EventArgs e)
    {
      if(this.LockConfig == true)
      {
        this.LockConfig = false;
      }
    }

    /// <summary>
    /// Uses the mouse position stored in the menu's Tag when it opened, not the tree's selected
    /// node. The screen point is converted to tree client coordinates to find the node that was
    /// right-clicked.
    /// </summary>
    private void ProgramIPSettingsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
      ToolStrip cms = tsmi.GetCurrentParent();
      Point mousePoint = tvInterfaces.PointToClient((Point)cms.Tag);
      TreeNode NodeAtMousePoint = tvInterfaces.GetNodeAt(mousePoint);

      if(NodeAtMousePoint!=null && NodeAtMousePoint.Tag.GetType() == typeof(cInterfaceInfo.cData))
      {
        cInterfaceInfo.cData iData = (cInterfaceInfo.cData)NodeAtMousePoint.Tag;
        if(iData.Type == enumInterfaceType.ART_NET_NODE)
        {
          if(iData.hasReachableIP==true)
          {
            IPAddress ip;
            // For Art-Net nodes the IP address is held in SerialNumber; if it does not parse, the
            // handler returns silently.
            if(IPAddress.TryParse(iData.SerialNumber, out ip)==true)
            {
              // SubnetMaske und DHCP erfragen und ggfls eigene ermitteln
              IPAddress resultIP;
              IPAddress resultSNM;
              bool resultDHCP;
              ushort resultPort;
              // First asks the node for its current IP settings. If that query fails, it proposes
              // the node's own IP with a subnet mask chosen from the leading octets.
              if (cArtNet.QueryNodeIPParameter(ip, out resultIP, out resultSNM, out resultPort, out resultDHCP) == false)
              {
                // Eigene Vorschläge erarbeiten
                resultIP = new IPAddress(ip.GetAddressBytes());
                byte[] recBytes = resultIP.GetAddressBytes();

                if (recBytes[0] == 10)
                {
                  resultSNM = new IPAddress(new byte[] { 255, 0, 0, 0 });
                }
                else if (recBytes[0] == 2)
                {
                  resultSNM = new IPAddress(new byte[] { 255, 0, 0, 0 });
                }
                else if (recBytes[0] == 169 && recBytes[1] == 254)
                {
                  resultSNM = new IPAddress(new byte[] { 255, 255, 0, 0 });
                }
                else if (recBytes[0] == 172 && recBytes[1] == 16)
                {
                  resultSNM = new IPAddress(new byte[] { 255, 224, 0, 0 });
                }
                else if (recBytes[0] == 192 && recBytes[1] == 168)
                {
                  resultSNM = new IPAddress(new byte[] { 255, 255, 255, 0 });
                }
                else
                {
                  resultSNM = new IPAddress(new byte[] { 255, 255, 0, 0 });
                }
              }

              // The dialog edits this object in place, and the values are read back from it after
              // OK. By default the command programs both IP and subnet, persistently, with the
              // node addressed by MAC.
              SetNodeIPParameters.IPParameters param=new SetNodeIPParameters.IPParameters()
              {
                Ip = resultIP,
                SubnetMask = resultSNM,
                DHCP_Enabled = resultDHCP,
                Command= EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_IP | EArtIpProgCommand.PROGRAM_SUBNET,
                MAC = iData.ArtNetMac,
                OemCode = iData.ArtNetOemCode
              };

              SetNodeIPParameters frmIpSet = new SetNodeIPParameters(param);
              DialogResult dlgRes = frmIpSet.ShowDialog();
              if (dlgRes==DialogResult.OK)
              {
                resultIP = param.Ip;
                resultSNM = param.SubnetMask;
                EArtIpProgCommand command = param.Command;

                // Header of the confirmation text. It warns that wrong settings leave the node
                // unreachable and introduces the list of values to be programmed.
                string msgIpSubnetDhcp = "Achtung!\n\rBei falschen Einstellungen ist das Art-Net Node danach nicht mehr erreichbar!\n\r\n\rFolgende Einstellungen werden in das Gerät programmiert:\n\r";

                // EMPTY clears the message so the prompt is skipped below. Each listed combination
                // appends its DHCP, default, IP and/or subnet lines. Any other combination keeps
                // only the header and is still confirmed.
                switch(command)
                {
                  case EArtIpProgCommand.EMPTY:
                    {
                      msgIpSubnetDhcp = string.Empty;
                      break;
                    }
                  case EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.DHCP_ENABLE:
                    {
                      msgIpSubnetDhcp += "Neue IP-Adresse:   DHCP\n\rNeue Subnet-Maske: DHCP\n\r";
                      break;
                    }
                  case EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.RESET_TO_DEFAULT:
                    {
                      msgIpSubnetDhcp += "Neue IP-Adresse:   DEVICE DEFAULT\n\rNeue Subnet-Maske: DEVICE DEFAULT\n\r";
                      break;
                    }
                  case EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_IP | EArtIpProgCommand.PROGRAM_SUBNET:
                    {
                      msgIpSubnetDhcp += "Neue IP-Adresse:   " + resultIP.ToString() + "\n\rNeue Subnet-Maske: " + resultSNM.ToString() + "\n\r";
                      break;
                    }
                  case EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_IP:
                    {
                      msgIpSubnetDhcp += "Neue IP-Adresse:   " + resultIP.ToString() + "\n\r";
                      break;
                    }
                  case EArtIpProgCommand.PROGRAM_BY_MAC_AND_PERSISTENT | EArtIpProgCommand.PROGRAM_SUBNET:
                    {
                      msgIpSubnetDhcp += "Neue Subnet-Maske: " + resultSNM.ToString() + "\n\r";
                      break;
                    }
                }

                DialogResult proceedDlgRes = DialogResult.OK;
                if (string.IsNullOrEmpty(msgIpSubnetDhcp) == false)
                {
                  // Cancel is the default button, so pressing Enter on the warning does not send
                  // the settings.
                  proceedDlgRes = MessageBox.Show(msgIpSubnetDhcp, @"Einstellungen übertragen?", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                }                

                if (proceedDlgRes == DialogResult.OK)
                {
                  // The last reply is captured before sending, so a reply can be told apart from
                  // an older one by its newer ReceiveTimestamp.
                  IpProgReplyData dataIpProgReply_Last = cArtNet.GetLastIpProgReplyData();
                  IpProgReplyData dataIpProgReply_New = null;
                  cArtNet.SetNodeIPParameter(ip, command, resultIP, resultSNM);
                  bool ipProgNew = false;
                  // Polls every 20 ms for up to 1000 ms, about 50 checks, on the calling UI
                  // thread, which stays blocked until a newer reply arrives or the time runs out.
                  DateTime timeout = DateTime.Now + TimeSpan.FromMilliseconds(1000);
                  while (DateTime.Now < timeout && ipProgNew == false)
                  {
                    dataIpProgReply_New = cArtNet.GetLastIpProgReplyData();
                    if (dataIpProgReply_New.ReceiveTimestamp > dataIpProgReply_Last.ReceiveTimestamp)
                    {
                      ipProgNew = true;
                    }
                    else
                    {
                      Thread.Sleep(20);
                    }
                  }

                  // A new reply is logged as success and shown to the user. A missing reply is
                  // only logged as a warning, with no message box.
                  if (ipProgNew == true && dataIpProgReply_New != null)
                  {
                    string msg = @"Received Art-Net IpProgReply:" + Environment.NewLine+@"IP-Address: " + dataIpProgReply_New.IP.ToString()+@":"+dataIpProgReply_New.Port.ToString() + Environment.NewLine
                      + @"Subnet-Mask: " + dataIpProgReply_New.SubneMask.ToString() + Environment.NewLine
                      + @"DHCP: " + (dataIpProgReply_New.DHCP == true ? "enabled" : "disabled");
                    DebugLog.WriteLogEntry(msg, LogLevel.Success);
                    MessageBox.Show(msg, @"IpProgReply", MessageBoxButtons.OK, MessageBoxIcon.Information);                    
                  }
                  else
                  {
                    DebugLog.WriteLogEntry(@"Art-Net IpProgReply not received. Maybe the node does not support IpProg...", LogLevel.Warning);
                  }
                }
              }
            }
          }
          else
          {
            MessageBox.Show(@"Art-Net Node does not have a reachable IP. Please check yout IP settings or try to search for Interfaces again.", @"Node not reachable", MessageBoxButtons.OK);
          }
        }
        else
        {
          MessageBox.Show(@"Node is not an Art-Net Node!", @"Something went wrong", MessageBoxButtons.OK);
        }
      }
    }

    private void ContextMenuStripArtNetInterface_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      ContextMenuStrip cms = (ContextMenuStrip)sender;
      // Records the screen mouse position at open time so the click handler can find the node
      // under the cursor even if the mouse has moved since.
      cms.Tag = Form.MousePosition;
    }

    private void HardwareConfig_Paint(object sender, PaintEventArgs e)
    {
      // Draws the themed border on every paint of the form.
      JalnoVia.Themes.DrawFormBorder(sender, e.Graphics);
    }

    /// <summary>
    /// Managed resources, the components container and the outer stream, are released only when
    /// disposing is true, before the base class disposes.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }

      if(disposing)
      {
        if (this.hcdOuterStream!=null)
        {
          this.hcdOuterStream.Close();
          // Setting the field to null after closing it means a second Dispose call skips the
          // stream instead of closing it again.
          this.hcdOuterStream = null;
        }
      }

      base.Dispose(disposing);
    }
  }
}
