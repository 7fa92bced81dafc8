/*
 * Shows the text of DataContent\changelog.txt from the application's base directory, reading the
 * whole file again each time the control loads.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows;

namespace MetroGS.Pages
{
    public partial class UCChangelog : UserControl
    {
        public UCChangelog()
        {
            InitializeComponent();
        }

        private void UC_changelog_Loaded(object sender, RoutedEventArgs e)
        {
            using (StreamReader tr = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "\\DataContent\\changelog.txt"))
            {
                string data = tr.ReadToEnd();
                tb_changelog.Text = data;
            }
        }

    }
}
