/*
 * Shows the most played games. When UserControl_Loaded runs, the page passes itself to its own SQL
 * instance, which fills the page's name, time and cover controls.
 */
using System.Windows;
using System.Windows.Controls;

namespace MetroGS.Pages
{
    /// <summary>
    /// UCTopAllTime.xaml 的互動邏輯
    /// </summary>
    public partial class UCTopAllTime : UserControl
    {
        AppClass.SQL ClassSQL = new AppClass.SQL();
        public UCTopAllTime()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ClassSQL.topgame(this);
        }
    }
}
