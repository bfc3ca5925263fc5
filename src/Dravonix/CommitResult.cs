namespace Dravonix
{
    /// <summary>
    /// How a commit to the server ended: accepted, or rejected with the server's return code.
    /// </summary>
    public class CommitResult
    {
        public enum Type
        {
            None,
            Accpet,
            Reject,
        }

        public Type type;
        public int retcode;
        /// <summary>
        /// The task's own result, when it was accepted.
        /// </summary>
        public object result;

        public bool IsAccpeted
        {
            get { return type == Type.Accpet; }
        }
    }
}
