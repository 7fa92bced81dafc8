/*
 * Code-behind for a page that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace MetroGS.Pages
{
    public partial class UCAbout : UserControl
    {
        public UCAbout()
        {
            InitializeComponent();
        }
    }
}
