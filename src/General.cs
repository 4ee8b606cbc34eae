/*
 * Wraps a set of form-encoded HTTP POST calls to one server and turns each plain-text reply into a
 * return value, plus a numeric code passed back through a ref parameter. Most calls build their
 * body from the static PID, usr_LOGIN, usr_PASS and SID fields, so callers must fill those before
 * making them. The password is never put in a body as typed; MD5Hash is applied each time. Any
 * exception during the exchange becomes code 101, and a reply of the form "#err_NNN" becomes NNN.
 * The rest of the code maps order status and license numbers to images and captions, adds files to
 * a ZIP archive and derives a hardware key from WMI data.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Net;
using BrideFen.Properties;
using ICSharpCode.SharpZipLib.Zip;
using System.Management;
using System.Security.Cryptography;

namespace BrideFen
{
    /// <summary>
    /// Static-only holder for the shared session values and the server, display and local helpers;
    /// nothing here is per-instance, so every caller sees and changes the same fields.
    /// </summary>
    class General
    {
        //Адрес основного сервера
        public const string SERVER_HOST = "license-hub.example";

        //Скрипт проверки одноразового контрольного кода
        public const string CAPCHA_SCRIPT = "/support/capcha.php";

        //Вызов справки
        [DllImport("hhctrl.ocx", CharSet = CharSet.Auto)]
        public static extern void HtmlHelp(IntPtr hWndCaller,
                                          string pszFile,
                                          int uCommand,
                                          int dwData);

        //Параметры пользователя
        public static string SID = "";
        /// <summary>
        /// Sent as the p_k field by the calls that act for the logged-in user. mfSVR_CheckReg and
        /// mfSVR_Recovery take their key as an argument instead, and mfSVR_GetUpdate sends no key.
        /// </summary>
        public static string PID = "";
        public static string OID = "";
        /// <summary>
        /// Sent as the n_m field by the calls that do not take a login argument. It is placed in
        /// the body without URL encoding.
        /// </summary>
        public static string usr_LOGIN = "";
        /// <summary>
        /// Kept as typed and hashed again on every request. MD5Hash encodes with Encoding.Default,
        /// so for non-ASCII characters the digest depends on the system code page. A null value
        /// makes MD5Hash throw while the body is being built, which happens before each method's
        /// try block, so the caller gets the exception rather than code 101.
        /// </summary>
        public static string usr_PASS = "";

#region Получение данных с сервера


        //Получить обновления
        public static string[] mfSVR_GetUpdate(string sCurrVers, ref int iRes)
        {
            // Both objects are declared outside the try block so that the finally block can still
            // reach them when the request fails part way.
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // Only the version string is sent; no login, password or PC key goes with this call,
            // so it works before any user data is set.
            sParams = "op=get.pr.vers&v_r=" + sCurrVers;
            try
            {
                // ContentLength must be the byte count of this UTF-8 buffer, not the string
                // length. For example, a Cyrillic letter counts as one character but takes two
                // bytes.
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                // The body has to be written in full before GetResponse, which sends the request
                // and waits for the reply. An HTTP error status makes GetResponse throw
                // WebException, which lands in the catch block as code 101.
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                string[] mRes;                              //Прочитанные поля

                // String.Split never returns an empty array. A reply with no '|' gives a
                // one-element array, and an empty reply gives one empty string, so the Length > 0
                // test below always passes. For example, "2.1|notes" gives two fields.
                mRes = sResponse.Split('|');                //Получили и распарсили ответ

                // The reply is lowercased before comparing, so "False" and "FALSE" also return
                // null. In that case iRes keeps whatever value the caller passed in.
                if (sResponse.ToLower() == "false")         //Ответ False
                {
                    return null;
                }
                if (mRes.Length > 0)
                {
                    return mRes;
                }
                return null;
            }
            catch (Exception)
            {
                // This is the only place this method sets iRes. A caller that needs to tell a
                // "false" reply from a network failure should reset iRes before the call.
                iRes = 101;
                return null;
            }
            finally
            {
                // Cleanup failures are swallowed so that they cannot replace the value already
                // chosen by the return statements above.
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Восстановление ключа
        public static bool mfSVR_Recovery(string sOld_PcKey,
                                          string sNew_PcKey,
                                          string sKey, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // Sends the old and new PC keys together with the stored login, the hashed stored
            // password, SID and the caller's key. The string is built before the try block, so
            // exceptions raised here reach the caller directly.
            sParams = "op=rec.pr.rg&p_k=" + sOld_PcKey + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS) + "&n_p_k=" + sNew_PcKey + "&s_i=" + SID + "&c_k=" + sKey;
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                // The whole reply must match one case exactly, after lowercasing. "#err_001" sets
                // 1, "#err_002" sets 2 and "#err_203" sets 203. Any other reply, including
                // "false", returns false and leaves iRes unchanged.
                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_002":
                        iRes = 2;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Получить список заказов
        public static string[] mfSVR_GetOrders(string mode, int filter, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // filter is written with int.ToString, so -1 is sent as "-1". mode is sent as given,
            // without encoding.
            sParams = "op=g.us.bs.o&p_k=" + PID + "&n_m=" + usr_LOGIN + "&m_e=" + mode + "&f_r=" + filter.ToString() + "&p_s=" + MD5Hash(usr_PASS);
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                // Order calls go to orders.php, while account and key calls go to regs.php. The
                // request and response handling is otherwise identical.
                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/orders.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                // Lines are split on '\n' only. If the server ends lines with "\r\n", every line
                // except the last keeps a trailing '\r', which callers must trim.
                string[] mRes = sResponse.Split('\n');       //Формируем массив строк заказов
                // Error codes are recognised only when they make up the entire reply. An error
                // text followed by a newline would not match and would be returned as a one-line
                // result.
                switch (sResponse.ToLower())
                {
                    case "false":
                        return null;
                    case "#err_001":
                        iRes = 1;
                        return null;
                    case "#err_202":
                        iRes = 202;
                        return null;
                    case "#err_203":
                        iRes = 203;
                        return null;
                }
                if (mRes.Length > 0)
                    return mRes;
                return null;
            }
            catch (Exception)
            {
                iRes = 101;
                return null;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Получить варианты ключей
        public static string[] mfSVR_GetKeyLevels(ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // Carries only the user's credentials and no SID or sKey. Read-only queries in this
            // file follow that pattern, while calls that change data also send s_i and c_k.
            sParams = "op=g.us.k.i&p_k=" + PID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS);
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                string[] mRes = sResponse.Split('|');       //Формируем массив полей
                // Unlike the list calls, this switch only records the code and falls through. The
                // decision to return is made by the field count below.
                switch (sResponse.ToLower())
                {
                    case "false":
                        break;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                // Exactly four '|'-separated fields are accepted. For example, "a|b|c|d" is
                // returned, while "false" or "#err_001" give one field and yield null. Three or
                // five fields also yield null, and iRes is not touched in that case.
                if (mRes.Length == 4)
                    return mRes;
                return null;
            }
            catch (Exception)
            {
                iRes = 101;
                return null;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Отправить новый заказ Клиентом
        public static bool mfSVR_NewOrder(string[] mParam, string sKey, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // Only mParam[0] is used, so the array needs at least one element. Because indexing
            // happens before the try block, a null or empty array throws to the caller instead of
            // setting 101.
            sParams = "op=n.ord.s.one&l_l=" + mParam[0] + "&p_k=" + PID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS) + "&s_i=" + SID + "&c_k=" + sKey;
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/orders.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_002":
                        iRes = 2;
                        break;
                    case "#err_003":
                        iRes = 3;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Отправить новый заказ Клиентом по операции 5
        public static bool mfSVR_FindSponsor_NewOrder(string[] mParam, string sKey, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // Reads mParam[0] and mParam[1], so the array must hold at least two elements. As
            // above, this is evaluated outside the try block.
            sParams = "op=ord.sp.ch&l_l=" + mParam[0] + "&l_o=" + mParam[1] + "&p_k=" + PID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS) + "&s_i=" + SID + "&c_k=" + sKey;
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/orders.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                // This call also recognises codes 5 and 6, in addition to the 1, 2, 3, 202 and 203
                // handled by mfSVR_NewOrder.
                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_002":
                        iRes = 2;
                        break;
                    case "#err_003":
                        iRes = 3;
                        break;
                    case "#err_005":
                        iRes = 5;
                        break;
                    case "#err_006":
                        iRes = 6;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Получить список сообщений к заказу
        public static string[] mfSVR_GetMessages(int iOrder, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // The order number is formatted with int.ToString and sent as o_i. The reply is
            // treated as one message per line.
            sParams = "op=g.ord.ms&p_k=" + PID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS) + "&o_i=" + iOrder.ToString();
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/orders.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                // This uses the same line split as mfSVR_GetOrders. An empty body yields a
                // one-element array holding "", which is returned rather than null.
                string[] mRes = sResponse.Split('\n');       //Формируем массив строк сообщений
                switch (sResponse.ToLower())
                {
                    case "false":
                        return null;
                    case "#err_001":
                        iRes = 1;
                        return null;
                    case "#err_202":
                        iRes = 202;
                        return null;
                    case "#err_203":
                        iRes = 203;
                        return null;
                }
                if (mRes.Length > 0)
                    return mRes;
                return null;
            }
            catch (Exception)
            {
                iRes = 101;
                return null;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Получить список Спонсоров
        public static string[] mfSVR_GetSponsors(ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // The sponsor list is requested from regs.php with credentials only, so it depends on
            // PID, usr_LOGIN and usr_PASS being set.
            sParams = "op=g.us.sp.i&p_k=" + PID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS);
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                // Each returned line is left for the caller to parse. A reply of exactly "false"
                // returns null without changing iRes.
                string[] mRes = sResponse.Split('\n');       //Формируем массив строк
                switch (sResponse.ToLower())
                {
                    case "false":
                        return null;
                    case "#err_001":
                        iRes = 1;
                        return null;
                    case "#err_202":
                        iRes = 202;
                        return null;
                    case "#err_203":
                        iRes = 203;
                        return null;
                }
                if (mRes.Length > 0)
                    return mRes;
                return null;
            }
            catch (Exception)
            {
                iRes = 101;
                return null;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Получить информацию о пользователе
        public static string[] mfSVR_GetUserInfo(string sUserID, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // sUserID selects the account to describe and goes in as u_k. The requester's own
            // credentials still authenticate the call.
            sParams = "op=g.us.i&p_k=" + PID + "&u_k=" + sUserID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS);
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                // The fields are split on '|'. Since Split never returns zero elements, any reply
                // other than the four listed strings is returned as an array.
                string[] mRes = sResponse.Split('|');       //Формируем массив полей
                switch (sResponse.ToLower())
                {
                    case "false":
                        return null;
                    case "#err_001":
                        iRes = 1;
                        return null;
                    case "#err_202":
                        iRes = 202;
                        return null;
                    case "#err_203":
                        iRes = 203;
                        return null;
                }
                if (mRes.Length > 0)
                    return mRes;
                return null;
            }
            catch (Exception)
            {
                iRes = 101;
                return null;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Активация лицензии
        public static bool mfSVR_Lic_Activate(int iOrder, string sKey, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // The order number, SID and the caller's key are all required by this call. A true
            // return means the server answered exactly "true".
            sParams = "op=ord.act.n.k&p_k=" + PID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS) + "&o_i=" + iOrder.ToString() + "&s_i=" + SID + "&c_k=" + sKey;
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/orders.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_002":
                        iRes = 2;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Установить состояние заказа
        public static bool mfSVR_SetOrderState(int iState, int iOrder, string sKey, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // iState is sent as n_s. The status helpers below give captions and images for -5
            // through 6; any other value gets null from them.
            sParams = "op=ord.s.n.st&p_k=" + PID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS) + "&o_i=" + iOrder.ToString() + "&n_s=" + iState.ToString() + "&s_i=" + SID + "&c_k=" + sKey;
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/orders.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_002":
                        iRes = 2;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Отправить сообщение
        public static bool mfSVR_SendOrderMess(int iOrder, string sMess, int mode, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // Only the message text is URL-encoded, so characters like '&' or '=' in it do not
            // split the form. For example, "a&b c" is sent as "a%26b+c".
            sParams = "op=ord.s.ms&p_k=" + PID + "&n_m=" + usr_LOGIN + "&m_d=" + mode.ToString() + "&p_s=" + MD5Hash(usr_PASS) + "&o_i=" + iOrder.ToString() + "&m_s=" + WebUtility.UrlEncode(sMess);
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/orders.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                // Unlike the other change calls, there is no case for "#err_002" here. That reply
                // returns false with iRes unchanged.
                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Сменить пароль
        public static bool mfSVR_ChangePass(string sNewPass, string sKey, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // Both the current password (from usr_PASS) and the new one are hashed before sending.
            // This method does not update usr_PASS, so later calls keep sending the old hash
            // unless the caller replaces the field.
            sParams = "op=ch.pr.ps&p_k=" + PID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS) + "&n_p_s=" + MD5Hash(sNewPass) + "&s_i=" + SID + "&c_k=" + sKey;
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_002":
                        iRes = 2;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Сменить дополнительные данные
        public static bool mfSVR_ChangeData(string sNewIcq, string sNewSkype, string sNewUrl, string sKey, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // Only the URL value is passed through WebUtility.UrlEncode. The other two values are
            // inserted as given.
            sParams = "op=ch.pr.d.a&p_k=" + PID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS) + "&n_i_q=" + sNewIcq + "&n_s_y=" + sNewSkype + "&n_u_l=" + WebUtility.UrlEncode(sNewUrl) + "&s_i=" + SID + "&c_k=" + sKey;
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_002":
                        iRes = 2;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Сменить WMZ-кошелек
        public static bool mfSVR_ChangeWMZ(string sNewWMZ, string sKey, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // The new value is inserted without encoding. The reply handling matches
            // mfSVR_ChangePass.
            sParams = "op=ch.pr.w.z&p_k=" + PID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS) + "&n_w_z=" + sNewWMZ + "&s_i=" + SID + "&c_k=" + sKey;
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_002":
                        iRes = 2;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Сменить E-Mail
        public static bool mfSVR_ChangeMail(string sNewMail, string sKey, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // The same pattern as mfSVR_ChangeWMZ, but the new value is sent in the n_m_l field.
            sParams = "op=ch.pr.ml&p_k=" + PID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS) + "&n_m_l=" + sNewMail + "&s_i=" + SID + "&c_k=" + sKey;
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_002":
                        iRes = 2;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Получить регистрационные данные
        public static string[] mfSVR_GetRegData(string sLogin, string sPass, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // Login and password come from the arguments rather than the static fields, so this
            // works before usr_LOGIN and usr_PASS are set. PID is still read from the static
            // field.
            sParams = "op=g.pr.r.dt&p_k=" + PID + "&n_m=" + sLogin + "&p_s=" + MD5Hash(sPass);
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                string[] mRes = sResponse.Split('|');       //Формируем массив полей
                switch (sResponse.ToLower())
                {
                    case "false":
                        break;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                // A result is returned only when the reply has exactly five '|'-separated fields.
                // For example, "a|b|c|d|e" passes, while any single-field error reply yields null
                // after iRes has been set by the switch.
                if (mRes.Length == 5)
                    return mRes;
                return null;
            }
            catch (Exception)
            {
                iRes = 101;
                return null;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Получить статистические данные по аккаунту
        public static string[] mfSVR_GetStatData(string sLogin, string sPass, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            sParams = "op=g.pr.st.dt&p_k=" + PID + "&n_m=" + sLogin + "&p_s=" + MD5Hash(sPass);
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                // These statistics arrive one value per line rather than '|'-separated, unlike
                // mfSVR_GetRegData.
                string[] mRes = sResponse.Split('\n');       //Формируем массив строк
                switch (sResponse.ToLower())
                {
                    case "false":
                        break;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                // Exactly four lines are required. "a\nb\nc\nd" passes, but the same text with a
                // trailing newline splits into five entries, the last empty, and returns null.
                if (mRes.Length == 4)
                    return mRes;
                return null;
            }
            catch (Exception)
            {
                iRes = 101;
                return null;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }


        //Проверить зарегистрирован ль ПК ключ
        public static bool mfSVR_CheckReg(string sPC_Key, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // Only the PC key is sent, with no login or password. This check can therefore run
            // before any account data exists.
            sParams = "op=ch.p.k&p_k=" + sPC_Key;
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }


        //Зарегистрировать новый аккаунт (атомарная операция)
        public static bool mfSVR_Reg(string[] parm, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // The array length is checked before anything is sent, and a wrong count returns code
            // 102 without a network call. A null array throws NullReferenceException here instead.
            if (parm.Length != 11)
            {
                iRes = 102;
                return false;
            }
            // The fields are taken by position: 0 and 1 are keys, 2 is the login, 3 is the
            // password (hashed), 4 is the email, 5 is the URL (encoded), 6 to 8 are contact and
            // wallet values, and 9 and 10 are SID and the check key.
            sParams = "op=n.rg.p.k&p_k=" + parm[0] +
                                    "&ow_k=" + parm[1] +
                                    "&n_m=" + parm[2] + //login
                                    "&p_s=" + MD5Hash(parm[3]) + //pass
                                    "&e_ml=" + parm[4] + //email
                                    "&u_l=" + WebUtility.UrlEncode(parm[5]) + //url
                                    "&i_q=" + parm[6] + //icq
                                    "&w_z=" + parm[7] + //wmz
                                    "&sk_p=" + parm[8] + //skype
                                    "&s_i=" + parm[9] +
                                    "&c_k=" + parm[10];
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                // Only this method and mfSVR_Login have a default case, which sets -1 for any
                // reply that is not recognised. "false" alone leaves iRes unchanged, so the caller
                // can tell the two apart only by presetting iRes.
                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_002":
                        iRes = 2;
                        break;
                    case "#err_006":
                        iRes = 6;
                        break;
                    case "#err_005":
                        iRes = 5;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                    case "false":
                        break;
                    default:
                        iRes = -1;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Аутентификация на сервере
        public static bool mfSVR_Login(string sLogin, string sPass, ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // The login and password are taken as arguments. This method does not copy them into
            // usr_LOGIN or usr_PASS, so a caller must store them before using the calls that read
            // those fields.
            sParams = "op=l.pr&p_k=" + PID + "&n_m=" + sLogin + "&p_s=" + MD5Hash(sPass);
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                switch (sResponse.ToLower())
                {
                    case "true":
                        iRes = 0;
                        return true;
                    case "#err_001":
                        iRes = 1;
                        break;
                    case "#err_002":
                        iRes = 2;
                        break;
                    case "#err_202":
                        iRes = 202;
                        break;
                    case "#err_203":
                        iRes = 203;
                        break;
                    case "false":
                        break;
                    default:
                        // -1 marks a reply outside the expected set, such as an HTML error page
                        // returned with a success status.
                        iRes = -1;
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                iRes = 101;
                return false;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

        //Получить структуру дерева подчиненных
        public static string[] mfSVR_GetTree(ref int iRes)
        {
            WebRequest oReq = null;
            WebResponse oRes = null;
            string sResponse = "";
            string sParams = "";
            // The subordinate tree is fetched with credentials only. The reply is split into
            // lines, one node per line, for the caller to rebuild.
            sParams = "op=g.us.tree&p_k=" + PID + "&n_m=" + usr_LOGIN + "&p_s=" + MD5Hash(usr_PASS);
            try
            {
                byte[] bPost = System.Text.Encoding.GetEncoding("utf-8").GetBytes(sParams);

                oReq = WebRequest.Create("http://" + General.SERVER_HOST + "/support/regs.php");
                oReq.Method = "POST";
                oReq.ContentType = "application/x-www-form-urlencoded";
                oReq.ContentLength = bPost.Length;
                oReq.GetRequestStream().Write(bPost, 0, bPost.Length);
                oRes = oReq.GetResponse();

                StreamReader sr = new StreamReader(oRes.GetResponseStream());
                sResponse = sr.ReadToEnd();

                // As with the other line-based calls, only a reply that is exactly one of the four
                // strings below yields null. Every other reply, including an empty one, is
                // returned.
                string[] mRes = sResponse.Split('\n');       //Формируем массив строк дерева
                switch (sResponse.ToLower())
                {
                    case "false":
                        return null;
                    case "#err_001":
                        iRes = 1;
                        return null;
                    case "#err_202":
                        iRes = 202;
                        return null;
                    case "#err_203":
                        iRes = 203;
                        return null;
                }
                if (mRes.Length > 0)
                    return mRes;
                return null;
            }
            catch (Exception)
            {
                iRes = 101;
                return null;
            }
            finally
            {
                try
                {
                    if (oRes != null) oRes.GetResponseStream().Close();
                    if (oReq != null) oReq.GetRequestStream().Close();
                }
                catch { }
            }
        }

#endregion
#region Графические данные

        //Получить графические данные по типу лицензии
        public static Image mfLicense_GetImage(int iLic)
        {
            // Only license types 1 to 4 have an image. Any other number returns null, so callers
            // that draw the result must handle that case.
            switch (iLic)
            {
                case 1:
                    return Resources.lic1_24;
                case 2:
                    return Resources.lic2_24;
                case 3:
                    return Resources.lic3_24;
                case 4:
                    return Resources.lic4_24;
            }
            return null;
        }

        //Получить графические данные по статусу
        public static Image mfStatus_GetImage(int iStat, int mode)
        {
            // Several statuses share an image: -5 and -4 share one, and -3 and -2 share another.
            // For 0, 3 and 5, mode 0 picks one image of a pair and any nonzero mode picks the
            // other. For example, status 3 with mode 0 gives money_send_24 and with mode 1 gives
            // money_get_24.
            switch (iStat)
            {
                case -5:
                    return Resources.order_cancel_24;
                case -4:
                    return Resources.order_cancel_24;
                case -3:
                    return Resources.money_warning_24;
                case -2:
                    return Resources.money_warning_24;
                case -1:
                    return Resources.order_warning_24;
                case 0:
                    if (mode == 0)
                        return Resources.order_send_24;
                    return Resources.order_get_24;
                case 1:
                    return Resources.order_accept_24;
                case 2:
                    return Resources.money_24;
                case 3:
                    if (mode == 0)
                        return Resources.money_send_24;
                    return Resources.money_get_24;
                case 4:
                    return Resources.money_accept_24;
                case 5:
                    // For status 5 the pairing is the opposite of statuses 0 and 3: mode 0 gets
                    // the key_get image. This agrees with mfStatus_GetText, where mode 0 reads as
                    // the license being received.
                    if (mode == 0)
                        return Resources.key_get_24;
                    return Resources.key_send_24;
                case 6:
                    return Resources.key_accept_24;
            }
            return null;
        }

        //Получить текстовые данные по статусу
        public static string mfStatus_GetText(int iStat, int mode)
        {
            // The captions follow the same status and mode split as mfStatus_GetImage. For the
            // cancel statuses, the mode swaps whose action is described: "Отменена Вами" is
            // returned for -4 with mode 0 and for -5 with any other mode. Statuses outside -5 to 6
            // return null.
            switch (iStat)
            {
                case -5:
                    if (mode == 0)
                        return "Отменена Спонсором";
                    return "Отменена Вами";
                case -4:
                    if (mode == 0)
                        return "Отменена Вами";
                    return "Отменена Клиентом";
                case -3:
                    return "Проблема с оплатой";
                case -2:
                    return "Проблема с оплатой";
                case -1:
                    return "Проблема с заявкой";
                case 0:
                    if (mode == 0)
                        return "Заявка отправлена";
                    return "Новая Заявка";
                case 1:
                    return "Заявка подтверждена";
                case 2:
                    return "Оплата сформирована";
                case 3:
                    if (mode == 0)
                        return "Оплата отправлена";
                    return "Оплата получена";
                case 4:
                    return "Оплата подтверждена";
                case 5:
                    if (mode == 0)
                        return "Лицензия получена";
                    return "Лицензия отправлена";
                case 6:
                    return "Лицензия активирована";
            }
            return null;
        }
#endregion
#region Задачи обработки локальных данных

        //Архивировать файлы в ZIP-формат
        public static bool ArchivedFiles(string ArchiveFile, params object[] Files)
        {
            // Declared outside the try block so that the finally block can close the archive on
            // every path, including exceptions.
            ZipFile zip = null;
            try
            {
                // A missing file is created as a new archive. An existing file is opened and
                // extended, so entries already in it are kept.
                if (!File.Exists(ArchiveFile)) zip = ZipFile.Create(ArchiveFile);
                else zip = new ZipFile(ArchiveFile);
                if (zip == null) return false;
                // An existing archive that fails the full integrity test is left unchanged and the
                // method returns false without adding anything.
                if (zip.TestArchive(true) == false) return false;
                zip.BeginUpdate();
                // Each element of Files must be a string path. A non-string element or a missing
                // file raises an exception, and the catch block turns it into false.
                foreach (string file in Files)
                    zip.Add(file);
                // The additions are written to disk only at CommitUpdate. An exception before this
                // point means the method returns false.
                zip.CommitUpdate();
                zip.Close();
                return true;
            }
            catch { return false; }
            finally { if (zip != null) zip.Close(); }
        }

        //Создать мастер-ключ регистрации
        public static bool mfGenPC_Key(ref string sKey)
        {
            // Both strings are built from WMI properties and then hashed separately, so the final
            // key has a fixed length whatever the raw text contains.
            string sBios_Info = "";                  //Данные о системной плате и BIOS
            string sCPU_Info = "";                  //Данные о процессоре

            //Получить информацию о системной плате и BIOS
            try
            {
                // Each matching WMI object overwrites sBios_Info, so if several are returned, only
                // the last one's values are kept. Null properties add nothing, and the "||"
                // separators stay in place.
                ManagementObjectSearcher moSearch_1 = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_BIOS");
                foreach (ManagementObject mo in moSearch_1.Get())
                {
                    sBios_Info = mo["SerialNumber"] + 
                                "||" + 
                                mo["Version"] + 
                                "||" + 
                                mo["SMBIOSBIOSVersion"] + 
                                "||" + 
                                mo["SMBIOSMajorVersion"] + 
                                "||" + 
                                mo["SMBIOSMinorVersion"] + 
                                "||";
                }
            }
            catch (ManagementException)
            {
                // Only ManagementException is caught, and it leaves sKey unchanged and returns
                // false. Other exception types pass through to the caller.
                return false;
            }

            //Получить информацию о процессоре
            try
            {
                ManagementObjectSearcher moSearch_2 = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_Processor");
                foreach (ManagementObject mo in moSearch_2.Get())
                {
                    // On machines with several processors, only the last one enumerated
                    // contributes to the key. Unlike the BIOS string, this one has no trailing
                    // separator.
                    sCPU_Info = mo["ProcessorId"] +
                              "||" +
                              mo["ProcessorType"] +
                              "||" +
                              mo["Revision"] +
                              "||" +
                              mo["SocketDesignation"] +
                              "||" +
                              mo["Description"];
                }
            }
            catch (ManagementException)
            {
                return false;
            }

            // MD5Hash returns 32 uppercase hex characters because it uses the X2 format, and
            // ToLower makes them lowercase. The key is therefore always 64 lowercase hex
            // characters: the BIOS digest followed by the CPU digest.
            sKey = General.MD5Hash(sBios_Info).ToLower() + General.MD5Hash(sCPU_Info).ToLower();

            // A true result means both WMI queries ran without a ManagementException. It does not
            // check that any property actually had a value.
            return true;
        }

        //Шифровать строку алгоритмом MD5+HEX
        public static string MD5Hash(string instr)
        {
            //Создадим обьект шифрования MD5
            MD5 md5Hasher = new MD5CryptoServiceProvider();

            //Преобразуем входную строку в массив байт и вычислим хэш
            byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(instr));

            //Создаем пустую строку для набора байт
            string sRes = string.Empty;

            //Преобразуем каждый байт хэша в шестнадцатеричную строку
            for (int i = 0; i < data.Length; i++)
                sRes += data[i].ToString("X2"); //Указывает, что числовое представление будет возвращено в шестнадцатеричном виде

            //Возвращаем шестнадцатеричную строку
            return sRes;
        }

#endregion

    }

}
