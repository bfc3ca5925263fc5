using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Realm;
using Dravonix.Unity;
using UnityEngine;

namespace Dravonix
{
    /// <summary>
    /// Who the client is and where it connects.
    /// </summary>
    public class ConnectInfo
    {
        public readonly ConfServer server;
        public readonly string identity;
        public readonly int channel;
        public readonly string os;
        public readonly string uid;
        public readonly string token;
        public readonly string userName;
        public readonly string statusUrl;
        public readonly Action<OnlineAnnounce> onConnect;

        public ConnectInfo(ConfServer server, string identity, int channel, string os, string uid, string token, string userName, string statusUrl, Action<OnlineAnnounce> onConnect)
        {
            this.server = server;
            this.identity = identity;
            this.channel = channel;
            this.os = os;
            this.uid = uid;
            this.token = token;
            this.userName = userName;
            this.statusUrl = statusUrl;
            this.onConnect = onConnect;
        }
    }

    /// <summary>
    /// The connection to the game server and the runner of network tasks, one at a time in the
    /// order they were committed. It connects when a task needs it: the two sides trade keys, the
    /// client answers with its identity and a digest of both keys and its token, and the server
    /// announces the session. A server without a host means there is no server: tasks then answer
    /// through LocalDebugRun. Before a task, what the client changed on its own goes to the server.
    /// A rejected task that is not silent shows what its retcode means.
    /// </summary>
    public class NetworkMan : Bean<NetworkMan>
    {
        /// <summary>
        /// The retcode of a task that the connection failed.
        /// </summary>
        public const int RETCODE_NETWORK = -1;
        private const float ReplyTimeout = 15;
        private const float KeepAliveInterval = 30;
        private const float RetryDelay = 3;

        private class Commit
        {
            public DravonixNetworkTaskBase task;
            public WaitResult<CommitResult> wait;
            public Action<object> onAccept;
            public Action<CommitResult, object> onReject;
        }

        private readonly Queue<Commit> commits = new Queue<Commit>();
        private readonly Queue<Protocol> received = new Queue<Protocol>();
        private ConnectInfo info;
        private TcpClient client;
        private ProtocolDecoder decoder;
        private bool online;
        private bool running;
        private float lastSend;
        // The message of a failed connection, shown once while it is up and closed by a connection
        // made; and when one last failed, since the next is tried only RetryDelay after.
        private WaitResult networkFailure;
        private float lastFailure = -RetryDelay;
        // A server notice is rebooting the game: the task it ended has been told.
        private bool rebooting;

        public void SetupConnection(ConnectInfo connectInfo)
        {
            Disconnect();
            info = connectInfo;
            rebooting = false;
            networkFailure = null;
            lastFailure = -RetryDelay;
        }

        public void Disconnect()
        {
            if (client != null)
            {
                LogMan.Log("NetworkMan: disconnect");
                client.Close();
            }
            client = null;
            online = false;
        }

        /// <summary>
        /// Runs the task after those committed before it. On accept onAccept gets the task's
        /// result and the save is written; on reject onReject gets the commit result.
        /// </summary>
        public WaitResult<CommitResult> CommitWithLocalChangeAndSync<T>(DravonixNetworkTaskBase task, Action<T> onAccept, Action<CommitResult, T> onReject)
        {
            var wait = new WaitResult<CommitResult>();
            commits.Enqueue(new Commit
            {
                task = task,
                wait = wait,
                onAccept = o => { if (onAccept != null) onAccept((T)o); },
                onReject = (c, o) => { if (onReject != null) onReject(c, o is T ? (T)o : default(T)); },
            });
            if (!running)
            {
                running = true;
                Co.Start(RunCommits());
            }
            return wait;
        }

        private bool HasServer
        {
            get { return info != null && info.server != null && !string.IsNullOrEmpty(info.server.host); }
        }

