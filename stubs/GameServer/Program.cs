// Stand-in for the game server. Listens on 127.0.0.1 and reads the client's frames (as NetConnection:
// [ushort 2 + body length][ushort message id][body], little-endian) with the game's own CProto classes.
// Each request CMD_XCS is answered with CMD_XSC (same id): result fields left at 0 (success), fields that share
// a name with the request copied from it, the rest from world.json under the key "CMD_XSC" (field values, arrays
// as JSON arrays with their _arraylen set, byte[] also as a UTF-8 string). world.json's
// {"then": {"CMD_XCS": ["CMD_YSC", ...]}} lists the messages sent unasked after the answer to CMD_XCS
// (in the same write as the answer; "CMD_XCS#v" first: the list for a request whose first field is v); "CMD_YSC#x" sends CMD_YSC
// with the content under that key. {"accounts": {"name": {"CMD_YSC": {...}}}} gives the fields that differ for that account's client.
// One line is printed per message in and out. No game rules. The state kept (for the process's life): the role that an account
// created (CMD_NEWROLECS), so that its later logins have a role and list it, and the army group it founded (CMD_SSID_GANG_CREATECS),
// so that its role is in it and the group's info names it; per-message hooks in Hook.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;

public static class GameServerProgram
{
    /// <summary>GameServer [--port N] [--web M]: the port otherwise comes from GAME_SERVER_PORT or Resources/Settings/Server; --web also serves the web services on M.</summary>
    public static int Main(string[] args)
    {
        string host;
        int port;
        GameOnlineManager.ServerAddress(out host, out port);
        int i = Array.IndexOf(args, "--port");
        if (i >= 0 && i + 1 < args.Length)
        {
            port = int.Parse(args[i + 1]);
        }
        GameServer.Start(port);
        int w = Array.IndexOf(args, "--web");
        if (w >= 0 && w + 1 < args.Length)
        {
            WebServices.Start(int.Parse(args[w + 1]));
        }
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}

public static class GameServer
{
    /// <summary>world.json's content; tests may change it while the server runs.</summary>
    public static JsonObject World;

    static readonly Dictionary<int, Type> Requests = new Dictionary<int, Type>();
    static readonly Dictionary<string, int> Ids = new Dictionary<string, int>();
    static readonly List<TcpClient> Clients = new List<TcpClient>();
    static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, Converters = { new BytesConverter() } };
    static TcpListener _listener;

    /// <summary>Roles created with CMD_NEWROLECS, by account.</summary>
    static readonly Dictionary<string, CMD_NEWROLECS> Roles = new Dictionary<string, CMD_NEWROLECS>();

    /// <summary>Army groups founded with CMD_SSID_GANG_CREATECS, by account, with the id that the answer gave them.</summary>
    static readonly Dictionary<string, (CMD_SSID_GANG_CREATECS Founding, int Id)> Gangs = new Dictionary<string, (CMD_SSID_GANG_CREATECS, int)>();

    /// <summary>The account that this thread's client logged in with (CMD_LOGINCS); one thread serves one client.</summary>
    [ThreadStatic]
    static string _account;

    /// <summary>Starts listening on 127.0.0.1:port (0: a free port); returns the port.</summary>
    public static int Start(int port)
    {
        Assembly game = typeof(CProtoBase).Assembly;
        foreach (FieldInfo f in typeof(MSG).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            int id = (int)f.GetValue(null);
            Ids[f.Name] = id;
            Type t = game.GetType("CProto." + f.Name);
            if (f.Name.EndsWith("CS") && t != null)
            {
                Requests[id] = t;
            }
        }
        World = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json"))).AsObject();
        Roles.Clear();
        Gangs.Clear();
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        Console.WriteLine("game server listening on 127.0.0.1:" + port);
        TcpListener listener = _listener;
        new Thread(() => Accept(listener)) { IsBackground = true }.Start();
        return port;
    }

