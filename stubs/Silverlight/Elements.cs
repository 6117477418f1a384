// Stand-in for the Silverlight plug-in runtime: the elements of a page. Drawing and user input are
// stood in for by text: each element writes what it shows, and takes a typed line as an action.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Markup;

namespace System.Windows
{
    public class FrameworkElement
    {
        internal Dictionary<string, object> NameScope = new Dictionary<string, object>();

        internal int Row;

        public string Name { get; set; }

        public object FindName(string name)
        {
            object element;
            this.NameScope.TryGetValue(name, out element);
            return element;
        }

        // Called once the page is the root visual and its whole tree is built.
        protected internal virtual void OnLoaded()
        {
        }

        // Writes what the element shows.
        protected internal virtual void Render(TextWriter output)
        {
        }

        // Takes a line the user typed.
        protected internal virtual void OnInput(string line)
        {
        }
    }
}

namespace System.Windows.Controls
{
    [ContentProperty("Content")]
    public class UserControl : FrameworkElement
    {
        public FrameworkElement Content { get; set; }

        protected void InitializeComponent()
        {
            Xaml.Load(this, this.NameScope);
        }
    }

    [ContentProperty("Children")]
    public class Grid : FrameworkElement
    {
        public Grid()
        {
            this.Children = new List<FrameworkElement>();
            this.RowDefinitions = new List<RowDefinition>();
        }

        public string Background { get; set; }

        public IList<FrameworkElement> Children { get; private set; }

        public IList<RowDefinition> RowDefinitions { get; private set; }

        public static void SetRow(FrameworkElement element, int value)
        {
            element.Row = value;
        }
    }

    public sealed class RowDefinition
    {
        public string Height { get; set; }
    }
}

namespace System.ComponentModel
{
    // A view of items shown a page at a time; a PageSize of 0 shows them all.
    public interface IPagedCollectionView : IEnumerable
    {
        int PageSize { get; set; }

        int PageIndex { get; }

        int ItemCount { get; }

        bool MoveToPage(int pageIndex);
    }
}
