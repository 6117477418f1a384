// Stand-in for the RIA client framework (System.Windows.Ria): the application-wide context, which
// becomes Current while it runs as one of the application's lifetime objects.
namespace System.Windows.Ria
{
    public abstract class WebContextBase : IApplicationService
    {
        public static WebContextBase Current { get; private set; }

        void IApplicationService.StartService()
        {
            Current = this;
        }

        void IApplicationService.StopService()
        {
            Current = null;
        }
    }
}
