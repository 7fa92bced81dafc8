/*
 * Appearance settings page whose "full" checkbox stores fulloption as the string "on" or "off" and
 * saves the settings on every change. On load it can only check the box, never uncheck it. Setting
 * IsChecked raises Checked, which writes and saves "on" again.
 */
using System.Windows;
using System.Windows.Controls;
using FirstFloor.ModernUI.Presentation;

namespace MetroGS.Pages
{
    public partial class UCAppearance : UserControl
    {
        public UCAppearance()
        {
            InitializeComponent();
            DataContext = new SettingsAppearance();
        }

        private void cb_full_Checked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.fulloption = "on";
            Properties.Settings.Default.Save();
        }

        private void cb_full_Unchecked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.fulloption = "off";
            Properties.Settings.Default.Save();
        }

        private void uc_apparence_Loaded(object sender, RoutedEventArgs e)
        {
            if (MetroGS.Properties.Settings.Default.fulloption == "on")
            { cb_full.IsChecked = true; }
        }


    }
}
