using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrideFen
{
    public partial class frmPreReg : Form
    {
        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Загрузка компонентов окна.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPreReg));
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.btnReg = new System.Windows.Forms.Panel();
            this.lbbtnReg = new System.Windows.Forms.Label();
            this.btnRecover = new System.Windows.Forms.Panel();
            this.lbbtnRecover = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            this.btnReg.SuspendLayout();
            this.btnRecover.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::BrideFen.Properties.Resources.close_normal;
            this.btnClose.Location = new System.Drawing.Point(255, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(44, 16);
            this.btnClose.TabIndex = 25;
            this.btnClose.TabStop = false;
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseMove);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnReg
            // 
            this.btnReg.Controls.Add(this.lbbtnReg);
            this.btnReg.Location = new System.Drawing.Point(12, 38);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(287, 26);
            this.btnReg.TabIndex = 24;
            this.btnReg.MouseLeave += new System.EventHandler(this.DrawGreen_MouseLeave);
            this.btnReg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawGreen_MouseMove);
            this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // lbbtnReg
            // 
            this.lbbtnReg.AutoSize = true;
            this.lbbtnReg.BackColor = System.Drawing.Color.Transparent;
            this.lbbtnReg.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbbtnReg.ForeColor = System.Drawing.Color.White;
            this.lbbtnReg.Location = new System.Drawing.Point(103, 7);
            this.lbbtnReg.Name = "lbbtnReg";
            this.lbbtnReg.Size = new System.Drawing.Size(81, 13);
            this.lbbtnReg.TabIndex = 0;
            this.lbbtnReg.Text = "Регистрация";
            this.lbbtnReg.MouseLeave += new System.EventHandler(this.DrawGreen_MouseLeave);
            this.lbbtnReg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawGreen_MouseMove);
            this.lbbtnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // btnRecover
            // 
            this.btnRecover.Controls.Add(this.lbbtnRecover);
            this.btnRecover.Location = new System.Drawing.Point(12, 71);
            this.btnRecover.Name = "btnRecover";
            this.btnRecover.Size = new System.Drawing.Size(287, 26);
            this.btnRecover.TabIndex = 26;
            this.btnRecover.MouseLeave += new System.EventHandler(this.DrawYellow_MouseLeave);
            this.btnRecover.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawYellow_MouseMove);
            this.btnRecover.Click += new System.EventHandler(this.btnRecover_Click);
            // 
            // lbbtnRecover
            // 
            this.lbbtnRecover.AutoSize = true;
            this.lbbtnRecover.BackColor = System.Drawing.Color.Transparent;
            this.lbbtnRecover.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbbtnRecover.ForeColor = System.Drawing.Color.White;
            this.lbbtnRecover.Location = new System.Drawing.Point(92, 7);
            this.lbbtnRecover.Name = "lbbtnRecover";
            this.lbbtnRecover.Size = new System.Drawing.Size(102, 13);
            this.lbbtnRecover.TabIndex = 0;
            this.lbbtnRecover.Text = "Восстановление";
            this.lbbtnRecover.MouseLeave += new System.EventHandler(this.DrawYellow_MouseLeave);
            this.lbbtnRecover.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawYellow_MouseMove);
            this.lbbtnRecover.Click += new System.EventHandler(this.btnRecover_Click);
            // 
            // frmPreReg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.ClientSize = new System.Drawing.Size(311, 110);
            this.Controls.Add(this.btnRecover);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnReg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmPreReg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Первый запуск";
            this.Load += new System.EventHandler(this.frmPreReg_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmPreReg_MouseDown);
            this.Resize += new System.EventHandler(this.frmPreReg_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmPreReg_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            this.btnReg.ResumeLayout(false);
            this.btnReg.PerformLayout();
            this.btnRecover.ResumeLayout(false);
            this.btnRecover.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox btnClose;
        private System.Windows.Forms.Panel btnReg;
        /// <summary>
        /// Must stay directly inside btnReg, because the hover handlers cast a Label sender's
        /// Parent to Panel.
        /// </summary>
        private System.Windows.Forms.Label lbbtnReg;
        private System.Windows.Forms.Panel btnRecover;
        /// <summary>
        /// Same rule as lbbtnReg, with btnRecover as its parent.
        /// </summary>
        private System.Windows.Forms.Label lbbtnRecover;
        #endregion
    }
}
