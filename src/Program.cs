/*
 * Starts the application. It generates the machine code into General.PID and asks the server
 * whether an update exists for the running version. It then writes bundled libraries and documents
 * next to the executable and checks registration before the main form opens. Registration is first
 * checked for PID. If the server still reports it unregistered, the owner identifier is read from
 * an encrypted install file, confirmed with the server and stored in General.OID, and the scanner
 * registration dialog decides whether frmMain runs. The splash form is disposed on each exit path
 * after it appears.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace BrideFen
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must be called before any window is created, because WinForms throws if the text
            // rendering default changes after a window exists.
            Application.SetCompatibleTextRenderingDefault(false);

            //Если ошибка генерации кода программы - завершение работы
            if (!General.mfGenPC_Key(ref General.PID))
            {
                // PID is filled by reference, and the registration queries below send it, so the
                // program stops here before any window appears.
                MessageBox.Show("Невозможно сгенерировать код программы!",
                                "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            int iRes = 0;//Код ошибки
            string sVer = Application.ProductVersion; //Текущая версия ПО
            // A null result means no update package applies to this version. Otherwise element 0
            // is the new version and element 1 the download link, as the update dialog reads them.
            // The code written to iRes is not examined here and is reset before the registration
            // check.
            string[] sUpdate = General.mfSVR_GetUpdate(sVer, ref iRes);//Получить данные об обновлении

            //Отобразить окно заставки
            frmSplash sf = new frmSplash();
            // Shown non-modally, so the startup steps below continue while it is on screen.
            sf.Show();

            //Если определен пакет обновления для данной версии
            if (sUpdate != null)
            {
                //Отобразить окно обновления
                sf.Dispose();
                frmUpdate fup;
                fup = new frmUpdate();
                fup.sUpdLink = sUpdate[1];
                fup.sNewVer = sUpdate[0];
                fup.ShowDialog();
                // The update dialog replaces the normal start, and the application exits after it
                // closes, whatever the user chose.
                return;//Завершить работу программы
            }

            //Проверить фаилы установки и при необходимости создать
            if (!File.Exists(Application.StartupPath + @"\ICSharpCode.SharpZipLib.dll"))
            {
                // Each of the four resource files is written from its embedded copy only when the
                // file is missing. An existing file, even an older one, is kept, since
                // FileMode.Create would otherwise truncate it.
                byte[] bZipLib = Properties.Resources.ICSharpCode_SharpZipLib;
                FileStream stZipLib = new FileStream(Application.StartupPath + @"\ICSharpCode.SharpZipLib.dll", FileMode.Create, FileAccess.Write);
                stZipLib.Write(bZipLib, 0, bZipLib.Length);
                stZipLib.Close();
            }

            if (!File.Exists(Application.StartupPath + @"\XPTable.dll"))
            {
                byte[] bXPTable = Properties.Resources.XPTable;
                FileStream stXPTable = new FileStream(Application.StartupPath + @"\XPTable.dll", FileMode.Create, FileAccess.Write);
                stXPTable.Write(bXPTable, 0, bXPTable.Length);
                stXPTable.Close();
            }

            if (!File.Exists(Application.StartupPath + @"\BrideFen.chm"))
            {
                byte[] bManual = Properties.Resources.Manual;
                FileStream stManual = new FileStream(Application.StartupPath + @"\BrideFen.chm", FileMode.Create, FileAccess.Write);
                stManual.Write(bManual, 0, bManual.Length);
                stManual.Close();
            }

            if (!File.Exists(Application.StartupPath + @"\README!!!.txt"))
            {
                byte[] bReadMe = Properties.Resources.README;
                FileStream stReadMe = new FileStream(Application.StartupPath + @"\README!!!.txt", FileMode.Create, FileAccess.Write);
                stReadMe.Write(bReadMe, 0, bReadMe.Length);
                stReadMe.Close();
            }


            //****************************************
            //Проверить регистрацию синхр. программы
            iRes = 0;
            // First registration query for this machine's PID. On failure iRes selects the case: 0
            // opens pre-registration, 101 means the request could not be sent, and any other value
            // is treated as an unknown error.
            if (!General.mfSVR_CheckReg(General.PID, ref iRes))
            {
                switch (iRes)
                {
                    case 0:
                        frmPreReg prf;
                        prf = new frmPreReg();
                        sf.Dispose();
                        // Cancel ends the program, while any other result falls through to the
                        // second query below.
                        if (prf.ShowDialog() == DialogResult.Cancel)
                        {
                            return;
                        }
                        break;
                    case 101:
                        MessageBox.Show("Невозможно отправить запрос на сервер! Проверьте соединение.",
                                        "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        sf.Dispose();
                        return;
                    default:
                        MessageBox.Show("Неизвестная ошибка! Попробуйте позже.",
                                      "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        sf.Dispose();
                        return;
                }
            }

            // The server is queried again whether the first check passed or the pre-registration
            // dialog closed. Success here skips straight to the main form at the end of the
            // method, and failure with code 0 moves on to the install file.
            if (!General.mfSVR_CheckReg(General.PID, ref iRes))
            {
                switch (iRes)
                {
                    case 0:
                        //****************************************
                        //Прочитать регистрационную запись программы обработки
                        string sInstFile = "bridefen.install";
                        string sOID = "";
                        //Прочитать и раскодировать фаил установки
                        //================================
                        try
                        {
                            // The name is relative, so the file is looked up in the current
                            // working directory, not in Application.StartupPath where the resource
                            // files were written. Any exception while opening or reading lands in
                            // the catch below.
                            FileStream finst = new FileStream(sInstFile, FileMode.Open, FileAccess.Read);
                            byte[] filebuf = new byte[finst.Length];
                            finst.Read(filebuf, 0, filebuf.Length);
                            finst.Close();

                            System.Text.Decoder decoder = System.Text.Encoding.UTF8.GetDecoder();
                            // The whole buffer is decoded as UTF-8 into a char array sized by
                            // GetCharCount beforehand.
                            int charCount = decoder.GetCharCount(filebuf, 0, filebuf.Length);
                            char[] chars = new char[charCount];
                            decoder.GetChars(filebuf, 0, filebuf.Length, chars, 0);
                            sOID = new string(chars);
                        }
                        catch
                        {
                            MessageBox.Show("Файл установки отсутствует или поврежден! Попробуйте скачать программу у другого владельца.",
                                            "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            sf.Dispose();
                            return;
                        }
                        // Two decryption passes with different keys, applied in this order, turn
                        // the file text into the owner identifier.
                        sOID = Crypt.Decrypt(sOID, "Install File");
                        sOID = Crypt.Decrypt(sOID, "BrideFen Program Install File");

                        //Проверить валидность файла
                        if (sOID.Length != 64)
                        {
                            // Only a decrypted result of exactly 64 characters is accepted, so a
                            // result of 63 or 65 characters ends the program with this message.
                            MessageBox.Show("Файл установки поврежден! Попробуйте скачать программу у другого владельца.",
                                            "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            sf.Dispose();
                            return;

                        }

                        //Далее продолжаем работать
                        //================================
                        if (!General.mfSVR_CheckReg(sOID, ref iRes))
                        //Проверить регистрацию
                        {
                            // Here code 0 means the server does not know this owner identifier.
                            // Every branch of this switch leads to the splash being disposed and
                            // the method returning.
                            switch (iRes)
                            {
                                case 0:
                                    MessageBox.Show("Владелец программы не найден! Попробуйте скачать программу у другого владельца.",
                                                    "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                case 101:
                                    MessageBox.Show("Невозможно отправить запрос на сервер! Проверьте соединение.",
                                                    "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                default:
                                    MessageBox.Show("Неизвестная ошибка! Попробуйте позже.",
                                                    "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                            }
                            sf.Dispose();
                            return;
                        }
                        
                        //Если зарегистрирована
                        General.OID = sOID;
                        // General.OID is assigned only after the server has confirmed sOID.
                        sf.Dispose();

                        //Запрос на регистрацию сканеров
                        frmReg frg;
                        frg = new frmReg();
                        // Any result except Cancel starts the main form. Once it closes, the
                        // method returns through the dispose below, so the final Application.Run
                        // is not reached on this path.
                        DialogResult dr = frg.ShowDialog();
                        if (dr != DialogResult.Cancel)
                        {
                            //Запуск программы
                            Application.Run(new frmMain());
                        }

                        break;
                    case 101:
                        MessageBox.Show("Невозможно отправить запрос на сервер! Проверьте соединение.",
                                        "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    default:
                        MessageBox.Show("Неизвестная ошибка! Попробуйте позже.",
                                        "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
                // Reached after the main form closes or after an error message from this second
                // check.
                sf.Dispose();
                return;
            }


            //Запрос регистрации выполнен
            sf.Dispose();
            // Only reached when the second registration query for PID succeeds.
            Application.Run(new frmMain());

        }
    }
}