    public static void Stop()
    {
        _listener.Stop();
        lock (Clients)
        {
            foreach (TcpClient c in Clients)
            {
                c.Close();
            }
            Clients.Clear();
        }
    }

    static void Accept(TcpListener listener)
    {
        try
        {
            while (true)
            {
                TcpClient c = listener.AcceptTcpClient();
                lock (Clients)
                {
                    Clients.Add(c);
                }
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }
        catch (Exception)
        {
        }
    }

    static void Serve(TcpClient c)
    {
        Console.WriteLine("client connected");
        try
        {
            NetworkStream s = c.GetStream();
            byte[] head = new byte[4];
            while (ReadAll(s, head))
            {
                byte[] body = new byte[BitConverter.ToUInt16(head, 0) - 2];
                if (!ReadAll(s, body))
                {
                    break;
                }
                Answer(s, BitConverter.ToUInt16(head, 2), body);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("client error: " + e.Message);
        }
        Console.WriteLine("client disconnected");
        c.Close();
    }

    static bool ReadAll(NetworkStream s, byte[] buf)
    {
        for (int got = 0; got < buf.Length; )
        {
            int n = s.Read(buf, got, buf.Length - got);
            if (n <= 0)
            {
                return false;
            }
            got += n;
        }
        return true;
    }

    static void Answer(NetworkStream s, int id, byte[] body)
    {
        Type cs;
        if (!Requests.TryGetValue(id, out cs))
        {
            Console.WriteLine("in  " + id + " (no CProto request class) " + body.Length + " bytes");
            return;
        }
        CProtoBase req = (CProtoBase)Activator.CreateInstance(cs);
        req.Cmd = (ushort)id;
        try
        {
            req.Decode(ref body, 0, body.Length);
        }
        catch (ArgumentException e)
        {
            Console.WriteLine("in  " + id + " " + cs.Name + " cannot be read: " + e.Message);
        }
        Console.WriteLine("in  " + id + " " + cs.Name + " " + JsonSerializer.Serialize(req, cs, Options));
        if (req is CMD_LOGINCS)
        {
            _account = ((CMD_LOGINCS)req).m_szAccount;
        }
        MemoryStream outgoing = new MemoryStream();
        string sc = cs.Name.Substring(0, cs.Name.Length - 2) + "SC";
        if (cs.Assembly.GetType("CProto." + sc) != null && !(req is CMD_BENEFIT_SHARECS))
        {
            Send(outgoing, id, Hook(Make(sc, req), req));
        }
        FieldInfo[] fields = cs.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        JsonArray then = (fields.Length > 0 ? World["then"]?[cs.Name + "#" + fields[0].GetValue(req)] : null) as JsonArray ?? World["then"]?[cs.Name] as JsonArray;
        if (then != null)
        {
            foreach (JsonNode n in then)
            {
                string name = (string)n;
                Send(outgoing, Ids[name.Split('#')[0]], Hook(Make(name, null), req));
            }
        }
        s.Write(outgoing.ToArray());
    }

    static CProtoBase Make(string name, CProtoBase req)
    {
        Type t = typeof(CProtoBase).Assembly.GetType("CProto." + name.Split('#')[0]);
        JsonNode content = World[name];
        JsonObject own = World["accounts"]?[_account ?? ""]?[name] as JsonObject;
        if (own != null)
        {
            content = content?.DeepClone() ?? new JsonObject();
            foreach (KeyValuePair<string, JsonNode> f in own)
            {
                content[f.Key] = f.Value?.DeepClone();
            }
        }
        CProtoBase msg = (CProtoBase)(content == null ? Activator.CreateInstance(t) : content.Deserialize(t, Options));
        if (req != null)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                FieldInfo rf = req.GetType().GetField(f.Name);
                if (rf != null && rf.FieldType == f.FieldType)
                {
                    f.SetValue(msg, rf.GetValue(req));
                }
            }
        }
        SetLengths(msg);
        return msg;
    }

