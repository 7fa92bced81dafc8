/*
 * Reads the changelog text file from the application's Resources folder and shows it in a text box
 * when the page loads.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace WGM
{
    public partial class PageAbout : Page
    {
        public PageAbout()
        {
            InitializeComponent();
        }

        private void page_about_Loaded(object sender, RoutedEventArgs e)
        {
            // If the file is missing, this constructor throws inside the Loaded handler, which
            // does not catch it.
            using (StreamReader streamReader = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "\\Resources\\changelog.txt"))
            {
                string content = streamReader.ReadToEnd();

                textbox_changelog.Text = content;

            }
        }
    }
}
