namespace Dravonix
{
    /// <summary>
    /// Holder of the one instance of a manager, made on first use. Instance is published before
    /// OnInit runs, so OnInit may reach back to Bean&lt;T&gt;.Instance.
    /// </summary>
    public class Bean<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                    Bean<T> bean = instance as Bean<T>;
                    if (bean != null)
                    {
                        bean.OnInit();
                    }
                }
                return instance;
            }
        }

        public virtual void OnInit()
        {
        }
    }

    /// <summary>
    /// One shared instance of a helper object, made on first use.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get { return instance ?? (instance = new T()); }
        }
    }
}
