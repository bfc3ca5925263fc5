using System;
using System.Collections.Generic;
using System.Reflection;
using LANRAREL.IO;
using LANRAREL.Realm;

namespace Dravonix
{
    public enum TransactionType
    {
        SYNC_TIME,
        LOGIN,
        CREATE_ROLE,
        BILLING,
        BUY_SOME_VALUE,
        DUNGEON_ENTER,
        DUNGEON_LEAVE,
        DUNGEON_WIPE,
        DUNGEON_RESURGE,
        EQUIP_EQUIP,
        CARD_EQUIP_EVOLVE,
        EQUIP_FORGE,
        ITEM_SELL,
        ITEM_USE,
        FRIEND_LIST,
        FRIEND_APPLY,
        FRIEND_AGREE,
        FRIEND_DELETE,
        FRIEND_FIND,
        FRIEND_RECOMMEND,
        MUCH_AWARD,
        MAIL_SEND,
        DUNGEON_FINISH,
        CARD_UPGRADE,
        LOTTERY,
        TOP_LIST,
        LOCAL_CHANGE,
    }

    /// <summary>
    /// One exchange with the server. NetworkMan runs RemoteTaskBegin, which sends the requests
    /// between BeginCommit and EndCommit; each reply goes to the task's method named On and the
    /// reply's class name, which ends the task with SetFinishAccept or SetFinishReject; a reply
    /// with a nonzero retcode rejects the task before it reaches the handler. A
    /// ServerNotify to the task rejects it with the server's code. Without a server NetworkMan runs
    /// LocalDebugRun instead, which answers from the client's own data.
    /// </summary>
    public abstract class DravonixNetworkTaskBase
    {
        private readonly List<Protocol> outbox = new List<Protocol>();
        private Action<Protocol> send;
        private int retcode;

        internal TransactionType Transaction { get; private set; }
        internal bool IsFinished { get; private set; }
        internal bool IsAccepted { get; private set; }
        internal object FinishResult { get; private set; }

        /// <summary>
        /// A silent task shows the player neither a wait nor its failure.
        /// </summary>
        public virtual bool IsSilent
        {
            get { return false; }
        }

        public abstract void LocalDebugRun();

        protected abstract void RemoteTaskBegin();

        /// <summary>
        /// Whether a server notice during this task leaves the client's data in doubt, so the game
        /// has to start again.
        /// </summary>
        protected virtual bool NeedReboot(ServerNotify serverNotify)
        {
            return true;
        }

        protected void BeginCommit(TransactionType type)
        {
            Transaction = type;
            outbox.Clear();
        }

        protected void Send(Protocol p)
        {
            outbox.Add(p);
        }

        /// <summary>
        /// Sends what the task queued since BeginCommit, in order.
        /// </summary>
        protected void EndCommit()
        {
            foreach (Protocol p in outbox)
            {
                send(p);
            }
            outbox.Clear();
        }

        protected void SetFinishAccept(object result)
        {
            FinishResult = result;
            IsAccepted = true;
            IsFinished = true;
        }

        protected void SetFinishReject(int code)
        {
            retcode = code;
            IsAccepted = false;
            IsFinished = true;
        }

        protected int GetRetCode()
        {
            return retcode;
        }

        internal int RetCode
        {
            get { return retcode; }
        }

        internal void RunRemote(Action<Protocol> sender)
        {
            send = sender;
            RemoteTaskBegin();
        }

        /// <summary>
        /// Hands the reply to its handler; false if the task has none for it. A reply that carries
        /// a nonzero retcode rejects the task with it, before the handler.
        /// </summary>
        internal bool Receive(Protocol reply)
        {
            string name = "On" + reply.GetType().Name;
            FieldInfo code = reply.GetType().GetField("retcode");
            if (code != null && code.FieldType == typeof(int) && (int)code.GetValue(reply) != 0)
            {
                SetFinishReject((int)code.GetValue(reply));
                return true;
            }
            for (Type t = GetType(); t != typeof(DravonixNetworkTaskBase); t = t.BaseType)
            {
                MethodInfo handler = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new[] { reply.GetType() }, null);
                if (handler != null)
                {
                    handler.Invoke(this, new object[] { reply });
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rejects the task with the notice's code; true if the game has to start again.
        /// </summary>
        internal bool Notified(ServerNotify notify)
        {
            SetFinishReject(notify.retcode);
            return NeedReboot(notify);
        }
    }
}
