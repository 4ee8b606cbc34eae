/*
 * A borderless registration dialog checks the required fields and asks for a captcha code through
 * frmCaptcha. It then sends the account details to the server with General.mfSVR_Reg. On success
 * it tells the user to log in and closes with DialogResult.Yes. A server error shows a message
 * chosen by the returned code and leaves the form open with its fields intact for another try, and
 * cancelling the captcha does the same. The close button returns Cancel, and dragging uses the
 * same mouse-down point scheme as the other dialogs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrideFen
{
    public class frmReg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Cursor position at the last mouse-down; frmReg_MouseMove offsets the window by the
        /// cursor's distance from it while the left button is held.
        /// </summary>
        private Point clickPoint = Point.Empty;
        private System.Windows.Forms.PictureBox btnClose;
        private System.Windows.Forms.Panel btnReg;
        private System.Windows.Forms.Label lbbtnReg;
        private System.Windows.Forms.Label lbLogin;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.Label lbPass;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.Label lbPass2;
        private System.Windows.Forms.TextBox txtPass2;
        private System.Windows.Forms.Label lbMail;
        private System.Windows.Forms.TextBox txtMail;
        private System.Windows.Forms.Label lbWMZ;
        private System.Windows.Forms.TextBox txtWMZ;
        private System.Windows.Forms.Label lbICQ;
        private System.Windows.Forms.TextBox txtICQ;
        private System.Windows.Forms.Label lbSkype;
        private System.Windows.Forms.TextBox txtSkype;
        private System.Windows.Forms.Label lbURL;
        private System.Windows.Forms.TextBox txtURL;

        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.btnReg = new System.Windows.Forms.Panel();
            this.lbbtnReg = new System.Windows.Forms.Label();
            this.lbLogin = new System.Windows.Forms.Label();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.lbPass = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.lbPass2 = new System.Windows.Forms.Label();
            this.txtPass2 = new System.Windows.Forms.TextBox();
            this.lbMail = new System.Windows.Forms.Label();
            this.txtMail = new System.Windows.Forms.TextBox();
            this.lbWMZ = new System.Windows.Forms.Label();
            this.txtWMZ = new System.Windows.Forms.TextBox();
            this.lbICQ = new System.Windows.Forms.Label();
            this.txtICQ = new System.Windows.Forms.TextBox();
            this.lbSkype = new System.Windows.Forms.Label();
            this.txtSkype = new System.Windows.Forms.TextBox();
            this.lbURL = new System.Windows.Forms.Label();
            this.txtURL = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            this.btnReg.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::BrideFen.Properties.Resources.close_normal;
            this.btnClose.Location = new System.Drawing.Point(288, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(44, 16);
            this.btnClose.TabStop = false;
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseMove);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lbLogin
            // 
            this.lbLogin.AutoSize = true;
            this.lbLogin.BackColor = System.Drawing.Color.Transparent;
            this.lbLogin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbLogin.Location = new System.Drawing.Point(12, 41);
            this.lbLogin.Name = "lbLogin";
            this.lbLogin.Text = "*Логин:";
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(130, 38);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(198, 20);
            this.txtLogin.TabIndex = 0;
            // 
            // lbPass
            // 
            this.lbPass.AutoSize = true;
            this.lbPass.BackColor = System.Drawing.Color.Transparent;
            this.lbPass.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbPass.Location = new System.Drawing.Point(12, 67);
            this.lbPass.Name = "lbPass";
            this.lbPass.Text = "*Пароль:";
            // 
            // txtPass
            // 
            this.txtPass.Location = new System.Drawing.Point(130, 64);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(198, 20);
            this.txtPass.TabIndex = 1;
            // 
            // lbPass2
            // 
            this.lbPass2.AutoSize = true;
            this.lbPass2.BackColor = System.Drawing.Color.Transparent;
            this.lbPass2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbPass2.Location = new System.Drawing.Point(12, 93);
            this.lbPass2.Name = "lbPass2";
            this.lbPass2.Text = "*Повтор пароля:";
            // 
            // txtPass2
            // 
            this.txtPass2.Location = new System.Drawing.Point(130, 90);
            this.txtPass2.Name = "txtPass2";
            this.txtPass2.PasswordChar = '*';
            this.txtPass2.Size = new System.Drawing.Size(198, 20);
            this.txtPass2.TabIndex = 2;
            // 
            // lbMail
            // 
            this.lbMail.AutoSize = true;
            this.lbMail.BackColor = System.Drawing.Color.Transparent;
            this.lbMail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbMail.Location = new System.Drawing.Point(12, 119);
            this.lbMail.Name = "lbMail";
            this.lbMail.Text = "*E-Mail:";
            // 
            // txtMail
            // 
            this.txtMail.Location = new System.Drawing.Point(130, 116);
            this.txtMail.Name = "txtMail";
            this.txtMail.Size = new System.Drawing.Size(198, 20);
            this.txtMail.TabIndex = 3;
            // 
            // lbWMZ
            // 
            this.lbWMZ.AutoSize = true;
            this.lbWMZ.BackColor = System.Drawing.Color.Transparent;
            this.lbWMZ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbWMZ.Location = new System.Drawing.Point(12, 145);
            this.lbWMZ.Name = "lbWMZ";
            this.lbWMZ.Text = "*WMZ-кошелек:";
            // 
            // txtWMZ
            // 
            this.txtWMZ.Location = new System.Drawing.Point(130, 142);
            this.txtWMZ.Name = "txtWMZ";
            this.txtWMZ.Size = new System.Drawing.Size(198, 20);
            this.txtWMZ.TabIndex = 4;
            // 
            // lbICQ
            // 
            this.lbICQ.AutoSize = true;
            this.lbICQ.BackColor = System.Drawing.Color.Transparent;
            this.lbICQ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbICQ.Location = new System.Drawing.Point(12, 171);
            this.lbICQ.Name = "lbICQ";
            this.lbICQ.Text = "ICQ:";
            // 
            // txtICQ
            // 
            this.txtICQ.Location = new System.Drawing.Point(130, 168);
            this.txtICQ.Name = "txtICQ";
            this.txtICQ.Size = new System.Drawing.Size(198, 20);
            this.txtICQ.TabIndex = 5;
            // 
            // lbSkype
            // 
            this.lbSkype.AutoSize = true;
            this.lbSkype.BackColor = System.Drawing.Color.Transparent;
            this.lbSkype.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbSkype.Location = new System.Drawing.Point(12, 197);
            this.lbSkype.Name = "lbSkype";
            this.lbSkype.Text = "Skype:";
            // 
            // txtSkype
            // 
            this.txtSkype.Location = new System.Drawing.Point(130, 194);
            this.txtSkype.Name = "txtSkype";
            this.txtSkype.Size = new System.Drawing.Size(198, 20);
            this.txtSkype.TabIndex = 6;
            // 
            // lbURL
            // 
            this.lbURL.AutoSize = true;
            this.lbURL.BackColor = System.Drawing.Color.Transparent;
            this.lbURL.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbURL.Location = new System.Drawing.Point(12, 223);
            this.lbURL.Name = "lbURL";
            this.lbURL.Text = "URL:";
            // 
            // txtURL
            // 
            this.txtURL.Location = new System.Drawing.Point(130, 220);
            this.txtURL.Name = "txtURL";
            this.txtURL.Size = new System.Drawing.Size(198, 20);
            this.txtURL.TabIndex = 7;
            // 
            // btnReg
            // 
            this.btnReg.Controls.Add(this.lbbtnReg);
            this.btnReg.Location = new System.Drawing.Point(130, 254);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(198, 26);
            this.btnReg.TabIndex = 8;
            this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // lbbtnReg
            // 
            this.lbbtnReg.AutoSize = true;
            this.lbbtnReg.BackColor = System.Drawing.Color.Transparent;
            this.lbbtnReg.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbbtnReg.ForeColor = System.Drawing.Color.White;
            this.lbbtnReg.Location = new System.Drawing.Point(58, 7);
            this.lbbtnReg.Name = "lbbtnReg";
            this.lbbtnReg.Text = "Регистрация";
            this.lbbtnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // frmReg
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.ClientSize = new System.Drawing.Size(340, 292);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lbLogin);
            this.Controls.Add(this.txtLogin);
            this.Controls.Add(this.lbPass);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.lbPass2);
            this.Controls.Add(this.txtPass2);
            this.Controls.Add(this.lbMail);
            this.Controls.Add(this.txtMail);
            this.Controls.Add(this.lbWMZ);
            this.Controls.Add(this.txtWMZ);
            this.Controls.Add(this.lbICQ);
            this.Controls.Add(this.txtICQ);
            this.Controls.Add(this.lbSkype);
            this.Controls.Add(this.txtSkype);
            this.Controls.Add(this.lbURL);
            this.Controls.Add(this.txtURL);
            this.Controls.Add(this.btnReg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmReg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Регистрация";
            this.Load += new System.EventHandler(this.frmReg_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmReg_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmReg_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            this.btnReg.ResumeLayout(false);
            this.btnReg.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public frmReg()
        {
            InitializeComponent();
        }

        private void frmReg_MouseDown(object sender, MouseEventArgs e)
        {
            clickPoint = new Point(e.X, e.Y);
        }

        private void frmReg_MouseMove(object sender, MouseEventArgs e)
        {
            // The form moves by the cursor's offset from clickPoint, so the grabbed spot stays
            // under the cursor; only Location is applied and the zero size is ignored.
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

        private void frmReg_Load(object sender, EventArgs e)
        {
            frmCaptcha.mfDrawWindow(this, Properties.Resources.wnd);
            frmCaptcha.mfDrawButton(btnReg, Properties.Resources.green_btn_n);
        }

        private void btnReg_Click(object sender, EventArgs e)
        {
            // Only the fields whose labels carry * are required, so ICQ, Skype and URL may stay
            // empty and are sent as empty strings. The repeat field is left out here because the
            // match test below already rejects it when empty, since txtPass is non-empty by then.
            if (txtLogin.Text == "" || txtPass.Text == "" || txtMail.Text == "" || txtWMZ.Text == "")
            {
                MessageBox.Show("Заполните обязательные поля, отмеченные *!", "Регистрация - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (txtPass.Text != txtPass2.Text)
            {
                MessageBox.Show("Пароли не совпадают! Повторите ввод.", "Регистрация - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Код с картинки
            frmCaptcha frm = new frmCaptcha();
            // Mode 0 is set before ShowDialog. Any result other than Yes, such as closing the
            // captcha window, returns without contacting the server, and the entered code is read
            // from sKey before Dispose.
            frm.intMode = 0;
            if (frm.ShowDialog() != DialogResult.Yes)
            {
                frm.Dispose();
                return;
            }
            string sKey = frm.sKey;
            frm.Dispose();

            int iRes = 0;
            // The server receives the values in this order: General.PID and General.OID first,
            // then login, password, mail, URL, ICQ, WMZ and Skype, then General.SID, with the
            // captcha code last. URL comes before ICQ and WMZ here, unlike the layout on screen.
            string[] parm = new string[] { General.PID, General.OID, txtLogin.Text, txtPass.Text, txtMail.Text, txtURL.Text,
                                           txtICQ.Text, txtWMZ.Text, txtSkype.Text, General.SID, sKey };
            if (!General.mfSVR_Reg(parm, ref iRes))
            {
                // iRes carries the server's reason. For code 2, a wrong captcha, the user must
                // press the button again to get a fresh captcha dialog, and 101 means the request
                // could not be sent at all.
                switch (iRes)
                {
                    case 1:
                        MessageBox.Show("Ошибка в запросе! Проверьте введенные данные.", "Регистрация - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 2:
                        MessageBox.Show("Неверный код с картинки! Повторите попытку.", "Регистрация - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 5:
                        MessageBox.Show("Такой Логин уже зарегистрирован! Выберите другой.", "Регистрация - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 6:
                        MessageBox.Show("Владелец программы не найден! Попробуйте скачать программу у другого владельца.", "Регистрация - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 101:
                        MessageBox.Show("Невозможно отправить запрос на сервер! Проверьте соединение.", "Регистрация - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    default:
                        MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "Регистрация - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
                return;
            }

            MessageBox.Show("Регистрация успешно завершена! Войдите под своим Логином и Паролем.", "Регистрация - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // The new login and password are not stored in General here, so the user still signs
            // in through the login dialog as the message says.
            DialogResult = DialogResult.Yes;
            Close();
        }
    }
}
