// The stand-in for the game's server (not the real server): connections, the handshake and the dispatch of requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using Dravonix;
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm;

/// <summary>
/// Answers the client's requests from plain in-memory state, computed from each request and that
/// state. Each connection is served on its own thread; all state is guarded by one lock, and each
/// answer is computed and encoded under it. It also takes log uploads over HTTP on Port + 1.
/// </summary>
public partial class GameServer
{
    // Retcodes of the stand-in's own refusals:
    //    1  cannot pay: not enough cash, money or friend points
    //    2  limit reached: friend slots at their maximum, a friend list full, a card at its
    //       highest level
    //    3  not found: no such dungeon, card, item, role, friend request or friend (also a mail's
    //       addressee); not in that dungeon
    //    4  not allowed now: in a dungeon or not in one, a dungeon not cleared, nothing
    //       to evolve, an item without a forge recipe, a buy key or award category not handled, a
    //       request not handled
    //    5  the account has no role
    //    6  not enough stamina
    //    7  the bag holds too few of an item
    //    8  bad argument: a count below 1, a slot outside 0..3, not an equip item, level ups for
    //       other money than they take, a lottery draw count other than 1 or 10, an item that
    //       cannot be used, a choice that no bonus has, oneself as a friend, a mail without text
    //    9  already done: already friends, already asked, award already claimed
    //   10  the answer would be over its message's size limit (use fewer items at once)
    //   11  gallery award: the role lacks a card of the group
    // DungeonFinish is answered even when its fight looks wrong; the answer's validation_flags say
    // what was wrong: 1 stars claimed for a loss, 2 a result forced by the debug panel, 4 more
    // rounds claimed than moves made.
    // Codes that the client knows:
    //    1001  the handshake's response is wrong (then the connection is closed)
    //   10018  Login: the role is logged in elsewhere and is in a dungeon
    //   10038  Login: the account is logged in elsewhere
    //   10040  sent to a connection whose account another connection took with a forced Login
    //   18002  Billing: no pay record
    //   20001  CreateRole: empty name;  20002 name taken;  20003 the account has a role;  20004 bad team
    private const int Ok = 0;
    private const int CannotPay = 1;
    private const int LimitReached = 2;
    private const int NotFound = 3;
    private const int NotAllowed = 4;
    private const int NoRole = 5;
    private const int NoStamina = 6;
    private const int TooFewItems = 7;
    private const int BadArgument = 8;
    private const int AlreadyDone = 9;
    private const int TooLarge = 10;
    private const int GalleryIncomplete = 11;
    private const int BadResponse = 1001;
    private const int LoggedInElsewhereInDungeon = 10018;
    private const int LoggedInElsewhere = 10038;
    private const int TakenOver = 10040;
    private const int NoPayRecord = 18002;
    private const int EmptyName = 20001;
    private const int NameTaken = 20002;
    private const int HasRole = 20003;
    private const int BadTeam = 20004;

    private readonly object sync = new object();
    private readonly string dataFolder;
    private readonly List<Connection> connections = new List<Connection>();
    private TcpListener listener;
    private LogUploadListener logUploads;
    private volatile bool stopping;

    /// <summary>
    /// Loads the game's config from dataFolder/config as the client does.
    /// </summary>
    public GameServer(string dataFolder)
    {
        this.dataFolder = Path.GetFullPath(dataFolder);
        ConfigSerializer.ReadStaticFields(typeof(Config), new[] { Path.Combine(this.dataFolder, "config") }, DravonixDataFormat.DATA_FORMAT_XML, true);
    }

    /// <summary>
    /// The bound port, once started.
    /// </summary>
    public int Port { get; private set; }

