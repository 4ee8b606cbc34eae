/*
 * Shows a borderless window that offers a new program version and downloads the file at sUpdLink
 * to a path the user picks. The window and its download button are painted from resource images
 * cut into fixed corners and stretched edges, and the form is dragged through its own mouse
 * events. Clicking the button flips its Tag between "down" and "stop": the first starts a worker
 * thread running Download, the second closes the streams and aborts that thread. The worker writes
 * the response to disk and passes each progress step to UpdateProgress through Invoke, which
 * closes the form at 100%.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Threading;

namespace BrideFen
{
    public class frmUpdate : Form
    {
        /// <summary>
        /// A new thread is created for each download; the stop branch of btnDownload_Click aborts
        /// it.
        /// </summary>
        private Thread thrDownload;
        /// <summary>
        /// These streams and the response are set on the worker thread and closed from the UI
        /// thread when stopping, so both threads touch them.
        /// </summary>
        private System.IO.Stream strResponse;
        private System.IO.Stream strLocal;
        private System.Net.HttpWebRequest webRequest;
        private System.Net.HttpWebResponse webResponse;
        /// <summary>
        /// Static, so one value is shared by every frmUpdate instance.
        /// </summary>
        private static int PercentProgress;
        /// <summary>
        /// btnDownload_Click takes the suggested file name from the last '/' segment of this
        /// address, and Download requests it twice.
        /// </summary>
        public string sUpdLink = "";
        public string sNewVer = "";
        /// <summary>
        /// Set by the save dialog on the UI thread before the worker starts, then read by Download.
        /// </summary>
        private string sFilePath = "";
        /// <summary>
        /// Matches UpdateProgress so the worker can hand it to Invoke.
        /// </summary>
        private delegate void UpdateProgressCallback(long BytesRead, long TotalBytes);
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grbProgress;
        /// <summary>
        /// A Panel used as a button; its Tag, "down" or "stop", decides what the next click does.
        /// </summary>
        private System.Windows.Forms.Panel btnDownload;
        private System.Windows.Forms.Label lbbtnDownload;
        private System.Windows.Forms.PictureBox btnClose;
        private System.Windows.Forms.Label lbDesc;
        private ProgressBar prgDownload;
        
        private void frmUpdate_MouseDown(object sender, MouseEventArgs e)
        {
            // Cursor position in client coordinates, kept as the grab offset for dragging.
            clickPoint = new Point(e.X, e.Y);
        }

        private Point clickPoint = Point.Empty;

        private void frmUpdate_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Example: grabbed at (10,5), cursor now at (30,8), so the window shifts by
                // (20,3).
                MoveInternal(e.X, e.Y);
            }
        }

        // Abstract out the move
        void MoveInternal(int x, int y)
        {
            // After each move the grab point is back under the cursor, so the next event measures
            // only the new travel.
            int x_val = this.Location.X + (x - clickPoint.X);
            int y_val = this.Location.Y + (y - clickPoint.Y);

            // The zero width and height are ignored because only Location is specified.
            this.SetBounds(x_val, y_val, 0, 0, BoundsSpecified.Location); 
        }

        public frmUpdate()
        {
            InitializeComponent();
        }

        private void frmUpdate_Load(object sender, EventArgs e)
        {
            // Both skins are painted once here at the designer size; the Resize handler only moves
            // the close button.
            mfDrawWindow(this, BrideFen.Properties.Resources.wnd);
            mfDrawButton(btnDownload, BrideFen.Properties.Resources.dark_btn_n);
        }

        private void frmUpdate_Resize(object sender, EventArgs e)
        {
            btnClose.Top = 1;
            // Example: width 399 and a 44-pixel button give Left = 347.
            btnClose.Left = this.Width - btnClose.Width - 8;
        }
        
        private void btnClose_MouseMove(object sender, MouseEventArgs e)
        {
            btnClose.BackgroundImage = Properties.Resources.close_move;
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            btnClose.BackgroundImage = Properties.Resources.close_normal;
        }

        private void btnDownload_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover and leave swap between two button images, rebuilding the whole bitmap on every
            // mouse move.
            mfDrawButton(btnDownload, BrideFen.Properties.Resources.dark_btn_m);
        }

        private void btnDownload_MouseLeave(object sender, EventArgs e)
        {
            mfDrawButton(btnDownload, BrideFen.Properties.Resources.dark_btn_n);
        }

        /// <summary>
        /// Cuts imgSrc into nine pieces: a 6-pixel left and bottom border, a 28-pixel title strip
        /// and a 53-pixel right block. Corners are copied at their source size; edges and the
        /// center are stretched to fill the form.
        /// </summary>
        private void mfDrawWindow(Form destWnd, Image imgSrc)
        {
            Bitmap bmpDetWnd;
            Graphics grfDestWnd;
            Rectangle destRect;
            ImageAttributes imgAtr = new ImageAttributes();
            // The same attributes are passed to all nine DrawImage calls.
            imgAtr.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Tile);

            int wW = destWnd.Width;
            int wH = destWnd.Height;
            int pB = 6;

            int iW = imgSrc.Width;
            int iH = imgSrc.Height;

            bmpDetWnd = new Bitmap(wW, wH);
            grfDestWnd = Graphics.FromImage(bmpDetWnd);
            grfDestWnd.Clear(Color.Transparent);

            // Top-left corner, 6×28, copied without scaling.
            destRect = new Rectangle(0, 0, pB, 28);
            grfDestWnd.DrawImage(imgSrc, destRect, 0, 0, pB, 28, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(0, wH - pB, pB, pB);
            grfDestWnd.DrawImage(imgSrc, destRect, 0, iH - pB, pB, pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(wW - 53, 0, 53, 28);
            grfDestWnd.DrawImage(imgSrc, destRect, iW - 53, 0, 53, 28, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(wW - 53, wH - pB, 53, pB);
            grfDestWnd.DrawImage(imgSrc, destRect, iW - 53, iH - pB, 53, pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            // Left edge, stretched vertically between the title strip and the bottom border.
            destRect = new Rectangle(0, 28, pB, wH - 28 - pB);
            grfDestWnd.DrawImage(imgSrc, destRect, 0, 28, pB, iH - 28 - pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(wW - 53, 28, 53, wH - 28 - pB);
            grfDestWnd.DrawImage(imgSrc, destRect, iW - 53, 28, 53, iH - 28 - pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(pB, 0, wW - 53 - pB, 28);
            grfDestWnd.DrawImage(imgSrc, destRect, pB, 0, iW - 53 - pB, 28, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(pB, wH - pB, wW - 53 - pB, pB);
            grfDestWnd.DrawImage(imgSrc, destRect, pB, iH - pB, iW - 53 - pB, pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            // Example: for 399×181 the center is 399-53-6 = 340 wide and 181-28-6 = 147 high.
            destRect = new Rectangle(pB, 28, wW - 53 - pB, wH - 28 - pB);
            grfDestWnd.DrawImage(imgSrc, destRect, pB, 28, iW - 53 - pB, iH - 28 - pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            Font fnt = new Font("Tahoma", 10, FontStyle.Bold);
            // Drawing the title in dark blue one pixel lower-right, then in white, gives it a
            // shadow.
            grfDestWnd.DrawString(destWnd.Text, fnt, Brushes.DarkBlue, 7, 6);
            grfDestWnd.DrawString(destWnd.Text, fnt, Brushes.White, 6, 5);


            // The bitmap stays in use as the background, so only the graphics, font and attributes
            // are disposed.
            destWnd.BackgroundImage = bmpDetWnd;
            grfDestWnd.Dispose();
            fnt.Dispose();
            imgAtr.Dispose();
        }

        /// <summary>
        /// Same nine-piece cut with a 3-pixel border on every side; a 180×22 panel gets a 174×16
        /// stretched center.
        /// </summary>
        private void mfDrawButton(Panel destPanel, Image imgSrc)
        {
            Bitmap bmpDetBtn;
            Graphics grfDestBtn;
            Rectangle destRect;
            ImageAttributes imgAtr = new ImageAttributes();
            imgAtr.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Tile);

            int wW = destPanel.Width;
            int wH = destPanel.Height;
            int pB = 3;

            int iW = imgSrc.Width;
            int iH = imgSrc.Height;

            bmpDetBtn = new Bitmap(wW, wH);
            grfDestBtn = Graphics.FromImage(bmpDetBtn);

            destRect = new Rectangle(0, 0, pB, pB);
            grfDestBtn.DrawImage(imgSrc, destRect, 0, 0, pB, pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(0, wH - pB, pB, pB);
            grfDestBtn.DrawImage(imgSrc, destRect, 0, iH - pB, pB, pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(0, pB, pB, wH - pB - pB);
            grfDestBtn.DrawImage(imgSrc, destRect, 0, pB, pB, iH - pB - pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(wW - pB, 0, pB, pB);
            grfDestBtn.DrawImage(imgSrc, destRect, iW - pB, 0, pB, pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(wW - pB, wH - pB, pB, pB);
            grfDestBtn.DrawImage(imgSrc, destRect, iW - pB, iH - pB, pB, pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(wW - pB, pB, pB, wH - pB - pB);
            grfDestBtn.DrawImage(imgSrc, destRect, iW - pB, pB, pB, iH - pB - pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(pB, 0, wW - pB - pB, pB);
            grfDestBtn.DrawImage(imgSrc, destRect, pB, 0, iW - pB - pB, pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(pB, wH - pB, wW - pB - pB, pB);
            grfDestBtn.DrawImage(imgSrc, destRect, pB, iH - pB, iW - pB - pB, pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destRect = new Rectangle(pB, pB, wW - pB - pB, wH - pB - pB);
            grfDestBtn.DrawImage(imgSrc, destRect, pB, pB, iW - pB - pB, iH - pB - pB, System.Drawing.GraphicsUnit.Pixel, imgAtr);

            destPanel.BackgroundImage = bmpDetBtn;
            grfDestBtn.Dispose();
            imgAtr.Dispose();
        }
        
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Cancel tells a caller of ShowDialog that no update was taken.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            if (btnDownload.Tag.ToString() == "down")
            {
                SaveFileDialog fl = new SaveFileDialog();

                string[] tmp = sUpdLink.Split('/');
                // Example: ".../files/app.zip" gives "app.zip"; a link ending in '/' gives an
                // empty name.
                string fn = tmp[tmp.Length -1];

                fl.FileName = fn;
                fl.Filter = "Zip-Archive (*.zip)|*.zip";
                if (fl.ShowDialog() == DialogResult.OK)
                {
                    sFilePath = fl.FileName;

                    // Deleted before the worker starts, while the UI thread still owns the path.
                    if (File.Exists(sFilePath))
                        File.Delete(sFilePath);

                    grbProgress.Text = "Закачка Начата...";
                    thrDownload = new System.Threading.Thread(new System.Threading.ThreadStart(Download));

                    lbbtnDownload.Text = "Остановить";
                    // The label auto-sizes to its new text, so it is re-centered: 180/2 - 67/2 =
                    // 57, the designer's position.
                    lbbtnDownload.Left = btnDownload.Width / 2 - lbbtnDownload.Width / 2;
                    btnDownload.Tag = "stop";

                    // The Tag is already "stop", so a click during the download takes the stop
                    // branch.
                    thrDownload.Start();
                }
            }
            else
            {
                // The connection and the file are closed before the abort so neither is left open
                // by the worker.
                if (webResponse != null) webResponse.Close();
                if (strResponse != null) strResponse.Close();
                if (strLocal != null) strLocal.Close();
                thrDownload.Abort();

                // Reset after stopping so the next download starts from an empty bar.
                prgDownload.Value = 0;

                grbProgress.Text = "Загрузка Остановлена...";
                lbbtnDownload.Text = "Загрузить";
                lbbtnDownload.Left = btnDownload.Width / 2 - lbbtnDownload.Width / 2;
                btnDownload.Tag = "down";
            }
        }

        private void UpdateProgress(long BytesRead, long TotalBytes)
        {
            // Multiply before dividing so the integer result keeps its precision. For example,
            // 1024 of 4096 bytes gives 102400 / 4096 = 25. With no length from the server it stays 0.
            PercentProgress = (TotalBytes > 0) ? Convert.ToInt32((BytesRead * 100) / TotalBytes) : 0;
            prgDownload.Value = PercentProgress;

            grbProgress.Text = "Загружено " + BytesRead + " из " + TotalBytes + " (" + PercentProgress + "%)";

            // Completion is detected here, when the percentage reaches 100; with no length it is
            // reported once the read loop ends. This runs on the UI thread because it is reached
            // through Invoke.
            if (PercentProgress == 100)
            {
                MessageBox.Show("Загрузка успешно завершена!", "Обновление загружено!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
        }

        private void Download()
        {

            using (System.Net.WebClient Client = new System.Net.WebClient())
            {
                try
                {
                    // This first request is used only to read ContentLength; its response is
                    // closed at once.
                    webRequest = (HttpWebRequest)WebRequest.Create(sUpdLink);
                    webResponse = (HttpWebResponse)webRequest.GetResponse();

                    Int64 fileSize = webResponse.ContentLength;
                    webResponse.Close();

                    // A second request, through WebClient, carries the data actually saved.
                    strResponse = Client.OpenRead(sUpdLink);
                    strLocal = new FileStream(sFilePath, FileMode.Create, FileAccess.Write, FileShare.None);

                    int bytesSize = 0;
                    Byte[] downBuffer = new Byte[2048];

                    // Copies in 2048-byte chunks until Read returns 0.
                    while ((bytesSize = strResponse.Read(downBuffer, 0, downBuffer.Length)) > 0)
                    {
                        strLocal.Write(downBuffer, 0, bytesSize);
                        UpdateProgressCallback ucb = new UpdateProgressCallback(this.UpdateProgress);
                        // strLocal.Length is the total written so far; Invoke blocks until the UI
                        // thread has shown it.
                        this.Invoke(ucb, new object[] { strLocal.Length, fileSize });
                    }
                    // ContentLength is -1 when the server sends no length; reporting the written
                    // length as the total yields 100% and so the completion message.
                    if (fileSize < 0)
                        this.Invoke(new UpdateProgressCallback(this.UpdateProgress), new object[] { strLocal.Length, strLocal.Length });

                }
                catch (Exception)
                {
                    // A failed request or read ends the download as the stop button does. After a
                    // stop, or once the window is closed, there is nothing left to end.
                    if (this.IsHandleCreated)
                        this.BeginInvoke(new MethodInvoker(delegate { if (btnDownload.Tag.ToString() == "stop") btnDownload_Click(this, EventArgs.Empty); }));
                }
                finally
                {
                    // Runs after success, failure or stop, so the file handle is released in each
                    // case.
                    if (strResponse != null) strResponse.Close();
                    if (strLocal != null) strLocal.Close();
                }
            }
            
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls at their fixed positions and sets the button Tag to "down". The
        /// label inside the button shares its click and hover handlers, so clicks on the text act
        /// like clicks on the panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdate));
            this.grbProgress = new System.Windows.Forms.GroupBox();
            this.prgDownload = new ProgressBar();
            this.btnDownload = new System.Windows.Forms.Panel();
            this.lbbtnDownload = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.lbDesc = new System.Windows.Forms.Label();
            this.grbProgress.SuspendLayout();
            this.btnDownload.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            this.SuspendLayout();
            // 
            // grbProgress
            // 
            this.grbProgress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.grbProgress.Controls.Add(this.prgDownload);
            this.grbProgress.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.grbProgress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.grbProgress.Location = new System.Drawing.Point(12, 116);
            this.grbProgress.Name = "grbProgress";
            this.grbProgress.Size = new System.Drawing.Size(375, 52);
            this.grbProgress.TabIndex = 36;
            this.grbProgress.TabStop = false;
            this.grbProgress.Text = "Процесс обновления (0%)";
            // 
            // prgDownload
            // 
            this.prgDownload.Location = new System.Drawing.Point(6, 23);
            this.prgDownload.Name = "prgDownload";
            this.prgDownload.Size = new System.Drawing.Size(363, 23);
            this.prgDownload.Step = 3;
            this.prgDownload.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.prgDownload.TabIndex = 0;
            // 
            // btnDownload
            // 
            this.btnDownload.Controls.Add(this.lbbtnDownload);
            this.btnDownload.Location = new System.Drawing.Point(207, 88);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(180, 22);
            this.btnDownload.TabIndex = 35;
            this.btnDownload.Tag = "down";
            this.btnDownload.MouseLeave += new System.EventHandler(this.btnDownload_MouseLeave);
            this.btnDownload.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnDownload_MouseMove);
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // lbbtnDownload
            // 
            this.lbbtnDownload.AutoSize = true;
            this.lbbtnDownload.BackColor = System.Drawing.Color.Transparent;
            this.lbbtnDownload.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbbtnDownload.ForeColor = System.Drawing.Color.White;
            this.lbbtnDownload.Location = new System.Drawing.Point(57, 5);
            this.lbbtnDownload.Name = "lbbtnDownload";
            this.lbbtnDownload.Size = new System.Drawing.Size(67, 13);
            this.lbbtnDownload.TabIndex = 0;
            this.lbbtnDownload.Text = "Загрузить";
            this.lbbtnDownload.MouseLeave += new System.EventHandler(this.btnDownload_MouseLeave);
            this.lbbtnDownload.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnDownload_MouseMove);
            this.lbbtnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = Properties.Resources.close_normal;
            this.btnClose.Location = new System.Drawing.Point(343, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(44, 16);
            this.btnClose.TabIndex = 34;
            this.btnClose.TabStop = false;
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseMove);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lbDesc
            // 
            this.lbDesc.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbDesc.Location = new System.Drawing.Point(12, 42);
            this.lbDesc.Name = "lbDesc";
            this.lbDesc.Size = new System.Drawing.Size(375, 43);
            this.lbDesc.TabIndex = 37;
            this.lbDesc.Text = "Выпущена новая версия программы! Для дальнейшей работы необходимо скачать и устан" +
                "овить обновление. \r\nИнструкция по установке обновления находится в архиве.";
            // 
            // frmUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.ClientSize = new System.Drawing.Size(399, 181);
            this.Controls.Add(this.grbProgress);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lbDesc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Обновление программы";
            this.Load += new System.EventHandler(this.frmUpdate_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmUpdate_MouseDown);
            this.Resize += new System.EventHandler(this.frmUpdate_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmUpdate_MouseMove);
            this.grbProgress.ResumeLayout(false);
            this.btnDownload.ResumeLayout(false);
            this.btnDownload.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
