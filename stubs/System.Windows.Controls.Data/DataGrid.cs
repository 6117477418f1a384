// Stand-in for the SDK data controls (System.Windows.Controls.Data): a grid that shows its items'
// public scalar properties as generated columns, and a pager that moves a paged view.
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace System.Windows.Controls
{
    public class DataGrid : FrameworkElement
    {
        public IEnumerable ItemsSource { get; set; }

        /// <summary>
        /// Defaults to false here, which leaves the grid with no columns at all, whereas the SDK
        /// DataGrid defaults it to true.
        /// </summary>
        public bool AutoGenerateColumns { get; set; }

        protected override void Render(TextWriter output)
        {
            // A null ItemsSource throws here, whereas the SDK grid just shows no rows.
            object[] items = this.ItemsSource.Cast<object>().ToArray();
            if (items.Length == 0)
            {
                output.WriteLine("grid: (no rows)");
                return;
            }
            PropertyInfo[] columns = items[0].GetType().GetProperties().Where(p => this.AutoGenerateColumns && IsScalar(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType)).ToArray();
            output.WriteLine("grid: " + string.Join(" | ", columns.Select(c => c.Name)));
            foreach (object item in items)
            {
                output.WriteLine("row: " + string.Join(" | ", columns.Select(c => c.GetValue(item, null))));
            }
        }

        private static bool IsScalar(Type type)
        {
            return type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
        }
    }

    public class DataPager : FrameworkElement
    {
        private int pageSize;
        private IEnumerable source;

        public int PageSize
        {
            get { return this.pageSize; }
            set { this.pageSize = value; this.Apply(); }
        }

        public IEnumerable Source
        {
            get { return this.source; }
            set { this.source = value; this.Apply(); }
        }

        protected override void Render(TextWriter output)
        {
            IPagedCollectionView view = (IPagedCollectionView)this.source;
            output.WriteLine("page " + (view.PageIndex + 1) + " of " + Math.Max(1, (view.ItemCount + this.pageSize - 1) / this.pageSize));
        }

        // "page N" moves to page N.
        protected override void OnInput(string line)
        {
            int page;
            if (line.StartsWith("page ") && int.TryParse(line.Substring(5), out page))
            {
                ((IPagedCollectionView)this.source).MoveToPage(page - 1);
            }
        }

        private void Apply()
        {
            IPagedCollectionView view = this.source as IPagedCollectionView;
            if (view != null)
            {
                view.PageSize = this.pageSize;
            }
        }
    }
}
