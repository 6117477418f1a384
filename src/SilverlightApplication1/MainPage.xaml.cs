/*
 * Code-behind for the root user control; its constructor only loads the markup through
 * InitializeComponent.
 */
using System.Windows.Ria;
using System.Windows;
using System.Windows.Controls;
using WebApplication1;

namespace SilverlightApplication1
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
