// Stand-in for the Silverlight plug-in: starts an application as a host page would, runs its
// dispatcher, shows the page as text each time it is idle and takes each input line as an action.
//   mono Silverlight.exe <application assembly> <page address>
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Threading;

namespace System.Windows
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Type type = Assembly.LoadFrom(args[0]).GetTypes().Single(t => t.IsSubclassOf(typeof(Application)));
            return Run((Application)Activator.CreateInstance(type), new Uri(args[1]), Console.In, Console.Out);
        }

        // Returns 0 at the end of input, 1 when an exception was left unhandled.
        public static int Run(Application application, Uri page, TextReader input, TextWriter output)
        {
            HtmlPage.Document = new HtmlDocument(page);
            Dispatcher dispatcher = new Dispatcher();
            Deployment.Current.Dispatcher = dispatcher;
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(dispatcher);
            try
            {
                List<IApplicationService> services = application.ApplicationLifetimeObjects.OfType<IApplicationService>().ToList();
                services.ForEach(s => s.StartService());
                dispatcher.BeginInvoke(() =>
                {
                    application.RaiseStartup();
                    foreach (FrameworkElement element in Tree(application.RootVisual))
                    {
                        element.OnLoaded();
                    }
                });
                for (string line = null; ; )
                {
                    if (!dispatcher.RunUntilIdle(application))
                    {
                        return 1;
                    }
                    foreach (FrameworkElement element in Tree(application.RootVisual))
                    {
                        element.Render(output);
                    }
                    output.WriteLine("--");
                    if ((line = input.ReadLine()) == null)
                    {
                        break;
                    }
                    string action = line.Trim();
                    dispatcher.BeginInvoke(() => Tree(application.RootVisual).ToList().ForEach(e => e.OnInput(action)));
                }
                application.RaiseExit();
                services.ForEach(s => s.StopService());
                return 0;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        // The page's elements, a grid's children in the order of their rows.
        private static IEnumerable<FrameworkElement> Tree(FrameworkElement element)
        {
            if (element == null)
            {
                return Enumerable.Empty<FrameworkElement>();
            }
            IEnumerable<FrameworkElement> children = element is UserControl ? new[] { ((UserControl)element).Content }
                : element is Grid ? ((Grid)element).Children.OrderBy(c => c.Row) : Enumerable.Empty<FrameworkElement>();
            return new[] { element }.Concat(children.SelectMany(Tree));
        }
    }
}
