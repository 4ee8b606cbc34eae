/*
 * A borderless dialog asks the user to type the code shown in an image fetched over HTTP, with an
 * optional short note, and returns the results through public fields. The caller sets intMode
 * before showing it: 1 gives a taller window with the note box. Load sizes the form, paints skins
 * and requests the first image. Each image request stores a new General.SID and sends it in the
 * query string. Confirm validates input, sets DialogResult to Yes and fills sKey and sComment,
 * while close sets Cancel; both only hide the form. Dragging the form background moves the window,
 * and the static nine-slice helpers draw the window and button skins.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrideFen
{
    public class frmCaptcha : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Cursor position inside the form at the last mouse press; drag offsets are measured from
        /// it.
        /// </summary>
        private Point clickPoint = Point.Empty;
        private System.Windows.Forms.PictureBox btnClose;
        private System.Windows.Forms.Panel btnConfirm;
        private System.Windows.Forms.Label lbbtnConfirm;
        /// <summary>
        /// Read by Load and by btnConfirm_Click: 1 shows the note group and turns on the note
        /// check, and any other value hides the group.
        /// </summary>
        public int intMode = 0;
        private System.Windows.Forms.TextBox textKey;
        /// <summary>
        /// Set only on a successful confirm; otherwise they keep their earlier values, which are
        /// empty on a new form.
        /// </summary>
        public string sKey = "", sComment = "";
        private System.Windows.Forms.PictureBox picCaptcha;
        private System.Windows.Forms.Label lbDesc;
        private System.Windows.Forms.GroupBox grbComment;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.PictureBox btnInfoComment;
        private System.Windows.Forms.ToolTip toolTip;


        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the controls and wires every handler; the label inside btnConfirm gets the same
        /// hover and click handlers as the panel, so clicks on the text also confirm.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCaptcha));
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.btnConfirm = new System.Windows.Forms.Panel();
            this.lbbtnConfirm = new System.Windows.Forms.Label();
            this.textKey = new System.Windows.Forms.TextBox();
            this.picCaptcha = new System.Windows.Forms.PictureBox();
            this.lbDesc = new System.Windows.Forms.Label();
            this.grbComment = new System.Windows.Forms.GroupBox();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.btnInfoComment = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            this.btnConfirm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCaptcha)).BeginInit();
            this.grbComment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnInfoComment)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::BrideFen.Properties.Resources.close_normal;
            this.btnClose.Location = new System.Drawing.Point(304, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(44, 16);
            this.btnClose.TabIndex = 23;
            this.btnClose.TabStop = false;
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseMove);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Controls.Add(this.lbbtnConfirm);
            this.btnConfirm.Location = new System.Drawing.Point(220, 113);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(128, 26);
            this.btnConfirm.TabIndex = 21;
            this.btnConfirm.MouseLeave += new System.EventHandler(this.DrawDark_MouseLeave);
            this.btnConfirm.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawDark_MouseMove);
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // lbbtnConfirm
            // 
            this.lbbtnConfirm.AutoSize = true;
            this.lbbtnConfirm.BackColor = System.Drawing.Color.Transparent;
            this.lbbtnConfirm.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbbtnConfirm.ForeColor = System.Drawing.Color.White;
            this.lbbtnConfirm.Location = new System.Drawing.Point(20, 7);
            this.lbbtnConfirm.Name = "lbbtnConfirm";
            this.lbbtnConfirm.Size = new System.Drawing.Size(88, 13);
            this.lbbtnConfirm.TabIndex = 0;
            this.lbbtnConfirm.Text = "Подтвердить";
            this.lbbtnConfirm.MouseLeave += new System.EventHandler(this.DrawDark_MouseLeave);
            this.lbbtnConfirm.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawDark_MouseMove);
            this.lbbtnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // textKey
            // 
            this.textKey.BackColor = System.Drawing.Color.White;
            this.textKey.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textKey.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(110)))), ((int)(((byte)(110)))));
            this.textKey.Location = new System.Drawing.Point(220, 77);
            this.textKey.Name = "textKey";
            this.textKey.Size = new System.Drawing.Size(128, 22);
            this.textKey.TabIndex = 20;
            // 
            // picCaptcha
            // 
            this.picCaptcha.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picCaptcha.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picCaptcha.Location = new System.Drawing.Point(12, 77);
            this.picCaptcha.Name = "picCaptcha";
            this.picCaptcha.Size = new System.Drawing.Size(202, 62);
            this.picCaptcha.TabIndex = 19;
            this.picCaptcha.TabStop = false;
            this.picCaptcha.Click += new System.EventHandler(this.picCaptcha_Click);
            // 
            // lbDesc
            // 
            this.lbDesc.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbDesc.Location = new System.Drawing.Point(12, 33);
            this.lbDesc.Name = "lbDesc";
            this.lbDesc.Size = new System.Drawing.Size(336, 39);
            this.lbDesc.TabIndex = 22;
            this.lbDesc.Text = "Для подверждения операции введите код с картинки и нажмите \"Подтвердить\". Если " +
                "картинка плохо видна, нажмите на картинку.";
            // 
            // grbComment
            // 
            this.grbComment.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.grbComment.Controls.Add(this.txtComment);
            this.grbComment.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.grbComment.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.grbComment.Location = new System.Drawing.Point(12, 151);
            this.grbComment.Name = "grbComment";
            this.grbComment.Size = new System.Drawing.Size(336, 74);
            this.grbComment.TabIndex = 24;
            this.grbComment.TabStop = false;
            this.grbComment.Text = "*Примечание";
            // 
            // txtComment
            // 
            this.txtComment.BackColor = System.Drawing.Color.White;
            this.txtComment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtComment.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(110)))), ((int)(((byte)(110)))));
            this.txtComment.Location = new System.Drawing.Point(6, 21);
            this.txtComment.MaxLength = 256;
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComment.Size = new System.Drawing.Size(324, 46);
            this.txtComment.TabIndex = 5;
            this.txtComment.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtComment_KeyPress);
            // 
            // btnInfoComment
            // 
            this.btnInfoComment.BackColor = System.Drawing.Color.Transparent;
            this.btnInfoComment.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnInfoComment.BackgroundImage")));
            this.btnInfoComment.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnInfoComment.Location = new System.Drawing.Point(318, 145);
            this.btnInfoComment.Name = "btnInfoComment";
            this.btnInfoComment.Size = new System.Drawing.Size(24, 24);
            this.btnInfoComment.TabIndex = 25;
            this.btnInfoComment.TabStop = false;
            // 
            // toolTip
            // 
            this.toolTip.SetToolTip(this.btnInfoComment, "Здесь Вы можете оставить \r\nсообщение для адресата.");
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.toolTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.toolTip.InitialDelay = 500;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 100;
            this.toolTip.ShowAlways = true;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip.ToolTipTitle = "Подсказка";
            // 
            // frmCaptcha
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.ClientSize = new System.Drawing.Size(360, 241);
            this.Controls.Add(this.btnInfoComment);
            this.Controls.Add(this.grbComment);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.textKey);
            this.Controls.Add(this.picCaptcha);
            this.Controls.Add(this.lbDesc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmCaptcha";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Подтверждение";
            this.Load += new System.EventHandler(this.frmCaptcha_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmCaptcha_MouseDown);
            this.Resize += new System.EventHandler(this.frmCaptcha_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmCaptcha_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            this.btnConfirm.ResumeLayout(false);
            this.btnConfirm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCaptcha)).EndInit();
            this.grbComment.ResumeLayout(false);
            this.grbComment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnInfoComment)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void frmCaptcha_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Anchor for the drag, in form coordinates.
            clickPoint = new Point(e.X, e.Y);
        }

        private void frmCaptcha_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only left-button drags move the window. e.X and e.Y are form-relative, so as the
            // form follows the cursor they stay close to clickPoint.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                MoveInternal(e.X, e.Y);
            }
        }

        private void MoveInternal(int x, int y)
        {
            int x1, y1;
            // The new location is the current location plus the cursor's movement from the anchor;
            // e.g. location (100,100), anchor (10,10) and cursor (15,8) give (105,98).
            x1 = this.Location.X + (x - clickPoint.X);
            y1 = this.Location.Y + (y - clickPoint.Y);
            // The 0 width and height are ignored because only the location is applied.
            this.SetBounds(x1, y1, 0, 0, BoundsSpecified.Location);
        }

        public frmCaptcha()
        {
            InitializeComponent();
        }

        private void btnClose_MouseMove( object sender, System.Windows.Forms.MouseEventArgs e )
        {
            // Hover image for the close button; MouseLeave restores the normal one.
            btnClose.BackgroundImage = BrideFen.Properties.Resources.close_move;
        }

        private void btnClose_MouseLeave( object sender, System.EventArgs e )
        {
            btnClose.BackgroundImage = BrideFen.Properties.Resources.close_normal;
        }

        private void DrawDark_MouseMove( object sender, System.Windows.Forms.MouseEventArgs e )
        {
            Panel pan;
            // The panel and its label share this handler. If the cast to Panel throws, the sender
            // is the label, and its parent panel gets repainted instead.
            try
            {
                pan = (Panel) sender;
            } catch 
            {
                pan = (Panel) ((Label) sender).Parent;
            }
            mfDrawButton(pan, BrideFen.Properties.Resources.dark_btn_m);
        }

        private void DrawDark_MouseLeave( object sender, System.EventArgs e )
        {
            Panel pan;
            try
            {
                pan = (Panel) sender;
            } catch 
            {
                pan = (Panel) ((Label) sender).Parent;
            }
            mfDrawButton(pan, BrideFen.Properties.Resources.dark_btn_n);
        }

        private void DrawGreen_MouseMove( object sender, System.Windows.Forms.MouseEventArgs e )
        {
            Panel pan;
            try
            {
                pan = (Panel) sender;
            } catch 
            {
                pan = (Panel) ((Label) sender).Parent;
            }
            // Same panel lookup as the dark handlers, painting the green hover skin.
            mfDrawButton(pan, BrideFen.Properties.Resources.green_btn_m);
        }

        private void DrawGreen_MouseLeave( object sender, System.EventArgs e )
        {
            Panel pan;
            try
            {
                pan = (Panel) sender;
            } catch 
            {
                pan = (Panel) ((Label) sender).Parent;
            }
            mfDrawButton(pan, BrideFen.Properties.Resources.green_btn_n);
        }

        private void DrawRed_MouseMove( object sender, System.Windows.Forms.MouseEventArgs e )
        {
            Panel pan;
            try
            {
                pan = (Panel) sender;
            } catch 
            {
                pan = (Panel) ((Label) sender).Parent;
            }
            // Same lookup, painting the red hover skin.
            mfDrawButton(pan, BrideFen.Properties.Resources.red_btn_m);
        }

        private void DrawRed_MouseLeave( object sender, System.EventArgs e )
        {
            Panel pan;
            try
            {
                pan = (Panel) sender;
            } catch 
            {
                pan = (Panel) ((Label) sender).Parent;
            }
            mfDrawButton(pan, BrideFen.Properties.Resources.red_btn_n);
        }

        /// <summary>
        /// Nine-slice draw: the 3-pixel corners of imgSrc are copied unscaled, the edges stretch
        /// along one axis, and the center stretches both ways, so one skin fits any panel size;
        /// e.g. a 128x26 panel gets a 122x20 center taken from the image's inner area.
        /// </summary>
        internal static void mfDrawButton( Panel destPanel, System.Drawing.Image imgSrc )
        {
            // create attributes
            System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
            // Wrap mode sets how pixels just outside each source rectangle are sampled while a
            // slice is scaled.
            attributes.SetWrapMode( System.Drawing.Drawing2D.WrapMode.Tile );
            // source
            int destWidth = destPanel.Width;
            int destHeight = destPanel.Height;
            int marginPixel = 3;
            // image
            int width = imgSrc.Width;
            int height = imgSrc.Height;
            // create temporary bitmap
            Bitmap bmp = new Bitmap(destWidth, destHeight);
            Graphics gfx = Graphics.FromImage(bmp);

            // top-left
            Rectangle rect = new Rectangle(0, 0, marginPixel, marginPixel);
            gfx.DrawImage(imgSrc, rect, 0, 0, marginPixel, marginPixel, GraphicsUnit.Pixel, attributes);
            // bottom-left
            rect = new Rectangle(0, destHeight-marginPixel, marginPixel, marginPixel);
            gfx.DrawImage(imgSrc, rect, 0, height-marginPixel, marginPixel, marginPixel, GraphicsUnit.Pixel, attributes);
            // left-middle
            rect = new Rectangle(0, marginPixel, marginPixel, destHeight - marginPixel - marginPixel);
            gfx.DrawImage(imgSrc, rect, 
                0, marginPixel, marginPixel, height - marginPixel - marginPixel, GraphicsUnit.Pixel, attributes);

            // top-right
            rect = new Rectangle(destWidth-marginPixel, 0, marginPixel, marginPixel);
            gfx.DrawImage(imgSrc, rect, width-marginPixel, 0, marginPixel, marginPixel, GraphicsUnit.Pixel, attributes);
            // bottom-right
            rect = new Rectangle(destWidth-marginPixel, destHeight-marginPixel, marginPixel, marginPixel);
            gfx.DrawImage(imgSrc, rect, width-marginPixel, height-marginPixel, marginPixel, marginPixel, GraphicsUnit.Pixel, attributes);
            // right-middle
            rect = new Rectangle(destWidth-marginPixel, marginPixel, marginPixel, destHeight-marginPixel-marginPixel);
            gfx.DrawImage(imgSrc, rect, 
                width-marginPixel, marginPixel, marginPixel, height-marginPixel-marginPixel, GraphicsUnit.Pixel, attributes);

            // top-middle
            rect = new Rectangle(marginPixel, 0, destWidth-marginPixel-marginPixel, marginPixel);
            gfx.DrawImage(imgSrc, rect, 
                marginPixel, 0, width-marginPixel-marginPixel, marginPixel, GraphicsUnit.Pixel, attributes);
            // bottom-middle
            rect = new Rectangle(marginPixel, destHeight-marginPixel, destWidth-marginPixel-marginPixel, marginPixel);
            gfx.DrawImage(imgSrc, rect, 
                marginPixel, height-marginPixel, width-marginPixel-marginPixel, marginPixel, GraphicsUnit.Pixel, attributes);

            // center
            rect = new Rectangle(marginPixel, marginPixel, destWidth-marginPixel-marginPixel,destHeight-marginPixel-marginPixel);
            gfx.DrawImage(imgSrc, rect, 
                marginPixel, marginPixel, width-marginPixel-marginPixel,height-marginPixel-marginPixel, GraphicsUnit.Pixel, attributes);

            // The panel keeps bmp, so only gfx and attributes are disposed here.
            destPanel.BackgroundImage = bmp;
            gfx.Dispose();
            attributes.Dispose();
        }

        /// <summary>
        /// Same nine-slice scheme for a whole form, with unequal borders: a 28-pixel top band, a
        /// 53-pixel right column and 6-pixel left and bottom edges; e.g. the 360x241 form gets a
        /// 301x207 center.
        /// </summary>
        internal static void mfDrawWindow( Form destWnd, System.Drawing.Image imgSrc)
        {
            // create attributes
            System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
            attributes.SetWrapMode( System.Drawing.Drawing2D.WrapMode.Tile );
            // source
            int destWidth = destWnd.Width;
            int destHeight = destWnd.Height;
            int marginPixel = 6;
            // image
            int width = imgSrc.Width;
            int height = imgSrc.Height;
            // create temporary bitmap
            Bitmap bmp = new Bitmap(destWidth, destHeight);
            Graphics gfx = Graphics.FromImage(bmp);
            gfx.Clear(Color.Transparent);

            // top-left
            Rectangle rect = new Rectangle(0, 0, marginPixel, 28);
            gfx.DrawImage(imgSrc, rect, 0, 0, marginPixel, 28, GraphicsUnit.Pixel, attributes);
            // bottom-left
            rect = new Rectangle(0, destHeight-marginPixel, marginPixel, marginPixel);
            gfx.DrawImage(imgSrc, rect, 0, height-marginPixel, marginPixel, marginPixel, GraphicsUnit.Pixel, attributes);

            // top-right
            rect = new Rectangle(destWidth-53, 0, 53, 28);
            // The right column is 53 pixels wide, wider than the other edges, and is copied
            // unscaled horizontally like the corners.
            gfx.DrawImage(imgSrc, rect, width-53, 0, 53, 28, GraphicsUnit.Pixel, attributes);
            // bottom-right
            rect = new Rectangle(destWidth-53, destHeight-marginPixel, 53, marginPixel);
            gfx.DrawImage(imgSrc, rect, width-53, height-marginPixel, 53, marginPixel, GraphicsUnit.Pixel, attributes);

            // left-middle
            rect = new Rectangle(0, 28, marginPixel, destHeight - 28 - marginPixel);
            gfx.DrawImage(imgSrc, rect, 
                0, 28, marginPixel, height - 28 - marginPixel, GraphicsUnit.Pixel, attributes);

            // right-middle
            rect = new Rectangle(destWidth-53, 28, 53, destHeight-28-marginPixel);
            gfx.DrawImage(imgSrc, rect, 
                width-53, 28, 53, height-28-marginPixel, GraphicsUnit.Pixel, attributes);

            // top-middle
            rect = new Rectangle(marginPixel, 0, destWidth-53-marginPixel, 28);
            gfx.DrawImage(imgSrc, rect, 
                marginPixel, 0, width-53-marginPixel, 28, GraphicsUnit.Pixel, attributes);
            // bottom-middle
            rect = new Rectangle(marginPixel, destHeight-marginPixel, destWidth-53-marginPixel, marginPixel);
            gfx.DrawImage(imgSrc, rect, 
                marginPixel, height-marginPixel, width-53-marginPixel, marginPixel, GraphicsUnit.Pixel, attributes);

            // center
            rect = new Rectangle(marginPixel, 28, destWidth-53-marginPixel,destHeight-28-marginPixel);
            gfx.DrawImage(imgSrc, rect, 
                marginPixel, 28, width-53-marginPixel, height-28-marginPixel, GraphicsUnit.Pixel, attributes);
            // caption title
            System.Drawing.Font fw = new Font("Tahoma", 10, System.Drawing.FontStyle.Bold);
            // The caption is drawn twice, dark blue one pixel down and right, then white, which
            // gives the title a shadow.
            gfx.DrawString(destWnd.Text, fw, Brushes.DarkBlue, 7, 6);
            gfx.DrawString(destWnd.Text, fw, Brushes.White, 6, 5);

            // The form keeps bmp as its background; the graphics, font and attributes are
            // released.
            destWnd.BackgroundImage = bmp;
            gfx.Dispose();
            fw.Dispose();
            attributes.Dispose();
        }

        /// <summary>
        /// Switches the layout after creation using the same sizing as Load, then repaints both
        /// skins because mfDrawWindow sizes its bitmap from the current height. It does not change
        /// intMode, so the note check in btnConfirm_Click still follows intMode.
        /// </summary>
        public void mfSetMode(int mode)
        {
            switch (mode) 
            {
                case 1:
                    // At 241 the note group fits (it ends at y=225); at 154 the window ends just
                    // below the confirm row, which ends at y=139.
                    this.Height = 241;
                    grbComment.Visible = true;
                    btnInfoComment.Visible = true;
                    break;
                default:
                    this.Height = 154;
                    grbComment.Visible = false;
                    btnInfoComment.Visible = false;
                    break;
            }
            mfDrawWindow(this, BrideFen.Properties.Resources.wnd);
            mfDrawButton(btnConfirm, BrideFen.Properties.Resources.dark_btn_n);
        }

        private void frmCaptcha_Load( object sender, System.EventArgs e )
        {
            // A change of Height raises Resize, which places btnClose before the skins are drawn.
            switch (intMode) 
            {
                case 1:
                    this.Height = 241;
                    grbComment.Visible = true;
                    btnInfoComment.Visible = true;
                    break;
                default:
                    this.Height = 154;
                    grbComment.Visible = false;
                    btnInfoComment.Visible = false;
                    break;
            }
            mfDrawWindow(this, BrideFen.Properties.Resources.wnd);
            mfDrawButton(btnConfirm, BrideFen.Properties.Resources.dark_btn_n);
            // Loads the first image; the handler ignores its arguments, so nulls are fine.
            picCaptcha_Click(null, null);
        }

        private void frmCaptcha_Resize( object sender, System.EventArgs e )
        {
            btnClose.Top = 1;
            // Keeps the close button 8 pixels from the right edge; at width 360 it lands at x=308.
            btnClose.Left = Width - btnClose.Width - 8;
        }

        private void btnClose_Click( object sender, System.EventArgs e )
        {
            // The form is only hidden, so the caller can still read DialogResult and the fields.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Hide();
        }

        private void picCaptcha_Click(object sender, System.EventArgs e)
        {
            // Each refresh replaces General.SID with a 32-character hex id, a GUID with its dashes
            // removed. It then loads the image synchronously with that id in the query, so
            // General.SID always matches the image last requested.
            General.SID = System.Guid.NewGuid().ToString().Replace("-", "");
            picCaptcha.Load("http://payservice.example" + General.CAPCHA_SCRIPT + "?op=capcha&sid=" + General.SID);
        }

        private void btnConfirm_Click( object sender, System.EventArgs e )
        {
            // Codes shorter than three characters are rejected. A fresh image is loaded and the
            // field is cleared, so the user has to read the new code.
            if (textKey.Text.Length < 3)
            {
                System.Windows.Forms.MessageBox.Show("Неверно введен код с картинки!", "BrideFen", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                picCaptcha_Click(null, null);
                textKey.Text = "";
                textKey.Show();
                return;
            }
            // One or more Latin or Cyrillic letters, digits, spaces, hyphens, dots, underscores or
            // backspaces (\b is a backspace character in this string). ё and Ё fall outside the
            // а-я and А-Я ranges.
            Regex reg = new Regex("^[-.a-z A-Zа-яА-Я_0-9\b]+$");
            string s = txtComment.Text;
            // The note is checked only in mode 1 and only when it is non-empty; in any other case
            // its text is copied to sComment as it is.
            if (s.Length > 0 && intMode == 1)
            {
                // 256 matches txtComment.MaxLength. A failure also swaps the image, so the user
                // has to enter a new code.
                if (!reg.IsMatch(s) || s.Length > 256)
                {
                    System.Windows.Forms.MessageBox.Show("Неверно введено примечание! Код на картинке изменен.", "BrideFen", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    picCaptcha_Click(null, null);
                    textKey.Text = "";
                    textKey.Show();
                    return;
                }
            }
            // Result and outputs are set before Hide, so a caller returning from ShowDialog sees
            // them.
            DialogResult = System.Windows.Forms.DialogResult.Yes;
            sKey = textKey.Text;
            sComment = txtComment.Text;
            Hide();
        }

        private void txtComment_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Per-keystroke filter using the same character set as the confirm check but exactly
            // one character. Rejected keys are marked handled and never reach the box, and
            // backspace is in the set, so deleting still works. Pasted text does not pass through
            // KeyPress, so the full check in btnConfirm_Click still applies.
            Regex reg = new Regex("^[-.a-z A-Zа-яА-Я_0-9\b]$");
            string s = Convert.ToString(e.KeyChar);
            e.Handled = !reg.IsMatch(s);
        }
    }
}
