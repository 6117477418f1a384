// Stand-in for the service part of the RIA client framework (System.Windows.Ria.Services): the
// domain client that calls a domain service's WCF contract, and the contract's data types.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Windows.Browser;

namespace System.Windows.Ria.Services
{
    /// <summary>
    /// QueryResult here carries only RootResults and DomainServiceFault below has no members,
    /// whereas the framework's QueryResult also carries included results and a total count, and its
    /// DomainServiceFault holds an error code and message.
    /// </summary>
    [DataContract]
    public sealed class QueryResult<T>
    {
        [DataMember]
        public IEnumerable<T> RootResults { get; set; }
    }

    [DataContract]
    public sealed class DomainServiceFault
    {
    }

    public abstract class DomainClient
    {
        // Runs the query and calls completed with its entities or with the error, on any thread.
        internal abstract void Query(EntityQuery query, Action<IEnumerable<Entity>, Exception> completed);
    }

    public sealed class WebDomainClient<TContract> : DomainClient where TContract : class
    {
        private readonly Uri serviceUri;

        public WebDomainClient(Uri serviceUri)
        {
            this.serviceUri = serviceUri;
        }

        internal override void Query(EntityQuery query, Action<IEnumerable<Entity>, Exception> completed)
        {
            ChannelFactory<TContract> channelFactory = new ChannelFactory<TContract>(new BasicHttpBinding(), new EndpointAddress(this.serviceUri.IsAbsoluteUri ? this.serviceUri : new Uri(HtmlPage.Document.DocumentUri, this.serviceUri)));
            TContract channel = channelFactory.CreateChannel();
            MethodInfo begin = typeof(TContract).GetMethod("Begin" + query.QueryName);
            MethodInfo end = typeof(TContract).GetMethod("End" + query.QueryName);
            ParameterInfo[] parameters = begin.GetParameters();
            object[] arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length - 2; i++)
            {
                object value;
                query.Parameters.TryGetValue(parameters[i].Name, out value);
                arguments[i] = value;
            }
            arguments[parameters.Length - 2] = new AsyncCallback(result =>
            {
                IEnumerable<Entity> entities;
                try
                {
                    object queryResult = end.Invoke(channel, new object[] { result });
                    entities = ((IEnumerable)queryResult.GetType().GetProperty("RootResults").GetValue(queryResult, null) ?? new object[0]).Cast<Entity>().ToList();
                }
                catch (TargetInvocationException e)
                {
                    completed(null, e.InnerException);
                    return;
                }
                finally
                {
                    channelFactory.Abort();
                }
                completed(entities, null);
            });
            try
            {
                begin.Invoke(channel, arguments);
            }
            catch (TargetInvocationException e)
            {
                channelFactory.Abort();
                completed(null, e.InnerException);
            }
        }
    }
}
