/*
 * A borderless, skinned first-run dialog that lets the user choose registration or account
 * recovery and reports the choice through DialogResult. On Load, mfDrawWindow paints the form
 * background from a skin image and mfDrawButton paints the two panels that serve as buttons. The
 * mouse handlers then repaint those panels with a hover or normal image, swap the close image, and
 * drag the window using the point stored at mouse down. Registration returns Yes and the close
 * button returns Cancel. Recovery reads and decrypts a file, asks for login data and a captcha,
 * calls the server, and returns Ignore after success or when the file dialog is cancelled.
 */
namespace BrideFen
{
    partial class frmPreReg
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only when called from Dispose() rather than from a
            // finalizer; base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code

        /// <summary>
        /// Drag anchor: the cursor position in form client coordinates at the last mouse press on
        /// the form. It stays Point.Empty until the first press.
        /// </summary>
        private System.Drawing.Point clickPoint = System.Drawing.Point.Empty;

        private void frmPreReg_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only the form's own MouseDown is wired here, so presses that land on the panels or
            // the close button do not update the anchor.
            clickPoint = new System.Drawing.Point(e.X, e.Y);
        }

        private void frmPreReg_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Moves the window on every mouse move while the left button is held, which gives a
            // drag without a title bar.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
                MoveInternal(e.X, e.Y);
        }

        private void MoveInternal(int x, int y)
        {
            int locX, locY;
            // Example: the form is at (100,100), the press was at (20,10), and the cursor moves to
            // (25,12), so the new location is (105,102). The form follows the cursor, so the
            // cursor returns to the anchor in client coordinates and each step adds only the
            // latest small delta.
            locX = this.Location.X + (x - this.clickPoint.X);
            locY = this.Location.Y + (y - this.clickPoint.Y);
            // BoundsSpecified.Location makes SetBounds ignore the zero width and height, so only
            // the position changes.
            this.SetBounds(locX, locY, 0, 0, System.Windows.Forms.BoundsSpecified.Location);
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        public frmPreReg()
        {
            InitializeComponent();
        }

        #region Mouse Action
        private void btnClose_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // MouseMove fires repeatedly while hovering, so the hover image is reassigned on each
            // move until MouseLeave restores the normal one.
            this.btnClose.BackgroundImage = global::BrideFen.Properties.Resources.close_move;
        }


        private void btnClose_MouseLeave(object sender, System.EventArgs e)
        {
            this.btnClose.BackgroundImage = global::BrideFen.Properties.Resources.close_normal;
        }

        /// <summary>
        /// Each Draw* handler accepts either a button panel or the label inside it. The direct cast
        /// throws for a label, and the catch then takes the label's parent, so hovering over the
        /// text repaints the whole panel.
        /// </summary>
        private void DrawDark_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.Panel panel;
            try
            {
                panel = (System.Windows.Forms.Panel)sender;
            }
            catch
            {
                panel = (System.Windows.Forms.Panel)((System.Windows.Forms.Label)sender).Parent;
            }

            // Repaints with the image used while the cursor is over the button; the matching
            // MouseLeave handler restores the other image of the same colour.
            this.mfDrawButton(panel, global::BrideFen.Properties.Resources.dark_btn_m);
        }

        private void DrawDark_MouseLeave(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Panel panel;
            try
            {
                panel = (System.Windows.Forms.Panel)sender;
            }
            catch
            {
                panel = (System.Windows.Forms.Panel)((System.Windows.Forms.Label)sender).Parent;
            }

            this.mfDrawButton(panel, global::BrideFen.Properties.Resources.dark_btn_n);
        }

        /// <summary>
        /// Wired in the designer to btnReg and its label, so the registration button shows the
        /// green hover image.
        /// </summary>
        private void DrawGreen_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.Panel panel;
            try
            {
                panel = (System.Windows.Forms.Panel)sender;
            }
            catch
            {
                panel = (System.Windows.Forms.Panel)((System.Windows.Forms.Label)sender).Parent;
            }

            this.mfDrawButton(panel, global::BrideFen.Properties.Resources.green_btn_m);
        }

        private void DrawGreen_MouseLeave(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Panel panel;
            try
            {
                panel = (System.Windows.Forms.Panel)sender;
            }
            catch
            {
                panel = (System.Windows.Forms.Panel)((System.Windows.Forms.Label)sender).Parent;
            }

            // Restores the same image that frmPreReg_Load first paints on btnReg.
            this.mfDrawButton(panel, global::BrideFen.Properties.Resources.green_btn_n);
        }

        private void DrawRed_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.Panel panel;
            try
            {
                panel = (System.Windows.Forms.Panel)sender;
            }
            catch
            {
                panel = (System.Windows.Forms.Panel)((System.Windows.Forms.Label)sender).Parent;
            }

            this.mfDrawButton(panel, global::BrideFen.Properties.Resources.red_btn_m);
        }

        private void DrawRed_MouseLeave(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Panel panel;
            try
            {
                panel = (System.Windows.Forms.Panel)sender;
            }
            catch
            {
                panel = (System.Windows.Forms.Panel)((System.Windows.Forms.Label)sender).Parent;
            }

            this.mfDrawButton(panel, global::BrideFen.Properties.Resources.red_btn_n);
        }

        /// <summary>
        /// Wired in the designer to btnRecover and its label, so the recovery button shows the
        /// yellow hover image.
        /// </summary>
        private void DrawYellow_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.Panel panel;
            try
            {
                panel = (System.Windows.Forms.Panel)sender;
            }
            catch
            {
                panel = (System.Windows.Forms.Panel)((System.Windows.Forms.Label)sender).Parent;
            }

            this.mfDrawButton(panel, global::BrideFen.Properties.Resources.yellow_btn_m);
        }

        private void DrawYellow_MouseLeave(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Panel panel;
            try
            {
                panel = (System.Windows.Forms.Panel)sender;
            }
            catch
            {
                panel = (System.Windows.Forms.Panel)((System.Windows.Forms.Label)sender).Parent;
            }

            // Restores the same image that frmPreReg_Load first paints on btnRecover.
            this.mfDrawButton(panel, global::BrideFen.Properties.Resources.yellow_btn_n);
        }

        #endregion

        /// <summary>
        /// Преорисовка панели по заданному ресурсу.
        /// </summary>
        /// <param name="destPanel">Панель, которая будет перерисована.</param>
        /// <param name="imgSrc">Ресурс для отрисовки.</param>
        private void mfDrawButton(System.Windows.Forms.Panel destPanel, System.Drawing.Image imgSrc)
        {
            // Tile wrap mode stops GDI+ from fading the edges of stretched pieces toward
            // transparent, which would otherwise leave faint seams between the nine slices drawn
            // below.
            System.Drawing.Imaging.ImageAttributes imgAttr = new System.Drawing.Imaging.ImageAttributes();
            imgAttr.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Tile);

            int destWidth = destPanel.Width;
            int destHeight = destPanel.Height;

            // Nine-slice layout with a 3-pixel border. The corners are copied 1:1, the edge strips
            // stretch along one axis, and the centre stretches along both, so the source image can
            // be any size larger than 6x6. Example for btnReg (287x26): four 3x3 corners, left and
            // right strips 3x20, top and bottom strips 281x3, and a 281x20 centre.
            int destBorder = 3;

            int srcWidth = imgSrc.Width;
            int srcHeight = imgSrc.Height;

            // A new bitmap the size of the panel is created on every call and becomes the panel's
            // background, so a hover repaint rebuilds the whole image.
            System.Drawing.Bitmap destPanelBack = new System.Drawing.Bitmap(destWidth, destHeight);
            System.Drawing.Graphics imgGrp = System.Drawing.Graphics.FromImage(destPanelBack);

            //Левый Верхний
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, destBorder, destBorder);
            imgGrp.DrawImage(imgSrc, rect, 0, 0, destBorder, destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            //Левый Нижний
            rect = new System.Drawing.Rectangle(0, destHeight - destBorder, destBorder, destBorder);
            // Source rectangles are measured from the source image's own right and bottom edges,
            // while destination rectangles use the panel size. This lets the slice scale to any
            // panel.
            imgGrp.DrawImage(imgSrc, rect, 0, srcHeight - destBorder, destBorder, destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            //Левый
            rect = new System.Drawing.Rectangle(0, destBorder, destBorder, destHeight - destBorder - destBorder);
            imgGrp.DrawImage(imgSrc, rect, 0, destBorder, destBorder, srcHeight - destBorder - destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);

            //Правый Верхний
            rect = new System.Drawing.Rectangle(destWidth - destBorder, 0, destBorder, destBorder);
            imgGrp.DrawImage(imgSrc, rect, srcWidth - destBorder, 0, destBorder, destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            //Правый Нижний
            rect = new System.Drawing.Rectangle(destWidth - destBorder, destHeight - destBorder, destBorder, destBorder);
            imgGrp.DrawImage(imgSrc, rect, srcWidth - destBorder, srcHeight - destBorder, destBorder, destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            //Правый
            rect = new System.Drawing.Rectangle(destWidth - destBorder, destBorder, destBorder, destHeight - destBorder - destBorder);
            imgGrp.DrawImage(imgSrc, rect, srcWidth - destBorder, destBorder, destBorder, srcHeight - destBorder - destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);

            //Верхний
            rect = new System.Drawing.Rectangle(destBorder, 0, destWidth - destBorder - destBorder, destBorder);
            imgGrp.DrawImage(imgSrc, rect, destBorder, 0, srcWidth - destBorder - destBorder, destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            //Нижний
            rect = new System.Drawing.Rectangle(destBorder, destHeight - destBorder, destWidth - destBorder - destBorder, destBorder);
            imgGrp.DrawImage(imgSrc, rect, destBorder, srcHeight - destBorder, srcWidth - destBorder - destBorder, destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            //Центр
            rect = new System.Drawing.Rectangle(destBorder, destBorder, destWidth - destBorder - destBorder, destHeight - destBorder - destBorder);
            imgGrp.DrawImage(imgSrc, rect, destBorder, destBorder, srcWidth - destBorder - destBorder, srcHeight - destBorder - destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);

            // The bitmap is assigned only after all nine pieces are drawn, so the panel never
            // shows a partly drawn background.
            destPanel.BackgroundImage = destPanelBack;

            imgGrp.Dispose();
            imgAttr.Dispose();
        }
        /// <summary>
        /// Преорисовка формы по заданному ресурсу.
        /// </summary>
        /// <param name="destWnd">Окно, которое будет перерисовано.</param>
        /// <param name="imgSrc">Ресурс для отрисовки.</param>
        private void mfDrawWindow(System.Windows.Forms.Form destWnd, System.Drawing.Image imgSrc)
        {
            System.Drawing.Imaging.ImageAttributes imgAttr = new System.Drawing.Imaging.ImageAttributes();
            imgAttr.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Tile);

            int destWidth = destWnd.Width;
            int destHeight = destWnd.Height;

            // Same nine-slice idea, but with uneven fixed margins in both source and destination:
            // 6 pixels on the left and bottom, a 28-pixel top band and a 53-pixel right column.
            // Both the source image and the form must exceed 59x34 for the middle strips to have
            // positive size.
            int destBorder = 6;

            int srcWidth = imgSrc.Width;
            int srcHeight = imgSrc.Height;

            System.Drawing.Bitmap destBack = new System.Drawing.Bitmap(destWidth, destHeight);
            System.Drawing.Graphics imgGrp = System.Drawing.Graphics.FromImage(destBack);
            // Starts from a fully transparent bitmap, so any area the slices leave uncovered stays
            // transparent instead of black.
            imgGrp.Clear(System.Drawing.Color.Transparent);

            //Левый Верхний
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, destBorder, 28);
            imgGrp.DrawImage(imgSrc, rect, 0, 0, destBorder, 28, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            //Левый Нижний
            rect = new System.Drawing.Rectangle(0, destHeight - destBorder, destBorder, destBorder);
            imgGrp.DrawImage(imgSrc, rect, 0, srcHeight - destBorder, destBorder, destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            //Левый
            rect = new System.Drawing.Rectangle(0, 28, destBorder, destHeight - 28 - destBorder);
            imgGrp.DrawImage(imgSrc, rect, 0, 28, destBorder, srcHeight - 28 - destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);

            //Правый Верхний
            rect = new System.Drawing.Rectangle(destWidth - 53, 0, 53, 28);
            // Example for a 311x110 form: the top-right block is drawn at x=258 with size 53x28,
            // the top strip spans x=6..257, and the centre is 252x76 (110 - 28 - 6).
            imgGrp.DrawImage(imgSrc, rect, srcWidth - 53, 0, 53, 28, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            //Правый Нижний
            rect = new System.Drawing.Rectangle(destWidth - 53, destHeight - destBorder, 53, destBorder);
            imgGrp.DrawImage(imgSrc, rect, srcWidth - 53, srcHeight - destBorder, 53, destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            //Правый
            rect = new System.Drawing.Rectangle(destWidth - 53, 28, 53, destHeight - 28 - destBorder);
            imgGrp.DrawImage(imgSrc, rect, srcWidth - 53, 28, 53, srcHeight - 28 - destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);

            //Верхний
            rect = new System.Drawing.Rectangle(destBorder, 0, destWidth - 53 - destBorder, 28);
            imgGrp.DrawImage(imgSrc, rect, destBorder, 0, srcWidth - 53 - destBorder, 28, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            //Нижний
            rect = new System.Drawing.Rectangle(destBorder, destHeight - destBorder, destWidth - 53 - destBorder, destBorder);
            imgGrp.DrawImage(imgSrc, rect, destBorder, srcHeight - destBorder, srcWidth - 53 - destBorder, destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            //Центр
            rect = new System.Drawing.Rectangle(destBorder, 28, destWidth - 53 - destBorder, destHeight - 28 - destBorder);
            imgGrp.DrawImage(imgSrc, rect, destBorder, 28, srcWidth - 53 - destBorder, srcHeight - 28 - destBorder, System.Drawing.GraphicsUnit.Pixel, imgAttr);

            //Текст в форме
            System.Drawing.Font font = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Bold);
            // Draws the form's Text twice, first in dark blue offset one pixel down and right,
            // then in white on top, which gives the caption a drop shadow.
            imgGrp.DrawString(destWnd.Text, font, System.Drawing.Brushes.DarkBlue, new System.Drawing.PointF(7, 6));
            imgGrp.DrawString(destWnd.Text, font, System.Drawing.Brushes.White, new System.Drawing.PointF(6, 5));
            destWnd.BackgroundImage = destBack;
            imgGrp.Dispose();
            font.Dispose();
            imgAttr.Dispose();
        }

        /// <summary>
        /// Вызывается при загрузке окна.
        /// </summary>
        /// <param name="sender">Источник сообщения.</param>
        /// <param name="e">Параметры события.</param>
        private void frmPreReg_Load(object sender, System.EventArgs e)
        {
            // Load runs before the form is first shown. The window skin and both button skins are
            // painted here so the first frame already uses the custom look instead of the plain
            // designer colours.
            this.mfDrawWindow(this, global::BrideFen.Properties.Resources.wnd);
            this.mfDrawButton(this.btnReg, global::BrideFen.Properties.Resources.green_btn_n);
            this.mfDrawButton(this.btnRecover, global::BrideFen.Properties.Resources.yellow_btn_n);
        }

        private void frmPreReg_Resize(object sender, System.EventArgs e)
        {
            // Pins the close image to the top-right corner, 8 pixels in from the right edge. With
            // the designer width of 311 and image width 44, Left becomes 259.
            this.btnClose.Top = 1;
            this.btnClose.Left = this.Width - this.btnClose.Width - 8;
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Cancel tells the caller the user dismissed the dialog without choosing registration
            // or recovery.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            this.Close();
        }

        private void btnRecover_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog od = new System.Windows.Forms.OpenFileDialog();
            string path = "recovery.screc";

            od.FileName = path;
            od.Filter = "Recovery Account File (*.screc)|*.screc";

            //Для сборки проверочного компьютерного кода
            string pc_key = "";
            // The value is filled through ref before the file dialog opens, so it is computed even
            // if the user then cancels.
            General.mfGenPC_Key(ref pc_key);

            if (od.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                // A cancelled file dialog closes this form with Ignore, the same result a
                // completed recovery returns.
                this.DialogResult = System.Windows.Forms.DialogResult.Ignore;

                this.Close();

                return;
            }
            else
                path = od.FileName;

            string rs = "";

            //Загружаем строку для восстановления
            try
            {
                // Reads the entire file into memory and decodes it as UTF-8 text. If opening,
                // reading or decoding throws, the user sees an error and the form stays open so
                // they can try again.
                System.IO.FileStream file_io = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                byte[] byData = new byte[file_io.Length];
                file_io.Read(byData, 0, byData.Length);
                file_io.Close();

                System.Text.Decoder d = System.Text.Encoding.UTF8.GetDecoder();
                int charCount = d.GetCharCount(byData, 0, byData.Length);
                char[] charData = new char[charCount];
                d.GetChars(byData, 0, byData.Length, charData, 0);
                rs = new System.String(charData);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Файл восстановления отсутствует или поврежден!", "BrideFen", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            //Дешифруем
            rs = Crypt.Decrypt(rs, "Recovery Account File");
            rs = Crypt.Decrypt(rs, "BackUP Recovery Account File");

            //Запрашиваем данные акка
            frmLogin f = new frmLogin();
            // The login dialog is opened in mode 1 and disposed right after it closes. Only a Yes
            // result continues the recovery; any other result returns and leaves this form open.
            f.intMode = 1;
            System.Windows.Forms.DialogResult dLogin = f.ShowDialog();
            f.Dispose();
            if (dLogin == System.Windows.Forms.DialogResult.Yes)
            {
                //Получаем сессионый ключ
                frmCaptcha f1 = new frmCaptcha();
                // The captcha dialog must also return Yes; otherwise recovery stops quietly with
                // this form still open.
                if (f1.ShowDialog() != System.Windows.Forms.DialogResult.Yes)
                {
                    f1.Dispose();
                    return;
                }

                // sKey is read before f1.Dispose so the session key is taken while the dialog
                // object is still valid.
                string SessionKey = f1.sKey;

                f1.Dispose();

                int err = 0;

                // err is filled through ref when the server call fails. Code 2 gets the captcha
                // message and any other code gets the login or recovery file message. In both
                // cases the method returns with the form open, so the whole sequence can be
                // retried.
                if (!General.mfSVR_Recovery(rs, pc_key, SessionKey, ref err))
                {
                    switch (err)
                    {
                        case 2:
                            System.Windows.Forms.MessageBox.Show("Неверно введен код с картинки!", "BrideFen", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            break;
                        default:
                            System.Windows.Forms.MessageBox.Show("Неверный введены Логин или Пароль, либо выбран не тот файл восстановления!", "BrideFen", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            break;
                    }

                    return;
                }

                System.Windows.Forms.MessageBox.Show("Восстановление аккаунта успешно завершено!", "Восстановление - BrideFen", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                // Ignore after a successful recovery tells the caller that the account already
                // exists, so registration is not needed.
                this.DialogResult = System.Windows.Forms.DialogResult.Ignore;

                this.Close();
            }
        }

        private void btnReg_Click(object sender, System.EventArgs e)
        {
            // Yes only reports that the user chose registration; this form does not register
            // anything itself.
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;

            this.Close();
        }

        #endregion
    }
}
