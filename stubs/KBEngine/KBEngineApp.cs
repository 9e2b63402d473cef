// Stand-in for the KBEngine client plugin: KBEngineApp, the client's link to the game server.
// It connects over TCP to ip:port and speaks the project's own framing (see Bundle.cs and
// Messages): login, account creation and relogin; the server's error table; creating the
// player's entity by class name (namespace KBEngine) and feeding it property updates and remote
// method calls in the byte layout the generated code reads. Network reads run on a background
// thread; everything they deliver is handled on the main thread in process(), called by KBEMain.
namespace KBEngine
{
    using System;
    using System.Collections.Generic;
    using System.Net.Sockets;
    using System.Threading;

    public class KBEngineApp
    {
        public static KBEngineApp app = null;

        public string ip = "127.0.0.1";
        public int port = 20013;
        public string clientVersion = "2.5.0";
        public string clientScriptVersion = "0.1.0";

        public string username = "";
        public string password = "";
        /// <summary>The server's key for the logged-in player's entity, used by reloginBaseapp.</summary>
        public ulong entity_uuid = 0;
        public int entity_id = 0;
        public string entity_type = "";
        public Dictionary<int, Entity> entities = new Dictionary<int, Entity>();

        Dictionary<ushort, ServerErr> serverErrs = new Dictionary<ushort, ServerErr>();
        byte[] _serverdatas = new byte[0];

        // connection state; items from a superseded connection (older generation) are ignored
        class Item { public int gen; public int kind; public byte[] data; }
        const int CONNECTED = 1, CONNECT_FAILED = 2, CLOSED = 3, FRAME = 4;
        readonly object inboxLock = new object();
        List<Item> inbox = new List<Item>();
        int generation = 0;
        /// <summary>Frames sent on and received from the current connection (the host waits for the network with these).</summary>
        public int framesSent, framesReceived;
        volatile bool dialing;
        public bool isConnecting { get { return dialing; } }
        public bool isConnected { get { return connected; } }
        TcpClient client = null;
        NetworkStream netStream = null;
        bool connecting = false;
        bool connected = false;
        Bundle pending = null;

        /// <summary>
        /// Takes ip and port directly, where the real plugin's constructor takes a KBEngineArgs
        /// object.
        /// </summary>
        public KBEngineApp(string ip, int port)
        {
            app = this;
            this.ip = ip;
            this.port = port;
            lock (typeof(EntityDef))
            {
                if (EntityDef.moduledefs.Count == 0)
                    EntityDef.init();
            }
            installEvents();
        }

        void installEvents()
        {
            Event.registerIn("login", this, "login");
            Event.registerIn("createAccount", this, "createAccount");
            Event.registerIn("reloginBaseapp", this, "reloginBaseapp");
        }

        public void destroy()
        {
            reset();
            Event.deregisterIn(this);
            if (app == this)
                app = null;
        }

        public Entity player()
        {
            Entity e;
            entities.TryGetValue(entity_id, out e);
            return e;
        }

        public string serverErr(ushort id)
        {
            ServerErr e;
            if (serverErrs.TryGetValue(id, out e))
                return e.descr;
            return "";
        }

        /// <summary>Extra bytes the server sent with the last refused login.</summary>
        public byte[] serverdatas()
        {
            return _serverdatas;
        }

        // ---- in-events ---------------------------------------------------------------------

        public void login(string username, string password, byte[] datas)
        {
            // Logs in over one connection to ip:port; the real plugin logs in at the loginapp
            // first and then connects to the baseapp that the loginapp names.
            reset();
            this.username = username;
            this.password = password;
            Bundle b = new Bundle();
            b.newMessage(Messages.Login);
            b.writeUnicode(username);
            b.writeUnicode(password);
            b.writeBlob(datas);
            b.writeUnicode(clientVersion);
            b.writeUnicode(clientScriptVersion);
            connect(b);
        }

        public void createAccount(string username, string password, byte[] datas)
        {
            // Goes over the same single connection; in the real plugin, account creation is a
            // request to the loginapp.
            reset();
            this.username = username;
            this.password = password;
            Bundle b = new Bundle();
            b.newMessage(Messages.CreateAccount);
            b.writeUnicode(username);
            b.writeUnicode(password);
            b.writeBlob(datas);
            connect(b);
        }

