// Stand-in for the web server that hosts WebApplication1: serves its NorthwindDomainService over
// WCF at <site>/WebApplication1-NorthwindDomainService.svc, the address the client's
// NorthwindDomainContext calls by default.
using System;
using System.ServiceModel;
using System.Threading;
using WebApplication1;

namespace WebHost
{
    public static class Program
    {
        public static ServiceHost Start(Uri site)
        {
            ServiceHost host = new ServiceHost(typeof(NorthwindDomainService));
            host.AddServiceEndpoint(typeof(NorthwindDomainService), new BasicHttpBinding(), new Uri(site, "WebApplication1-NorthwindDomainService.svc"));
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            Start(new Uri(args[0]));
            Console.WriteLine("Serving " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
