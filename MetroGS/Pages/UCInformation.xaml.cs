/*
 * Fills two text blocks on load with the release and last-update strings kept in the application
 * settings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;

namespace MetroGS.Pages
{
    public partial class UCInformation : UserControl
    {

        public UCInformation()
        {
            InitializeComponent();
        }

        private void UC_information_Loaded(object sender, RoutedEventArgs e)
        {
            l_release.Text = MetroGS.Properties.Settings.Default.release;
            l_date.Text = MetroGS.Properties.Settings.Default.lastupdate;
        }



    }
}
