/*
 * Loads a fixed web page into a browser control when the page loads. While a navigation is in
 * progress, the browser is hidden by giving it a large margin, and its margin is restored when
 * navigation finishes. Right-clicking the link text box also hides the browser, and moving the
 * mouse into the grid shows it again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace WGM
{
    public partial class PageInformation : Page
    {
        public PageInformation()
        {
            InitializeComponent();
        }

        #region---------------- PageInformation ----------------

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            wb_codeplex.Navigate(new Uri("https://wgm.example/"));
            wb_codeplex.Navigating += new NavigatingCancelEventHandler(browser_Navigating);
            wb_codeplex.Navigated += new NavigatedEventHandler(browser_Navigated);
        }

        private void browser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // A 1000-unit margin on every side pushes the browser out of the visible area while it
            // loads.
            wb_codeplex.Margin = new Thickness(1000);
        }

        private void browser_Navigated(object sender, NavigationEventArgs e)
        {
            wb_codeplex.Margin = new Thickness(0, 0, 0, 23);
        }

        private void textbox_link_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            wb_codeplex.Margin = new Thickness(1000);
        }

        private void Grid_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            wb_codeplex.Margin = new Thickness(0, 0, 0, 23);
        }

        #endregion

    }
}