        /// <summary>
        /// Reconnects after a lost connection and binds the player's entity (kept on both sides)
        /// to the new connection. Does nothing while a connection is open or being opened.
        /// </summary>
        public void reloginBaseapp()
        {
            if (connecting || connected)
                return;
            Bundle b = new Bundle();
            b.newMessage(Messages.Relogin);
            b.writeUnicode(username);
            b.writeUint64(entity_uuid);
            b.writeInt32(entity_id);
            connect(b);
        }

        /// <summary>Closes the connection without events and destroys the client's entities.</summary>
        public void reset()
        {
            closeNetwork();
            foreach (Entity e in new List<Entity>(entities.Values))
            {
                try { e.onDestroy(); }
                catch (Exception ex) { Dbg.ERROR_MSG("KBEngineApp::reset: " + e.className + ".onDestroy threw " + ex); }
            }
            entities.Clear();
            entity_id = 0;
            entity_uuid = 0;
            entity_type = "";
        }

        // ---- network -----------------------------------------------------------------------

        void connect(Bundle first)
        {
            int gen = ++generation;
            framesSent = framesReceived = 0;
            dialing = true;
            pending = first;
            connecting = true;
            string host = ip;
            int p = port;
            Thread t = new Thread(() => run(gen, host, p));
            t.IsBackground = true;
            t.Start();
        }

        void run(int gen, string host, int p)
        {
            TcpClient c = new TcpClient();
            try
            {
                c.Connect(host, p);
            }
            catch (Exception ex)
            {
                Dbg.WARNING_MSG("KBEngineApp::connect " + host + ":" + p + " failed: " + ex.Message);
                c.Close();
                post(gen, CONNECT_FAILED, null);
                dialing = false;
                return;
            }
            c.NoDelay = true;
            NetworkStream s = c.GetStream();
            lock (inboxLock)
            {
                if (gen != generation)
                {
                    c.Close();
                    return;
                }
                client = c;
                netStream = s;
                inbox.Add(new Item { gen = gen, kind = CONNECTED });
                dialing = false;
            }
            try
            {
                byte[] frame;
                while ((frame = Bundle.readFrame(s)) != null)
                    post(gen, FRAME, frame);
            }
            catch (Exception) { }
            post(gen, CLOSED, null);
        }

        void post(int gen, int kind, byte[] data)
        {
            lock (inboxLock)
            {
                inbox.Add(new Item { gen = gen, kind = kind, data = data });
                if (kind == FRAME && gen == generation) framesReceived++;
            }
        }

        void closeNetwork()
        {
            lock (inboxLock)
            {
                generation++;
                if (client != null)
                    client.Close();
                client = null;
                netStream = null;
                inbox.Clear();
            }
            connecting = false;
            connected = false;
            pending = null;
        }

        public void send(Bundle b)
        {
            NetworkStream s = netStream;
            if (s == null || !connected)
            {
                Dbg.WARNING_MSG("KBEngineApp::send: not connected, message dropped");
                return;
            }
            try
            {
                byte[] frame = b.getFrame();
                lock (s)
                    s.Write(frame, 0, frame.Length);
                Interlocked.Increment(ref framesSent);
            }
            catch (Exception ex)
            {
                Dbg.WARNING_MSG("KBEngineApp::send failed: " + ex.Message);
            }
        }

        /// <summary>Handles what the network delivered since the last call (main thread).</summary>
        public void process()
        {
            List<Item> items;
            lock (inboxLock)
            {
                items = inbox;
                inbox = new List<Item>();
            }
            foreach (Item it in items)
            {
                if (it.gen != generation)
                    continue;
                try
                {
                    handle(it);
                }
                catch (Exception ex)
                {
                    Dbg.ERROR_MSG("KBEngineApp::process: " + ex);
                }
            }
        }

