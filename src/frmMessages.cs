/*
 * Shows the message history of one order in a borderless, custom-skinned dialog. The caller sets
 * intOrder, and on Load the form paints its own frame from the wnd bitmap. It then asks
 * General.mfSVR_GetMessages for that order's records and appends each one to a read-only
 * RichTextBox as a bold header plus a regular body. With no system frame, the MouseDown/MouseMove
 * pair shares clickPoint so the user can drag the window, and a picture box serves as a close
 * button that changes image on hover and stays pinned to the top-right corner.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace BrideFen
{
	public class frmMessages : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox btnClose;
		private System.Windows.Forms.RichTextBox rtbMess;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Order number passed to mfSVR_GetMessages; Load reads it once, so it must be set before
		/// the form is shown.
		/// </summary>
		public int intOrder;

		/// <summary>
		/// Удаляет используемые ресурсы.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// True only on an explicit Dispose call; then the designer container is released
			// before the base form cleans up.
			if ( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте 
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMessages));
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.rtbMess = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::BrideFen.Properties.Resources.close_normal;
            this.btnClose.Location = new System.Drawing.Point(342, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(44, 16);
            this.btnClose.TabIndex = 24;
            this.btnClose.TabStop = false;
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseMove);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // rtbMess
            // 
            this.rtbMess.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.rtbMess.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbMess.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.rtbMess.Location = new System.Drawing.Point(12, 38);
            this.rtbMess.Name = "rtbMess";
            this.rtbMess.ReadOnly = true;
            this.rtbMess.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtbMess.Size = new System.Drawing.Size(400, 283);
            this.rtbMess.TabIndex = 25;
            this.rtbMess.Text = "";
            // 
            // frmMessages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.ClientSize = new System.Drawing.Size(424, 333);
            this.Controls.Add(this.rtbMess);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMessages";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "История сообщений";
            this.Load += new System.EventHandler(this.frmMessages_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmMessages_MouseDown);
            this.Resize += new System.EventHandler(this.frmMessages_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmMessages_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

    /// <summary>
    /// Cursor position in form coordinates at the last mouse-down, used by MoveInternal as the grab
    /// offset.
    /// </summary>
    private System.Drawing.Point clickPoint = Point.Empty;

    private void frmMessages_MouseDown(object sender, MouseEventArgs e)
    {
      clickPoint = new Point(e.X, e.Y);
    }

    private void frmMessages_MouseMove(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        MoveInternal(e.X, e.Y);
      }
    }

    private void MoveInternal(int x, int y)
    {
      int x1, y1;
      // Example: grabbed at (50,10), the cursor is now at (60,12), and the form is at (300,200),
      // so the new location is (310,202).
      x1 = this.Location.X + (x - clickPoint.X);
      y1 = this.Location.Y + (y - clickPoint.Y);
      // The zero width and height are ignored because only BoundsSpecified.Location is applied.
      SetBounds(x1, y1, 0, 0, BoundsSpecified.Location);
    }

    /// <summary>
    /// Only the controls are built here; loading data waits for Load, so intOrder can be set
    /// between construction and showing.
    /// </summary>
    public frmMessages()
		{
			InitializeComponent();
		}

    //------------- Рисование формы и кнопок --------------
    private void mfDrawButton(Panel destPanel, Image imgSrc)
    {
      // Nine-slice stretch: 3-pixel corners are copied unchanged, edges stretch along one axis,
      // and the center stretches both ways. For a 24-pixel-wide source on a 100-pixel panel, the
      // 18 middle source pixels fill 94 target pixels.
      Bitmap bm;
      Graphics g;
      Rectangle rect;

      System.Drawing.Imaging.ImageAttributes imgAttrib = new System.Drawing.Imaging.ImageAttributes();
      // Tile wrap mode makes sampling past a source rectangle's edge repeat the image instead of
      // fading, so stretched strips show no soft seams.
      imgAttrib.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Tile);

      int destWidth = destPanel.Width;
      int destHeight = destPanel.Height;

      int b = 3;
      int srcWidth = imgSrc.Width;
      int srcHeight = imgSrc.Height;

      bm = new Bitmap(destWidth, destHeight);
      g = System.Drawing.Graphics.FromImage(bm);

      //top    ------------------
      rect = new Rectangle(0, 0, b, b);
      g.DrawImage(imgSrc, rect, 0, 0, b, b, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(0, destHeight - b, b, b);
      g.DrawImage(imgSrc, rect, 0, srcHeight - b, b, b, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(0, b, b, destHeight - b - b);
      g.DrawImage(imgSrc, rect, 0, b, b, srcHeight - b - b, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(destWidth - b, 0, b, b);
      g.DrawImage(imgSrc, rect, srcWidth - b, 0, b, b, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(destWidth - b, destHeight - b, b, b);
      g.DrawImage(imgSrc, rect, srcWidth - b, srcHeight - b, b, b, GraphicsUnit.Pixel, imgAttrib);

      //right    ------------------
      rect = new Rectangle(destWidth - b, b, b, destHeight - b - b);
      g.DrawImage(imgSrc, rect, srcWidth - b, b, b, srcHeight - b - b, GraphicsUnit.Pixel, imgAttrib);

      // middle    ------------------
      rect = new Rectangle(b, 0, destWidth - b - b, b);
      g.DrawImage(imgSrc, rect, b, 0, srcWidth - b - b, b, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(b, destHeight - b, destWidth - b - b, b);
      g.DrawImage(imgSrc, rect, b, srcHeight - b, srcWidth - b - b, b, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(b, b, destWidth - b - b, destHeight - b - b);
      g.DrawImage(imgSrc, rect, b, b, srcWidth - b - b, srcHeight - b - b, GraphicsUnit.Pixel, imgAttrib);

      destPanel.BackgroundImage = bm;
      g.Dispose();
      imgAttrib.Dispose();
    }

    private void mfDrawWindow(Form destWnd, Image imgSrc)
    {
      // Same slicing with uneven borders: 6 px left and bottom, a 28 px title band on top and a 53
      // px band on the right, each taken from the matching part of imgSrc.
      Bitmap bm;
      Graphics g;
      Rectangle rect;

      System.Drawing.Imaging.ImageAttributes imgAttrib = new System.Drawing.Imaging.ImageAttributes();
      imgAttrib.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Tile);

      int destWidth = destWnd.Width;
      int destHeight = destWnd.Height;

      int b = 6;
      int srcWidth = imgSrc.Width;
      int srcHeight = imgSrc.Height;

      bm = new Bitmap(destWidth, destHeight);
      g = System.Drawing.Graphics.FromImage(bm);
      g.Clear(Color.Transparent);

      //top    ------------------
      rect = new Rectangle(0, 0, b, 28);
      g.DrawImage(imgSrc, rect, 0, 0, b, 28, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(0, destHeight - b, b, b);
      g.DrawImage(imgSrc, rect, 0, srcHeight - b, b, b, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(destWidth - 53, 0, 53, 28);
      g.DrawImage(imgSrc, rect, srcWidth - 53, 0, 53, 28, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(destWidth - 53, destHeight - b, 53, b);
      g.DrawImage(imgSrc, rect, srcWidth - 53, srcHeight - b, 53, b, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(0, 28, b, destHeight - 28 - b);
      g.DrawImage(imgSrc, rect, 0, 28, b, srcHeight - 28 - b, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(destWidth - 53, 28, 53, destHeight - 28 - b);
      g.DrawImage(imgSrc, rect, srcWidth - 53, 28, 53, srcHeight - 28 - b, GraphicsUnit.Pixel, imgAttrib);

      // middle    ------------------
      rect = new Rectangle(b, 0, destWidth - 53 - b, 28);
      g.DrawImage(imgSrc, rect, b, 0, srcWidth - 53 - b, 28, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(b, destHeight - b, destWidth - 53 - b, b);
      g.DrawImage(imgSrc, rect, b, srcHeight - b, srcWidth - 53 - b, b, GraphicsUnit.Pixel, imgAttrib);

      rect = new Rectangle(b, 28, destWidth - 53 - b, destHeight - 28 - b);
      g.DrawImage(imgSrc, rect, b, 28, srcWidth - 53 - b, srcHeight - 28 - b, GraphicsUnit.Pixel, imgAttrib);

      // Титул    -----------------
      System.Drawing.Font fnt = new Font("Tahoma", 10.0f, FontStyle.Bold);

      // The dark blue copy is drawn one pixel right and down, then the white text goes over it,
      // giving a drop shadow.
      g.DrawString(destWnd.Text, fnt, System.Drawing.Brushes.DarkBlue, 7, 6);
      g.DrawString(destWnd.Text, fnt, System.Drawing.Brushes.White, 6, 5);
 
      // The bitmap matches the form's size at this moment; Resize only moves the close button, so
      // the frame is not redrawn afterwards.
      destWnd.BackgroundImage = bm;
      g.Dispose();
      fnt.Dispose();
      imgAttrib.Dispose();
    }
   
    private void frmMessages_Load(object sender, System.EventArgs e)
    {
      mfDrawWindow(this, Properties.Resources.wnd);

      rtbMess.Text = "";

      System.Drawing.Font fVBold = new Font("Tahoma", 8.0f, FontStyle.Bold);
      System.Drawing.Font fVReg = new Font("Tahoma", 8.0f, FontStyle.Regular);
      string sText = "", sHeader = "";
      int iRes = 0;

      string[] st = General.mfSVR_GetMessages(intOrder,ref iRes);

      // A refused request or an empty first element leaves no messages to show.
      if (st != null && st[0] != "")
      {
        foreach (string strS in st)
        {
          // Each record must have at least four pipe-separated fields: field 0 is the header tag,
          // field 1 the text, and field 3 equal to "1" marks a sponsor, any other value a client.
          // "A|Hi|x|1" becomes bold "<A> Спонсор: " followed by regular "Hi".
          string[] strSt = strS.Split('|');
          
          sHeader = "<" + strSt[0] + ">";
          if (strSt[3] == "1")
          {
            sHeader += " Спонсор: ";
          }
          else
          {
            sHeader += " Клиент: ";
          }

          // An empty selection at the end, followed by setting its font and SelectedText, appends
          // in that font and leaves earlier runs as they are; assigning Text would wipe all
          // formatting.
          rtbMess.SelectionStart = rtbMess.Text.Length;
          rtbMess.SelectionLength = 0;
          rtbMess.SelectionFont = fVBold;
          rtbMess.SelectedText = sHeader;

          sText = strSt[1] + "\n";
          rtbMess.SelectionStart = rtbMess.Text.Length;
          rtbMess.SelectionLength = 0;
          rtbMess.SelectionFont = fVReg;
          rtbMess.SelectedText = sText;
        }
      }
    }
                
    private void frmMessages_Resize(object sender, System.EventArgs e)
    {
      // Keeps the button 1 px below the top and 8 px in from the right edge at any width.
      btnClose.Top = 1;
      btnClose.Left = Width - btnClose.Width - 8;
    }
    
    private void btnClose_Click(object sender, System.EventArgs e)
    {
      // A caller using ShowDialog receives Cancel.
      DialogResult = DialogResult.Cancel;
      Close();
    }
    
    private void btnClose_MouseMove(object sender, MouseEventArgs e)
    {
      // Swaps in the hover image on every move inside the button; MouseLeave restores the normal
      // one.
      btnClose.BackgroundImage = Properties.Resources.close_move;
    }

    private void btnClose_MouseLeave(object sender, System.EventArgs e)
    {
      btnClose.BackgroundImage = Properties.Resources.close_normal;
    }
	}
}
