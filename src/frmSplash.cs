using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrideFen
{
    public class frmSplash : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lbLoad;

        private void InitializeComponent()
        {
            this.lbLoad = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbLoad
            // 
            this.lbLoad.AutoSize = true;
            this.lbLoad.BackColor = System.Drawing.Color.Transparent;
            this.lbLoad.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbLoad.Location = new System.Drawing.Point(12, 52);
            this.lbLoad.Name = "lbLoad";
            this.lbLoad.Text = "Загрузка, подождите...";
            // 
            // frmSplash
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.ClientSize = new System.Drawing.Size(300, 90);
            this.Controls.Add(this.lbLoad);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmSplash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BrideFen";
            this.Load += new System.EventHandler(this.frmSplash_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public frmSplash()
        {
            InitializeComponent();
        }

        private void frmSplash_Load(object sender, EventArgs e)
        {
            frmCaptcha.mfDrawWindow(this, Properties.Resources.wnd);
        }
    }
}
