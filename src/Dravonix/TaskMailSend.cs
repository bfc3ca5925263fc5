using LANRAREL.Realm;

namespace Dravonix
{
    /// <summary>
    /// Sends a mail to a friend; the result is the mail as the server keeps it.
    /// </summary>
    public class TaskMailSend : DravonixNetworkTaskBase
    {
        private readonly long roleId;
        private readonly string text;

        public TaskMailSend(long roleId, string text)
        {
            this.roleId = roleId;
            this.text = text;
        }

        public class Result
        {
            public int mailid;
            public long roleid;
            public string text;
            public long time;
        }

        /// <summary>
        /// Without a server the mail reaches no one; the result echoes it.
        /// </summary>
        public override void LocalDebugRun()
        {
            SetFinishAccept(new Result { roleid = roleId, text = text, time = Bean<TimeMan>.Instance.CurTime() });
        }

        protected override void RemoteTaskBegin()
        {
            BeginCommit(TransactionType.MAIL_SEND);
            Send(new MailSend { roleid = roleId, text = text });
            EndCommit();
        }

        protected void OnMailSend_Re(MailSend_Re re)
        {
            SetFinishAccept(new Result { mailid = re.mail.mailid, roleid = roleId, text = re.mail.text, time = re.mail.time });
        }
    }
}
