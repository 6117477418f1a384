namespace SilverlightApplication1 {
    
    /// <summary>
    /// Application-wide context giving access to the web services of the hosting site.
    /// </summary>
    public sealed class WebContext : System.Windows.Ria.WebContextBase {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="WebContext"/> class.
        /// </summary>
        public WebContext() {
        }
        
        /// <summary>
        /// Gets the context that is registered as a lifetime object with the current application.
        /// </summary>
        public static new WebContext Current {
            get {
                // The cast throws if the registered context is some other WebContextBase, and it
                // gives null if none is registered.
                return ((WebContext)(System.Windows.Ria.WebContextBase.Current));
            }
        }
    }
}
