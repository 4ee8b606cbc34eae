/*
 * Covers the non-form parts of General. LocalTests need no server: they check zip archiving, the
 * embedded library resources, a Crypt round trip and the error code for an unreachable server.
 * ServerTests share the "server" collection with the form tests and call the General.mfSVR_*
 * methods. These return a success flag or data and report a numeric code through the ref iRes
 * argument: registration, login, the order state sequence, sponsor change, messages, settings,
 * recovery and update offers. The Orders, StatLine and SetState helpers wrap the ref code so tests
 * can chain calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace BrideFen.Tests
{
    public class LocalTests
    {
        [Fact]
        public void ArchivedFilesCreatesAZipAndAddsToAnExistingOne()
        {
            // The Guid gives each run its own temporary folder.
            string dir = Path.Combine(Path.GetTempPath(), "bridefen-zip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string[] files = new[] { "a.txt", "b.txt", "c.txt" }.Select(f => Path.Combine(dir, f)).ToArray();
            foreach (string f in files)
                File.WriteAllText(f, f);
            string zip = Path.Combine(dir, "arch.zip");

            // The first call creates the archive with two files and the second adds a third. A
            // count of 3 shows the second call appended to the archive instead of replacing it.
            Assert.True(General.ArchivedFiles(zip, files[0], files[1]));
            Assert.True(General.ArchivedFiles(zip, files[2]));

            using (var z = new ZipFile(zip))
                Assert.Equal(3, z.Count);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void BundledLibrariesAreTheDllsBesideTheExe()
        {
            // Files are read from the folder of General's assembly, and each embedded resource
            // must match its DLL byte for byte.
            string dir = Path.GetDirectoryName(typeof(General).Assembly.Location);
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "XPTable.dll")), Properties.Resources.XPTable);
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "ICSharpCode.SharpZipLib.dll")), Properties.Resources.ICSharpCode_SharpZipLib);
        }

        [Fact]
        public void CryptDecryptsWhatItEncrypts()
        {
            // The sample mixes small, zero and high byte values.
            byte[] data = { 1, 2, 3, 250, 0, 7 };
            Assert.Equal(data, Crypt.Decrypt(Crypt.Encrypt(data, "Install File"), "Install File"));
        }

        [Fact]
        public void ServerOutOfReachGivesNoConnection()
        {
            var saved = WebRequest.DefaultWebProxy;
            // Port 9 on loopback is the discard port, where usually nothing listens, so the
            // request fails quickly instead of reaching the fixture.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
            int iRes = 0;
            Assert.False(General.mfSVR_CheckReg(StandIn.OwnerKey, ref iRes));
            // The proxy is restored before the assertion, so a failed check does not leave the
            // unreachable proxy in place.
            WebRequest.DefaultWebProxy = saved;
            // 101 is the code for a server that could not be reached.
            Assert.Equal(101, iRes);
        }
    }

    [Collection("server")]
    public class ServerTests
    {
        /// <summary>
        /// Kept so the proxy can be pointed back at this fixture after another instance has been
        /// used.
        /// </summary>
        readonly StandIn server;
        public ServerTests(StandIn server)
        {
            this.server = server;
            WebRequest.DefaultWebProxy = server.Proxy;
        }

        /// <summary>
        /// Returns null when the server refuses the request, as LoginChecksTheComputer shows. The
        /// ref code is dropped.
        /// </summary>
        static string[] Orders(string mode, int filter)
        {
            int iRes = 0;
            return General.mfSVR_GetOrders(mode, filter, ref iRes);
        }

        static string[] StatLine(int line)
        {
            int iRes = 0;
            return General.mfSVR_GetStatData(General.usr_LOGIN, General.usr_PASS, ref iRes)[line].Split('|');
        }

        static void SetState(int state, string order)
        {
            int iRes = 0;
            // The failure message carries the state and the server's code, so a refused step shows
            // why.
            Assert.True(General.mfSVR_SetOrderState(state, Convert.ToInt32(order), StandIn.Captcha(), ref iRes), "state " + state + ": " + iRes);
        }

        [Fact]
        public void RegistrationCheckThenRegistration()
        {
            int iRes = 0;
            string pid = new string('a', 64);
            // An unknown key is not an error: the call returns false with code 0.
            Assert.False(General.mfSVR_CheckReg(pid, ref iRes));
            Assert.Equal(0, iRes);
            Assert.True(General.mfSVR_CheckReg(StandIn.OwnerKey, ref iRes));

            string pidNew = StandIn.NewUser();
            Assert.True(General.mfSVR_CheckReg(pidNew, ref iRes));
        }

        [Fact]
        public void RegistrationErrors()
        {
            string pid = StandIn.NewUser();
            string login = General.usr_LOGIN;
            int iRes = 0;
            // Builds the 11-field registration array from a fixed new computer key, a sponsor key,
            // a login, a password, a mail address, a purse, General.SID and the captcha code.
            string[] Parm(string owner, string user, string code) =>
                new[] { new string('b', 64), owner, user, "pw", "m@mail.example", "", "", "Z1", "", General.SID, code };

            string code = StandIn.Captcha();
            // A wrong code gives 2, an existing login 5, an unknown sponsor key 6 and an empty
            // login 1. A fresh code is requested before each attempt.
            Assert.False(General.mfSVR_Reg(Parm(StandIn.OwnerKey, "fresh" + Guid.NewGuid().ToString("N").Substring(0, 6), "zzzzz"), ref iRes));
            Assert.Equal(2, iRes);
            code = StandIn.Captcha();
            Assert.False(General.mfSVR_Reg(Parm(StandIn.OwnerKey, login, code), ref iRes));
            Assert.Equal(5, iRes);
            code = StandIn.Captcha();
            Assert.False(General.mfSVR_Reg(Parm(new string('c', 64), "other" + Guid.NewGuid().ToString("N").Substring(0, 6), code), ref iRes));
            Assert.Equal(6, iRes);
            code = StandIn.Captcha();
            Assert.False(General.mfSVR_Reg(Parm(StandIn.OwnerKey, "", code), ref iRes));
            Assert.Equal(1, iRes);
            // An array of three nulls is rejected with 102.
            Assert.False(General.mfSVR_Reg(new string[3], ref iRes));
            Assert.Equal(102, iRes);
        }

        [Fact]
        public void LoginChecksTheComputer()
        {
            StandIn.NewUser();
            int iRes = 0;
            // Logging in as the new user from the owner's computer key is refused with 202. The
            // later order and message calls also return null with 202.
            General.PID = StandIn.OwnerKey;
            Assert.False(General.mfSVR_Login(General.usr_LOGIN, "pw", ref iRes));
            Assert.Equal(202, iRes);
            iRes = 0;
            Assert.Null(General.mfSVR_GetOrders("my", 1, ref iRes));
            Assert.Equal(202, iRes);
            Assert.Null(General.mfSVR_GetMessages(1, ref iRes));
        }

        [Fact]
        public void OrderOfAnOpenLevelOrWithAWrongCodeIsRefused()
        {
            StandIn.NewUser();
            StandIn.Order(3);
            int iRes = 0;
            // Level 3 already has an order from this user, so a second one is refused with 3. The
            // wrong code then gives 2, and Single confirms only the first order exists.
            Assert.False(General.mfSVR_NewOrder(new[] { "3" }, StandIn.Captcha(), ref iRes));
            Assert.Equal(3, iRes);
            StandIn.Captcha();
            Assert.False(General.mfSVR_NewOrder(new[] { "4" }, "wrong", ref iRes));
            Assert.Equal(2, iRes);
            Assert.Single(Orders("my", 1));
        }

        [Fact]
        public void OrderMovesThroughEveryStateAndActivatesIntoStock()
        {
            StandIn.AsOwner();
            string[] stockBefore = StatLine(0), soldBefore = StatLine(2);
            string buyer = StandIn.NewUser();
            string login = General.usr_LOGIN;
            string id = StandIn.Order(1);

            StandIn.AsOwner();
            // The state steps alternate between seller and buyer: 1 and 4 by the owner, 2 and 3 by
            // the buyer, and finally 5 by the owner.
            SetState(1, id);
            StandIn.As(buyer, login, "pw");
            SetState(2, id);
            StandIn.AsOwner();
            SetState(4, id);
            StandIn.As(buyer, login, "pw");
            SetState(3, id);
            StandIn.AsOwner();
            SetState(5, id);
            // Completing the sale takes one key out of the owner's level-I stock and adds one to
            // the sold count.
            Assert.Equal(int.Parse(stockBefore[0]) - 1, int.Parse(StatLine(0)[0]));
            Assert.Equal(int.Parse(soldBefore[0]) + 1, int.Parse(StatLine(2)[0]));

            StandIn.As(buyer, login, "pw");
            int iRes = 0;
            Assert.True(General.mfSVR_Lic_Activate(Convert.ToInt32(id), StandIn.Captcha(), ref iRes));
            // After activation the buyer's order shows state 6 in field 4.
            Assert.Equal("6", Orders("my", 2).Single().Split('|')[4]);
            Assert.Equal(new[] { "1", "0", "0", "0" }, StatLine(0));
            Assert.Equal(new[] { "1", "0", "0", "0" }, StatLine(1));
        }

        [Fact]
        public void OnlyALicenceSentCanBeActivated()
        {
            StandIn.NewUser();
            string id = StandIn.Order(1);
            int iRes = 0;
            // An order that never reached the later states cannot be activated; the call fails
            // with 1 and the stock stays zero.
            Assert.False(General.mfSVR_Lic_Activate(Convert.ToInt32(id), StandIn.Captcha(), ref iRes));
            Assert.Equal(1, iRes);
            Assert.Equal(new[] { "0", "0", "0", "0" }, StatLine(0));
        }

        [Fact]
        public void SponsorChangeMovesTheOrderUp()
        {
            string middle = StandIn.NewUser();
            string middleLogin = General.usr_LOGIN;
            StandIn.NewUser(middle);
            string id = StandIn.Order(1);
            // Field 2 of an order is the seller's key; here it is the middle user, the buyer's
            // sponsor.
            Assert.Equal(middle, Orders("my", 1).Single().Split('|')[2]);

            int iRes = 0;
            // An order id that does not exist gives 5.
            Assert.False(General.mfSVR_FindSponsor_NewOrder(new[] { "1", "999999" }, StandIn.Captcha(), ref iRes));
            Assert.Equal(5, iRes);
            Assert.True(General.mfSVR_FindSponsor_NewOrder(new[] { "1", id }, StandIn.Captcha(), ref iRes));

            string[] current = Orders("my", 1).Single().Split('|');
            // The new order goes to the owner with state 0, and the old order, listed under filter
            // 2, shows -4.
            Assert.Equal(new[] { StandIn.OwnerKey, "0" }, new[] { current[2], current[4] });
            Assert.Equal("-4", Orders("my", 2).Single().Split('|')[4]);

            StandIn.As(middle, middleLogin, "pw");
            string top = StandIn.Order(2);
            // The middle user's own level-2 order cannot be moved this way and gives 6.
            Assert.False(General.mfSVR_FindSponsor_NewOrder(new[] { "1", top }, StandIn.Captcha(), ref iRes));
            Assert.Equal(6, iRes);
        }

        [Fact]
        public void MessagesAreKeptWithTheOrder()
        {
            StandIn.NewUser();
            int id = Convert.ToInt32(StandIn.Order(1));
            int iRes = 0;
            // The text contains a comma, '+', '=' and '&' to check they come back unchanged in
            // field 5.
            Assert.True(General.mfSVR_SendOrderMess(id, "hello seller, 2+2=4 & thanks", 0, ref iRes));
            Assert.Equal("hello seller, 2+2=4 & thanks", Orders("my", 1).Single().Split('|')[5]);
        }

        [Fact]
        public void SponsorsAndUserInfo()
        {
            string pid = StandIn.NewUser();
            string login = General.usr_LOGIN;
            int iRes = 0;
            string[] sponsors = General.mfSVR_GetSponsors(ref iRes);
            // One sponsor is returned for each of the four levels, and for a user directly under
            // the owner each is the owner.
            Assert.Equal(4, sponsors.Length);
            Assert.All(sponsors, s => Assert.Equal(StandIn.OwnerLogin, s.Split('|')[0]));

            StandIn.AsOwner();
            string[] info = General.mfSVR_GetUserInfo(pid, ref iRes);
            // These three values follow from how the new user was registered: its login, "Z" plus
            // the login, and the login at mail.example.
            Assert.Equal(new[] { login, "Z" + login, login + "@mail.example" }, info.Take(3).ToArray());
            Assert.Null(General.mfSVR_GetUserInfo(new string('d', 64), ref iRes));
        }

        [Fact]
        public void SettingsChangesAreKept()
        {
            StandIn.NewUser();
            int iRes = 0;
            // Each change needs its own fresh code.
            Assert.True(General.mfSVR_ChangeMail("new@mail.example", StandIn.Captcha(), ref iRes));
            Assert.True(General.mfSVR_ChangeWMZ("Z999", StandIn.Captcha(), ref iRes));
            Assert.True(General.mfSVR_ChangeData("123", "sky", "http://site.example", StandIn.Captcha(), ref iRes));
            Assert.True(General.mfSVR_ChangePass("newpw", StandIn.Captcha(), ref iRes));
            StandIn.Captcha();
            // A wrong code gives 2 and leaves the mail unchanged, as the read-back below shows.
            Assert.False(General.mfSVR_ChangeMail("x@mail.example", "wrong", ref iRes));
            Assert.Equal(2, iRes);

            Assert.Equal(new[] { "new@mail.example", "Z999", "123", "sky", "http://site.example" },
                         General.mfSVR_GetRegData(General.usr_LOGIN, "newpw", ref iRes));
            // Only the new password is accepted afterwards.
            Assert.False(General.mfSVR_Login(General.usr_LOGIN, "pw", ref iRes));
            Assert.True(General.mfSVR_Login(General.usr_LOGIN, "newpw", ref iRes));
        }

        [Fact]
        public void RecoveryMovesTheAccountToANewComputer()
        {
            string old = StandIn.NewUser();
            string pidNew = new string('e', 63) + "1";
            int iRes = 0;
            // Recovery checks the stored usr_PASS; a wrong one gives 203.
            General.usr_PASS = "wrong";
            Assert.False(General.mfSVR_Recovery(old, pidNew, StandIn.Captcha(), ref iRes));
            Assert.Equal(203, iRes);
            General.usr_PASS = "pw";
            Assert.True(General.mfSVR_Recovery(old, pidNew, StandIn.Captcha(), ref iRes));
            // After recovery only the new computer key is registered.
            Assert.True(General.mfSVR_CheckReg(pidNew, ref iRes));
            Assert.False(General.mfSVR_CheckReg(old, ref iRes));
        }

        [Fact]
        public void UpdateIsOfferedForAnotherVersion()
        {
            int iRes = 0;
            // With the shared fixture alone no update is offered.
            Assert.Null(General.mfSVR_GetUpdate("1.0.0.0", ref iRes));
            using (var updating = new StandIn("2.0.0.0"))
            {
                string[] upd = General.mfSVR_GetUpdate("1.0.0.0", ref iRes);
                Assert.Equal("2.0.0.0", upd[0]);
                Assert.StartsWith("http://", upd[1]);
                Assert.Null(General.mfSVR_GetUpdate("2.0.0.0", ref iRes));
            }
            // Points the default proxy at the shared fixture again once the inner instance is
            // disposed.
            WebRequest.DefaultWebProxy = server.Proxy;
        }
    }
}