        private IEnumerator RunCommits()
        {
            try
            {
                while (commits.Count > 0)
                {
                    Commit c = commits.Peek();
                    ConnectInfo session = info;
                    if (!HasServer)
                    {
                        c.task.LocalDebugRun();
                        yield return WaitTask(c.task, false);
                    }
                    else
                    {
                        // A game that a server notice is rebooting does not connect again.
                        if (!online && !rebooting)
                        {
                            while (Time.realtimeSinceStartup - lastFailure < RetryDelay)
                            {
                                yield return null;
                            }
                            yield return Connect();
                            lastFailure = online ? lastFailure : Time.realtimeSinceStartup;
                        }
                        // What the client changed on its own goes first, so the task's answer
                        // finds the server in step.
                        TaskSyncLocalChange sync = new TaskSyncLocalChange();
                        if (online && sync.HasChange)
                        {
                            sync.RunRemote(Send);
                            yield return WaitTask(sync, true);
                        }
                        if (online)
                        {
                            LogMan.Verbose("NetworkMan: commit {0}", c.task.GetType().Name);
                            c.task.RunRemote(Send);
                            yield return WaitTask(c.task, true);
                        }
                    }
                    commits.Dequeue();
                    // A task that a new connection setup cut off is not told: that session is over.
                    Finish(c, session == info);
                }
            }
            finally
            {
                running = false;
            }
        }

        private IEnumerator WaitTask(DravonixNetworkTaskBase task, bool remote)
        {
            float start = Time.realtimeSinceStartup;
            while (!task.IsFinished)
            {
                if (remote)
                {
                    if (!online || Time.realtimeSinceStartup - start > ReplyTimeout)
                    {
                        LogMan.Warning("NetworkMan: no answer to {0}", task.GetType().Name);
                        Disconnect();
                        break;
                    }
                    Dispatch(task);
                }
                if (!task.IsFinished)
                {
                    yield return null;
                }
            }
        }

        private void Finish(Commit c, bool tell)
        {
            var result = new CommitResult();
            if (c.task.IsFinished && c.task.IsAccepted)
            {
                result.type = CommitResult.Type.Accpet;
                result.result = c.task.FinishResult;
                c.onAccept(c.task.FinishResult);
                Bean<UserMan>.Instance.WriteData();
            }
            else
            {
                result.type = CommitResult.Type.Reject;
                result.retcode = c.task.IsFinished ? c.task.RetCode : RETCODE_NETWORK;
                if (c.task.IsSilent)
                {
                    LogMan.Verbose("NetworkMan: {0} rejected, {1}", c.task.GetType().Name, result.retcode);
                }
                else
                {
                    LogMan.Warning("NetworkMan: {0} rejected, {1}", c.task.GetType().Name, result.retcode);
                    bool network = result.retcode == RETCODE_NETWORK;
                    if (tell && !rebooting && !(network && networkFailure != null && !networkFailure.IsFinished))
                    {
                        WaitResult shown = Bean<UiDialogMan>.Instance.ShowMessage(FailureText(result.retcode));
                        networkFailure = network ? shown : networkFailure;
                    }
                }
                c.onReject(result, c.task.FinishResult);
            }
            c.wait.SetFinish(result);
        }

        /// <summary>
        /// What a task's retcode means to the player: its own text, else that the server refused.
        /// </summary>
        public static string FailureText(int retcode)
        {
            string key = "retcode." + retcode;
            return Locale.texts.ContainsKey(key) ? Locale.L(key) : Locale.L("retcode.other", retcode);
        }

        private void Send(Protocol p)
        {
            byte[] bytes = Protocol.Encode(p);
            try
            {
                client.GetStream().Write(bytes, 0, bytes.Length);
                lastSend = Time.realtimeSinceStartup;
            }
            catch (Exception e)
            {
                LogMan.Warning("NetworkMan: send failed: {0}", e.Message);
                Disconnect();
            }
        }

        /// <summary>
        /// Reads what has arrived and hands it out: replies to the task, notices to the task or
        /// the game, keep-alives answered by the server to nobody.
        /// </summary>
        private void Dispatch(DravonixNetworkTaskBase task)
        {
            Pump();
            while (received.Count > 0)
            {
                Protocol p = received.Dequeue();
                ServerNotify notify = p as ServerNotify;
                if (notify != null)
                {
                    LogMan.Warning("NetworkMan: server notice {0}: {1}", notify.retcode, notify.info);
                    if (task == null || task.Notified(notify))
                    {
                        Disconnect();
                        rebooting = true;
                        Bean<Unity.GameMan>.Instance.ShowMessageBoxAndReboot(FailureText(notify.retcode));
                        return;
                    }
                }
                else if (task != null && !task.IsFinished && task.Receive(p))
                {
                    LogMan.Verbose("NetworkMan: {0} answered", task.GetType().Name);
                }
                else if (!(p is KeepAlive))
                {
                    LogMan.Warning("NetworkMan: nobody takes {0}", p.GetType().Name);
                }
            }
        }