    /// <summary>
    /// Listens on host:port (port 0: any free port) and takes log uploads on Port + 1.
    /// </summary>
    public void Start(string host, int port)
    {
        // With port 0 any free port will do, as long as the next one is free for the uploads.
        for (int attempt = 0; ; attempt++)
        {
            listener = new TcpListener(Resolve(host), port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            logUploads = new LogUploadListener(host, Port + 1, Path.Combine(dataFolder, "log", "uploads"));
            try
            {
                logUploads.Start();
                break;
            }
            catch (HttpListenerException)
            {
                listener.Stop();
                if (port != 0 || attempt == 9)
                {
                    throw;
                }
            }
        }
        Thread accept = new Thread(AcceptLoop);
        accept.IsBackground = true;
        accept.Name = "GameServer accept";
        accept.Start();
    }

    public void Stop()
    {
        stopping = true;
        if (listener != null)
        {
            listener.Stop();
        }
        if (logUploads != null)
        {
            logUploads.Stop();
        }
        List<Connection> open;
        lock (sync)
        {
            open = connections.ToList();
        }
        foreach (Connection c in open)
        {
            c.Close();
        }
    }

    private static IPAddress Resolve(string host)
    {
        IPAddress address;
        if (IPAddress.TryParse(host, out address))
        {
            return address;
        }
        IPAddress[] found = Dns.GetHostAddresses(host);
        return found.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? found.First();
    }

    private void AcceptLoop()
    {
        while (!stopping)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (SocketException)
            {
                break;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            Connection connection = new Connection(client);
            lock (sync)
            {
                connections.Add(connection);
            }
            Thread thread = new Thread(() => Serve(connection));
            thread.IsBackground = true;
            thread.Name = "GameServer connection";
            thread.Start();
        }
    }

    private void Serve(Connection connection)
    {
        try
        {
            if (!Handshake(connection))
            {
                return;
            }
            for (Protocol request = connection.Receive(); request != null; request = connection.Receive())
            {
                List<Connection> takenOver = new List<Connection>();
                byte[] takenOverNotice = null;
                byte[] answer;
                lock (sync)
                {
                    answer = Protocol.Encode(Handle(connection, request, takenOver));
                    if (takenOver.Count > 0)
                    {
                        takenOverNotice = Protocol.Encode(new ServerNotify { retcode = TakenOver, protocol_type = Login.PROTOCOL_TYPE, info = "logged in elsewhere" });
                    }
                }
                foreach (Connection other in takenOver)
                {
                    other.Send(takenOverNotice);
                    other.Close();
                }
                connection.Send(answer);
            }
        }
        catch (ProtocolException e)
        {
            Console.Error.WriteLine("GameServer: closing a connection: {0}", e.Message);
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("GameServer: closing a connection after an error: {0}", e);
        }
        finally
        {
            lock (sync)
            {
                connections.Remove(connection);
                connection.LoggedIn = false;
            }
            connection.Close();
        }
    }

    // KeyExchange both ways, then the client's Response, answered with OnlineAnnounce. False if the
    // connection is to be closed.
    private bool Handshake(Connection connection)
    {
        KeyExchange clientKey = connection.Receive() as KeyExchange;
        if (clientKey == null)
        {
            return false;
        }
        byte[] serverKey = RandomNumberGenerator.GetBytes(16);
        connection.Send(Protocol.Encode(new KeyExchange { key = new Octets(serverKey) }));
        Response response = connection.Receive() as Response;
        if (response == null)
        {
            return false;
        }
        byte[] expected = NetworkMan.Digest(clientKey.key.GetBytes(), serverKey, response.token);
        string name = !string.IsNullOrEmpty(response.uid) ? response.uid : response.identity;
        if (!CryptographicOperations.FixedTimeEquals(expected, response.response.GetBytes()) || string.IsNullOrEmpty(name))
        {
            connection.Send(Protocol.Encode(new ServerNotify { retcode = BadResponse, protocol_type = Response.PROTOCOL_TYPE, info = "bad response" }));
            return false;
        }
        OnlineAnnounce announce;
        lock (sync)
        {
            Account account;
            if (!accounts.TryGetValue(name, out account))
            {
                account = new Account { name = name, userId = accounts.Count + 1 };
                accounts.Add(name, account);
            }
            connection.Account = account;
            announce = new OnlineAnnounce { userid = account.userId, zoneid = 1, billing_server_id_list = new IntVector { 1 }, target = 0 };
        }
        connection.Send(Protocol.Encode(announce));
        return true;
    }

    // The answer to one request; connections that a forced login takes the account from go to
    // takenOver.
    private Protocol Handle(Connection connection, Protocol request, List<Connection> takenOver)
    {
        switch (request.Type)
        {
            case KeepAlive.PROTOCOL_TYPE:
                return new KeepAlive { t = Now() };
            case Login.PROTOCOL_TYPE:
                return OnLogin(connection, (Login)request, takenOver);
            case Billing.PROTOCOL_TYPE:
                return new Billing_Re { retcode = NoPayRecord };
            case CreateRole.PROTOCOL_TYPE:
                return OnCreateRole(connection, (CreateRole)request);
        }
        // The handshake names the account: a client that takes up a fight after a restart sends
        // its requests without a new Login.
        Role role = RoleOf(connection.Account);
        int check = role == null ? NoRole : Ok;
        string reason = "no role";
        switch (request.Type)
        {
            case BuySomeValue.PROTOCOL_TYPE:
                BuySomeValue buy = (BuySomeValue)request;
                return check != Ok ? new BuySomeValue_Re { key = buy.key, retcode = check } : OnBuySomeValue(role, buy);
            case DungeonEnter.PROTOCOL_TYPE:
                return check != Ok ? new DungeonEnter_Re { retcode = check } : OnDungeonEnter(role, (DungeonEnter)request);
            case DungeonLeave.PROTOCOL_TYPE:
                DungeonLeave leave = (DungeonLeave)request;
                return check != Ok ? new DungeonLeave_Re { retcode = check, dungeonid = leave.dungeonid } : OnDungeonLeave(role, leave);
            case DungeonWipe.PROTOCOL_TYPE:
                return check != Ok ? new DungeonWipe_Re { retcode = check } : OnDungeonWipe(role, (DungeonWipe)request);
            case DungeonResurge.PROTOCOL_TYPE:
                return check != Ok ? new DungeonResurge_Re { retcode = check } : OnDungeonResurge(role);
            case DungeonFinish.PROTOCOL_TYPE:
                DungeonFinish finish = (DungeonFinish)request;
                return check != Ok ? new DungeonFinish_Re { retcode = check, dungeonid = finish.dungeonid } : OnDungeonFinish(role, finish);
            case ItemEquip.PROTOCOL_TYPE:
                return check != Ok ? Notify(request, check, reason) : OnItemEquip(role, (ItemEquip)request);
            case CardItemEvolve.PROTOCOL_TYPE:
                return check != Ok ? new CardItemEvolve_Re { retcode = check } : OnCardItemEvolve(role, (CardItemEvolve)request);
            case ItemForge.PROTOCOL_TYPE:
                return check != Ok ? Notify(request, check, reason) : OnItemForge(role, (ItemForge)request);
            case ItemSell.PROTOCOL_TYPE:
                return check != Ok ? Notify(request, check, reason) : OnItemSell(role, (ItemSell)request);
            case ItemUse.PROTOCOL_TYPE:
                return check != Ok ? Notify(request, check, reason) : OnItemUse(role, (ItemUse)request);
            case CardUpgrade.PROTOCOL_TYPE:
                return check != Ok ? new CardUpgrade_Re { retcode = check } : OnCardUpgrade(role, (CardUpgrade)request);
            case Lottery.PROTOCOL_TYPE:
                Lottery lottery = (Lottery)request;
                return check != Ok ? new Lottery_Re { retcode = check, type = lottery.type, count = lottery.count } : OnLottery(role, lottery);
            case MuchAward.PROTOCOL_TYPE:
                return check != Ok ? Notify(request, check, reason) : OnMuchAward(role, (MuchAward)request);
            case FriendList.PROTOCOL_TYPE:
                return check != Ok ? Notify(request, check, reason) : OnFriendList(role);
            case FriendApply.PROTOCOL_TYPE:
                return check != Ok ? new FriendApply_Re { retcode = check } : OnFriendApply(role, (FriendApply)request);
            case FriendAgree.PROTOCOL_TYPE:
                return check != Ok ? new FriendAgree_Re { retcode = check } : OnFriendAgree(role, (FriendAgree)request);
            case FriendDelete.PROTOCOL_TYPE:
                FriendDelete delete = (FriendDelete)request;
                return check != Ok ? new FriendDelete_Re { retcode = check, roleid = delete.roleid } : OnFriendDelete(role, delete);
            case FriendFind.PROTOCOL_TYPE:
                return check != Ok ? Notify(request, check, reason) : OnFriendFind(role, (FriendFind)request);
            case FriendRecommend.PROTOCOL_TYPE:
                return check != Ok ? Notify(request, check, reason) : OnFriendRecommend(role);
            case MailSend.PROTOCOL_TYPE:
                return check != Ok ? new MailSend_Re { retcode = check } : OnMailSend(role, (MailSend)request);
            case LocalChange.PROTOCOL_TYPE:
                return check != Ok ? new LocalChange_Re { retcode = check } : OnLocalChange(role, (LocalChange)request);
            case TopList.PROTOCOL_TYPE:
                TopList top = (TopList)request;
                return check != Ok ? new TopList_Re { retcode = check, toplistid = top.toplistid } : OnTopList(top);
        }
        return Notify(request, NotAllowed, "not handled");
    }

    private static ServerNotify Notify(Protocol request, int retcode, string info)
    {
        return new ServerNotify { retcode = retcode, protocol_type = request.Type, info = info };
    }

    private static long Now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// One client connection: its socket, its decoder and the account it announced.
    /// </summary>
    private class Connection
    {
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly ProtocolDecoder decoder = new ProtocolDecoder();
        private readonly byte[] buffer = new byte[4096];
        private readonly object writeLock = new object();

        public Connection(TcpClient client)
        {
            this.client = client;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        /// <summary>
        /// Set by the handshake.
        /// </summary>
        public Account Account { get; set; }

        /// <summary>
        /// Whether the account is logged in on this connection; guarded by the server's lock.
        /// </summary>
        public bool LoggedIn { get; set; }

        /// <summary>
        /// The next request, or null once the client has closed the connection. Throws
        /// ProtocolException for bytes that do not decode.
        /// </summary>
        public Protocol Receive()
        {
            while (true)
            {
                Protocol p = decoder.Next();
                if (p != null)
                {
                    return p;
                }
                int n = stream.Read(buffer, 0, buffer.Length);
                if (n <= 0)
                {
                    return null;
                }
                decoder.Feed(buffer, 0, n);
            }
        }

        public void Send(byte[] frame)
        {
            lock (writeLock)
            {
                try
                {
                    stream.Write(frame, 0, frame.Length);
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        public void Close()
        {
            client.Close();
        }
    }
}
