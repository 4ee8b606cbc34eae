/*
 * Runs a separate server process under mono on a free loopback port, with its own temporary state
 * file, and makes it WebRequest's default proxy so General's server calls reach it. xunit shares
 * one StandIn across the "server" collection and disposes it afterwards, which kills the process
 * and deletes the state file. The static helpers set General's identity fields, register users and
 * place orders through General, and reach non-public members by reflection. Parallel tests are off
 * because General's statics and the default proxy belong to the whole process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrideFen.Tests
{
    /// <summary>
    /// Starts the server stand-in on a free loopback port, with a fresh state file from its seed,
    /// and points WebRequest at it as the program's proxy.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public const string OwnerKey = "c7f55f9fc42fb0252587a0cc2dc9a77cab057f6585ea61165e5007522789b3e7";
        public const string OwnerLogin = "owner", OwnerPass = "owner123";
        /// <summary>
        /// Shared counter; Interlocked keeps each generated login distinct within a run.
        /// </summary>
        static int users;
        readonly Process server;
        readonly string state;
        public readonly IWebProxy Proxy;

        public StandIn() : this(null) { }

        internal StandIn(string update)
        {
            // Port 0 lets the OS pick a free port, and the listener is stopped so the server
            // process can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            state = Path.Combine(Path.GetTempPath(), "bridefen-state-" + Guid.NewGuid().ToString("N") + ".txt");
            string exe = Path.Combine(Root, "stubs", "server", "bin", "Debug", "net48", "server.exe");
            // Without update the server gets only the port and the quoted state path.
            server = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port} \"{state}\"" + (update == null ? "" : " --update " + update)) { UseShellExecute = false });
            // Polls up to 100 times at 100 ms, about ten seconds; the constructor carries on even
            // if the server never answers.
            for (int i = 0; i < 100 && !Listening(port); i++)
                Thread.Sleep(100);
            Proxy = new WebProxy("http://127.0.0.1:" + port);
            WebRequest.DefaultWebProxy = Proxy;
        }

        static bool Listening(int port)
        {
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        public static string Root
        {
            get
            {
                var dir = new DirectoryInfo(Path.GetDirectoryName(typeof(StandIn).Assembly.Location));
                // Walks up from the test assembly's folder to the first ancestor holding a stubs
                // folder.
                while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException once the process has exited; catching it still
            // lets the state file be deleted.
            try { server.Kill(); server.WaitForExit(); } catch (InvalidOperationException) { }
            File.Delete(state);
        }

        /// <summary>A new picture sid; the stand-in's code for it is its first five characters.</summary>
        public static string Captcha()
        {
            General.SID = Guid.NewGuid().ToString("N");
            return General.SID.Substring(0, 5);
        }

        public static void As(string pid, string login, string pass)
        {
            General.PID = pid;
            General.usr_LOGIN = login;
            General.usr_PASS = pass;
        }

        public static void AsOwner() => As(OwnerKey, OwnerLogin, OwnerPass);

        /// <summary>Registers a new user under the given owner and acts as him; returns his key.</summary>
        public static string NewUser(string owner = OwnerKey)
        {
            string login = "user" + Interlocked.Increment(ref users) + Guid.NewGuid().ToString("N").Substring(0, 4);
            // Lowercased hashes of the login and of login plus "cpu" are joined, so the same login
            // always gives the same key.
            string pid = General.MD5Hash(login).ToLower() + General.MD5Hash(login + "cpu").ToLower();
            string code = Captcha();
            int iRes = 0;
            // iRes carries the server's result code into the failure message; the owner's key goes
            // second, and the picture sid and code go last.
            Assert.True(General.mfSVR_Reg(new[] { pid, owner, login, "pw", login + "@mail.example", "", "", "Z" + login, "", General.SID, code }, ref iRes), "registration: " + iRes);
            As(pid, login, "pw");
            return pid;
        }

        /// <summary>Orders a licence of the level as the current user; returns the order id.</summary>
        public static string Order(int level)
        {
            int iRes = 0;
            Assert.True(General.mfSVR_NewOrder(new[] { level.ToString() }, Captcha(), ref iRes), "order: " + iRes);
            // Splits each line of the first page of "my" orders on '|' and returns field 0 of the
            // line whose field 3 is the level and field 4 is "0"; Single throws on zero or several
            // matches.
            return General.mfSVR_GetOrders("my", 1, ref iRes).Select(l => l.Split('|')).Single(f => f[3] == level.ToString() && f[4] == "0")[0];
        }

        public static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);

        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>
    /// Tests marked [Collection("server")] share this one fixture.
    /// </summary>
    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<StandIn> { }
}
