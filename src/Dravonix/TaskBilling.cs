/*
 * Sends one billing request built from the eight values the constructor stores, and turns the
 * server's reply into either a rejection carrying its return code or an accepted Result.
 * RemoteTaskBegin puts a single Billing message between BeginCommit and EndCommit under the
 * BILLING transaction type, and OnBilling_Re reads the matching Billing_Re. LocalDebugRun has an
 * empty body, so the offline path sets no outcome here.
 */
using LANRAREL;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
    public class TaskBilling : DravonixNetworkTaskBase
    {
        private string uid= null;
        private int channel = 0;
        private long appid = 0;
        private string appOrder = null;
        private long orderid = 0;
        private int amount = 0;
        private int serverid = 0;
        private string ext = null;

        public TaskBilling(string uid, int channel, long appid, string appOrder, long orderid, int amount, int serverid, string ext)
        {
            this.uid = uid;
            this.channel = channel;
            this.appid = appid;
            this.appOrder = appOrder;
            this.orderid = orderid;
            this.amount = amount;
            this.serverid = serverid;
            this.ext = ext;
        }

        /// <summary>
        /// Reads the base task's return code; only the exact value 18002 gives true, and any other
        /// code, zero included, gives false.
        /// </summary>
        public bool NonePayRecordFound { get { return GetRetCode() == 18002; } }

        public override bool IsSilent
        {
            get { return true; }
        }

        public class Result
        {
            public int amount;
            public int cash;
            public int vip_exp;
        }

        public override void LocalDebugRun()
        {
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.BILLING);
            Send(new Billing
            {
                uid = uid,
                channel = channel,
                appid = appid,
                appOrder = appOrder,
                orderid = orderid,  
                amount = amount, 
                serverid = serverid,
                ext = ext,
            });
            EndCommit();
        }

        private void OnBilling_Re(Billing_Re re)
        {
            // Any nonzero retcode rejects with that same code and returns before a Result is
            // built, so amount, cash and vip_exp are read only on success.
            if (re.retcode != 0)
            {
                SetFinishReject(re.retcode);
                return;
            }

            // The amount uses integer division, so it truncates: a reply amount of 650 becomes 6,
            // and 99 becomes 0. Cash and vip_exp pass through unchanged.
            SetFinishAccept(new Result
            {
                amount = re.amount / 100,//cent to yuan
                cash = re.cash,
                vip_exp = re.vip_exp
            });
        }
    }
}