    /// <summary>What an answer takes from the state: the account's created role (the login finds it, the role list shows it), its founded
    /// army group (the role's gang attribute in the role list and in an attribute change, the group's info), the asked product's price in
    /// the order (whole units of the product list's cents), a player's info (the roles of the stock account whose role bears the name, else a failure), and in YingYongBao's order the asked product with its price and crystals. A share's report (CMD_BENEFIT_SHARECS) has no answer: its id is the server's
    /// share request.</summary>
    static CProtoBase Hook(CProtoBase msg, CProtoBase req)
    {
        CMD_NEWROLECS role = null;
        (CMD_SSID_GANG_CREATECS Founding, int Id) gang;
        lock (Roles)
        {
            if (req is CMD_NEWROLECS && msg is CMD_NEWROLESC && ((CMD_NEWROLESC)msg).m_nResult == 0)
            {
                Roles[_account ?? ""] = (CMD_NEWROLECS)req;
            }
            if (req is CMD_SSID_GANG_CREATECS && msg is CMD_SSID_GANG_CREATESC && ((CMD_SSID_GANG_CREATESC)msg).m_dwResult == 0)
            {
                Gangs[_account ?? ""] = ((CMD_SSID_GANG_CREATECS)req, ((CMD_SSID_GANG_CREATESC)msg).m_stGang.m_dwFounderId);
            }
            Roles.TryGetValue(_account ?? "", out role);
            Gangs.TryGetValue(_account ?? "", out gang);
        }
        if (gang.Founding != null && msg is CMD_ROLE_LISTSC && ((CMD_ROLE_LISTSC)msg).m_roles_arraylen > 0)
        {
            RoleInfo r = ((CMD_ROLE_LISTSC)msg).m_roles[0];
            Array.Resize(ref r.m_atts, Math.Max(r.m_atts.Length, (int)CONSTANT.LIFEATT_GANG_ID + 1));
            r.m_atts[(int)CONSTANT.LIFEATT_GANG_ID] = (uint)gang.Id;
        }
        if (msg is CMD_ROLE_ATT_CHANGESC)
        {
            foreach (RoleAtt a in ((CMD_ROLE_ATT_CHANGESC)msg).m_atts)
            {
                if (a.m_bIndex == (int)CONSTANT.LIFEATT_GANG_ID)
                {
                    a.m_dwValue = (uint)gang.Id;
                }
            }
        }
        if (gang.Founding != null && msg is CMD_SSID_GANG_INFOSC)
        {
            GangBriefData g = ((CMD_SSID_GANG_INFOSC)msg).m_stGang;
            g.m_dwFounderId = gang.Id;
            g.m_dwFlagId = gang.Founding.m_dwFlagId;
            g.m_dwFlagColor = gang.Founding.m_dwFlagColor;
            g.m_szGangName = gang.Founding.m_szGangName;
            g.m_szLeaderName = gang.Founding.m_dwFounder.m_szRoleName;
            g.m_szDeclaration = gang.Founding.m_szDeclaration;
        }
        if (role != null && msg is CMD_LOGINSC)
        {
            ((CMD_LOGINSC)msg).m_bLoginType = (byte)CONSTANT.SC_EXIST_ROLE;
        }
        if (role != null && msg is CMD_ROLE_LISTSC && ((CMD_ROLE_LISTSC)msg).m_roles_arraylen > 0)
        {
            SimpleRoleBase b = ((CMD_ROLE_LISTSC)msg).m_roles[0].m_base;
            b.m_dwBaseID = role.m_dwRoleBaseID;
            b.m_szName = Encoding.UTF8.GetString(role.m_szName);
        }
        if (msg is CMD_TRADE_COMMON_ORDERSC)
        {
            CMD_TRADE_COMMON_ORDERSC order = (CMD_TRADE_COMMON_ORDERSC)msg;
            foreach (IAPItem item in ((CMD_TRADE_IAP_INFOSC)Make("CMD_TRADE_IAP_INFOSC", null)).m_oItems)
            {
                if (order.m_szProductId != null && Encoding.UTF8.GetString(item.m_szIAPId) == Encoding.UTF8.GetString(order.m_szProductId))
                {
                    order.m_dwAmount = item.m_dwPrice / 100;
                }
            }
        }
        if (msg is CMD_RELATIONSHIP_PLAYERINFOSC)
        {
            CMD_RELATIONSHIP_PLAYERINFOSC info = (CMD_RELATIONSHIP_PLAYERINFOSC)msg;
            info.m_bResult = 1;
            foreach (KeyValuePair<string, JsonNode> account in World["accounts"].AsObject())
            {
                CMD_ROLE_LISTSC list = account.Value["CMD_ROLE_LISTSC"]?.Deserialize<CMD_ROLE_LISTSC>(Options);
                if (list != null && list.m_roles[0].m_base.m_szName == info.m_szName)
                {
                    (info.m_bResult, info.m_roles) = (0, list.m_roles);
                }
            }
            SetLengths(info);
        }
        if (msg is CMD_TRADE_COMMON_ORDER_YINGYONGBAOSC && req is CMD_TRADE_COMMON_ORDERCS)
        {
            CMD_TRADE_COMMON_ORDER_YINGYONGBAOSC order = (CMD_TRADE_COMMON_ORDER_YINGYONGBAOSC)msg;
            order.m_szProductId = ((CMD_TRADE_COMMON_ORDERCS)req).m_szProductId;
            foreach (IAPItem item in ((CMD_TRADE_IAP_INFOSC)Make("CMD_TRADE_IAP_INFOSC", null)).m_oItems)
            {
                if (order.m_szProductId != null && Encoding.UTF8.GetString(item.m_szIAPId) == Encoding.UTF8.GetString(order.m_szProductId))
                {
                    order.m_dwAmount = item.m_dwPrice / 100;
                    order.m_dwCrystal = item.m_dwGold;
                }
            }
        }
        return msg;
    }

