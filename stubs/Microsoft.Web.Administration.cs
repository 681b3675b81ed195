// Stand-in for IIS's Microsoft.Web.Administration: IIS isn't here. The one pool is the one the
// site runs in, named by APP_POOL_ID as IIS sets it in its worker processes.
namespace Microsoft.Web.Administration
{
    public enum ObjectState
    {
        Started,
        Stopped
    }

    public class ServerManager : System.IDisposable
    {
        public ApplicationPoolCollection ApplicationPools = new ApplicationPoolCollection();

        // No configuration handles are held here.
        public void Dispose()
        {
        }
    }

    public class ApplicationPoolCollection
    {
        public ApplicationPool this[string strName]
        {
            get
            {
                if (strName == null || strName != System.Environment.GetEnvironmentVariable("APP_POOL_ID"))
                {
                    return null;
                }
                return new ApplicationPool { Name = strName };
            }
        }
    }

    public class ApplicationPool
    {
        public string Name;
        public ObjectState State = ObjectState.Started;

        public void Start()
        {
            State = ObjectState.Started;
        }

        // Unloading the AppDomain would kill Mono's FastCGI server, so a recycle is only reported.
        public void Recycle()
        {
            System.Console.Error.WriteLine("Recycled application pool " + Name);
        }
    }
}
