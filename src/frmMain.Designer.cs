using System;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Models;
using XPTable.Renderers;

namespace BrideFen
{
	public partial class frmMain : Form
	{
        private void table1_EndSort(object sender, ColumnEventArgs e)
        {
            this.table_DrawRows(ref this.table1);
        }

        private void table2_EndSort(object sender, ColumnEventArgs e)
        {
            this.table_DrawRows(ref this.table2);
        }

        private void rbTb1_Filter_Curr_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbTb1_Filter_Curr.Checked)
            {
                this.table_GetData(ref this.table1, "own", 1);
            }
        }

        private void rbTb1_Filter_End_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbTb1_Filter_End.Checked)
            {
                this.table_GetData(ref this.table1, "own", 2);
            }
        }

        private void btnTb1_Refresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.btnSell_Opt1.Visible = false;
            this.picSell_Opt1.Visible = false;
            this.btnSell_Opt2.Visible = false;
            this.picSell_Opt2.Visible = false;
            if (this.rbTb1_Filter_End.Checked)
            {
                this.table_GetData(ref this.table1, "own", 2);
            }
            if (this.rbTb1_Filter_Curr.Checked)
            {
                this.table_GetData(ref this.table1, "own", 1);
            }
        }

        private void rbTb2_Filter_Curr_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbTb2_Filter_Curr.Checked)
            {
                this.table_GetData(ref this.table2, "my", 1);
            }
        }

        private void rbTb2_Filter_End_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbTb2_Filter_End.Checked)
            {
                this.table_GetData(ref this.table2, "my", 2);
            }
        }

        private void btnTb2_Refresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.btnBuy_Opt1.Visible = false;
            this.picBuy_Opt1.Visible = false;
            this.btnBuy_Opt2.Visible = false;
            this.picBuy_Opt2.Visible = false;
            if (this.rbTb2_Filter_End.Checked)
            {
                this.table_GetData(ref this.table2, "my", 2);
            }
            if (this.rbTb2_Filter_Curr.Checked)
            {
                this.table_GetData(ref this.table2, "my", 1);
            }
        }

        private void table2_CellDoubleClick(object sender, CellMouseEventArgs e)
        {
            var objectValue = RuntimeHelpers.GetObjectValue(sender);
            var cell = (Cell)objectValue;
            if (cell.Index == 4)
            {
                var frmMessages = new frmMessages
                {
                    intOrder = Convert.ToInt32(this.table2.SelectedItems[0].Cells[0].Tag)
                };
                frmMessages.ShowDialog();
            }
        }

        private void table1_CellDoubleClick(object sender, CellMouseEventArgs e)
        {
            var objectValue = RuntimeHelpers.GetObjectValue(sender);
            var cell = (Cell)objectValue;
            if (cell.Index == 4)
            {
                var frmMessages = new frmMessages
                {
                    intOrder = Convert.ToInt32(this.table1.SelectedItems[0].Cells[0].Tag)
                };
                frmMessages.ShowDialog();
            }
        }

        private void btnMenu_Home_Click(object sender, EventArgs e)
        {
            this.grbBuy_Lic.Visible = false;
            this.grbSell_Lic.Visible = false;
            this.grbSetting.Visible = false;
            this.grbNetwork.Visible = false;
            this.grbHomeBox.Visible = true;
            this.grbHomeBox.BringToFront();
        }

        private void tmrStat_Tick(object sender, EventArgs e)
        {
            var thread = new Thread(updateInfoBlocks);
            thread.Start();
            var upd = 0;
            var fileVersion = Application.ProductVersion;
            var upd_data = General.mfSVR_GetUpdate(fileVersion, ref upd);
            if (upd_data != null)
            {
                var frmParent = new frmUpdate
                {
                    sUpdLink = upd_data[1],
                    sNewVer = upd_data[0]
                };
                frmParent.ShowDialog();
                Close();
            }
        }

        private void btnMenu_Structure_Click(object sender, EventArgs e)
        {
            string[] array;
            int err_code = 0;
            var text = General.mfSVR_GetTree(ref err_code);
            if (text == null)
            {
                int num = err_code;
                if (num == 0)
                {
                    MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (num == 1)
                {
                    MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                this.treeNetwork.Nodes.Clear();
                array = text[0].Split('|');
                this.treeNetwork.Nodes.Add("spon_" + array[1], array[2], 1, 1);
                array = text[1].Split('|');
                this.treeNetwork.Nodes["spon_" + array[0]].Nodes.Add(array[1], array[2], 2, 2);
                var text3 = "";
                for (var i = 2; i < text.Length; i++)
                {
                    array = text[i].Split('|');
                    text3 = "(";
                    if (array[3] != "-1")
                    {
                        text3 = text3 + "II - " + array[3] + "; ";
                    }
                    if (array[4] != "-1")
                    {
                        text3 = text3 + "III - " + array[4] + "; ";
                    }
                    if (array[5] != "-1")
                    {
                        text3 = text3 + "IV - " + array[5];
                    }
                    text3 += ")";
                    var treeNode = this.treeNetwork.Nodes.Find(array[0], true)[0];
                    treeNode.Nodes.Add(array[1], array[2] + text3, 0, 0);
                }
                this.treeNetwork.ExpandAll();
                this.grbBuy_Lic.Visible = false;
                this.grbSell_Lic.Visible = false;
                this.grbHomeBox.Visible = false;
                this.grbSetting.Visible = false;
                this.grbNetwork.Visible = true;
                this.grbNetwork.BringToFront();
            }
        }

        private void btnNet_Refresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string[] array;
            int err_code = 0;
            var text = General.mfSVR_GetTree(ref err_code);
            if (text == null)
            {
                int num = err_code;
                if (num == 0)
                {
                    MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (num == 1)
                {
                    MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                this.treeNetwork.Nodes.Clear();
                array = text[0].Split('|');
                this.treeNetwork.Nodes.Add("spon_" + array[1], array[2], 1, 1);

                array = text[1].Split('|');
                this.treeNetwork.Nodes["spon_" + array[0]].Nodes.Add(array[1], array[2], 2, 2);

                var text3 = "";
                for (var i = 2; i < text.Length; i++)
                {
                    array = text[i].Split('|');
                    text3 = "(";
                    if (array[3] != "-1")
                    {
                        text3 = text3 + "II - " + array[3] + "; ";
                    }
                    if (array[4] != "-1")
                    {
                        text3 = text3 + "III - " + array[4] + "; ";
                    }
                    if (array[5] != "-1")
                    {
                        text3 = text3 + "IV - " + array[5];
                    }
                    text3 += ")";
                    var treeNode = this.treeNetwork.Nodes.Find(array[0], true)[0];
                    treeNode.Nodes.Add(array[1], array[2] + text3, 0, 0);
                }
                this.treeNetwork.ExpandAll();
            }
        }

        private void btnMenu_Help_Click(object sender, EventArgs e)
        {
            General.HtmlHelp(this.Handle, Application.StartupPath + "\\BrideFen.chm::/welcome.html", 0, 0);
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            var process = new System.Diagnostics.ProcessStartInfo("IExplore.exe")
            {
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized
            };
            process.Arguments = "www.vendor-portal.example";
            System.Diagnostics.Process.Start(process);
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
