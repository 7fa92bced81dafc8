using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using WGM.Properties;

namespace WGM
{
    public partial class PageSetting : System.Windows.Controls.Page
    {
        public PageSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each control shows the stored value. A combo box whose stored value is not one of its
        /// items shows nothing, and Save then keeps that value.
        /// </summary>
        private void page_setting_Loaded(object sender, RoutedEventArgs e)
        {
            combobox_theme.SelectedValue = Settings.Default.tscolor;
            combobox_accent.SelectedValue = Settings.Default.tcolor;
            switch_screen.IsChecked = Settings.Default.screen == "1";
            combobox_selection.SelectedValue = Settings.Default.dselection;
            switch_edit.IsChecked = Settings.Default.editstate == "1";
            switch_review.IsChecked = Settings.Default.review == "1";
            combobox_ipstatus.SelectedValue = Settings.Default.ipstatus;
            textbox_backuppath.Text = Settings.Default.backuppath;
        }

        private void button_backuppath_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog fd1 = new FolderBrowserDialog();
            fd1.ShowDialog();

            // SelectedPath is empty if the dialog is cancelled before any folder was picked.
            if (fd1.SelectedPath != "")
            {
                textbox_backuppath.Text = fd1.SelectedPath;
            }
        }

        private void button_save_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.tscolor = (string)combobox_theme.SelectedValue ?? Settings.Default.tscolor;
            Settings.Default.tcolor = (string)combobox_accent.SelectedValue ?? Settings.Default.tcolor;
            Settings.Default.screen = switch_screen.IsChecked == true ? "1" : "0";
            Settings.Default.dselection = (string)combobox_selection.SelectedValue ?? Settings.Default.dselection;
            Settings.Default.editstate = switch_edit.IsChecked == true ? "1" : "0";
            Settings.Default.review = switch_review.IsChecked == true ? "1" : "0";
            Settings.Default.ipstatus = (string)combobox_ipstatus.SelectedValue ?? Settings.Default.ipstatus;
            Settings.Default.backuppath = textbox_backuppath.Text;
            Settings.Default.Save();

            // The theme and accent change at once; the other settings are read when their page or
            // the window next loads.
            ((MainWindow)Window.GetWindow(this)).themesetting();
        }
    }
}
