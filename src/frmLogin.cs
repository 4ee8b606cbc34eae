/*
 * A borderless login dialog takes a login and password and, depending on intMode, either checks
 * them with the server through General.mfSVR_Login or accepts them as typed. On success it stores
 * them in General.usr_LOGIN and General.usr_PASS and closes with DialogResult.Yes, while the close
 * button returns Cancel. The window is dragged by remembering the mouse-down point and moving the
 * form while the left button is held. On load, the window and button backgrounds are painted by
 * frmCaptcha helpers, and callers set intMode before showing the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrideFen
{
    public class frmLogin : System.Windows.Forms.Form
    {
        /// <summary>
        /// Cursor position, in form client coordinates, at the last mouse-down; the move handler
        /// shifts the window by the cursor's distance from this point.
        /// </summary>
        private Point clickPoint = Point.Empty;
        private System.Windows.Forms.PictureBox btnClose;
        private System.Windows.Forms.Panel btnLogin;
        private System.Windows.Forms.Label lbbtnLogin;
        private System.Windows.Forms.Label lbLogin;
        private System.Windows.Forms.Label lbPass;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.TextBox txtPass;
        //Режим: 0 - вход на сервер, 1 - только запомнить логин и пароль (восстановление)
        public int intMode = 0;

        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.btnLogin = new System.Windows.Forms.Panel();
            this.lbbtnLogin = new System.Windows.Forms.Label();
            this.lbLogin = new System.Windows.Forms.Label();
            this.lbPass = new System.Windows.Forms.Label();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.txtPass = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            this.btnLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::BrideFen.Properties.Resources.close_normal;
            this.btnClose.Location = new System.Drawing.Point(228, 2);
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
            this.lbLogin.Text = "Логин:";
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(80, 38);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(188, 20);
            this.txtLogin.TabIndex = 0;
            // 
            // lbPass
            // 
            this.lbPass.AutoSize = true;
            this.lbPass.BackColor = System.Drawing.Color.Transparent;
            this.lbPass.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbPass.Location = new System.Drawing.Point(12, 69);
            this.lbPass.Name = "lbPass";
            this.lbPass.Text = "Пароль:";
            // 
            // txtPass
            // 
            this.txtPass.Location = new System.Drawing.Point(80, 66);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(188, 20);
            this.txtPass.TabIndex = 1;
            // 
            // btnLogin
            // 
            this.btnLogin.Controls.Add(this.lbbtnLogin);
            this.btnLogin.Location = new System.Drawing.Point(140, 98);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(128, 26);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // lbbtnLogin
            // 
            this.lbbtnLogin.AutoSize = true;
            this.lbbtnLogin.BackColor = System.Drawing.Color.Transparent;
            this.lbbtnLogin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbbtnLogin.ForeColor = System.Drawing.Color.White;
            this.lbbtnLogin.Location = new System.Drawing.Point(43, 7);
            this.lbbtnLogin.Name = "lbbtnLogin";
            this.lbbtnLogin.Text = "Войти";
            this.lbbtnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // frmLogin
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.ClientSize = new System.Drawing.Size(280, 136);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lbLogin);
            this.Controls.Add(this.txtLogin);
            this.Controls.Add(this.lbPass);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.btnLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Вход";
            this.Load += new System.EventHandler(this.frmLogin_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmLogin_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmLogin_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            this.btnLogin.ResumeLayout(false);
            this.btnLogin.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public frmLogin()
        {
            InitializeComponent();
        }

        private void frmLogin_MouseDown(object sender, MouseEventArgs e)
        {
            clickPoint = new Point(e.X, e.Y);
        }

        private void frmLogin_MouseMove(object sender, MouseEventArgs e)
        {
            // With the button pressed at (50,10) and the cursor now at (60,12), the form moves 10
            // right and 2 down, which puts the cursor back at (50,10) relative to the form; width
            // and height of 0 are ignored because only Location is specified.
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
            // Cancel leaves General.usr_LOGIN and General.usr_PASS as they were.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            frmCaptcha.mfDrawWindow(this, Properties.Resources.wnd);
            frmCaptcha.mfDrawButton(btnLogin, Properties.Resources.dark_btn_n);
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // Both fields must be filled in either mode, so mode 1 never stores an empty login or
            // password.
            if (txtLogin.Text == "" || txtPass.Text == "")
            {
                MessageBox.Show("Введите Логин и Пароль!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Проверить логин и пароль на сервере
            int iRes = 0;
            // In mode 1 the && short-circuits and the server is never called, so the credentials
            // are stored unchecked; in mode 0 the call fills iRes, which picks the message below.
            if (intMode == 0 && !General.mfSVR_Login(txtLogin.Text, txtPass.Text, ref iRes))
            {
                switch (iRes)
                {
                    case 0:
                        MessageBox.Show("Неверно введены Логин или Пароль!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 202:
                        MessageBox.Show("Аккаунт зарегистрирован на другом компьютере!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 101:
                        MessageBox.Show("Невозможно отправить запрос на сервер! Проверьте соединение.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    default:
                        MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
                return;
            }

            // Reached only after the check passed or was skipped, and the caller reads these once
            // ShowDialog returns Yes.
            General.usr_LOGIN = txtLogin.Text;
            General.usr_PASS = txtPass.Text;
            DialogResult = DialogResult.Yes;
            Close();
        }
    }
}