    static void SetLengths(object o)
    {
        foreach (FieldInfo f in o.GetType().GetFields())
        {
            object v = f.GetValue(o);
            FieldInfo len = o.GetType().GetField(f.Name + "_arraylen");
            if (v is Array && len != null)
            {
                len.SetValue(o, Convert.ChangeType(((Array)v).Length, len.FieldType));
            }
            if (v is CProtoBase)
            {
                SetLengths(v);
            }
            else if (v is object[])
            {
                foreach (object e in (object[])v)
                {
                    if (e != null)
                    {
                        SetLengths(e);
                    }
                }
            }
        }
    }

    static void Send(MemoryStream s, int id, CProtoBase msg)
    {
        SetLengths(msg);
        msg.Cmd = (ushort)id;
        byte[] body = msg.Encode();
        byte[] frame = new byte[4 + body.Length];
        BitConverter.GetBytes((ushort)(2 + body.Length)).CopyTo(frame, 0);
        BitConverter.GetBytes((ushort)id).CopyTo(frame, 2);
        body.CopyTo(frame, 4);
        s.Write(frame, 0, frame.Length);
        Console.WriteLine("out " + id + " " + msg.GetType().Name + " " + JsonSerializer.Serialize(msg, msg.GetType(), Options));
    }

    /// <summary>byte[] fields (the protocol's names and texts) from a UTF-8 string or an array of numbers.</summary>
    class BytesConverter : JsonConverter<byte[]>
    {
        public override byte[] Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.String)
            {
                return Encoding.UTF8.GetBytes(reader.GetString());
            }
            List<byte> list = new List<byte>();
            while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
            {
                list.Add(reader.GetByte());
            }
            return list.ToArray();
        }

        public override void Write(Utf8JsonWriter writer, byte[] value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(Encoding.UTF8.GetString(value));
        }
    }
}