        void handle(Item it)
        {
            switch (it.kind)
            {
                case CONNECTED:
                    connecting = false;
                    connected = true;
                    Event.fireOut("onConnectionState", true);
                    if (pending != null)
                        send(pending);
                    pending = null;
                    break;
                case CONNECT_FAILED:
                    connecting = false;
                    pending = null;
                    Event.fireOut("onConnectionState", false);
                    break;
                case CLOSED:
                    closeNetwork();
                    Event.fireOut("onDisconnected");
                    break;
                case FRAME:
                    onMessage(new MemoryStream(it.data, 0, it.data.Length));
                    break;
            }
        }

        void onMessage(MemoryStream stream)
        {
            ushort msgID = stream.readUint16();
            switch (msgID)
            {
                case Messages.ErrorTable:
                    {
                        ushort count = stream.readUint16();
                        for (int i = 0; i < count; i++)
                        {
                            ServerErr e;
                            e.id = stream.readUint16();
                            e.name = stream.readUnicode();
                            e.descr = stream.readUnicode();
                            serverErrs[e.id] = e;
                        }
                    }
                    break;
                case Messages.LoginFailed:
                    {
                        ushort code = stream.readUint16();
                        _serverdatas = stream.readBlob();
                        closeNetwork();
                        Event.fireOut("onLoginFailed", code);
                    }
                    break;
                case Messages.VersionNotMatch:
                    {
                        string serverVersion = stream.readUnicode();
                        closeNetwork();
                        Event.fireOut("onVersionNotMatch", clientVersion, serverVersion);
                    }
                    break;
                case Messages.ScriptVersionNotMatch:
                    {
                        string serverScriptVersion = stream.readUnicode();
                        closeNetwork();
                        Event.fireOut("onScriptVersionNotMatch", clientScriptVersion, serverScriptVersion);
                    }
                    break;
                case Messages.CreateAccountResult:
                    {
                        ushort code = stream.readUint16();
                        byte[] datas = stream.readBlob();
                        closeNetwork();
                        Event.fireOut("onCreateAccountResult", code, datas);
                    }
                    break;
                case Messages.CreatedProxy:
                    {
                        ulong uuid = stream.readUint64();
                        int eid = stream.readInt32();
                        string className = stream.readUnicode();
                        Event.fireOut("onLoginBaseapp");
                        Type t = typeof(KBEngineApp).Assembly.GetType("KBEngine." + className);
                        if (t == null || !typeof(Entity).IsAssignableFrom(t))
                        {
                            Dbg.ERROR_MSG("KBEngineApp: no entity class KBEngine." + className);
                            Event.fireOut("onLoginBaseappFailed", (ushort)0);
                            return;
                        }
                        entity_uuid = uuid;
                        entity_id = eid;
                        entity_type = className;
                        Entity e = (Entity)Activator.CreateInstance(t);
                        e.id = eid;
                        e.className = className;
                        entities[eid] = e;
                        e.onGetBase();
                        e.onUpdatePropertys(stream);
                        e.inited = true;
                        e.__init__();
                        e.callPropertysSetMethods();
                    }
                    break;
                case Messages.UpdatePropertys:
                    {
                        Entity e = findEntity(stream.readInt32());
                        if (e != null)
                            e.onUpdatePropertys(stream);
                    }
                    break;
                case Messages.RemoteMethodCall:
                    {
                        Entity e = findEntity(stream.readInt32());
                        if (e != null)
                            e.onRemoteMethodCall(stream);
                    }
                    break;
                case Messages.Kicked:
                    Event.fireOut("onKicked", stream.readUint16());
                    break;
                case Messages.ReloginResult:
                    {
                        ushort code = stream.readUint16();
                        if (code == 0)
                        {
                            Event.fireOut("onReloginBaseappSuccessfully");
                        }
                        else
                        {
                            closeNetwork();
                            Event.fireOut("onReloginBaseappFailed", code);
                        }
                    }
                    break;
                default:
                    Dbg.ERROR_MSG("KBEngineApp: unknown message " + msgID);
                    break;
            }
        }

        Entity findEntity(int eid)
        {
            Entity e;
            if (!entities.TryGetValue(eid, out e))
                Dbg.WARNING_MSG("KBEngineApp: no entity " + eid);
            return e;
        }
    }
}
