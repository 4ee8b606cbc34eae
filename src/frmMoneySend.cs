/*
 * A borderless dialog tells the user which seller to pay for a license of a given level. The
 * caller sets sPC_Key and iLevel before showing it, and on load the seller's login and wallet are
 * fetched with General.mfSVR_GetUserInfo and written into the labels. The paid button only closes
 * the form with DialogResult.Yes and the close button returns Cancel, so no payment is checked
 * here. Dragging uses the same mouse-down point scheme as the login dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrideFen
{
    public class frmMoneySend : System.Windows.Forms.Form
    {
        private Point clickPoint = Point.Empty;
        private System.Windows.Forms.PictureBox btnClose;
        private System.Windows.Forms.Panel btnPaid;
        private System.Windows.Forms.Label lbbtnPaid;
        private System.Windows.Forms.Label lbDesc;
        private System.Windows.Forms.Label lbLogin;
        private System.Windows.Forms.Label lbWMZ;
        //Продавец лицензии и ее уровень
        public string sPC_Key = "";
        /// <summary>
        /// Must be 1 to 4 before the form loads, because it picks a numeral through sLevels[iLevel
        /// - 1]; for example, 3 shows "III".
        /// </summary>
        public int iLevel = 0;

        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.btnPaid = new System.Windows.Forms.Panel();
            this.lbbtnPaid = new System.Windows.Forms.Label();
            this.lbDesc = new System.Windows.Forms.Label();
            this.lbLogin = new System.Windows.Forms.Label();
            this.lbWMZ = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            this.btnPaid.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::BrideFen.Properties.Resources.close_normal;
            this.btnClose.Location = new System.Drawing.Point(308, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(44, 16);
            this.btnClose.TabStop = false;
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseMove);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lbDesc
            // 
            this.lbDesc.BackColor = System.Drawing.Color.Transparent;
            this.lbDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbDesc.Location = new System.Drawing.Point(12, 36);
            this.lbDesc.Name = "lbDesc";
            this.lbDesc.Size = new System.Drawing.Size(336, 30);
            // 
            // lbLogin
            // 
            this.lbLogin.AutoSize = true;
            this.lbLogin.BackColor = System.Drawing.Color.Transparent;
            this.lbLogin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbLogin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbLogin.Location = new System.Drawing.Point(12, 72);
            this.lbLogin.Name = "lbLogin";
            // 
            // lbWMZ
            // 
            this.lbWMZ.AutoSize = true;
            this.lbWMZ.BackColor = System.Drawing.Color.Transparent;
            this.lbWMZ.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbWMZ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbWMZ.Location = new System.Drawing.Point(12, 94);
            this.lbWMZ.Name = "lbWMZ";
            // 
            // btnPaid
            // 
            this.btnPaid.Controls.Add(this.lbbtnPaid);
            this.btnPaid.Location = new System.Drawing.Point(220, 122);
            this.btnPaid.Name = "btnPaid";
            this.btnPaid.Size = new System.Drawing.Size(128, 26);
            this.btnPaid.TabIndex = 0;
            this.btnPaid.Click += new System.EventHandler(this.btnPaid_Click);
            // 
            // lbbtnPaid
            // 
            this.lbbtnPaid.AutoSize = true;
            this.lbbtnPaid.BackColor = System.Drawing.Color.Transparent;
            this.lbbtnPaid.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbbtnPaid.ForeColor = System.Drawing.Color.White;
            this.lbbtnPaid.Location = new System.Drawing.Point(30, 7);
            this.lbbtnPaid.Name = "lbbtnPaid";
            this.lbbtnPaid.Text = "Я оплатил";
            this.lbbtnPaid.Click += new System.EventHandler(this.btnPaid_Click);
            // 
            // frmMoneySend
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.ClientSize = new System.Drawing.Size(360, 160);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lbDesc);
            this.Controls.Add(this.lbLogin);
            this.Controls.Add(this.lbWMZ);
            this.Controls.Add(this.btnPaid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmMoneySend";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Оплата лицензии";
            this.Load += new System.EventHandler(this.frmMoneySend_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmMoneySend_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmMoneySend_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            this.btnPaid.ResumeLayout(false);
            this.btnPaid.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public frmMoneySend()
        {
            InitializeComponent();
        }

        private void frmMoneySend_MouseDown(object sender, MouseEventArgs e)
        {
            clickPoint = new Point(e.X, e.Y);
        }

        private void frmMoneySend_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                SetBounds(Left + e.X - clickPoint.X, Top + e.Y - clickPoint.Y, 0, 0, BoundsSpecified.Location);
        }

        private void btnClose_MouseMove(object sender, MouseEventArgs e)
        {
            btnClose.BackgroundImage = Properties.Resources.close_move;
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            btnClose.BackgroundImage = Properties.Resources.close_normal;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmMoneySend_Load(object sender, EventArgs e)
        {
            frmCaptcha.mfDrawWindow(this, Properties.Resources.wnd);
            // The window and button are painted first, so the form is styled even when the server
            // call below fails.
            frmCaptcha.mfDrawButton(btnPaid, Properties.Resources.green_btn_n);

            //Кому платить: логин и WMZ-кошелек продавца
            int iRes = 0;
            string[] sUser = General.mfSVR_GetUserInfo(sPC_Key, ref iRes);
            string[] sLevels = new string[] { "I", "II", "III", "IV" };
            lbDesc.Text = "Для покупки лицензии " + sLevels[iLevel - 1] + "-уровня переведите оплату продавцу и нажмите \"Я оплатил\".";
            // When the server call returns null, both labels show "?"; otherwise element 0 is
            // shown as the seller's login and element 1 as the wallet.
            lbLogin.Text = "Продавец: " + ((sUser == null) ? "?" : sUser[0]);
            lbWMZ.Text = "WMZ-кошелек: " + ((sUser == null) ? "?" : sUser[1]);
        }

        private void btnPaid_Click(object sender, EventArgs e)
        {
            // Yes only reports that the user pressed the button; the caller decides what follows.
            DialogResult = DialogResult.Yes;
            Close();
        }
    }
}
