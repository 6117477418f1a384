namespace WebApplication1 {
    
    /// <summary>
    /// DomainContext corresponding to 'NorthwindDomainService'.
    /// </summary>
    public sealed class NorthwindDomainContext : System.Windows.Ria.DomainContext {
        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindDomainContext"/> class.
        /// </summary>
        public NorthwindDomainContext() : 
                this(new System.Windows.Ria.Services.WebDomainClient<INorthwindDomainServiceContract>(new System.Uri("WebApplication1-NorthwindDomainService.svc", System.UriKind.Relative))) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindDomainContext"/> class
        /// with the specified domain service endpoint address.
        /// </summary>
        /// <param name="serviceUri">The absolute address to use for the domain service endpoint.</param>
        public NorthwindDomainContext(System.Uri serviceUri) : 
                this(new System.Windows.Ria.Services.WebDomainClient<INorthwindDomainServiceContract>(serviceUri)) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindDomainContext"/> class
        /// with the specified <see cref="DomainClient"/>.
        /// </summary>
        /// <param name="domainClient">The <see cref="DomainClient"/> to use for this <see cref="DomainContext"/>.</param>
        public NorthwindDomainContext(System.Windows.Ria.Services.DomainClient domainClient) : 
                base(domainClient) {
        }
        
        /// <summary>
        /// Gets the <see cref="EntitySet{TEntity}"/> of <see cref="Customer"/> entities that can be updated
        /// through this <see cref="NorthwindDomainContext"/>.
        /// </summary>
        public System.Windows.Ria.EntitySet<Customer> Customers {
            get {
                // The container always holds one shared set per entity type, so every call returns
                // the same set.
                return base.EntityContainer.GetEntitySet<Customer>();
            }
        }
        
        /// <summary>
        /// Gets the <see cref="EntitySet{TEntity}"/> of <see cref="Order"/> entities that can be updated
        /// through this <see cref="NorthwindDomainContext"/>.
        /// </summary>
        public System.Windows.Ria.EntitySet<Order> Orders {
            get {
                return base.EntityContainer.GetEntitySet<Order>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{TEntity}"/> based on the GetCustomers operation.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{TEntity}"/>.</returns>
        public System.Windows.Ria.EntityQuery<Customer> GetCustomersQuery() {
            // A null parameter set matches operations that take no arguments; each query is
            // checked against its name before it is built.
            this.ValidateMethod("GetCustomersQuery", null);
            // The name of the server operation has to match a method on the domain service
            // exactly. The trailing flags are passed through to CreateQuery unchanged.
            return base.CreateQuery<Customer>("GetCustomers", null, false, true);
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{TEntity}"/> based on the GetOrders operation.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{TEntity}"/>.</returns>
        public System.Windows.Ria.EntityQuery<Order> GetOrdersQuery() {
            this.ValidateMethod("GetOrdersQuery", null);
            return base.CreateQuery<Order>("GetOrders", null, false, true);
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{TEntity}"/> based on the GetOrdersByCustomerID operation.
        /// </summary>
        /// <returns>The newly created <see cref="EntityQuery{TEntity}"/>.</returns>
        public System.Windows.Ria.EntityQuery<Order> GetOrdersByCustomerIDQuery(string customerID) {
            // Parameter names are keys that have to match the server method's parameter names. The
            // key "customerID" is also the name used by ControlParameter in MainPage.xaml.
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("customerID", customerID);
            // Runs the validation before the query is built, so a bad argument fails here instead
            // of at the server.
            this.ValidateMethod("GetOrdersByCustomerIDQuery", parameters);
            // The customerID value may be null, for example before any customer is selected in the
            // combo box. It is passed through unchanged.
            return base.CreateQuery<Order>("GetOrdersByCustomerID", parameters, false, true);
        }
        
        /// <summary>
        /// Creates a new instance of the <see cref="NorthwindDomainContextEntityContainer"/> type.
        /// </summary>
        /// <returns>A new instance of <see cref="NorthwindDomainContextEntityContainer"/>.</returns>
        protected override System.Windows.Ria.EntityContainer CreateEntityContainer() {
            // Called by the base DomainContext to create the container that holds both entity
            // sets.
            return new NorthwindDomainContextEntityContainer();
        }
        
        /// <summary>
        /// Service contract for the WCF service backing the <see cref="NorthwindDomainContext" /> DomainContext.
        /// </summary>
        [System.ServiceModel.ServiceContractAttribute()]
        public interface INorthwindDomainServiceContract {
            
            /// <summary>
            /// Begins an asynchronous operation to invoke the GetCustomers operation.
            /// </summary>
            /// <param name="callback">An optional asynchronous callback to invoke when the operation is complete. May be null.</param>
            /// <param name="asyncState">An optional caller-supplied object for tracking the operation. May be null.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> holding information about the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetCustomers", ReplyAction="http://tempuri.org/NorthwindDomainService/GetCustomersResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.Windows.Ria.Services.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetCustomersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetCustomers(System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Completes an asynchronous invocation of the GetCustomers operation.
            /// </summary>
            /// <param name="result">The result returned from a prior <see cref="INorthwindDomainServiceContract.BeginGetCustomers"/> invocation.</param>
            System.Windows.Ria.Services.QueryResult<Customer> EndGetCustomers(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous operation to invoke the GetOrders operation.
            /// </summary>
            /// <param name="callback">An optional asynchronous callback to invoke when the operation is complete. May be null.</param>
            /// <param name="asyncState">An optional caller-supplied object for tracking the operation. May be null.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> holding information about the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetOrders", ReplyAction="http://tempuri.org/NorthwindDomainService/GetOrdersResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.Windows.Ria.Services.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetOrdersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetOrders(System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Completes an asynchronous invocation of the GetOrders operation.
            /// </summary>
            /// <param name="result">The result returned from a prior <see cref="INorthwindDomainServiceContract.BeginGetOrders"/> invocation.</param>
            System.Windows.Ria.Services.QueryResult<Order> EndGetOrders(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous operation to invoke the GetOrdersByCustomerID operation.
            /// </summary>
            /// <param name="customerID">The value to pass for the operation's 'customerID' parameter.</param>
            /// <param name="callback">An optional asynchronous callback to invoke when the operation is complete. May be null.</param>
            /// <param name="asyncState">An optional caller-supplied object for tracking the operation. May be null.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> holding information about the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetOrdersByCustomerID", ReplyAction="http://tempuri.org/NorthwindDomainService/GetOrdersByCustomerIDResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.Windows.Ria.Services.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetOrdersByCustomerIDDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetOrdersByCustomerID(string customerID, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Completes an asynchronous invocation of the GetOrdersByCustomerID operation.
            /// </summary>
            /// <param name="result">The result returned from a prior <see cref="INorthwindDomainServiceContract.BeginGetOrdersByCustomerID"/> invocation.</param>
            System.Windows.Ria.Services.QueryResult<Order> EndGetOrdersByCustomerID(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous operation to invoke the SubmitChanges operation.
            /// </summary>
            /// <param name="changeSet">The value to pass for the operation's 'changeSet' parameter.</param>
            /// <param name="callback">An optional asynchronous callback to invoke when the operation is complete. May be null.</param>
            /// <param name="asyncState">An optional caller-supplied object for tracking the operation. May be null.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> holding information about the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/SubmitChanges", ReplyAction="http://tempuri.org/NorthwindDomainService/SubmitChangesResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.Windows.Ria.Services.DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginSubmitChanges(System.Collections.Generic.IEnumerable<System.Windows.Ria.ChangeSetEntry> changeSet, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Completes an asynchronous invocation of the SubmitChanges operation.
            /// </summary>
            /// <param name="result">The result returned from a prior <see cref="INorthwindDomainServiceContract.BeginSubmitChanges"/> invocation.</param>
            System.Collections.Generic.IEnumerable<System.Windows.Ria.ChangeSetEntry> EndSubmitChanges(System.IAsyncResult result);
        }
        
        /// <summary>
        /// Contains all the <see cref="EntitySet{TEntity}"/>s associated with the <see cref="NorthwindDomainContext"/>.
        /// </summary>
        internal sealed class NorthwindDomainContextEntityContainer : System.Windows.Ria.EntityContainer {
            
            public NorthwindDomainContextEntityContainer() {
                // EntitySetOperations.All allows adding, editing and removing items in each set on
                // the client. The sets have to exist before Customers or Orders is read.
                this.CreateEntitySet<Customer>(System.Windows.Ria.EntitySetOperations.All);
                this.CreateEntitySet<Order>(System.Windows.Ria.EntitySetOperations.All);
            }
        }
    }
}
