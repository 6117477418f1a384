// Stand-in for the RIA controls (System.Windows.Controls.Ria): a data source that loads a query of
// its DomainContext, with parameters read from other controls, into a view that pages.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Ria;

namespace System.Windows.Controls
{
    public class DomainDataSource : FrameworkElement
    {
        private readonly PagedView view = new PagedView();

        public DomainDataSource()
        {
            this.QueryParameters = new List<ControlParameter>();
        }

        public string QueryName { get; set; }

        public bool AutoLoad { get; set; }

        public DomainContext DomainContext { get; set; }

        public IList<ControlParameter> QueryParameters { get; private set; }

        public IEnumerable Data
        {
            get { return this.view; }
        }

        // Calls the context's <QueryName>Query with each parameter's value, by name, and loads it.
        // A failed load is thrown on the dispatcher, where nothing else handles it.
        public void Load()
        {
            MethodInfo method = this.DomainContext.GetType().GetMethod(this.QueryName + "Query");
            object[] arguments = method.GetParameters().Select(p =>
            {
                ControlParameter parameter = this.QueryParameters.Single(q => q.ParameterName == p.Name);
                object control = this.FindName(parameter.ControlName);
                return control.GetType().GetProperty(parameter.PropertyName).GetValue(control, null);
            }).ToArray();
            this.DomainContext.Load((EntityQuery)method.Invoke(this.DomainContext, arguments), (entities, error) =>
            {
                if (error != null)
                {
                    throw error;
                }
                this.view.Reset(entities.ToList<object>());
            });
        }

        protected override void OnLoaded()
        {
            foreach (ControlParameter parameter in this.QueryParameters)
            {
                object control = this.FindName(parameter.ControlName);
                control.GetType().GetEvent(parameter.RefreshEventName).AddEventHandler(control, new EventHandler((sender, e) => this.Load()));
            }
            if (this.AutoLoad)
            {
                this.Load();
            }
        }

        private sealed class PagedView : IPagedCollectionView
        {
            private IList<object> items = new object[0];

            public int PageSize { get; set; }

            public int PageIndex { get; private set; }

            public int ItemCount
            {
                get { return this.items.Count; }
            }

            public bool MoveToPage(int pageIndex)
            {
                if (pageIndex < 0 || (pageIndex > 0 && pageIndex * this.PageSize >= this.items.Count))
                {
                    return false;
                }
                this.PageIndex = pageIndex;
                return true;
            }

            public IEnumerator GetEnumerator()
            {
                return (this.PageSize > 0 ? this.items.Skip(this.PageIndex * this.PageSize).Take(this.PageSize) : this.items).GetEnumerator();
            }

            internal void Reset(IList<object> loaded)
            {
                this.items = loaded;
                this.PageIndex = 0;
            }
        }
    }
}

namespace System.Windows.Data
{
    // A query parameter whose value is a property of a named control, refreshed by one of its events.
    public class ControlParameter
    {
        public string ParameterName { get; set; }

        public string ControlName { get; set; }

        public string PropertyName { get; set; }

        public string RefreshEventName { get; set; }
    }
}