        private void Pump()
        {
            if (client == null)
            {
                return;
            }
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] buffer = new byte[8192];
                while (stream.DataAvailable)
                {
                    int n = stream.Read(buffer, 0, buffer.Length);
                    decoder.Feed(buffer, 0, n);
                }
                for (Protocol p = decoder.Next(); p != null; p = decoder.Next())
                {
                    received.Enqueue(p);
                }
                // Readable with nothing to read: the server has closed the connection. What it sent
                // before stays to be handed out.
                if (client.Client.Poll(0, SelectMode.SelectRead) && client.Available == 0)
                {
                    LogMan.Warning("NetworkMan: the server closed the connection");
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                LogMan.Warning("NetworkMan: receive failed: {0}", e.Message);
                Disconnect();
            }
        }

        private IEnumerator Connect()
        {
            LogMan.Log("NetworkMan: connect to {0} {1}:{2}", info.server.name, info.server.host, info.server.port);
            client = new TcpClient();
            decoder = new ProtocolDecoder();
            received.Clear();
            var connecting = client.ConnectAsync(info.server.host, info.server.port);
            float start = Time.realtimeSinceStartup;
            while (!connecting.IsCompleted && Time.realtimeSinceStartup - start < ReplyTimeout)
            {
                yield return null;
            }
            if (!connecting.IsCompleted || connecting.IsFaulted)
            {
                LogMan.Warning("NetworkMan: cannot connect: {0}", connecting.Exception != null ? connecting.Exception.GetBaseException().Message : "timeout");
                Disconnect();
                yield break;
            }

            byte[] clientKey = RandomNumberGenerator.GetBytes(16);
            Send(new KeyExchange { key = new Octets(clientKey) });
            KeyExchange serverKey = null;
            yield return Expect<KeyExchange>(k => serverKey = k);
            if (serverKey == null)
            {
                yield break;
            }
            Send(new Response
            {
                identity = info.identity ?? string.Empty,
                response = new Octets(Digest(clientKey, serverKey.key.GetBytes(), info.token)),
                username = info.userName ?? string.Empty,
                os = info.os ?? string.Empty,
                channel = info.channel,
                uid = info.uid ?? string.Empty,
                token = info.token ?? string.Empty,
            });
            OnlineAnnounce announce = null;
            yield return Expect<OnlineAnnounce>(a => announce = a);
            if (announce == null)
            {
                yield break;
            }
            online = true;
            LogMan.Log("NetworkMan: online as user {0} in zone {1}", announce.userid, announce.zoneid);
            if (networkFailure != null)
            {
                networkFailure.SetFinish();
            }
            if (info.onConnect != null)
            {
                info.onConnect(announce);
            }
            Co.Start(KeepAliveLoop());
        }

        /// <summary>
        /// Proves the client saw both keys, and knows the token if it has one.
        /// </summary>
        public static byte[] Digest(byte[] clientKey, byte[] serverKey, string token)
        {
            return MD5.HashData(clientKey.Concat(serverKey).Concat(Encoding.UTF8.GetBytes(token ?? string.Empty)).ToArray());
        }

        private IEnumerator Expect<T>(Action<T> got) where T : Protocol
        {
            float start = Time.realtimeSinceStartup;
            while (client != null && Time.realtimeSinceStartup - start < ReplyTimeout)
            {
                Pump();
                if (received.Count > 0)
                {
                    Protocol p = received.Dequeue();
                    if (p is T)
                    {
                        got((T)p);
                        yield break;
                    }
                    ServerNotify notify = p as ServerNotify;
                    LogMan.Warning("NetworkMan: login refused: {0}", notify != null ? notify.retcode + " " + notify.info : p.GetType().Name);
                    break;
                }
                yield return null;
            }
            Disconnect();
        }

        /// <summary>
        /// Keeps a quiet connection open, and reads what the server sends between tasks.
        /// </summary>
        private IEnumerator KeepAliveLoop()
        {
            TcpClient connection = client;
            while (client == connection && online)
            {
                if (!running)
                {
                    Dispatch(null);
                }
                if (online && Time.realtimeSinceStartup - lastSend > KeepAliveInterval)
                {
                    Send(new KeepAlive { t = Bean<TimeMan>.Instance.CurTime() });
                }
                yield return null;
            }
        }
    }
}
