/*
 * Drives the WinForms screens against the server that the "server" collection fixture exposes
 * through its proxy. Private handlers are invoked by name with StandIn.Call, and private controls
 * are read with StandIn.Field. Each test first sets up accounts and orders through StandIn and
 * General's server calls, then fires a handler and compares text, tags, image indexes or enabled
 * flags with what the server holds. Accounts are switched with StandIn.AsOwner and StandIn.As, and
 * General's static login fields are read right after StandIn.NewUser to capture the new account.
 * Click and ClosingDialogs replace user input: one presses a table row, the other dismisses modal
 * dialogs that would block a handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using XPTable.Models;
using Xunit;

namespace BrideFen.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another rather than in parallel, which matters
    /// because General keeps the login and password in static fields that every test rewrites.
    /// </summary>
    [Collection("server")]
    public class FormsTests
    {
        public FormsTests(StandIn server)
        {
            // xUnit builds a new instance for each test, so this runs before every test.
            // DefaultWebProxy is process-wide, so every WebRequest made by General and the forms
            // goes through the fixture's proxy.
            WebRequest.DefaultWebProxy = server.Proxy;
        }

        /// <summary>
        /// Scans the rows for the one whose first cell carries the given order id as its Tag. It
        /// returns null when none matches, so a missing order makes the caller's next dereference
        /// throw and fail the test.
        /// </summary>
        static Row RowOf(Table table, string id)
        {
            for (int i = 0; i < table.TableModel.Rows.Count; i++)
                if ((string)table.TableModel.Rows[i].Cells[0].Tag == id)
                    return table.TableModel.Rows[i];
            return null;
        }

        /// <summary>Clicks a row of the table, as a user selects it.</summary>
        static void Click(Table table, int row)
        {
            // The Y coordinate skips the header and lands 5 pixels inside the wanted row; with a
            // 20-pixel header and 18-pixel rows, row 0 gives y = 25. This assumes the table is not
            // scrolled.
            var e = new MouseEventArgs(MouseButtons.Left, 1, 5, table.ColumnModel.HeaderHeight + row * table.TableModel.RowHeight + 5, 0);
            // OnMouseDown and OnMouseUp are protected, so they are reached by reflection.
            // MethodInfo.Invoke still dispatches virtually, so the Table's own overrides run and
            // select the row.
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, new object[] { e });
        }

        /// <summary>Runs the action and closes each modal dialog it opens; returns their messages.</summary>
        static List<string> ClosingDialogs(Action action, Action<Form> seen = null)
        {
            var texts = new List<string>();
            // This is the WinForms timer, so Tick runs on the UI thread only while messages are
            // pumped. A modal dialog opened inside the action runs its own message loop, which
            // lets the tick fire while the action is still blocked.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot first, because closing a form changes
                // Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // The message text is taken from every private string field of the dialog, so
                    // the list can also hold captions or nulls. Callers therefore use Contains
                    // rather than an exact match.
                    texts.AddRange(f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                                    .Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(f)));
                    // Runs before Close, so the callback sees the state of the program while the
                    // dialog is still showing.
                    seen?.Invoke(f);
                    f.Close();
                }
            };
            timer.Start();
            // The timer is disposed even when the action throws, so no later tick can close forms
            // opened by another test. If no dialog appears, the list comes back empty.
            try { action(); }
            finally { timer.Dispose(); }
            return texts;
        }

        [Fact]
        public void SellAndBuyTablesLoadTheOrdersWithTheirTags()
        {
            string buyer = StandIn.NewUser();
            string login = General.usr_LOGIN;
            string id = StandIn.Order(2);
            using (var main = new frmMain())
            {
                StandIn.Call(main, "btnMenu_Buy_Click", null, EventArgs.Empty);
                Row mine = StandIn.Field<Table>(main, "table2").TableModel.Rows[0];
                // Row 0 of the buy table is taken as the buyer's order. Its tags hold the order
                // id, the seller's key and two numbers, and cell 1 shows the seller's login as
                // text.
                Assert.Equal(new object[] { id, StandIn.OwnerKey, "2", "0" }, new[] { mine.Cells[0].Tag, mine.Cells[1].Tag, mine.Cells[2].Tag, mine.Cells[3].Tag });
                Assert.Equal(StandIn.OwnerLogin, mine.Cells[1].Text);

                StandIn.AsOwner();
                StandIn.Call(main, "btnMenu_Sell_Click", null, EventArgs.Empty);
                // In the owner's sell table the order is found by its id tag, not by position. In
                // this view cell 1 names the buyer by key and by login.
                Row own = RowOf(StandIn.Field<Table>(main, "table1"), id);
                Assert.Equal(new object[] { buyer, "2", "0" }, new[] { own.Cells[1].Tag, own.Cells[2].Tag, own.Cells[3].Tag });
                Assert.Equal(login, own.Cells[1].Text);
            }
        }

        [Fact]
        public void BuyLinksFollowTheOrdersStatus()
        {
            string buyer = StandIn.NewUser();
            string login = General.usr_LOGIN;
            int id = Convert.ToInt32(StandIn.Order(1));
            int iRes = 0;
            using (var main = new frmMain())
            {
                var links = new[] { StandIn.Field<LinkLabel>(main, "btnBuy_Opt1"), StandIn.Field<LinkLabel>(main, "btnBuy_Opt2") };
                var table = StandIn.Field<Table>(main, "table2");
                StandIn.Call(main, "btnMenu_Buy_Click", null, EventArgs.Empty);
                // Each tuple holds an order state and the captions the two links should show for
                // the buyer afterwards. An empty string means the second link has no text in that
                // state.
                foreach (var step in new[] { Tuple.Create(0, "Отменить", ""), Tuple.Create(1, "Отменить", "Сообщить об оплате"),
                                             Tuple.Create(4, "Отправить код", ""), Tuple.Create(-3, "Сменить спонсора", "Отправить код"),
                                             Tuple.Create(5, "Активировать", "") })
                {
                    // The owner sets the state, then the test switches back to the buyer, because
                    // the links are computed for the buyer's view after the refresh.
                    StandIn.AsOwner();
                    General.mfSVR_SetOrderState(step.Item1, id, StandIn.Captcha(), ref iRes);
                    StandIn.As(buyer, login, "pw");
                    StandIn.Call(main, "btnTb2_Refresh_LinkClicked", null, null);
                    // The captions follow the selected row, so row 0 is clicked again after every
                    // refresh.
                    Click(table, 0);
                    Assert.Equal(new[] { step.Item2, step.Item3 }, links.Select(l => l.Text));
                }
            }
        }

        [Fact]
        public void BuyPicturesFollowTheKeyLevels()
        {
            StandIn.NewUser();
            using (var main = new frmMain())
            {
                var pictures = new[] { "picBuy_One", "picBuy_Two", "picBuy_Three", "picBuy_Four" }.Select(p => StandIn.Field<PictureBox>(main, p)).ToArray();
                StandIn.Call(main, "btnBuy_License_LinkClicked", null, null);
                // For a new user all four level pictures are enabled; for the owner's account all
                // four are disabled.
                Assert.All(pictures, p => Assert.True(p.Enabled));
                StandIn.AsOwner();
                StandIn.Call(main, "btnBuy_License_LinkClicked", null, null);
                Assert.All(pictures, p => Assert.False(p.Enabled));
            }
        }

        [Fact]
        public void NetworkTreeShowsSponsorUserAndClients()
        {
            string middle = StandIn.NewUser();
            string middleLogin = General.usr_LOGIN;
            // Creates a user whose sponsor is the middle account, giving a three-level chain under
            // the owner.
            StandIn.NewUser(middle);
            string belowLogin = General.usr_LOGIN;
            StandIn.As(middle, middleLogin, "pw");
            using (var main = new frmMain())
            {
                StandIn.Call(main, "btnMenu_Structure_Click", null, EventArgs.Empty);
                TreeNode sponsor = StandIn.Field<TreeView>(main, "treeNetwork").Nodes.Cast<TreeNode>().Single();
                // The tree has one root, the middle user's sponsor. Its child is the logged-in
                // user and the grandchild is the client, whose text ends in "()". Image indexes 1,
                // 2 and 0 tell these three roles apart.
                Assert.Equal(new[] { StandIn.OwnerLogin, middleLogin, belowLogin + "()" },
                             new[] { sponsor.Text, sponsor.Nodes[0].Text, sponsor.Nodes[0].Nodes[0].Text });
                Assert.Equal(new[] { 1, 2, 0 }, new[] { sponsor.ImageIndex, sponsor.Nodes[0].ImageIndex, sponsor.Nodes[0].Nodes[0].ImageIndex });
            }
        }

        [Fact]
        public void HomePanelShowsTheStatData()
        {
            StandIn.NewUser();
            StandIn.Order(3);
            StandIn.AsOwner();
            int iRes = 0;
            string[] orders = General.mfSVR_GetStatData(General.usr_LOGIN, General.usr_PASS, ref iRes)[3].Split('|');
            using (var main = new frmMain())
            {
                StandIn.Call(main, "updateInfoBlocks");
                Assert.Equal("I - " + orders[0] + "; II - " + orders[1] + "; III - " + orders[2] + "; IV - " + orders[3],
                             StandIn.Field<Label>(main, "lbStat_Orders").Text);
            }
        }

        [Fact]
        public void MessageHistoryShowsTheOrdersMessages()
        {
            StandIn.NewUser();
            int id = Convert.ToInt32(StandIn.Order(1));
            int iRes = 0;
            General.mfSVR_SendOrderMess(id, "paid today", 0, ref iRes);
            using (var messages = new frmMessages { intOrder = id })
            {
                StandIn.Call(messages, "frmMessages_Load", null, EventArgs.Empty);
                // Only the end is checked, because the history text starts with content not fixed
                // by this test.
                Assert.EndsWith("> Клиент: paid today\n", StandIn.Field<RichTextBox>(messages, "rtbMess").Text);
            }
        }

        [Fact]
        public void LoginStoresTheAccountOnlyWhenTheServerAcceptsIt()
        {
            StandIn.NewUser();
            string login = General.usr_LOGIN;
            // Logs in with empty credentials, so the later check that usr_LOGIN is still "" shows
            // the failed attempt stored nothing.
            StandIn.As(General.PID, "", "");
            using (var form = new frmLogin())
            {
                StandIn.Field<TextBox>(form, "txtLogin").Text = login;
                StandIn.Field<TextBox>(form, "txtPass").Text = "wrong";
                // The wrong password opens a modal message box. ClosingDialogs closes it and
                // returns its text.
                var shown = ClosingDialogs(() => StandIn.Call(form, "btnLogin_Click", null, EventArgs.Empty));
                Assert.Contains("Неверно введены Логин или Пароль!", shown);
                Assert.Equal("", General.usr_LOGIN);

                StandIn.Field<TextBox>(form, "txtPass").Text = "pw";
                // A successful login shows no dialog, so the handler is called directly, and
                // success is signalled through DialogResult.Yes.
                StandIn.Call(form, "btnLogin_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal(new[] { login, "pw" }, new[] { General.usr_LOGIN, General.usr_PASS });
            }
        }

        [Fact]
        public void UpdateOfferedByTheStatusTimerStopsIt()
        {
            using (new StandIn("2.0.0.0"))
            using (var main = new frmMain())
            {
                var tmrStat = StandIn.Field<Timer>(main, "tmrStat");
                tmrStat.Start();
                var ticking = new List<bool>();
                // The callback records whether tmrStat is running while each dialog is open.
                // Expecting exactly one false means one dialog appeared and the timer was already
                // stopped when it did.
                ClosingDialogs(() => StandIn.Call(main, "tmrStat_Tick", null, EventArgs.Empty), f => ticking.Add(tmrStat.Enabled));
                Assert.Equal(new[] { false }, ticking);
            }
        }

        [Fact]
        public void UpdateDownloadThatFailsEndsAsAStop()
        {
            using (var form = new frmUpdate { sUpdLink = "http://license-hub.example/support/files/none.zip" })
            {
                // A thread that has already finished is put into thrDownload, so the form holds a
                // download thread that is no longer alive.
                var done = new System.Threading.Thread(() => { });
                done.Start();
                done.Join();
                typeof(frmUpdate).GetField("thrDownload", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, done);
                var button = StandIn.Field<Panel>(form, "btnDownload");
                button.Tag = "stop";
                // Reading Handle creates the window handle. Application.DoEvents after Download
                // then processes the messages queued to it before the tag and caption are checked.
                Assert.NotEqual(IntPtr.Zero, form.Handle);

                StandIn.Call(form, "Download");
                Application.DoEvents();
                Assert.Equal("down", button.Tag);
                Assert.Equal("Загрузка Остановлена...", StandIn.Field<GroupBox>(form, "grbProgress").Text);

                // A total of -1 paired with 2048 bytes received leaves the progress bar at 0.
                StandIn.Call(form, "UpdateProgress", 2048L, -1L);
                Assert.Equal(0, StandIn.Field<ProgressBar>(form, "prgDownload").Value);
            }
        }

        [Fact]
        public void MoneySendShowsTheSellersPurse()
        {
            StandIn.NewUser();
            // The form is opened for the owner's key at level 2. The labels should show the
            // owner's login and purse, and the description should name level II.
            using (var form = new frmMoneySend { sPC_Key = StandIn.OwnerKey, iLevel = 2 })
            {
                StandIn.Call(form, "frmMoneySend_Load", null, EventArgs.Empty);
                Assert.Equal(new[] { "Продавец: owner", "WMZ-кошелек: Z123456789012" },
                             new[] { StandIn.Field<Label>(form, "lbLogin").Text, StandIn.Field<Label>(form, "lbWMZ").Text });
                Assert.Contains(" II-уровня", StandIn.Field<Label>(form, "lbDesc").Text);
            }
        }
    }
}
