/*
 * Drives the main window's order tables and side panels. Order rows come from the server as
 * '|'-separated strings; they are parsed into five-cell XPTable rows and striped. The selected
 * row's status then decides which action links are visible. Each action handler asks for a picture
 * code through frmCaptcha, sends a new order state and then a comment for the same order, and
 * reloads the list once the server has answered. Every server call goes through General and
 * reports failure through a ref code, which the handlers turn into message boxes. The other
 * handlers move the window by dragging, swap button images on hover, log in at load time, fill the
 * home statistics, the buy and settings panels, and save a recovery file.
 */
namespace BrideFen
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using XPTable.Events;
    using XPTable.Models;

    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loads one order list into mTable. The mode string is sent to the server together with
        /// filter; mode "my" also fetches the sponsor list and changes how the user cell and status
        /// are drawn. A failed request shows a message and returns before the table is touched, so
        /// the old rows stay. An empty list clears and disables the table. Otherwise a new
        /// TableModel replaces the old one and is striped by table_DrawRows. mTable is passed by
        /// ref, but the reference itself is never reassigned.
        /// </summary>
        private void table_GetData(ref XPTable.Models.Table mTable, string mode, int filter)
        {
            // Starts as an empty array so it is never null outside "my" mode, where it is not
            // read.
            string[] sOrders;
            string[] sUsers = new string[0];
            string[] sTemp;
            // Receives the error code from each General call; the code reads it only after that
            // call returned null.
            int ret = 0;

            // получаем данные с сервера
            sOrders = General.mfSVR_GetOrders(mode, filter, ref ret);

            // проверка возвращаемого результата
            if (sOrders == null)
            {
                // Code 1 gets the request-error message; 0 and every other code get the same
                // generic message.
                switch (ret)
                {
                    case 0: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                    case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                    default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                }
                return;
            }

            // для заказов "моя находка" необходимо дополнительно получить информацию
            // о "спонсорах" такого заказа
            if (mode == "my")
            {
                // Reset so a code left by the orders call cannot be mistaken for one from the
                // sponsors call.
                ret = 0;
                // The sponsor list is indexed below by field 3 of each order minus one, the same
                // field that holds the licence level: an order with level 2 reads sUsers[1]. Each
                // entry splits on '|' into name, WMZ, e-mail, ICQ, Skype and URL, and an empty
                // ICQ, Skype or URL is shown with a placeholder in the tooltip.
                sUsers = General.mfSVR_GetSponsors(ref ret);
                if (sUsers == null)
                {
                    switch (ret)
                    {
                        case 0: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                        case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                        default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                    }
                    return;
                }
            }

            // если получили следующее значение:
            if (sOrders[0] == "")
            {
                // значит нет заказов, нечего отображать
                mTable.BeginUpdate();
                // The server answers with a single empty string when there are no orders. Dropping
                // the model and disabling the table stops the user from selecting stale rows. The
                // early return also skips table_DrawRows, which needs a model.
                mTable.TableModel = null;
                mTable.EndUpdate();
                mTable.Enabled = false;
                return;
            }

            // заполняем таблицу
            mTable.BeginUpdate();
            // A new model is built on each load instead of clearing the old one, so rows from an
            // earlier load never mix with these.
            TableModel tm = new TableModel();
            // Each order string holds six '|'-separated fields: order ID, date, user ID, licence
            // level, status and message. The IDs, level and status are kept in cell Tags, which
            // the selection and action handlers read back: cell 0 holds the order ID, cell 2 the
            // level and cell 3 the status. The date's spaces become line breaks, so a date and
            // time are drawn on two lines. A string with fewer than six fields throws when
            // indexed, and a non-numeric level or status throws in Convert.ToInt32.
            for (int i = 0; i < sOrders.Length; i++)
            {
                // Create new Row
                Row r = new Row();

                // создаем ячейки
                r.Cells.Add(new Cell(""));
                // Five cells are created up front so the code below can index Cells[0] to Cells[4]
                // directly.
                r.Cells.Add(new Cell(""));
                r.Cells.Add(new Cell(""));
                r.Cells.Add(new Cell(""));
                r.Cells.Add(new Cell(""));

                // Rows are read-only, so the displayed order data cannot be edited in the table.
                r.Editable = false;

                // разбиваем полученую строку на отдельные элементы и распредиляем их в соответствующие ячейки
                string[] oVet1 = sOrders[i].Split('|');
                // ID заявки (не отображается)
                r.Cells[0].Tag = oVet1[0];
                // Дата
                r.Cells[0].Text = oVet1[1].Replace(' ', '\n');
                // ID пользователя (не отображается)
                r.Cells[1].Tag = oVet1[2];
                // пользователь
                if (mode == "my")
                {
                    // картинка
                    r.Cells[1].Image = Properties.Resources.sponsor_24;
                    // разбиваем полученную инфу о пользователе
                    string[] oVet2 = sUsers[Convert.ToInt32(oVet1[3]) - 1].Split('|');
                    // Имя
                    r.Cells[1].Text = oVet2[0];
                    // дополнительная инфа
                    r.Cells[1].ToolTipText = "Имя: " + oVet2[0] + "\nWMZ: " + oVet2[1] + "\nE-Mail: " + oVet2[2] + "\nICQ: " + ((oVet2[3] == "") ? "не указан" : oVet2[3]) + "\nSkype: " + ((oVet2[4] == "") ? "не указан" : oVet2[4]) + "\nURL: " + ((oVet2[5] == "") ? "не указан" : oVet2[5]);
                }
                else
                {
                    // Outside "my" mode every row makes its own request for the client's details,
                    // so loading N orders makes N + 1 server calls.
                    r.Cells[1].Image = Properties.Resources.client_24;
                    // sTemp is indexed like a split sponsor entry: name, WMZ, e-mail, ICQ, Skype,
                    // URL.
                    sTemp = General.mfSVR_GetUserInfo(oVet1[2], ref ret);
                    // A failed lookup does not stop the load: the row still appears, with question
                    // marks in place of the client's name and details.
                    if (sTemp == null)
                    {
                        r.Cells[1].Text = "?????";
                        r.Cells[1].ToolTipText = "Имя: ?\nWMZ: ?\nE-Mail: ?\nICQ: ?\nSkype: ?\nURL: ?";
                    }
                    else
                    {
                        // Имя
                        r.Cells[1].Text = sTemp[0];
                        // дополнительная инфа
                        r.Cells[1].ToolTipText = "Имя: " + sTemp[0] + "\nWMZ: " + sTemp[1] + "\nE-Mail: " + sTemp[2] + "\nICQ: " + ((sTemp[3] == "") ? "не указан" : sTemp[3]) + "\nSkype: " + ((sTemp[4] == "") ? "не указан" : sTemp[4]) + "\nURL: " + ((sTemp[5] == "") ? "не указан" : sTemp[5]);
                    }
                }
                // заказываемый уровень лицензии
                r.Cells[2].Image = General.mfLicense_GetImage(Convert.ToInt32(oVet1[3]));
                r.Cells[2].ToolTipText = "Уровень заказаной лицензии.";
                // The level stays in the Tag as a string; btnSell_Opt2_LinkClicked compares it
                // with "1" to "4" to pick which stock count to check.
                r.Cells[2].Tag = oVet1[3];
                // статус заказа
                r.Cells[3].Image = General.mfStatus_GetImage(Convert.ToInt32(oVet1[4]), (mode == "my") ? 0 : 1);
                // The second argument is 0 in "my" mode and 1 otherwise, so the status helpers can
                // tell the two lists apart for the same status code.
                r.Cells[3].ToolTipText = "Статус: " + General.mfStatus_GetText(Convert.ToInt32(oVet1[4]), (mode == "my") ? 0 : 1);
                // Both selection handlers and all action handlers switch on this Tag's exact text,
                // from "-5" to "6", not on a parsed number.
                r.Cells[3].Tag = oVet1[4];
                // сообщение
                if (oVet1[5] == "")
                    r.Cells[4].Text = "Для просмотра истории сообщений по заказу, дважды кликните по этому сообщению!";
                else
                    r.Cells[4].Text = oVet1[5];
                // A new 7-point Tahoma font is made for every row, and only the message cell uses
                // it.
                Font fTemp = new Font("Tahoma", 7);
                r.Cells[4].Font = fTemp;

                tm.Rows.Add(r);
            }

            // The 25-pixel height leaves room for the two-line date and the 24-pixel pictures set
            // above.
            tm.RowHeight = 25;
            // The model is attached inside the BeginUpdate/EndUpdate pair, so the table repaints
            // once with all rows in place.
            mTable.TableModel = tm;
            mTable.EndUpdate();

            // Striping runs after the model is attached because table_DrawRows reads
            // mTable.TableModel. It runs again on every load because each load creates new cells.
            table_DrawRows(ref mTable);
            // Re-enables a table that an earlier empty load may have disabled.
            mTable.Enabled = true;
        }

        /// <summary>
        /// Colours rows by index parity. Row 0 and every even row get the lighter colour (200, 202,
        /// 225); odd rows get the darker one (167, 171, 207). With three rows, only the middle row
        /// is dark. It assumes mTable has a TableModel; with none, reading tm.Rows throws.
        /// </summary>
        private void table_DrawRows(ref XPTable.Models.Table mTable)
        {
            TableModel tm = mTable.TableModel;

            for (int r = 0; r < tm.Rows.Count; r++)
            {
                // If this is an odd row - colour it
                if (r % 2 != 0)
                {
                    // Set the colour for the cells in the row
                    for (int j = 0; j < tm.Rows[r].Cells.Count; j++)
                    {
                        tm.Rows[r].Cells[j].BackColor = Color.FromArgb(167, 171, 207);
                    }
                }
                else
                {
                    // Set the default colour for the cells
                    for (int j = 0; j < tm.Rows[r].Cells.Count; j++)
                    {
                        tm.Rows[r].Cells[j].BackColor = Color.FromArgb(200, 202, 225);
                    }
                }
            }
        }
        /// <summary>
        /// Shows the two sell-side action links for the selected order's status. Only statuses "0",
        /// "2" and "3" make them visible, matching the cases in btnSell_Opt1_LinkClicked and
        /// btnSell_Opt2_LinkClicked. Every other listed status and any unknown one hides both. With
        /// no selection nothing changes, so the links keep their last state.
        /// </summary>
        private void table1_SelectionChanged(object sender, SelectionEventArgs e)
        {
            if (table1.SelectedItems != null && table1.SelectedItems.Length > 0)
            {
                // Only the first selected row is used.
                XPTable.Models.Row r = table1.SelectedItems[0];
                bool bVis1 = false;
                bool bVis2 = false;
                string sText1 = "";
                string sText2 = "";
                System.Drawing.Image iPic1 = null;
                System.Drawing.Image iPic2 = null;

                // Status "0" offers cancel and accept, "2" a problem report and payment
                // confirmation, and "3" a problem report and licence sending. The texts and
                // pictures chosen here must stay in step with the handler cases for the same
                // status.
                switch (r.Cells[3].Tag.ToString())
                {
                    case "-5":
                        bVis1 = false; sText1 = ""; iPic1 = null;
                        bVis2 = false; sText2 = ""; iPic2 = null;
                        break;
                    case "-4":
                        bVis1 = false; sText1 = ""; iPic1 = null;
                        bVis2 = false; sText2 = ""; iPic2 = null;
                        break;
                    case "-3":
                        bVis1 = false; sText1 = ""; iPic1 = null;
                        bVis2 = false; sText2 = ""; iPic2 = null;
                        break;
                    case "-2":
                        bVis1 = false; sText1 = ""; iPic1 = null;
                        bVis2 = false; sText2 = ""; iPic2 = null;
                        break;
                    case "-1":
                        bVis1 = false; sText1 = ""; iPic1 = null;
                        bVis2 = false; sText2 = ""; iPic2 = null;
                        break;
                    case "0":
                        bVis1 = true; sText1 = "Отменить"; iPic1 = Properties.Resources.order_cancel_24;
                        bVis2 = true; sText2 = "Принять"; iPic2 = Properties.Resources.order_accept_24;
                        break;
                    case "1":
                        bVis1 = false; sText1 = ""; iPic1 = null;
                        bVis2 = false; sText2 = ""; iPic2 = null;
                        break;
                    case "2":
                        bVis1 = true; sText1 = "Проблема"; iPic1 = Properties.Resources.money_warning_24;
                        bVis2 = true; sText2 = "Подтвердить оплату"; iPic2 = Properties.Resources.money_accept_24;
                        break;
                    case "3":
                        bVis1 = true; sText1 = "Проблема"; iPic1 = Properties.Resources.money_warning_24;
                        bVis2 = true; sText2 = "Отправить лицензию"; iPic2 = Properties.Resources.key_send_24;
                        break;
                    case "4":
                        bVis1 = false; sText1 = ""; iPic1 = null;
                        bVis2 = false; sText2 = ""; iPic2 = null;
                        break;
                    case "5":
                        bVis1 = false; sText1 = ""; iPic1 = null;
                        bVis2 = false; sText2 = ""; iPic2 = null;
                        break;
                    case "6":
                        bVis1 = false; sText1 = ""; iPic1 = null;
                        bVis2 = false; sText2 = ""; iPic2 = null;
                        break;
                    default:
                        bVis1 = false; sText1 = ""; iPic1 = null;
                        bVis2 = false; sText2 = ""; iPic2 = null;
                        break;
                }
                // Both pictures are cleared first, so a hidden link never keeps a picture from an
                // earlier selection.
                picSell_Opt1.Image = null;
                picSell_Opt2.Image = null;

                picSell_Opt1.Visible = bVis1;
                picSell_Opt1.Image = iPic1;
                btnSell_Opt1.Visible = bVis1;
                btnSell_Opt1.Text = sText1;

                picSell_Opt2.Visible = bVis2;
                picSell_Opt2.Image = iPic2;
                btnSell_Opt2.Visible = bVis2;
                btnSell_Opt2.Text = sText2;
            }
        }
        /// <summary>
        /// Runs the first sell-side action for the selected order: status "0" sends state -5, "2"
        /// sends -2 and "3" sends -3. Each case asks for the picture code and a comment, sends the
        /// new state, then sends the comment as an order message. Any other status does nothing.
        /// </summary>
        private void btnSell_Opt1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Without a selected row there is no order to act on, so the click is ignored.
            if (table1.SelectedItems == null || table1.SelectedItems.Length == 0) return;

            XPTable.Models.Row r = table1.SelectedItems[0];
            int ret = 0;
            // вывести диалоговое окно для ввода кода с картинки
            string sCaptcha = ""; string sComment = "";
            DialogResult dRes;
            frmCaptcha dlg;

            // The status comes from the row as it was loaded; it is not re-read from the server
            // before the new state is sent.
            switch (r.Cells[3].Tag.ToString())
            {
                case "0":
                    // ОТМЕНА ЗАКАЗА (дилером)

                    dlg = new frmCaptcha();
                    // With intMode 1 the dialog's comment is read back below; the settings code
                    // uses mode 0 and reads only the key.
                    dlg.intMode = 1;
                    dRes = dlg.ShowDialog();
                    // Any result other than Yes counts as a cancel: the dialog is disposed, and
                    // nothing is sent or reloaded.
                    if (dRes != DialogResult.Yes) { dlg.Dispose(); return; }

                    sCaptcha = dlg.sKey;
                    // Line breaks in the comment become spaces, so the message is sent as one
                    // line.
                    sComment = dlg.sComment.Replace('\n', ' ');

                    dlg.Dispose();

                    // отправить данные запроса на сервер
                    ret = 0;
                    // The state is sent first and the message second. If the message then fails,
                    // the state change has already been sent. Convert.ToInt32 turns the order ID
                    // kept in cell 0's Tag back into a number.
                    if (General.mfSVR_SetOrderState(-5, Convert.ToInt32(r.Cells[0].Tag), sCaptcha, ref ret) == false)
                    {
                        switch (ret)
                        {
                            // Code 2 means the picture code was wrong. Every error branch still
                            // reloads the list before returning.
                            case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            case 2: MessageBox.Show("Неверный код с картинки! Повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                        }
                        return;
                    }
                    // Every action in this file sends its comment with flag 1.
                    if (General.mfSVR_SendOrderMess(Convert.ToInt32(r.Cells[0].Tag), sComment, 1, ref ret) == false)
                    {
                        switch (ret)
                        {
                            case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb2_Refresh_LinkClicked(null, null); break;
                            default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb2_Refresh_LinkClicked(null, null); break;
                        }
                        return;
                    }
                    MessageBox.Show("Заявка успешно отменена!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The refresh handler is called directly with null sender and arguments, so it
                    // must not depend on them.
                    btnTb1_Refresh_LinkClicked(null, null);
                    break;
                // Same flow as status "0", sending state -2.
                case "2":
                    // СООБЩИТЬ О ПРОБЛЕМАХ С ОПЛАТОЙ КЛИЕНТОМ

                    dlg = new frmCaptcha();
                    dlg.intMode = 1;
                    dRes = dlg.ShowDialog();
                    if (dRes != DialogResult.Yes) { dlg.Dispose(); return; }

                    sCaptcha = dlg.sKey;
                    sComment = dlg.sComment.Replace('\n', ' ');

                    dlg.Dispose();

                    // отправить данные запроса на сервер
                    ret = 0;
                    if (General.mfSVR_SetOrderState(-2, Convert.ToInt32(r.Cells[0].Tag), sCaptcha, ref ret) == false)
                    {
                        switch (ret)
                        {
                            case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            case 2: MessageBox.Show("Неверный код с картинки! Повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                        }
                        return;
                    }
                    if (General.mfSVR_SendOrderMess(Convert.ToInt32(r.Cells[0].Tag), sComment, 1, ref ret) == false)
                    {
                        switch (ret)
                        {
                            case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                        }
                        return;
                    }
                    MessageBox.Show("Сообщение о проблеме успешно отправлено!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    btnTb1_Refresh_LinkClicked(null, null);
                    break;
                // Same flow again, sending state -3.
                case "3":
                    // СООБЩИТЬ О ПРОБЛЕМАХ С ЛИЦЕНЗИЯМИ ПОКУПАТЕЛЮ

                    dlg = new frmCaptcha();
                    dlg.intMode = 1;
                    dRes = dlg.ShowDialog();
                    if (dRes != DialogResult.Yes) { dlg.Dispose(); return; }

                    sCaptcha = dlg.sKey;
                    sComment = dlg.sComment.Replace('\n', ' ');

                    dlg.Dispose();

                    // отправить данные запроса на сервер
                    ret = 0;
                    if (General.mfSVR_SetOrderState(-3, Convert.ToInt32(r.Cells[0].Tag), sCaptcha, ref ret) == false)
                    {
                        switch (ret)
                        {
                            case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            case 2: MessageBox.Show("Неверный код с картинки! Повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                        }
                        return;
                    }
                    if (General.mfSVR_SendOrderMess(Convert.ToInt32(r.Cells[0].Tag), sComment, 1, ref ret) == false)
                    {
                        switch (ret)
                        {
                            case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                        }
                        return;
                    }
                    MessageBox.Show("Сообщение о проблеме успешно отправлено!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    btnTb1_Refresh_LinkClicked(null, null);
                    break;
            }

        }
        /// <summary>
        /// Runs the second sell-side action: status "0" sends state 1, "2" sends 4 and "3" sends 5.
        /// For "0" and "3" it first checks with the server that a licence of the order's level is
        /// still in stock. After a licence is sent, the home statistics are refreshed as well.
        /// </summary>
        private void btnSell_Opt2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link can still show after a reload has emptied the table and left no selection.
            if (table1.SelectedItems == null || table1.SelectedItems.Length == 0) return;

            XPTable.Models.Row r = table1.SelectedItems[0];
            int ret = 0;
            // вывести диалоговое окно для ввода кода с картинки
            string sCaptcha = ""; string sComment = "";
            DialogResult dRes;
            frmCaptcha dlg;
            string[] sVet;

            switch (r.Cells[3].Tag.ToString())
            {
                case "0":
                    // ПРИНЯТЬ ЗАКАЗ (дилером)
                    sVet = General.mfSVR_GetStatData(General.usr_LOGIN, General.usr_PASS, ref ret);
                    if (sVet != null)
                    {
                        string[] sVet1 = sVet[0].Split('|');
                        // The order's level Tag picks the count: level "2" reads sVet1[1]. A value
                        // of 0 or less stops the action with a message and a reload. A level
                        // outside "1" to "4" matches none of the four checks.
                        if (r.Cells[2].Tag.ToString() == "1" && Convert.ToInt32(sVet1[0]) <= 0) { MessageBox.Show("У Вас не остаось лицензий I-го уровня! Купите лицензии и повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); return; }
                        if (r.Cells[2].Tag.ToString() == "2" && Convert.ToInt32(sVet1[1]) <= 0) { MessageBox.Show("У Вас не остаось лицензий II-го уровня! Купите лицензии и повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); return; }
                        if (r.Cells[2].Tag.ToString() == "3" && Convert.ToInt32(sVet1[2]) <= 0) { MessageBox.Show("У Вас не остаось лицензий III-го уровня! Купите лицензии и повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); return; }
                        if (r.Cells[2].Tag.ToString() == "4" && Convert.ToInt32(sVet1[3]) <= 0) { MessageBox.Show("У Вас не остаось лицензий IV-го уровня! Купите лицензии и повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); return; }
                    }
                    else
                    {
                        // Without stat data the stock cannot be checked, so the action stops here,
                        // before the picture-code dialog opens.
                        MessageBox.Show("Нет ответа от сервера! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                        btnTb1_Refresh_LinkClicked(null, null);
                        return;
                    }

                    // Because the stock check comes first, a refused order never opens the dialog.
                    // From here on the flow matches btnSell_Opt1_LinkClicked: dialog, state, then
                    // comment.
                    dlg = new frmCaptcha();
                    dlg.intMode = 1;
                    dRes = dlg.ShowDialog();
                    if (dRes != DialogResult.Yes) { dlg.Dispose(); return; }

                    sCaptcha = dlg.sKey;
                    sComment = dlg.sComment.Replace('\n', ' ');

                    dlg.Dispose();

                    // отправить данные запроса на сервер
                    ret = 0;
                    // Accepting an order in status "0" sends state 1.
                    if (General.mfSVR_SetOrderState(1, Convert.ToInt32(r.Cells[0].Tag), sCaptcha, ref ret) == false)
                    {
                        switch (ret)
                        {
                            case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            case 2: MessageBox.Show("Неверный код с картинки! Повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                        }
                        return;
                    }
                    if (General.mfSVR_SendOrderMess(Convert.ToInt32(r.Cells[0].Tag), sComment, 1, ref ret) == false)
                    {
                        switch (ret)
                        {
                            case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb2_Refresh_LinkClicked(null, null); break;
                            default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb2_Refresh_LinkClicked(null, null); break;
                        }
                        return;
                    }
                    MessageBox.Show("Заявка успешно принята!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    btnTb1_Refresh_LinkClicked(null, null);
                    break;
                // Confirming payment needs no stock check; it sends state 4.
                case "2":
                    // ПОДТВЕРДИТЬ ОПЛАТУ (дилером)

                    dlg = new frmCaptcha();
                    dlg.intMode = 1;
                    dRes = dlg.ShowDialog();
                    if (dRes != DialogResult.Yes) { dlg.Dispose(); return; }

                    sCaptcha = dlg.sKey;
                    sComment = dlg.sComment.Replace('\n', ' ');

                    dlg.Dispose();

                    // отправить данные запроса на сервер
                    ret = 0;
                    if (General.mfSVR_SetOrderState(4, Convert.ToInt32(r.Cells[0].Tag), sCaptcha, ref ret) == false)
                    {
                        switch (ret)
                        {
                            case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            case 2: MessageBox.Show("Неверный код с картинки! Повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                        }
                        return;
                    }
                    if (General.mfSVR_SendOrderMess(Convert.ToInt32(r.Cells[0].Tag), sComment, 1, ref ret) == false)
                    {
                        switch (ret)
                        {
                            case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                        }
                        return;
                    }
                    MessageBox.Show("Оплата успешно подтверждена!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    btnTb1_Refresh_LinkClicked(null, null);
                    break;
                // Sending a licence repeats the stock check from status "0" before it sends state
                // 5.
                case "3":
                    // ОТПРАВИТЬ ЛИЦЕНЗИЮ (дилером)

                    sVet = General.mfSVR_GetStatData(General.usr_LOGIN, General.usr_PASS, ref ret);
                    if (sVet != null)
                    {
                        string[] sVet1 = sVet[0].Split('|');
                        if (r.Cells[2].Tag.ToString() == "1" && Convert.ToInt32(sVet1[0]) <= 0) { MessageBox.Show("У Вас не остаось лицензий I-го уровня! Купите лицензии и повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); return; }
                        if (r.Cells[2].Tag.ToString() == "2" && Convert.ToInt32(sVet1[1]) <= 0) { MessageBox.Show("У Вас не остаось лицензий II-го уровня! Купите лицензии и повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); return; }
                        if (r.Cells[2].Tag.ToString() == "3" && Convert.ToInt32(sVet1[2]) <= 0) { MessageBox.Show("У Вас не остаось лицензий III-го уровня! Купите лицензии и повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); return; }
                        if (r.Cells[2].Tag.ToString() == "4" && Convert.ToInt32(sVet1[3]) <= 0) { MessageBox.Show("У Вас не остаось лицензий IV-го уровня! Купите лицензии и повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); return; }
                    }
                    else
                    {
                        MessageBox.Show("Нет ответа от сервера! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        btnTb1_Refresh_LinkClicked(null, null);
                        return;
                    }

                    dlg = new frmCaptcha();
                    dlg.intMode = 1;
                    dRes = dlg.ShowDialog();
                    if (dRes != DialogResult.Yes) { dlg.Dispose(); return; }

                    sCaptcha = dlg.sKey;
                    sComment = dlg.sComment.Replace('\n', ' ');

                    dlg.Dispose();

                    // отправить данные запроса на сервер
                    ret = 0;
                    if (General.mfSVR_SetOrderState(5, Convert.ToInt32(r.Cells[0].Tag), sCaptcha, ref ret) == false)
                    {
                        switch (ret)
                        {
                            case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            case 2: MessageBox.Show("Неверный код с картинки! Повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                            default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb1_Refresh_LinkClicked(null, null); break;
                        }
                        return;
                    }
                    if (General.mfSVR_SendOrderMess(Convert.ToInt32(r.Cells[0].Tag), sComment, 1, ref ret) == false)
                    {
                        switch (ret)
                        {
                            case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb2_Refresh_LinkClicked(null, null); break;
                            default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); btnTb2_Refresh_LinkClicked(null, null); break;
                        }
                        return;
                    }
                    MessageBox.Show("Лицензия успешно отправлена!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // The home statistics include the stock counts checked above, so they are
                    // fetched again before the list reloads.
                    updateInfoBlocks();

                    btnTb1_Refresh_LinkClicked(null, null);
                    break;
            }
        }

        /// <summary>
        /// Cursor position inside the form at the last mouse press; frmMain_MouseMove measures the
        /// drag distance from it.
        /// </summary>
        private System.Drawing.Point clickPoint = System.Drawing.Point.Empty;

        private void frmMain_MouseDown(object sender, MouseEventArgs e)
        {
            clickPoint = new Point(e.X, e.Y);
        }

        /// <summary>
        /// While the left button is held, moves the form so the pressed point stays under the
        /// cursor. Pressed at (10, 5) with the mouse now at (14, 7), the form moves 4 pixels right
        /// and 2 down. BoundsSpecified.Location makes SetBounds ignore the zero width and height.
        /// </summary>
        private void frmMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                SetBounds(Left + e.X - clickPoint.X, Top + e.Y - clickPoint.Y, 0, 0, BoundsSpecified.Location);
        }

        /// <summary>
        /// Hover and leave swap the close button between two background images; the minimise button
        /// below works the same way.
        /// </summary>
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
            Close();
        }

        private void btnMin_MouseMove(object sender, MouseEventArgs e)
        {
            btnMin.BackgroundImage = Properties.Resources.min_move;
        }

        private void btnMin_MouseLeave(object sender, EventArgs e)
        {
            btnMin.BackgroundImage = Properties.Resources.min_normal;
        }

        private void btnMin_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Asks for the login first: every server call after start-up sends usr_LOGIN/usr_PASS.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            frmCaptcha.mfDrawWindow(this, Properties.Resources.wnd);

            // Any result other than Yes closes the main form, so no panel, statistics load or
            // timer starts without a login.
            frmLogin frm = new frmLogin();
            frm.intMode = 0;
            if (frm.ShowDialog() != DialogResult.Yes)
            {
                frm.Dispose();
                Close();
                return;
            }
            frm.Dispose();

            // The stat timer starts last, after the home panel and the first statistics load.
            btnMenu_Home_Click(null, null);
            updateInfoBlocks();
            tmrStat.Start();
        }

        /// <summary>
        /// Fills the home panel from the stat data: stock, bought, sold and current client orders,
        /// each for levels I-IV. tmrStat_Tick runs it on a worker thread, so the labels are set on
        /// the UI thread.
        /// </summary>
        private void updateInfoBlocks()
        {
            int ret = 0;
            // The server call runs on the calling thread; only the label updates move to the UI
            // thread. A null reply leaves the labels unchanged and shows no message.
            string[] sStat = General.mfSVR_GetStatData(General.usr_LOGIN, General.usr_PASS, ref ret);
            if (sStat == null)
                return;

            // The stat entry at index i fills the label at index i. An entry "3|0|1|2" becomes "I
            // - 3; II - 0; III - 1; IV - 2". Each used entry needs at least four fields.
            MethodInvoker show = delegate
            {
                Label[] lbStat = { lbStat_Stock, lbStat_Bought, lbStat_Sold, lbStat_Orders };
                for (int i = 0; i < lbStat.Length; i++)
                {
                    string[] sVet = sStat[i].Split('|');
                    lbStat[i].Text = "I - " + sVet[0] + "; II - " + sVet[1] + "; III - " + sVet[2] + "; IV - " + sVet[3];
                }
            };
            // Invoke waits until the UI thread has run the delegate, so the labels are set when
            // this method returns.
            if (InvokeRequired)
                Invoke(show);
            else
                show();
        }

        /// <summary>
        /// Builds table2's columns, loads it through the current filter, refreshes the licence
        /// pictures and shows the buy panel.
        /// </summary>
        private void btnMenu_Buy_Click(object sender, EventArgs e)
        {
            // The option links are hidden before loading, so links from an earlier selection do
            // not stay on the reloaded table.
            this.picBuy_Opt1.Visible = false;
            this.btnBuy_Opt1.Visible = false;
            this.picBuy_Opt2.Visible = false;
            this.btnBuy_Opt2.Visible = false;

            table_Init(ref this.table2, "Спонсор");

            // Setting Checked to the value it already has raises no CheckedChanged event. So when
            // the current filter is already chosen, its handler is called directly; otherwise the
            // assignment raises the event, and that loads the table.
            if (this.rbTb2_Filter_Curr.Checked == true)
            {
                rbTb2_Filter_Curr_CheckedChanged(null, null);
            }
            else
            {
                this.rbTb2_Filter_Curr.Checked = true;
            }
            btnBuy_License_LinkClicked(null, null);

            // Only one panel is visible at a time; btnMenu_Setting_Click likewise hides the others
            // and brings its own to the front.
            grbSell_Lic.Visible = false;
            grbHomeBox.Visible = false;
            grbSetting.Visible = false;
            grbNetwork.Visible = false;
            grbBuy_Lic.Visible = true;
            grbBuy_Lic.BringToFront();
        }

        /// <summary>
        /// Enables the picture of each level whose licences the sponsor has in stock.
        /// </summary>
        private void btnBuy_License_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            int ret = 0;
            string[] sLevels = General.mfSVR_GetKeyLevels(ref ret);
            // A failed request leaves the pictures as they were.
            if (sLevels == null)
            {
                switch (ret)
                {
                    case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                    default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                }
                return;
            }

            PictureBox[] picBuy = { picBuy_One, picBuy_Two, picBuy_Three, picBuy_Four };
            Image[] iOn = { Properties.Resources.lic1_48, Properties.Resources.lic2_48, Properties.Resources.lic3_48, Properties.Resources.lic4_48 };
            Image[] iOff = { Properties.Resources.lic1_48_dis, Properties.Resources.lic2_48_dis, Properties.Resources.lic3_48_dis, Properties.Resources.lic4_48_dis };
            for (int i = 0; i < picBuy.Length; i++)
            {
                picBuy[i].Enabled = (sLevels[i] == "1");
                picBuy[i].Image = picBuy[i].Enabled ? iOn[i] : iOff[i];
            }
        }

        /// <summary>
        /// Maps the selected row's status to the buy panel's links, as btnBuy_Opt1_Click and
        /// btnBuy_Opt2_LinkClicked act on it. Every other status hides the link.
        /// </summary>
        private void table2_SelectionChanged(object sender, SelectionEventArgs e)
        {
            // With no selection nothing changes, and the links keep their last state.
            if (table2.SelectedItems != null && table2.SelectedItems.Length > 0)
            {
                XPTable.Models.Row r = table2.SelectedItems[0];
                string sText1 = "";
                string sText2 = "";
                System.Drawing.Image iPic1 = null;
                System.Drawing.Image iPic2 = null;

                // First link: statuses -5, -3, -2 and -1 offer changing the sponsor, 0 and 1
                // cancelling, 4 sending a code and 5 activating. Statuses -4, 2, 3, 6 and any
                // unknown one leave the text empty and the picture null.
                switch (r.Cells[3].Tag.ToString())
                {
                    case "-5":
                    case "-3":
                    case "-2":
                    case "-1":
                        sText1 = "Сменить спонсора"; iPic1 = Properties.Resources.sponsor_find_24;
                        break;
                    case "0":
                    case "1":
                        sText1 = "Отменить"; iPic1 = Properties.Resources.order_cancel_24;
                        break;
                    case "4":
                        sText1 = "Отправить код"; iPic1 = Properties.Resources.money_send_24;
                        break;
                    case "5":
                        sText1 = "Активировать"; iPic1 = Properties.Resources.key_accept_24;
                        break;
                }
                // The second link appears only for -3 (send code) and for 1 and -2 (report
                // payment), so those three statuses show both links.
                switch (r.Cells[3].Tag.ToString())
                {
                    case "-3":
                        sText2 = "Отправить код"; iPic2 = Properties.Resources.money_send_24;
                        break;
                    case "1":
                    case "-2":
                        sText2 = "Сообщить об оплате"; iPic2 = Properties.Resources.money_24;
                        break;
                }

                // Visibility follows whether a picture was chosen, so a status needs a picture
                // case above for its link to show.
                picBuy_Opt1.Visible = (iPic1 != null);
                picBuy_Opt1.Image = iPic1;
                btnBuy_Opt1.Visible = (iPic1 != null);
                btnBuy_Opt1.Text = sText1;

                picBuy_Opt2.Visible = (iPic2 != null);
                picBuy_Opt2.Image = iPic2;
                btnBuy_Opt2.Visible = (iPic2 != null);
                btnBuy_Opt2.Text = sText2;
            }
        }

        /// <summary>
        /// Fills the settings panel from the account's registration data and shows it.
        /// </summary>
        private void btnMenu_Setting_Click(object sender, EventArgs e)
        {
            int ret = 0;
            // sData holds e-mail, WMZ, ICQ, Skype and URL, in that order.
            string[] sData = General.mfSVR_GetRegData(General.usr_LOGIN, General.usr_PASS, ref ret);
            if (sData == null)
            {
                switch (ret)
                {
                    case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                    default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                }
                // On failure the settings panel is not shown, and the current panel stays in
                // front.
                return;
            }
            // The password boxes are cleared rather than filled, so the new password must be typed
            // into both again.
            txtSetPass.Text = "";
            txtSetPass2.Text = "";
            txtSetMail.Text = sData[0];
            txtSetWMZ.Text = sData[1];
            txtSetICQ.Text = sData[2];
            txtSetSkype.Text = sData[3];
            txtSetURL.Text = sData[4];

            grbBuy_Lic.Visible = false;
            grbSell_Lic.Visible = false;
            grbHomeBox.Visible = false;
            grbNetwork.Visible = false;
            grbSetting.Visible = true;
            grbSetting.BringToFront();
        }

        /// <summary>
        /// A named delegate type is needed because the generic Func delegates cannot take a ref
        /// parameter. The ref lets each change pass the server's error code back to
        /// mfSetting_Change.
        /// </summary>
        private delegate bool SettingChange(string sKey, ref int ret);

        /// <summary>
        /// Asks for the picture code and sends one settings change; an empty value is refused.
        /// </summary>
        private void mfSetting_Change(string sValue, string sDone, SettingChange fChange)
        {
            // sValue is only tested for being empty; each change reads its own values inside
            // fChange.
            if (sValue == "")
            {
                MessageBox.Show("Заполните поле для изменения!", "Настройки - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            frmCaptcha frm = new frmCaptcha();
            // Mode 0 is used here and only the key is read back, unlike the order actions, which
            // use mode 1 and also read a comment.
            frm.intMode = 0;
            if (frm.ShowDialog() != DialogResult.Yes)
            {
                frm.Dispose();
                return;
            }
            string sKey = frm.sKey;
            frm.Dispose();

            int ret = 0;
            if (!fChange(sKey, ref ret))
            {
                // Code 101 gets its own connection message; codes 1 and 2 carry the same messages
                // as in the order handlers.
                switch (ret)
                {
                    case 1: MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "Настройки - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                    case 2: MessageBox.Show("Неверный код с картинки! Повторите попытку.", "Настройки - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                    case 101: MessageBox.Show("Невозможно отправить запрос на сервер! Проверьте соединение.", "Настройки - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                    default: MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "Настройки - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                }
                return;
            }
            MessageBox.Show(sDone, "Настройки - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The two boxes must match before anything is sent. Two empty boxes match, and the empty
        /// check in mfSetting_Change then refuses them.
        /// </summary>
        private void btnSetPass_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (txtSetPass.Text != txtSetPass2.Text)
            {
                MessageBox.Show("Пароли не совпадают! Повторите ввод.", "Настройки - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            mfSetting_Change(txtSetPass.Text, "Пароль успешно изменен!", delegate(string sKey, ref int ret)
            {
                if (!General.mfSVR_ChangePass(txtSetPass.Text, sKey, ref ret))
                    return false;
                // The stored password changes only after the server accepts the new one, because
                // later calls such as mfSVR_GetStatData send usr_PASS.
                General.usr_PASS = txtSetPass.Text;
                return true;
            });
        }

        private void btnSetMail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            mfSetting_Change(txtSetMail.Text, "E-Mail успешно изменен!", delegate(string sKey, ref int ret)
            {
                return General.mfSVR_ChangeMail(txtSetMail.Text, sKey, ref ret);
            });
        }

        private void btnSetWMZ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            mfSetting_Change(txtSetWMZ.Text, "WMZ-кошелек успешно изменен!", delegate(string sKey, ref int ret)
            {
                return General.mfSVR_ChangeWMZ(txtSetWMZ.Text, sKey, ref ret);
            });
        }

        private void btnSetData_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The three fields are joined only for the emptiness test. An empty ICQ and Skype with
            // a URL set gives a non-empty string and passes, while all three empty is refused.
            // Each field is then sent on its own, empty ones included.
            mfSetting_Change(txtSetICQ.Text + txtSetSkype.Text + txtSetURL.Text, "Данные успешно изменены!", delegate(string sKey, ref int ret)
            {
                return General.mfSVR_ChangeData(txtSetICQ.Text, txtSetSkype.Text, txtSetURL.Text, sKey, ref ret);
            });
        }

        /// <summary>
        /// Saves the file that frmPreReg.btnRecover_Click reads: the computer key encrypted
        /// twice, in the reverse order of its reading.
        /// </summary>
        private void btnSetRecovery_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SaveFileDialog sd = new SaveFileDialog();
            sd.FileName = "recovery.screc";
            sd.Filter = "Recovery Account File (*.screc)|*.screc";
            // Cancelling the save dialog writes nothing.
            if (sd.ShowDialog() != DialogResult.OK)
                return;

            // General.PID is encrypted with one passphrase, and that result again with a second
            // one. The file holds only the final string.
            string rs = Crypt.Encrypt(General.PID, "BackUP Recovery Account File");
            rs = Crypt.Encrypt(rs, "Recovery Account File");
            // WriteAllText replaces any existing file of the same name.
            System.IO.File.WriteAllText(sd.FileName, rs);
            MessageBox.Show("Файл восстановления успешно сохранен!", "Настройки - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
