// Stand-in for the Silverlight plug-in runtime: the application, its lifetime services, the
// dispatcher of the UI thread and the host page's script bridge.
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            this.ApplicationLifetimeObjects = new List<object>();
        }

        public static Application Current { get; private set; }

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public FrameworkElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        protected void InitializeComponent()
        {
            Xaml.Load(this, null);
        }

        internal void RaiseStartup()
        {
            EventHandler<StartupEventArgs> handler = this.Startup;
            if (handler != null)
            {
                handler(this, new StartupEventArgs());
            }
        }

        internal void RaiseExit()
        {
            EventHandler handler = this.Exit;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        // Gives the exception to the handlers; true when one of them marked it handled.
        internal bool RaiseUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(exception);
            EventHandler<ApplicationUnhandledExceptionEventArgs> handler = this.UnhandledException;
            if (handler != null)
            {
                handler(this, e);
            }
            return e.Handled;
        }
    }

    public sealed class StartupEventArgs : EventArgs
    {
    }

    public sealed class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex)
        {
            this.ExceptionObject = ex;
        }

        public Exception ExceptionObject { get; private set; }

        public bool Handled { get; set; }
    }

    // A service registered in ApplicationLifetimeObjects: started before Startup, stopped after Exit.
    public interface IApplicationService
    {
        void StartService();

        void StopService();
    }

    public sealed class Deployment
    {
        private static readonly Deployment current = new Deployment();

        public static Deployment Current
        {
            get { return current; }
        }

        public Threading.Dispatcher Dispatcher { get; internal set; }
    }
}

namespace System.Windows.Threading
{
    // The UI thread's queue, and its SynchronizationContext: idle when nothing is queued and no
    // operation that will post back is outstanding.
    public sealed class Dispatcher : SynchronizationContext
    {
        private readonly Queue<Action> queue = new Queue<Action>();
        private int outstanding;

        public void BeginInvoke(Action a)
        {
            lock (this.queue)
            {
                this.queue.Enqueue(a);
                Monitor.PulseAll(this.queue);
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            this.BeginInvoke(() => d(state));
        }

        public override void OperationStarted()
        {
            lock (this.queue)
            {
                this.outstanding++;
            }
        }

        public override void OperationCompleted()
        {
            lock (this.queue)
            {
                this.outstanding--;
                Monitor.PulseAll(this.queue);
            }
        }

        // Runs queued calls until idle. An exception that escapes a call goes to the application;
        // false when it leaves that exception unhandled, which ends the run.
        internal bool RunUntilIdle(Application application)
        {
            while (true)
            {
                Action next;
                lock (this.queue)
                {
                    while (this.queue.Count == 0 && this.outstanding > 0)
                    {
                        Monitor.Wait(this.queue);
                    }
                    if (this.queue.Count == 0)
                    {
                        return true;
                    }
                    next = this.queue.Dequeue();
                }
                try
                {
                    next();
                }
                catch (Exception e)
                {
                    if (!application.RaiseUnhandledException(e))
                    {
                        Console.Error.WriteLine(e);
                        return false;
                    }
                }
            }
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        private static readonly HtmlWindow window = new HtmlWindow();

        public static HtmlWindow Window
        {
            get { return window; }
        }

        public static HtmlDocument Document { get; internal set; }
    }

    public sealed class HtmlWindow
    {
        // Runs a script in the host page: here the script is written to standard error.
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }

    public sealed class HtmlDocument
    {
        internal HtmlDocument(Uri documentUri)
        {
            this.DocumentUri = documentUri;
        }

        public Uri DocumentUri { get; private set; }
    }
}
