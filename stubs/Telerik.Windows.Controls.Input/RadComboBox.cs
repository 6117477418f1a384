// Stand-in for Telerik's input controls (Telerik.Windows.Controls.Input): a combo box that lists its
// items by DisplayMemberPath and gives the selected item's SelectedValuePath as SelectedValue.
using System.Collections;
using System.IO;
using System.Linq;

namespace Telerik.Windows.Controls
{
    public class RadComboBox : System.Windows.FrameworkElement
    {
        private object selectedItem;

        public event System.EventHandler SelectionChanged;

        public IEnumerable ItemsSource { get; set; }

        public string DisplayMemberPath { get; set; }

        public string SelectedValuePath { get; set; }

        public object SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                if (this.selectedItem != value)
                {
                    this.selectedItem = value;
                    System.EventHandler handler = this.SelectionChanged;
                    if (handler != null)
                    {
                        handler(this, System.EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// SelectedValue here is read-only and reads one property named by SelectedValuePath,
        /// whereas Telerik's RadComboBox lets SelectedValue be set and resolves a full binding
        /// path.
        /// </summary>
        public object SelectedValue
        {
            get { return Read(this.selectedItem, this.SelectedValuePath); }
        }

        protected override void Render(TextWriter output)
        {
            output.WriteLine("combo: " + string.Join(" | ", this.ItemsSource.Cast<object>().Select(i => Read(i, this.DisplayMemberPath))));
            output.WriteLine("selected: " + Read(this.selectedItem, this.DisplayMemberPath));
        }

        // A line that is an item's selected value selects that item.
        protected override void OnInput(string line)
        {
            object item = this.ItemsSource.Cast<object>().FirstOrDefault(i => line.Equals(Read(i, this.SelectedValuePath)));
            if (item != null)
            {
                this.SelectedItem = item;
            }
        }

        private static object Read(object item, string path)
        {
            return item == null ? null : item.GetType().GetProperty(path).GetValue(item, null);
        }
    }
}
