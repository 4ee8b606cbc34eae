// Stand-in for the license server (license-hub.example) and the picture-code service
// (payservice.example), for running and testing this project here. This file holds the
// records (accounts, orders, messages), their state file, and the answers of regs.php and
// orders.php: this code is where those answers are defined.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace BrideFenStandIn
{
    class Account
    {
        public int Id, Parent;                      // Parent: the account it registered under, 0 none
        public string Key, Login, Pass, Email, Wmz, Icq, Skype, Url;
        public int[] Sponsor = new int[4];          // per level I..IV, 0 = none
        public int[] Stock = new int[4], Bought = new int[4], Sold = new int[4];
    }

    class Order
    {
        public int Id, Buyer, Seller, Level, Status;
        public string Date;
        public bool Ended => Status == 6 || Status == -4 || Status == -5;
    }

    class Message
    {
        public int Order, From;
        public string Date, Mode, Text;
    }

    /// <summary>An answer that ends the handling of a request (errors mostly).</summary>
    class Reply : Exception
    {
        public readonly string Text;
        public Reply(string text) : base(text) { Text = text; }
    }

    class Records
    {
        const string Header =
            "# BrideFen stand-in server state (rewritten after each change).\n" +
            "# A|id|parent|key|login|md5(password)|email|wmz|icq|skype|url|sponsor I,II,III,IV|stock I..IV|bought I..IV|sold I..IV\n" +
            "# O|id|date|buyer|seller|level|status\n" +
            "# M|order|date|from|m_d|text\n" +
            "# Ids are account numbers; 0 = none. In text fields \\\\ \\p \\n \\r stand for \\ | newline CR.\n";

        readonly List<Account> accounts = new List<Account>();
        readonly List<Order> orders = new List<Order>();
        readonly List<Message> messages = new List<Message>();
        readonly object sync = new object();
        readonly string path;
        public string UpdateVersion, UpdateLink;    // null: no update handed out

        public Records(string statePath, string seedPath)
        {
            path = statePath;
            if (File.Exists(path)) Load(path);
            else
            {
                if (seedPath == null || !File.Exists(seedPath))
                    throw new FileNotFoundException("no state file and no seed file", seedPath ?? "seed.txt");
                Load(seedPath);
                Save();
            }
        }

        // ---------------------------------------------------------------- state file

        static string Esc(string s) =>
            (s ?? "").Replace("\\", "\\\\").Replace("|", "\\p").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unesc(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 'p' ? '|' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static int[] Ints(string s) => s.Split(',').Select(int.Parse).ToArray();
        static string Join(int[] a) => string.Join(",", a);

        void Load(string file)
        {
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                string line = raw.TrimEnd('\r');
                if (line.Length == 0 || line[0] == '#') continue;
                string[] f = line.Split('|').Select(Unesc).ToArray();
                switch (f[0])
                {
                    case "A":
                        accounts.Add(new Account
                        {
                            Id = int.Parse(f[1]), Parent = int.Parse(f[2]), Key = f[3], Login = f[4], Pass = f[5],
                            Email = f[6], Wmz = f[7], Icq = f[8], Skype = f[9], Url = f[10],
                            Sponsor = Ints(f[11]), Stock = Ints(f[12]), Bought = Ints(f[13]), Sold = Ints(f[14])
                        });
                        break;
                    case "O":
                        orders.Add(new Order
                        {
                            Id = int.Parse(f[1]), Date = f[2], Buyer = int.Parse(f[3]), Seller = int.Parse(f[4]),
                            Level = int.Parse(f[5]), Status = int.Parse(f[6])
                        });
                        break;
                    case "M":
                        messages.Add(new Message { Order = int.Parse(f[1]), Date = f[2], From = int.Parse(f[3]), Mode = f[4], Text = f[5] });
                        break;
                    default:
                        throw new InvalidDataException(file + ": unknown record: " + line);
                }
            }
        }

        void Save()
        {
            var sb = new StringBuilder(Header);
            foreach (var a in accounts)
                sb.Append(string.Join("|", "A", a.Id.ToString(), a.Parent.ToString(), Esc(a.Key), Esc(a.Login), Esc(a.Pass),
                    Esc(a.Email), Esc(a.Wmz), Esc(a.Icq), Esc(a.Skype), Esc(a.Url),
                    Join(a.Sponsor), Join(a.Stock), Join(a.Bought), Join(a.Sold))).Append('\n');
            foreach (var o in orders)
                sb.Append(string.Join("|", "O", o.Id.ToString(), Esc(o.Date), o.Buyer.ToString(), o.Seller.ToString(),
                    o.Level.ToString(), o.Status.ToString())).Append('\n');
            foreach (var m in messages)
                sb.Append(string.Join("|", "M", m.Order.ToString(), Esc(m.Date), m.From.ToString(), Esc(m.Mode), Esc(m.Text))).Append('\n');

            string full = Path.GetFullPath(path), tmp = full + ".tmp";
            string dir = Path.GetDirectoryName(full);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
            if (File.Exists(full)) File.Replace(tmp, full, null);
            else File.Move(tmp, full);
        }

        // ---------------------------------------------------------------- helpers

        static string Now() => DateTime.Now.ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);

        Account ById(int id) => accounts.FirstOrDefault(a => a.Id == id);

        Account ByKey(string key) =>
            accounts.FirstOrDefault(a => string.Equals(a.Key, key, StringComparison.OrdinalIgnoreCase));

        Account ByLogin(string login) =>
            accounts.FirstOrDefault(a => string.Equals(a.Login, login, StringComparison.OrdinalIgnoreCase));

        /// <summary>The sponsor of an account for a level; an account with no sponsor is its own.</summary>
        Account SponsorOf(Account a, int level) => ById(a.Sponsor[level - 1]) ?? a;

        static string Info(Account a) => string.Join("|", a.Login, a.Wmz, a.Email, a.Icq, a.Skype, a.Url);

        static string Lines(IEnumerable<string> lines) => string.Join("\n", lines);

        static string Get(Dictionary<string, string> f, string name)
        {
            if (!f.TryGetValue(name, out string v)) throw new Reply("#err_001");
            return v;
        }

        /// <summary>A value that is stored and handed back in '|'-separated answers.</summary>
        static string Text(Dictionary<string, string> f, string name, bool mayBeEmpty)
        {
            string v = Get(f, name);
            if ((!mayBeEmpty && v.Length == 0) || v.IndexOfAny(new[] { '|', '\n', '\r' }) >= 0) throw new Reply("#err_001");
            return v;
        }

        static int Int(Dictionary<string, string> f, string name, int min, int max)
        {
            if (!int.TryParse(Get(f, name), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int v)
                || v < min || v > max) throw new Reply("#err_001");
            return v;
        }

        /// <summary>The picture code of a sid is its first five characters.</summary>
        public static string CodeOf(string sid) => sid.Length > 5 ? sid.Substring(0, 5) : sid;

        static void Captcha(Dictionary<string, string> f)
        {
            f.TryGetValue("s_i", out string sid);
            f.TryGetValue("c_k", out string code);
            if (string.IsNullOrEmpty(sid) || code == null
                || !string.Equals(code, CodeOf(sid), StringComparison.OrdinalIgnoreCase)) throw new Reply("#err_002");
        }

        Account Auth(Dictionary<string, string> f, string refusal = "#err_202")
        {
            string key = Get(f, "p_k"), login = Get(f, "n_m"), pass = Get(f, "p_s");
            var a = ByLogin(login);
            if (a == null || !string.Equals(a.Pass, pass, StringComparison.OrdinalIgnoreCase)
                || !string.Equals(a.Key, key, StringComparison.OrdinalIgnoreCase)) throw new Reply(refusal);
            return a;
        }

        Order MyOrder(Dictionary<string, string> f, Account me, string error, bool buyerOnly)
        {
            if (!int.TryParse(Get(f, "o_i"), NumberStyles.None, CultureInfo.InvariantCulture, out int id)) throw new Reply(error);
            var o = orders.FirstOrDefault(x => x.Id == id);
            if (o == null || !(o.Buyer == me.Id || (!buyerOnly && o.Seller == me.Id))) throw new Reply(error);
            return o;
        }

        Order NewOrder(Account buyer, Account seller, int level)
        {
            var o = new Order
            {
                Id = orders.Count == 0 ? 1 : orders.Max(x => x.Id) + 1, Date = Now(),
                Buyer = buyer.Id, Seller = seller.Id, Level = level, Status = 0
            };
            orders.Add(o);
            return o;
        }

        string OrderLine(Order o, bool mine)
        {
            var last = messages.LastOrDefault(m => m.Order == o.Id);
            var other = ById(mine ? o.Seller : o.Buyer);
            return string.Join("|", o.Id.ToString(), o.Date, other?.Key ?? "", o.Level.ToString(), o.Status.ToString(), last?.Text ?? "");
        }

        // ---------------------------------------------------------------- the ops

        /// <summary>Answers one request of regs.php or orders.php; the body fields as parsed.</summary>
        public string Handle(string script, Dictionary<string, string> f)
        {
            lock (sync)
            {
                try
                {
                    string op = f.TryGetValue("op", out string o) ? o : "";
                    string answer = script == "regs" ? Regs(op, f) : script == "orders" ? Orders(op, f) : null;
                    if (answer == null) throw new Reply("#err_001");
                    return answer;
                }
                catch (Reply r) { return r.Text; }
            }
        }

        string Done() { Save(); return "true"; }

        string Regs(string op, Dictionary<string, string> f)
        {
            Account me;
            switch (op)
            {
                case "get.pr.vers":
                {
                    string v = Get(f, "v_r");
                    return UpdateVersion != null && v != UpdateVersion ? UpdateVersion + "|" + UpdateLink : "false";
                }
                case "ch.p.k":
                    return ByKey(Get(f, "p_k")) != null ? "true" : "false";

                case "n.rg.p.k":
                {
                    Captcha(f);
                    string key = Get(f, "p_k"), ownerKey = Get(f, "ow_k"), pass = Get(f, "p_s");
                    string login = Text(f, "n_m", false), mail = Text(f, "e_ml", false), wmz = Text(f, "w_z", false);
                    string url = Text(f, "u_l", true), icq = Text(f, "i_q", true), skype = Text(f, "sk_p", true);
                    var owner = ByKey(ownerKey);
                    if (owner == null) throw new Reply("#err_006");
                    if (ByLogin(login) != null) throw new Reply("#err_005");
                    if (key.Length == 0 || pass.Length == 0 || ByKey(key) != null) throw new Reply("#err_001");
                    accounts.Add(new Account
                    {
                        Id = accounts.Max(a => a.Id) + 1, Parent = owner.Id, Key = key, Login = login, Pass = pass,
                        Email = mail, Wmz = wmz, Icq = icq, Skype = skype, Url = url,
                        Sponsor = new[] { owner.Id, owner.Id, owner.Id, owner.Id }
                    });
                    return Done();
                }
                case "l.pr":
                {
                    string key = Get(f, "p_k"), login = Get(f, "n_m"), pass = Get(f, "p_s");
                    var a = ByLogin(login);
                    if (a == null || !string.Equals(a.Pass, pass, StringComparison.OrdinalIgnoreCase)) return "false";
                    return string.Equals(a.Key, key, StringComparison.OrdinalIgnoreCase) ? "true" : "#err_202";
                }
                case "rec.pr.rg":
                {
                    Captcha(f);
                    string newKey = Get(f, "n_p_k");
                    me = Auth(f, "#err_203");       // the old key, login and password
                    var holder = ByKey(newKey);
                    if (newKey.Length == 0 || (holder != null && holder != me)) throw new Reply("#err_001");
                    me.Key = newKey;
                    return Done();
                }
                case "g.us.k.i":
                    me = Auth(f);
                    return string.Join("|", Enumerable.Range(1, 4).Select(l => ById(me.Sponsor[l - 1])?.Stock[l - 1] > 0 ? "1" : "0"));

                case "g.us.sp.i":
                    me = Auth(f);
                    return Lines(Enumerable.Range(1, 4).Select(l => Info(SponsorOf(me, l))));

                case "g.us.i":
                {
                    string userKey = Get(f, "u_k");
                    Auth(f);
                    var u = ByKey(userKey);
                    return u == null ? "false" : Info(u);
                }
                case "g.pr.r.dt":
                    me = Auth(f);
                    return string.Join("|", me.Email, me.Wmz, me.Icq, me.Skype, me.Url);

                case "g.pr.st.dt":
                {
                    me = Auth(f);
                    var current = new int[4];
                    foreach (var o in orders.Where(x => x.Seller == me.Id && !x.Ended)) current[o.Level - 1]++;
                    return Lines(new[] { me.Stock, me.Bought, me.Sold, current }.Select(a => string.Join("|", a)));
                }
                case "ch.pr.ps":
                {
                    Captcha(f);
                    string pass = Get(f, "n_p_s");
                    me = Auth(f);
                    if (pass.Length == 0) throw new Reply("#err_001");
                    me.Pass = pass;
                    return Done();
                }
                case "ch.pr.ml":
                {
                    Captcha(f);
                    string mail = Text(f, "n_m_l", false);
                    Auth(f).Email = mail;
                    return Done();
                }
                case "ch.pr.w.z":
                {
                    Captcha(f);
                    string wmz = Text(f, "n_w_z", false);
                    Auth(f).Wmz = wmz;
                    return Done();
                }
                case "ch.pr.d.a":
                {
                    Captcha(f);
                    string icq = Text(f, "n_i_q", true), skype = Text(f, "n_s_y", true), url = Text(f, "n_u_l", true);
                    me = Auth(f);
                    me.Icq = icq; me.Skype = skype; me.Url = url;
                    return Done();
                }
                case "g.us.tree":
                {
                    me = Auth(f);
                    var top = ById(me.Parent) ?? me;
                    var lines = new List<string> { "0|" + top.Key + "|" + top.Login, top.Key + "|" + me.Key + "|" + me.Login };
                    var stack = new Stack<Account>(accounts.Where(a => a.Parent == me.Id && a != me).Reverse());
                    var seen = new HashSet<int> { me.Id };
                    while (stack.Count > 0)
                    {
                        var a = stack.Pop();
                        if (!seen.Add(a.Id)) continue;
                        var parent = ById(a.Parent);
                        lines.Add(string.Join("|", parent.Key, a.Key, a.Login,
                            string.Join("|", Enumerable.Range(1, 3).Select(i => a.Bought[i] > 0 ? a.Stock[i].ToString() : "-1"))));
                        foreach (var c in accounts.Where(x => x.Parent == a.Id).Reverse()) stack.Push(c);
                    }
                    return Lines(lines);
                }
            }
            return null;
        }

        string Orders(string op, Dictionary<string, string> f)
        {
            Account me;
            switch (op)
            {
                case "g.us.bs.o":
                {
                    string mode = Get(f, "m_e"), filter = Get(f, "f_r");
                    me = Auth(f);
                    if ((mode != "my" && mode != "own") || (filter != "1" && filter != "2")) throw new Reply("#err_001");
                    bool mine = mode == "my", ended = filter == "2";
                    return Lines(orders.Where(o => (mine ? o.Buyer : o.Seller) == me.Id && o.Ended == ended)
                                       .OrderBy(o => o.Id).Select(o => OrderLine(o, mine)));
                }
                case "n.ord.s.one":
                {
                    Captcha(f);
                    Get(f, "l_l");
                    me = Auth(f);
                    int level = Int(f, "l_l", 1, 4);
                    if (orders.Any(o => o.Buyer == me.Id && o.Level == level && !o.Ended)) throw new Reply("#err_003");
                    NewOrder(me, ById(me.Sponsor[level - 1]) ?? throw new Reply("#err_001"), level);
                    return Done();
                }
                case "ord.sp.ch":
                {
                    // l_l is sent by the client as "1" whatever the level: the order's own level counts.
                    Captcha(f);
                    Get(f, "l_o");
                    me = Auth(f);
                    if (!int.TryParse(f["l_o"], NumberStyles.None, CultureInfo.InvariantCulture, out int id)) throw new Reply("#err_005");
                    var old = orders.FirstOrDefault(o => o.Id == id && o.Buyer == me.Id);
                    if (old == null) throw new Reply("#err_005");
                    var seller = ById(old.Seller);
                    var higher = seller == null ? null : ById(seller.Sponsor[old.Level - 1]);
                    if (higher == null) throw new Reply("#err_006");
                    if (orders.Any(o => o != old && o.Buyer == me.Id && o.Level == old.Level && !o.Ended)) throw new Reply("#err_003");
                    old.Status = -4;
                    me.Sponsor[old.Level - 1] = higher.Id;
                    NewOrder(me, higher, old.Level);
                    return Done();
                }
                case "ord.s.n.st":
                {
                    Captcha(f);
                    Get(f, "o_i"); Get(f, "n_s");
                    me = Auth(f);
                    var o = MyOrder(f, me, "#err_001", false);
                    int status = Int(f, "n_s", -5, 6);
                    if (status == 5)
                    {
                        var seller = ById(o.Seller);
                        if (seller.Stock[o.Level - 1] <= 0) throw new Reply("#err_001");
                        seller.Stock[o.Level - 1]--;
                        seller.Sold[o.Level - 1]++;
                    }
                    o.Status = status;
                    return Done();
                }
                case "ord.act.n.k":
                {
                    Captcha(f);
                    Get(f, "o_i");
                    me = Auth(f);
                    var o = MyOrder(f, me, "#err_001", true);
                    if (o.Status != 5) throw new Reply("#err_001");
                    o.Status = 6;
                    me.Stock[o.Level - 1]++;
                    me.Bought[o.Level - 1]++;
                    return Done();
                }
                case "ord.s.ms":
                {
                    Get(f, "o_i"); Get(f, "m_d");
                    me = Auth(f);
                    var o = MyOrder(f, me, "#err_001", false);
                    string mode = Get(f, "m_d");
                    string text = f.TryGetValue("m_s", out string t) ? t : "";
                    if ((mode != "0" && mode != "1") || text.IndexOfAny(new[] { '|', '\n', '\r' }) >= 0) throw new Reply("#err_001");
                    if (text.Length == 0) return "true";
                    messages.Add(new Message { Order = o.Id, Date = Now(), From = me.Id, Mode = mode, Text = text });
                    return Done();
                }
                case "g.ord.ms":
                {
                    Get(f, "o_i");
                    me = Auth(f);
                    var o = MyOrder(f, me, "#err_001", false);
                    return Lines(messages.Where(m => m.Order == o.Id)
                                         .Select(m => string.Join("|", m.Date, m.Text, ById(m.From)?.Login ?? "", m.Mode)));
                }
            }
            return null;
        }
    }
}
