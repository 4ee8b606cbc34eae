/*
 * Handlers on the main form act on the selected row of table2 and place new license orders, all
 * following one pattern: show a modal dialog (frmCaptcha, sometimes preceded by frmMoneySend),
 * copy its values out, dispose it, then call one or two static General.mfSVR_* methods. Those
 * methods report failure by returning false and setting an integer error code passed by ref, which
 * picks the error message shown. The action taken on a row is chosen by the string form of the Tag
 * in the row's fourth cell. Most paths finish by calling btnTb2_Refresh_LinkClicked so table2
 * shows the server's new state. The sell view is switched in by rebuilding table1 through
 * table_Init, which sets up five columns and the colour scheme.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrideFen
{
	public partial class frmMain : Form {

		/// <summary>
		/// Second action on the selected order. Only the status Tags "-3", "1" and "-2" lead to
		/// server calls; any other status returns without showing a dialog or calling the server.
		/// </summary>
		private void btnBuy_Opt2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
				// With no selection there is no row to read, so the handler exits before touching
				// any cells.
				if (this.table2.SelectedItems == null || this.table2.SelectedItems.Length == 0)
				{
						return;
				}
				
				// Only the first selected row is used, even if several are selected.
				XPTable.Models.Row row = this.table2.SelectedItems[0];
				
				int iErrCode = 0;
				
				// Status Tags are compared as strings, so a Tag must format exactly as "-3", "1"
				// or "-2" to match; for example the string "01" would fall to the default branch.
				switch (row.Cells[3].Tag.ToString())
				{
						case "-3":
						{
								// Показываем окно для подтверждения (коде с картинки):
								DialogResult result;
								
								frmCaptcha frm1 = new frmCaptcha();
								// frmCaptcha is shown in mode 1 here, the same mode used by the
								// other row actions; only new orders and the sponsor change use
								// mode 0.
								frm1.intMode = 1;
								
								result = frm1.ShowDialog();
								
								if (result != DialogResult.Yes)
								{
										frm1.Dispose();
										return;
								}
								
								// The key and comment are copied out before Dispose so nothing is
								// read from the form after it is released.
								string sCaptcha = frm1.sKey;
								string sComment = frm1.sComment.Replace('\n', ' ');
								frm1.Dispose();
								
								// Reset before each server call so an error code left by an
								// earlier call cannot be mistaken for this call's result.
								iErrCode = 0;
								// Sets the order identified by the first cell's Tag to state 3,
								// passing the entered key; Convert.ToInt32 throws if the Tag
								// cannot be converted.
								if (General.mfSVR_SetOrderState(3, Convert.ToInt32(row.Cells[0].Tag), sCaptcha, ref iErrCode) == false)
								{
										// Error code 1 and 2 get their own messages, anything else
										// the generic one; every case refreshes table2 before
										// returning.
										switch (iErrCode)
										{
												case 1:
														MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														btnTb2_Refresh_LinkClicked(null, null);
														break;
												case 2:
														MessageBox.Show("Неверный код с картинки! Повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														btnTb2_Refresh_LinkClicked(null, null);
														break;
												default:
														MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														btnTb2_Refresh_LinkClicked(null, null);
														break;
										}
										return;
								}
								
								// Отправляем комментарий к заявке.
								iErrCode = 0;
								// The comment is sent only after the state change succeeded. If
								// this call fails, the state change already made on the server is
								// not undone; the user just sees an error and a refreshed table.
								if (General.mfSVR_SendOrderMess(Convert.ToInt32(row.Cells[0].Tag), sComment, 0, ref iErrCode) == false)
								{
										switch (iErrCode)
										{
												case 1:
														MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														btnTb2_Refresh_LinkClicked(null, null);
														break;
												default:
														MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														btnTb2_Refresh_LinkClicked(null, null);
														break;
										}
										return;
								}
								
								MessageBox.Show("Код успешно отправлен!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
								btnTb2_Refresh_LinkClicked(null, null);
								return;
						}

						// For both statuses the user first fills in frmMoneySend, which is given
						// the second cell's Tag as sPC_Key and the third cell's Tag as a level
						// number.
						case "1":
						case "-2":
						{
								// Показываем окно для ввода номер ящика:
								frmMoneySend frm1 = new frmMoneySend();
								frm1.sPC_Key = row.Cells[1].Tag.ToString();
								frm1.iLevel = Convert.ToInt32(row.Cells[2].Tag);
								
								DialogResult result;
								result = frm1.ShowDialog();
								// The form can be disposed before the result is checked because
								// the DialogResult has already been stored in result.
								frm1.Dispose();
								
								// Declining the first dialog ends the action before the second
								// dialog appears, so nothing reaches the server.
								if (result != DialogResult.Yes)
								{
										return;
								}
								
								// Показываем окно для подтверждения (коде с картинки):
								frmCaptcha frm2 = new frmCaptcha();
								frm2.intMode = 1;
								
								result = frm2.ShowDialog();
								
								if (result != DialogResult.Yes)
								{
										frm2.Dispose();
										return;
								}
								
								string sCaptcha = frm2.sKey;
								string sComment = frm2.sComment.Replace('\n', ' ');
								frm2.Dispose();
								
								iErrCode = 0;
								// Same sequence as the "-3" branch, but the order is set to state
								// 2 instead of 3, and the success message refers to a payment
								// notice.
								if (General.mfSVR_SetOrderState(2, Convert.ToInt32(row.Cells[0].Tag), sCaptcha, ref iErrCode) == false)
								{
										switch (iErrCode)
										{
												case 1:
														MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														btnTb2_Refresh_LinkClicked(null, null);
														break;
												case 2:
														MessageBox.Show("Неверный код с картинки! Повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														btnTb2_Refresh_LinkClicked(null, null);
														break;
												default:
														MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														btnTb2_Refresh_LinkClicked(null, null);
														break;
										}
										return;
								}
								
								// Отправляем комментарий к заявке.
								iErrCode = 0;
								// As above, a failure here leaves the state 2 change in place on
								// the server.
								if (General.mfSVR_SendOrderMess(Convert.ToInt32(row.Cells[0].Tag), sComment, 0, ref iErrCode) == false)
								{
										switch (iErrCode)
										{
												case 1:
														MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														btnTb2_Refresh_LinkClicked(null, null);
														break;
												default:
														MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														btnTb2_Refresh_LinkClicked(null, null);
														break;
										}
										return;
								}
								
								MessageBox.Show("Сообщение о оплате успешно отправлено!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
								btnTb2_Refresh_LinkClicked(null, null);
								return;
						}

						// Unlisted statuses do nothing; no form has been created yet on this path,
						// so there is nothing to dispose.
						default:
						{
								return;
						}
				}
		}

		/// <summary>
		/// First action on the selected order. It branches on the status Tag into a sponsor change,
		/// an order cancellation, sending a code, or license activation, each behind a frmCaptcha
		/// dialog.
		/// </summary>
		private void btnBuy_Opt1_Click(object sender, EventArgs e)
		{
				if (this.table2.SelectedItems == null || this.table2.SelectedItems.Length == 0)
				{
						return;
				}
				
				XPTable.Models.Row row = this.table2.SelectedItems[0];
				
				int iErrCode = 0;
				
				string sKey = "";
				string sMess = "";
				
				DialogResult result;
				
				// Created once before the switch and reused by whichever branch runs; every
				// branch, including default and each cancel path, disposes it exactly once.
				frmCaptcha frm1 = new frmCaptcha();
				
				switch (row.Cells[3].Tag.ToString())
				{
						// Four statuses share the sponsor-change path.
						case "-5":
						case "-3":
						case "-2":
						case "-1":
						{
								// This branch shows the dialog in mode 0, unlike the other
								// branches of this handler, which use mode 1.
								frm1.intMode = 0;
								result = frm1.ShowDialog();
								
								if (result != DialogResult.Yes)
								{
										frm1.Dispose();
										return;
								}
								
								// Изменение спонсора.
								sKey = frm1.sKey;
								sMess = frm1.sComment.Replace('\n', ' ');
								frm1.Dispose();
								
								iErrCode = 0;
								// The request carries two ids: a fixed "1" first, then the order
								// id from the first cell's Tag.
								string[] sIDs = new string[2];
								sIDs[0] = "1";
								sIDs[1] = row.Cells[0].Tag.ToString();
								
								// This call has its own codes: 3 and 5 get dedicated messages
								// besides 1 and 2. Unlike the other paths, failures here return
								// without refreshing table2.
								if (General.mfSVR_FindSponsor_NewOrder(sIDs, sKey, ref iErrCode) == false)
								{
										switch (iErrCode)
										{
												case 1:
														MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														return;
												
												case 2:
														MessageBox.Show("Неверный код с картинки! Повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														return;
												
												case 3:
														MessageBox.Show("Ваш предыдущий заказ еще не обработан! Дождитесь его обработки.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														return;
												
												case 5:
														MessageBox.Show("Заявка не найдена! Попробуйде обновить список.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														return;
												
												default:
														MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
														return;
										}
								}
								
								// On success the message says a new order was created in the new
								// sponsor's name, and table2 is refreshed so that order shows up.
								MessageBox.Show("Вы успешно сменили спонсора! Автоматически\nсоздана заявка на имя нового спонсора.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
								btnTb2_Refresh_LinkClicked(null, null);
								break;
						}
						
						// For statuses "0" and "1" the order is cancelled by setting it to state
						// -4, then the dialog comment is attached as a message.
						case "0":
						case "1":
						{
								// Show captcha dialog.
								frm1.intMode = 1;
								result = frm1.ShowDialog();
								
								if (result == DialogResult.Yes)
								{
										// Отмена заявки:
										sKey = frm1.sKey;
										sMess = frm1.sComment.Replace('\n', ' ');
										frm1.Dispose();
										
										iErrCode = 0;
										// As in the other handler, a failed state change shows the
										// message for code 1, 2 or another value, refreshes, and
										// skips sending the comment.
										if (General.mfSVR_SetOrderState(-4, Convert.ToInt32(row.Cells[0].Tag), sKey, ref iErrCode) == false)
										{
												switch (iErrCode)
												{
														case 1:
																MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
														
														case 2:
																MessageBox.Show("Неверный код с картинки! Повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
														
														default:
																MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
												}
												return;
										}
										
										// Отправляем комментарий к заявке.
										iErrCode = 0;
										// The comment goes out only after the cancellation
										// succeeded; a failure here does not restore the order's
										// earlier state.
										if (General.mfSVR_SendOrderMess(Convert.ToInt32(row.Cells[0].Tag), sMess, 0, ref iErrCode) == false)
										{
												switch (iErrCode)
												{
														case 1:
																MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
														default:
																MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
												}
												return;
										}
										
										MessageBox.Show("Заявка успешно отменена!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
										btnTb2_Refresh_LinkClicked(null, null);
										
								}
								else
								{
										frm1.Dispose();
										return;
								}
								
								break;
						}
						
						// Status "4" runs the same calls as the "-3" branch of
						// btnBuy_Opt2_LinkClicked: set state 3, then send the comment.
						case "4":
						{
								// Show captcha dialog.
								frm1.intMode = 1;
								result = frm1.ShowDialog();
								
								if (result == DialogResult.Yes)
								{
										// Отправка кода на сервер:
										sKey = frm1.sKey;
										sMess = frm1.sComment.Replace('\n', ' ');
										frm1.Dispose();
										
										iErrCode = 0;
										if (General.mfSVR_SetOrderState(3, Convert.ToInt32(row.Cells[0].Tag), sKey, ref iErrCode) == false)
										{
												switch (iErrCode)
												{
														case 1:
																MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
														case 2:
																MessageBox.Show("Неверный код с картинки! Повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
														default:
																MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
												}
												return;
										}
										
										// Отправляем комментарий к заявке.
										iErrCode = 0;
										if (General.mfSVR_SendOrderMess(Convert.ToInt32(row.Cells[0].Tag), sMess, 0, ref iErrCode) == false)
										{
												switch (iErrCode)
												{
														case 1:
																MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
														default:
																MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
												}
												return;
										}
										
										MessageBox.Show("Код успешно отправлен!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
										btnTb2_Refresh_LinkClicked(null, null);
								}
								else
								{
										frm1.Dispose();
										return;
								}
								
								break;
						}
						
						// Status "5" activates the license through mfSVR_Lic_Activate instead of a
						// state change, then sends the comment like the other branches.
						case "5":
						{
								// Show captcha dialog.
								frm1.intMode = 1;
								result = frm1.ShowDialog();
								
								if (result == DialogResult.Yes)
								{
										// Активация категории:
										sKey = frm1.sKey;
										sMess = frm1.sComment.Replace('\n', ' ');
										frm1.Dispose();
										
										iErrCode = 0;
										// The error codes are handled as for the state changes: 1
										// and 2 have their own messages, and every failure
										// refreshes table2.
										if (General.mfSVR_Lic_Activate(Convert.ToInt32(row.Cells[0].Tag), sKey, ref iErrCode) == false)
										{
												switch (iErrCode)
												{
														case 1:
																MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
														
														case 2:
																MessageBox.Show("Неверный код с картинки! Повторите попытку.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
														
														default:
																MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
												}
										
												return;
										}

										// Отправляем комментарий к заявке.
										iErrCode = 0;
										if (General.mfSVR_SendOrderMess(Convert.ToInt32(row.Cells[0].Tag), sMess, 0, ref iErrCode) == false)
										{
												switch (iErrCode)
												{
														case 1:
																MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
														default:
																MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
																btnTb2_Refresh_LinkClicked(null, null);
																break;
												}
												return;
										}
										
										MessageBox.Show("Лицензия успешно активирована!", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
										// Only this success path calls updateInfoBlocks, before
										// the table refresh, since activation is the action here
										// that changes more than the order row.
										updateInfoBlocks();
										btnTb2_Refresh_LinkClicked(null, null);
								}
								else
								{
										frm1.Dispose();
										return;
								}
								
								break;
						}
						
						// The form was created before the switch, so even an unknown status must
						// dispose it here.
						default:
						{
								// Неизвестный статус, значит выходим из подпрограммы, и ничего не выполняем.
								frm1.Dispose();
								return;
						}
				}
		}

		private void picBuy_One_Click(object sender, EventArgs e)
		{
				// Show Captcha Dialog:
				frmCaptcha frm = new frmCaptcha();
				frm.intMode = 0;
				
				DialogResult result;
				result = frm.ShowDialog();
				
				// Any result other than Yes, including closing the dialog, cancels without
				// contacting the server.
				if (result != DialogResult.Yes)
				{
						frm.Dispose();
						return;
				}
				
				string sKey = frm.sKey;
				frm.Dispose();
				
				// Send request to server:
				int iErrCode2 = 0;
				string[] sIDs = new string[1];
				// This id is the only request value that differs between the four picBuy handlers;
				// the success message names the matching level (here I).
				sIDs[0] = "1";
				
				// Error 3 is reported as an earlier order of the same level still being processed;
				// every failure returns without refreshing.
				if (General.mfSVR_NewOrder(sIDs, sKey, ref iErrCode2) == false)
				{
						switch (iErrCode2)
						{
								case 1:
										MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
				
								case 2:
										MessageBox.Show("Неверный код с картинки! Повторите попытку.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
				
								case 3:
										MessageBox.Show("Вы уже заказывали лицензию этого уровня! Дождитесь обработки предыдущей заявки.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
				
								default:
										MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
						}
				}
				
				MessageBox.Show("Заявка, на покупку лицензии I-уровня, успешно отправлена!", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
				// On success both the license view and table2 are refreshed, so the new order
				// appears in the list.
				btnBuy_License_LinkClicked(null, null);
				btnTb2_Refresh_LinkClicked(null, null);
		}

		/// <summary>
		/// Same flow as picBuy_One_Click, but sends id "2" and reports a level II order.
		/// </summary>
		private void picBuy_Two_Click(object sender, EventArgs e)
		{
				// Show Captcha Dialog:
				frmCaptcha frm = new frmCaptcha();
				frm.intMode = 0;
				
				DialogResult result;
				result = frm.ShowDialog();
				
				if (result != DialogResult.Yes)
				{
						frm.Dispose();
						return;
				}
				
				string sKey = frm.sKey;
				frm.Dispose();
				
				// Send request to server:
				int iErrCode2 = 0;
				string[] sIDs = new string[1];
				sIDs[0] = "2";
				
				if (General.mfSVR_NewOrder(sIDs, sKey, ref iErrCode2) == false)
				{
						switch (iErrCode2)
						{
								case 1:
										MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
				
								case 2:
										MessageBox.Show("Неверный код с картинки! Повторите попытку.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
				
								case 3:
										MessageBox.Show("Вы уже заказывали лицензию этого уровня! Дождитесь обработки предыдущей заявки.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
				
								default:
										MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
						}
				}
				
				MessageBox.Show("Заявка, на покупку лицензии II-уровня, успешно отправлена!", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
				btnBuy_License_LinkClicked(null, null);
				btnTb2_Refresh_LinkClicked(null, null);
		}

		/// <summary>
		/// Same flow as picBuy_One_Click, but sends id "3" and reports a level III order.
		/// </summary>
		private void picBuy_Three_Click(object sender, EventArgs e)
		{
				// Show Captcha Dialog:
				frmCaptcha frm = new frmCaptcha();
				frm.intMode = 0;
				
				DialogResult result;
				result = frm.ShowDialog();
				
				if (result != DialogResult.Yes)
				{
						frm.Dispose();
						return;
				}

				string sKey = frm.sKey;
				frm.Dispose();

				// Send request to server:
				int iErrCode2 = 0;
				string[] sIDs = new string[1];
				sIDs[0] = "3";
				
				if (General.mfSVR_NewOrder(sIDs, sKey, ref iErrCode2) == false)
				{
						switch (iErrCode2)
						{
								case 1:
										MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
				
								case 2:
										MessageBox.Show("Неверный код с картинки! Повторите попытку.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
				
								case 3:
										MessageBox.Show("Вы уже заказывали лицензию этого уровня! Дождитесь обработки предыдущей заявки.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
				
								default:
										MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
						}
				}
				
				MessageBox.Show("Заявка, на покупку лицензии III-уровня, успешно отправлена!", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
				btnBuy_License_LinkClicked(null, null);
				btnTb2_Refresh_LinkClicked(null, null);
		}

		/// <summary>
		/// Same flow as picBuy_One_Click, but sends id "4" and reports a level IV order.
		/// </summary>
		private void picBuy_Four_Click(object sender, EventArgs e)
		{
				// Show Captcha Dialog:
				frmCaptcha frm = new frmCaptcha();
				frm.intMode = 0;
				
				DialogResult result;
				result = frm.ShowDialog();
				
				if (result != DialogResult.Yes)
				{
						frm.Dispose();
						return;
				}
				
				string sKey = frm.sKey;
				frm.Dispose();
				
				// Send request to server:
				int iErrCode2 = 0;
				string[] sIDs = new string[1];
				sIDs[0] = "4";
				
				if (General.mfSVR_NewOrder(sIDs, sKey, ref iErrCode2) == false)
				{
						switch (iErrCode2)
						{
								case 1:
										MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
				
								case 2:
										MessageBox.Show("Неверный код с картинки! Повторите попытку.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;

								case 3:
										MessageBox.Show("Вы уже заказывали лицензию этого уровня! Дождитесь обработки предыдущей заявки.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
				
								default:
										MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
						}
				}
				
				MessageBox.Show("Заявка, на покупку лицензии IV-уровня, успешно отправлена!", "Покупка лицензии - BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
				btnBuy_License_LinkClicked(null, null);
				btnTb2_Refresh_LinkClicked(null, null);
		}

		/// <summary>
		/// Switches the main area to the sell view: hides the two sell options, rebuilds table1
		/// with the user column titled "От кого", loads it through the current-filter handler, then
		/// shows only the sell group box.
		/// </summary>
		private void btnMenu_Sell_Click(object sender, EventArgs e)
		{
				// The option pictures and buttons start hidden each time the view opens; they are
				// not made visible again in this method.
				this.picSell_Opt1.Visible = false;
				this.btnSell_Opt1.Visible = false;
				this.picSell_Opt2.Visible = false;
				this.btnSell_Opt2.Visible = false;
				
				// table1 gets a fresh column model on every visit to this view, so any earlier
				// column layout or sort is replaced.
				table_Init(ref this.table1, "От кого");
				
				// Setting Checked to true on a radio button that is already checked does not raise
				// CheckedChanged, so in that case the handler is called directly; otherwise the
				// assignment raises the event and the handler runs once.
				if (this.rbTb1_Filter_Curr.Checked == true)
				{
						rbTb1_Filter_Curr_CheckedChanged(null, null);
				}
				else
				{
						this.rbTb1_Filter_Curr.Checked = true;
				}
				
				// The other four group boxes are hidden and the sell box is brought to the front,
				// so only one panel shows at a time.
				grbBuy_Lic.Visible = false;
				grbHomeBox.Visible = false;
				grbSetting.Visible = false;
				grbNetwork.Visible = false;
				grbSell_Lic.Visible = true;
				grbSell_Lic.BringToFront();
		}

		/// <summary>
		/// Builds a table's columns (date, user, level, status, note) and colours.
		/// </summary>
		private void table_Init(ref XPTable.Models.Table mTable, string sUser)
		{
				// The widths come from table2's width but are applied to the table's columns.
				int Width1 = this.table2.Width;
				
				// Five widths as fractions of table2's width, together 96% of it. For example, a
				// width of 600 gives 72, 150, 36, 36 and 282 pixels, 576 in all.
				int[] wCl = new int[5];
				wCl[0] = Convert.ToInt32(Width1*0.12);
				wCl[1] = Convert.ToInt32(Width1*0.25);
				wCl[2] = Convert.ToInt32(Width1*0.06);
				wCl[3] = Convert.ToInt32(Width1*0.06);
				wCl[4] = Convert.ToInt32(Width1*0.47);
				
				// Column changes are wrapped in BeginUpdate/EndUpdate so the table is not
				// repainted while its column model is replaced.
				mTable.BeginUpdate();
				
				// The old column model is cleared before the new one is built, so columns from an
				// earlier call are not kept.
				mTable.ColumnModel = null;
				
				// Column order here fixes the cell indexes the row handlers read: 0 date, 1 user,
				// 2 level, 3 status, 4 note.
				XPTable.Models.TextColumn textCol2 = new XPTable.Models.TextColumn("Дата", wCl[0]);
				XPTable.Models.ImageColumn imgCol1 = new XPTable.Models.ImageColumn(sUser, wCl[1]);
				XPTable.Models.ImageColumn imgCol2 = new XPTable.Models.ImageColumn("ЛЦ", wCl[2]);
				XPTable.Models.ImageColumn imgCol3 = new XPTable.Models.ImageColumn("СТС", wCl[3]);
				XPTable.Models.TextColumn textCol5 = new XPTable.Models.TextColumn("Примечание", wCl[4]);
				
				// Columns are read-only; only the date and user columns can be sorted by clicking
				// their headers.
				textCol2.Editable = false;
				textCol2.Alignment = XPTable.Models.ColumnAlignment.Center;
				textCol2.Sortable = true;
				
				imgCol1.Editable = false;
				imgCol1.Alignment = XPTable.Models.ColumnAlignment.Left;
				imgCol1.Sortable = true;
				
				imgCol2.Editable = false;
				imgCol2.Alignment = XPTable.Models.ColumnAlignment.Center;
				imgCol2.Sortable = false;
				
				imgCol3.Editable = false;
				imgCol3.Alignment = XPTable.Models.ColumnAlignment.Center;
				imgCol3.Sortable = false;
				
				textCol5.Editable = false;
				textCol5.Alignment = XPTable.Models.ColumnAlignment.Left;
				textCol5.Sortable = false;
				
				mTable.ColumnModel = new XPTable.Models.ColumnModel(new XPTable.Models.Column[] { textCol2, imgCol1, imgCol2, imgCol3, textCol5 });
				
				mTable.EndUpdate();
				
				XPTable.Renderers.GradientHeaderRenderer gradient;
				
				gradient = new XPTable.Renderers.GradientHeaderRenderer();
				// The header gets a white-text gradient renderer; it is set after EndUpdate,
				// together with the other appearance settings.
				gradient.StartColor = Color.FromArgb(131, 138, 188);
				gradient.EndColor = Color.FromArgb(84, 92, 154);
				gradient.ForeColor = Color.FromArgb(255, 255, 255);
				
				mTable.HeaderRenderer = gradient;
				
				mTable.BorderStyle = BorderStyle.None;
				// Header height is set on the new column model, so it must come after the column
				// model is assigned.
				mTable.ColumnModel.HeaderHeight = 28;
				
				mTable.BackColor = Color.FromArgb(200, 202, 225);
				
				// Keeps the RGB of the table's current sorted-column colour and only changes its
				// alpha to 110, making the sorted column a translucent tint.
				mTable.SortedColumnBackColor = Color.FromArgb(110, mTable.SortedColumnBackColor);
				// Focused and unfocused selection use the same translucent colour and white text,
				// so a selected row looks the same when the table loses focus.
				mTable.SelectionBackColor = Color.FromArgb(205, 85, 93, 155);
				mTable.SelectionForeColor = Color.FromArgb(255, 255, 255);
				mTable.UnfocusedSelectionBackColor = Color.FromArgb(205, 85, 93, 155);
				mTable.UnfocusedSelectionForeColor = Color.FromArgb(255, 255, 255);
				
				// Word wrap lets long text, such as a note, wrap onto further lines instead of
				// being cut off.
				mTable.EnableWordWrap = true;
		}
	}
}
