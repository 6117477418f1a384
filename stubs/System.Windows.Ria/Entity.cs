// Stand-in for the entity part of the RIA client framework (System.Windows.Ria): entities, the sets
// that hold loaded entities, and the collections and references that join related entities.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;

namespace System.Windows.Ria
{
    [DataContract]
    public abstract class Entity : INotifyPropertyChanged
    {
        private Dictionary<string, object> originalValues;
        private bool deserializing;

        internal EntityContainer Container;

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract object GetIdentity();

        protected void ValidateProperty(string propertyName, object value)
        {
            Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName });
        }

        /// <summary>
        /// Only the first original value of each property is recorded here, whereas the RIA Entity
        /// also marks itself as modified and tracks an EntityState, which this stub does not have.
        /// </summary>
        protected void RaiseDataMemberChanging(string propertyName)
        {
            if (this.deserializing)
            {
                return;
            }
            this.originalValues = this.originalValues ?? new Dictionary<string, object>();
            if (!this.originalValues.ContainsKey(propertyName))
            {
                this.originalValues[propertyName] = this.GetType().GetProperty(propertyName).GetValue(this, null);
            }
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            this.deserializing = true;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            this.deserializing = false;
        }
    }

    [Flags]
    public enum EntitySetOperations
    {
        None = 0,
        Add = 1,
        Edit = 2,
        Remove = 4,
        All = Add | Edit | Remove
    }

    internal interface IEntitySet
    {
        Entity Merge(Entity entity);
    }

    public sealed class EntitySet<TEntity> : IEnumerable<TEntity>, IEntitySet where TEntity : Entity
    {
        private readonly List<TEntity> entities = new List<TEntity>();
        private readonly Dictionary<object, TEntity> byIdentity = new Dictionary<object, TEntity>();
        private readonly EntityContainer container;

        internal EntitySet(EntityContainer container)
        {
            this.container = container;
        }

        // An entity whose identity is already loaded gives way to the loaded instance.
        Entity IEntitySet.Merge(Entity entity)
        {
            TEntity loaded;
            if (this.byIdentity.TryGetValue(entity.GetIdentity(), out loaded))
            {
                return loaded;
            }
            entity.Container = this.container;
            this.byIdentity.Add(entity.GetIdentity(), (TEntity)entity);
            this.entities.Add((TEntity)entity);
            return entity;
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return this.entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    public abstract class EntityContainer
    {
        private readonly Dictionary<Type, IEntitySet> sets = new Dictionary<Type, IEntitySet>();

        /// <summary>
        /// The operations argument is ignored, and these sets can be filled only by loads. The RIA
        /// EntitySet instead offers Add and Remove and checks them against these operations.
        /// </summary>
        protected void CreateEntitySet<TEntity>(EntitySetOperations operations) where TEntity : Entity
        {
            this.sets.Add(typeof(TEntity), new EntitySet<TEntity>(this));
        }

        public EntitySet<TEntity> GetEntitySet<TEntity>() where TEntity : Entity
        {
            return (EntitySet<TEntity>)this.sets[typeof(TEntity)];
        }

        internal Entity Merge(Entity entity)
        {
            return this.sets[entity.GetType()].Merge(entity);
        }

        // The loaded entities of one type that pass a filter; none while the parent is not loaded.
        internal static IEnumerable<TEntity> Loaded<TEntity>(Entity parent, Func<TEntity, bool> filter) where TEntity : Entity
        {
            return parent.Container == null ? Enumerable.Empty<TEntity>() : parent.Container.GetEntitySet<TEntity>().Where(filter);
        }
    }

    public sealed class EntityCollection<TEntity> : IEnumerable<TEntity> where TEntity : Entity
    {
        private readonly List<TEntity> added = new List<TEntity>();
        private readonly Entity parent;
        private readonly Func<TEntity, bool> filter;
        private readonly Action<TEntity> attach;
        private readonly Action<TEntity> detach;

        public EntityCollection(Entity parent, string memberName, Func<TEntity, bool> entityPredicate, Action<TEntity> attachAction, Action<TEntity> detachAction)
        {
            this.parent = parent;
            this.filter = entityPredicate;
            this.attach = attachAction;
            this.detach = detachAction;
        }

        public void Add(TEntity entity)
        {
            if (!this.added.Contains(entity))
            {
                this.added.Add(entity);
                this.attach(entity);
            }
        }

        public void Remove(TEntity entity)
        {
            if (this.added.Remove(entity))
            {
                this.detach(entity);
            }
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return this.added.Union(EntityContainer.Loaded(this.parent, this.filter)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    public sealed class EntityRef<TEntity> where TEntity : Entity
    {
        private readonly Entity parent;
        private readonly Func<TEntity, bool> filter;
        private TEntity entity;

        public EntityRef(Entity parent, string memberName, Func<TEntity, bool> entityPredicate)
        {
            this.parent = parent;
            this.filter = entityPredicate;
        }

        public TEntity Entity
        {
            get { return this.entity ?? EntityContainer.Loaded(this.parent, this.filter).FirstOrDefault(); }
            set { this.entity = value; }
        }
    }
}
