// Stand-in for the domain context part of the RIA client framework (System.Windows.Ria): queries
// built by a generated context, loaded through its DomainClient and merged into its entity sets.
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Ria.Services;

namespace System.Windows.Ria
{
    public abstract class EntityQuery
    {
        internal EntityQuery(string queryName, IDictionary<string, object> parameters)
        {
            this.QueryName = queryName;
            this.Parameters = parameters ?? new Dictionary<string, object>();
        }

        public string QueryName { get; private set; }

        public IDictionary<string, object> Parameters { get; private set; }
    }

    public sealed class EntityQuery<TEntity> : EntityQuery where TEntity : Entity
    {
        internal EntityQuery(string queryName, IDictionary<string, object> parameters) : base(queryName, parameters)
        {
        }
    }

    [DataContract]
    public sealed class ChangeSetEntry
    {
    }

    public abstract class DomainContext
    {
        private readonly DomainClient domainClient;
        private EntityContainer entityContainer;

        protected DomainContext(DomainClient domainClient)
        {
            this.domainClient = domainClient;
        }

        protected EntityContainer EntityContainer
        {
            get { return this.entityContainer = this.entityContainer ?? this.CreateEntityContainer(); }
        }

        protected abstract EntityContainer CreateEntityContainer();

        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            if (parameters == null)
            {
                return;
            }
            foreach (Reflection.ParameterInfo parameter in this.GetType().GetMethod(methodName).GetParameters())
            {
                ValidationContext context = new ValidationContext(this, null, null) { MemberName = parameter.Name };
                Validator.ValidateValue(parameters[parameter.Name], context, parameter.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>());
            }
        }

        /// <summary>
        /// hasSideEffects and isComposable are dropped here, whereas the RIA framework keeps them
        /// on the EntityQuery it builds.
        /// </summary>
        protected EntityQuery<TEntity> CreateQuery<TEntity>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where TEntity : Entity
        {
            return new EntityQuery<TEntity>(queryName, parameters);
        }

        // Loads the query's results into the entity sets, then calls completed with the loaded
        // instances, or with the error, on the caller's SynchronizationContext where it has one;
        // that context counts the load as an outstanding operation until then.
        public void Load(EntityQuery query, Action<IList<Entity>, Exception> completed)
        {
            // Unlike the RIA DomainContext.Load, which returns a LoadOperation and reports through
            // it, this one returns nothing and reports only through the completed callback.
            SynchronizationContext caller = SynchronizationContext.Current;
            if (caller != null)
            {
                caller.OperationStarted();
            }
            this.domainClient.Query(query, (results, error) =>
            {
                SendOrPostCallback finish = state =>
                {
                    completed(error == null ? results.Select(this.EntityContainer.Merge).ToList() : null, error);
                };
                if (caller == null)
                {
                    finish(null);
                }
                else
                {
                    caller.Post(finish, null);
                    caller.OperationCompleted();
                }
            });
        }
    }
}
