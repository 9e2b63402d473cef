// Stand-in for the KBEngine game server the client talks to. It plays no game rules: it accepts
// one client at a time on host:port, keeps accounts in memory (createAccount: action 1 asks for a
// verification code, 2 registers, 3 resets the password; login refuses a known account with a
// wrong password and registers an unknown one), creates the Account entity on login and sends its
// properties, and prints every call the client makes, decoded with the game's EntityDef. Replies
// come from text commands (Command): call, prop, kick, drop. It speaks the stand-in link's framing
// (KBEngine.Bundle, KBEngine.Messages).
namespace KBEngineServer
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using KBEngine;
    using LitJson;

    public class GameServer
    {
        public const string ServerVersion = "2.5.0";
        public const string ServerScriptVersion = "0.1.0";
        /// <summary>The verification code action 1 hands out (printed; fixed so runs repeat).</summary>
        public const int IdentifyCode = 1234;

        // The error table sent to every client on connect: id, name, text.
        static readonly object[][] errors = new object[][]
        {
            new object[] { 0, "SUCCESS", "成功" },
            new object[] { 1, "SERVER_NOT_READY", "服务器没有准备好" },
            new object[] { 3, "ILLEGAL_LOGIN", "非法登录" },
            new object[] { 4, "NAME_PASSWORD", "用户名或者密码不正确" },
            new object[] { 5, "NO_ACCOUNT", "账号不存在" },
            new object[] { 7, "ACCOUNT_EXISTS", "账号已存在" },
            new object[] { 9, "KICKED", "账号在另一处登录，你已被踢下线" },
            new object[] { 11, "SESSION_GONE", "连接已失效，请重新登录" },
            new object[] { 18, "VERSION_NOT_MATCH", "与服务端的版本不匹配" },
            new object[] { 19, "OP_FAILED", "操作失败" },
            new object[] { 20, "LOGIN_REFUSED", "登录被拒绝" },
            new object[] { 201, "CODE_SENT", "验证码已发送" },
            new object[] { 202, "CODE_WRONG", "验证码错误" },
            new object[] { 303, "PASSWORD_CHANGED", "密码修改成功" },
        };

        class AccountRec
        {
            public string name;
            public string password;
            public int entityId;
            public ulong rndUUID;          // 0: no session to relogin to
            public bool codeIssued;
            public Dictionary<string, object> props = new Dictionary<string, object>();
        }

        readonly string host;
        readonly int port;
        readonly object stateLock = new object();
        /// <summary>Frames sent to and handled from the current client (the host waits for the network with these).</summary>
        public int FramesSent, FramesHandled;
        readonly Dictionary<string, AccountRec> accounts = new Dictionary<string, AccountRec>();
        TcpListener listener;
        Thread acceptThread;
        volatile bool running;
        TcpClient client;
        NetworkStream stream;
        AccountRec player;
        int nextEntityId = 1;
        readonly Random random = new Random(20013);

        static GameServer()
        {
            // LitJson reads numbers beyond the int range as long and has no importer from long to
            // these field types (from int it has them all); these two only add conversions that
            // would otherwise fail, e.g. a uuid of 5000000000.
            JsonMapper.RegisterImporter<long, ulong>(v => (ulong)v);
            JsonMapper.RegisterImporter<long, double>(v => v);
        }

        public GameServer(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        public void Start()
        {
            lock (typeof(EntityDef))
            {
                if (EntityDef.moduledefs.Count == 0)
                    EntityDef.init();
            }
            IPAddress addr;
            if (!IPAddress.TryParse(host, out addr))
                addr = Dns.GetHostAddresses(host)[0];
            listener = new TcpListener(addr, port);
            listener.Start();
            running = true;
            acceptThread = new Thread(AcceptLoop);
            acceptThread.IsBackground = true;
            acceptThread.Start();
            Print("listening on " + host + ":" + port);
        }

        public void Stop()
        {
            running = false;
            if (listener != null)
                listener.Stop();
            CloseClient();
            if (acceptThread != null)
                acceptThread.Join(2000);
        }

        static void Print(string line)
        {
            Console.Out.WriteLine("[server] " + line);
        }

        // ---- connection ----------------------------------------------------------------------

        void AcceptLoop()
        {
            while (running)
            {
                TcpClient c;
                try
                {
                    c = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    break;
                }
                c.NoDelay = true;
                lock (stateLock)
                {
                    client = c;
                    stream = c.GetStream();
                    player = null;
                    FramesSent = FramesHandled = 0;
                }
                Print("client connected");
                SendErrorTable();
                try
                {
                    byte[] frame;
                    while ((frame = Bundle.readFrame(c.GetStream())) != null)
                    {
                        try
                        {
                            OnMessage(new KBEngine.MemoryStream(frame, 0, frame.Length));
                        }
                        catch (Exception ex)
                        {
                            Print("error: bad message: " + ex.Message);
                        }
                        Interlocked.Increment(ref FramesHandled);
                    }
                }
                catch (Exception) { }
                lock (stateLock)
                {
                    if (client == c)
                    {
                        client = null;
                        stream = null;
                        player = null;
                    }
                }
                c.Close();
                Print("client disconnected");
            }
        }

        void CloseClient()
        {
            lock (stateLock)
            {
                if (client != null)
                {
                    try { client.Client.Shutdown(SocketShutdown.Send); } catch (Exception) { }
                    client.Close();
                }
                client = null;
                stream = null;
                player = null;
            }
        }

        void Send(Bundle b)
        {
            lock (stateLock)
            {
                if (stream == null)
                    return;
                byte[] frame = b.getFrame();
                try { stream.Write(frame, 0, frame.Length); FramesSent++; }
                catch (Exception ex) { Print("error: send failed: " + ex.Message); }
            }
        }

        void SendErrorTable()
        {
            Bundle b = new Bundle();
            b.newMessage(Messages.ErrorTable);
            b.writeUint16((ushort)errors.Length);
            foreach (object[] e in errors)
            {
                b.writeUint16(Convert.ToUInt16(e[0]));
                b.writeUnicode((string)e[1]);
                b.writeUnicode((string)e[2]);
            }
            Send(b);
        }

        // ---- client messages -----------------------------------------------------------------

        void OnMessage(KBEngine.MemoryStream s)
        {
            ushort msgID = s.readUint16();
            switch (msgID)
            {
                case Messages.Login: OnLogin(s); break;
                case Messages.CreateAccount: OnCreateAccount(s); break;
                case Messages.Relogin: OnRelogin(s); break;
                case Messages.BaseCall: OnEntityCall(s, true); break;
                case Messages.CellCall: OnEntityCall(s, false); break;
                default: Print("error: unknown message " + msgID); break;
            }
        }

        void OnLogin(KBEngine.MemoryStream s)
        {
            string name = s.readUnicode();
            string password = s.readUnicode();
            s.readBlob();
            string version = s.readUnicode();
            string scriptVersion = s.readUnicode();
            if (version != ServerVersion)
            {
                Print("login " + name + " refused: client version " + version + ", server " + ServerVersion);
                Bundle v = new Bundle();
                v.newMessage(Messages.VersionNotMatch);
                v.writeUnicode(ServerVersion);
                Send(v);
                return;
            }
            if (scriptVersion != ServerScriptVersion)
            {
                Print("login " + name + " refused: client script version " + scriptVersion + ", server " + ServerScriptVersion);
                Bundle v = new Bundle();
                v.newMessage(Messages.ScriptVersionNotMatch);
                v.writeUnicode(ServerScriptVersion);
                Send(v);
                return;
            }
            AccountRec rec;
            lock (stateLock)
            {
                accounts.TryGetValue(name, out rec);
                if (rec == null || rec.password == null)
                {
                    // an unknown account is registered on its first login
                    rec = NewAccount(name, password);
                    Print("account " + name + " registered on first login");
                }
                else if (rec.password != password)
                    rec = null;
            }
            if (rec == null)
            {
                Print("login " + name + " refused: wrong password");
                Bundle f = new Bundle();
                f.newMessage(Messages.LoginFailed);
                f.writeUint16(4);
                f.writeBlob(new byte[0]);
                Send(f);
                return;
            }
            lock (stateLock)
            {
                rec.rndUUID = ((ulong)(uint)random.Next() << 32) | (uint)random.Next();
                player = rec;
            }
            Bundle b = new Bundle();
            b.newMessage(Messages.CreatedProxy);
            b.writeUint64(rec.rndUUID);
            b.writeInt32(rec.entityId);
            b.writeUnicode("Account");
            ScriptModule module = EntityDef.moduledefs["Account"];
            foreach (Property p in SortedProps(module))
            {
                if (p.properUtype == 40002)
                    continue; // spaceID: the Account has no space
                WriteProp(b, module, p, rec.props[p.name]);
            }
            Send(b);
            Print("login " + name + " ok: Account entity " + rec.entityId);
        }

        AccountRec NewAccount(string name, string password)
        {
            AccountRec rec = new AccountRec();
            rec.name = name;
            rec.password = password;
            rec.entityId = nextEntityId++;
            foreach (Property p in EntityDef.moduledefs["Account"].propertys.Values)
                rec.props[p.name] = p.defaultVal;
            rec.props["name"] = name;
            rec.props["uid"] = (uint)(10000 + rec.entityId);
            rec.props["uuid"] = "account-" + rec.entityId;
            accounts[name] = rec;
            return rec;
        }

        void OnCreateAccount(KBEngine.MemoryStream s)
        {
            string name = s.readUnicode();
            string password = s.readUnicode();
            string datas = Encoding.UTF8.GetString(s.readBlob());
            int action = -1;
            int code = -1;
            try
            {
                JsonData j = JsonMapper.ToObject(datas);
                action = (int)j["action"];
                if (((System.Collections.IDictionary)j).Contains("identify_code"))
                    code = (int)j["identify_code"];
            }
            catch (Exception) { }
            ushort result;
            lock (stateLock)
            {
                AccountRec rec;
                accounts.TryGetValue(name, out rec);
                bool codeOk = code == IdentifyCode;
                switch (action)
                {
                    case 1:
                        if (rec == null)
                            rec = pendingCodes(name);
                        rec.codeIssued = true;
                        Print("verification code for " + name + ": " + IdentifyCode);
                        result = 201;
                        break;
                    case 2:
                        if (rec != null && rec.password != null)
                            result = 7;
                        else if (!codeOk || rec == null || !rec.codeIssued)
                            result = 202;
                        else
                        {
                            accounts.Remove(name);
                            NewAccount(name, password);
                            result = 0;
                        }
                        break;
                    case 3:
                        if (rec == null || rec.password == null)
                            result = 5;
                        else if (!codeOk || !rec.codeIssued)
                            result = 202;
                        else
                        {
                            rec.password = password;
                            rec.codeIssued = false;
                            result = 303;
                        }
                        break;
                    default:
                        result = 19;
                        break;
                }
            }
            Print("createAccount " + name + " action " + action + ": " + result);
            Bundle b = new Bundle();
            b.newMessage(Messages.CreateAccountResult);
            b.writeUint16(result);
            b.writeBlob(new byte[0]);
            Send(b);
        }

        // An account name that asked for a code before registering: a record with no password.
        AccountRec pendingCodes(string name)
        {
            AccountRec rec = new AccountRec();
            rec.name = name;
            accounts[name] = rec;
            return rec;
        }

        void OnRelogin(KBEngine.MemoryStream s)
        {
            string name = s.readUnicode();
            ulong uuid = s.readUint64();
            int eid = s.readInt32();
            ushort result = 11;
            lock (stateLock)
            {
                AccountRec rec;
                if (accounts.TryGetValue(name, out rec) && rec.rndUUID != 0 && rec.rndUUID == uuid && rec.entityId == eid)
                {
                    player = rec;
                    result = 0;
                }
            }
            Print("relogin " + name + (result == 0 ? " ok" : " refused"));
            Bundle b = new Bundle();
            b.newMessage(Messages.ReloginResult);
            b.writeUint16(result);
            Send(b);
        }

        void OnEntityCall(KBEngine.MemoryStream s, bool isBase)
        {
            int eid = s.readInt32();
            s.readUint16(); // component property id
            ushort utype = s.readUint16();
            AccountRec p;
            lock (stateLock) p = player;
            if (p == null || p.entityId != eid)
            {
                Print("error: call on entity " + eid + ", which this client does not own");
                return;
            }
            ScriptModule module = EntityDef.moduledefs["Account"];
            Method m;
            if (!(isBase ? module.idbase_methods : module.idcell_methods).TryGetValue(utype, out m))
            {
                Print("error: Account has no " + (isBase ? "base" : "cell") + " method " + utype);
                return;
            }
            List<string> args = new List<string>();
            foreach (DATATYPE_BASE dt in m.args)
                args.Add(Format(Decode(dt, s)));
            string line = module.name + "." + m.name + "(" + string.Join(", ", args) + ")";
            Print(line);
        }

        // ---- commands ------------------------------------------------------------------------

        /// <summary>
        /// Runs one command: "call METHOD [json args]", "prop NAME json", "kick [code]", "drop".
        /// </summary>
        public void Command(string line)
        {
            string[] parts = line.Trim().Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return;
            try
            {
                switch (parts[0])
                {
                    case "call":
                        CallClient(parts.Length > 1 ? parts[1] : "", parts.Length > 2 ? parts[2] : "[]");
                        break;
                    case "prop":
                        if (parts.Length < 3)
                            throw new ArgumentException("usage: prop NAME json");
                        SetProp(parts[1], parts[2]);
                        break;
                    case "kick":
                        Kick(parts.Length > 1 ? ushort.Parse(parts[1]) : (ushort)9);
                        break;
                    case "drop":
                        Print("dropping the connection");
                        CloseClient();
                        break;
                    default:
                        Print("error: unknown command: " + line);
                        break;
                }
            }
            catch (Exception ex)
            {
                Print("error: " + line + ": " + ex.Message);
            }
        }

        AccountRec Player()
        {
            lock (stateLock)
            {
                if (player == null)
                    throw new InvalidOperationException("no player logged in");
                return player;
            }
        }

        void CallClient(string methodName, string json)
        {
            AccountRec p = Player();
            ScriptModule module = EntityDef.moduledefs["Account"];
            Method m;
            if (!module.methods.TryGetValue(methodName, out m) || m.aliasID < 0)
                throw new ArgumentException("Account has no client method " + methodName);
            JsonData args = JsonMapper.ToObject(json);
            if (!args.IsArray || args.Count != m.args.Count)
                throw new ArgumentException(methodName + " takes " + m.args.Count + " argument(s), given as a JSON array");
            Bundle b = new Bundle();
            b.newMessage(Messages.RemoteMethodCall);
            b.writeInt32(p.entityId);
            WriteHeader(b, module.useMethodDescrAlias, m.aliasID);
            List<string> shown = new List<string>();
            for (int i = 0; i < m.args.Count; i++)
            {
                object v = Encode(m.args[i], b, args[i]);
                shown.Add(Format(v));
            }
            Send(b);
            Print("-> Account." + methodName + "(" + string.Join(", ", shown) + ")");
        }

        void SetProp(string name, string json)
        {
            AccountRec p = Player();
            ScriptModule module = EntityDef.moduledefs["Account"];
            Property prop;
            if (!module.propertys.TryGetValue(name, out prop))
                throw new ArgumentException("Account has no property " + name);
            object v = FromJson(JsonMapper.ToObject("[" + json + "]")[0], prop.defaultVal.GetType());
            lock (stateLock) p.props[name] = v;
            Bundle b = new Bundle();
            b.newMessage(Messages.UpdatePropertys);
            b.writeInt32(p.entityId);
            WriteProp(b, module, prop, v);
            Send(b);
            Print("-> Account." + name + " = " + Format(v));
        }

        void Kick(ushort code)
        {
            AccountRec p = Player();
            lock (stateLock) p.rndUUID = 0;
            Bundle b = new Bundle();
            b.newMessage(Messages.Kicked);
            b.writeUint16(code);
            Send(b);
            Print("kicked " + p.name + " (" + code + ")");
            CloseClient();
        }

        // ---- encoding ------------------------------------------------------------------------

        static List<Property> SortedProps(ScriptModule module)
        {
            List<Property> ps = new List<Property>(module.idpropertys.Values);
            ps.Sort((a, c) => a.aliasID.CompareTo(c.aliasID));
            return ps;
        }

        /// <summary>A method's or property's header: component 0, then the alias id, a byte each with aliases.</summary>
        static void WriteHeader(Bundle b, bool alias, int id)
        {
            if (alias)
            {
                b.writeUint8(0);
                b.writeUint8((byte)id);
            }
            else
            {
                b.writeUint16(0);
                b.writeUint16((ushort)id);
            }
        }

        /// <summary>A property entry as onUpdatePropertys reads it: header, then the value.</summary>
        static void WriteProp(Bundle b, ScriptModule module, Property p, object v)
        {
            WriteHeader(b, module.usePropertyDescrAlias, p.aliasID);
            // The value's type is the property's default value type (strings are UNICODE).
            if (v is byte) b.writeUint8((byte)v);
            else if (v is sbyte) b.writeInt8((sbyte)v);
            else if (v is ushort) b.writeUint16((ushort)v);
            else if (v is short) b.writeInt16((short)v);
            else if (v is uint) b.writeUint32((uint)v);
            else if (v is int) b.writeInt32((int)v);
            else if (v is ulong) b.writeUint64((ulong)v);
            else if (v is long) b.writeInt64((long)v);
            else if (v is float) b.writeFloat((float)v);
            else if (v is double) b.writeDouble((double)v);
            else if (v is string) b.writeUnicode((string)v);
            else if (v is UnityEngine.Vector3) b.writeVector3((UnityEngine.Vector3)v);
            else throw new ArgumentException("cannot send property " + p.name + " of type " + v.GetType());
        }

        /// <summary>Reads one value with a data type: a generated type's createFromStreamEx, or a built-in one.</summary>
        static object Decode(DATATYPE_BASE dt, KBEngine.MemoryStream s)
        {
            MethodInfo ex = dt.GetType().GetMethod("createFromStreamEx");
            if (ex != null)
                return ex.Invoke(dt, new object[] { s });
            return dt.createFromStream(s);
        }

        /// <summary>Writes one JSON value with a data type; returns the value written.</summary>
        static object Encode(DATATYPE_BASE dt, Bundle b, JsonData j)
        {
            MethodInfo ex = dt.GetType().GetMethod("addToStreamEx");
            if (ex != null)
            {
                Type t = ex.GetParameters()[1].ParameterType;
                object v = JsonMapper.ToObject(j.ToJson(), t);
                ex.Invoke(dt, new object[] { b, v });
                return v;
            }
            object p = dt is DATATYPE_VECTOR3 ? FromJson(j, typeof(UnityEngine.Vector3)) : FromJson(j, null);
            dt.addToStream(b, p);
            return p;
        }

        /// <summary>A JSON scalar (or [x,y,z] for a Vector3) as a .NET value, converted to t if given.</summary>
        static object FromJson(JsonData j, Type t)
        {
            if (t == typeof(UnityEngine.Vector3))
                return new UnityEngine.Vector3(ToFloat(j[0]), ToFloat(j[1]), ToFloat(j[2]));
            object v;
            if (j.IsString) v = (string)j;
            else if (j.IsInt) v = (int)j;
            else if (j.IsLong) v = (long)j;
            else if (j.IsDouble) v = (double)j;
            else if (j.IsBoolean) v = (bool)j;
            else throw new ArgumentException("expected a JSON number or string, got " + j.ToJson());
            return t == null ? v : Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        static float ToFloat(JsonData j)
        {
            return Convert.ToSingle(FromJson(j, null), CultureInfo.InvariantCulture);
        }

        static string Format(object v)
        {
            if (v == null)
                return "null";
            if (v is string)
                return "\"" + ((string)v).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            if (v is UnityEngine.Vector3)
            {
                UnityEngine.Vector3 p = (UnityEngine.Vector3)v;
                return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", p.x, p.y, p.z);
            }
            if (v is IConvertible)
                return Convert.ToString(v, CultureInfo.InvariantCulture);
            if (v is byte[])
                return Convert.ToBase64String((byte[])v);
            return JsonMapper.ToJson(v);
        }
    }
}
