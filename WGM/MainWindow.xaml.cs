/*
 * Sets up the application's main window: it applies a saved light or dark theme and accent color,
 * maximizes itself on load when a setting asks for it, and swaps pages in a frame when app-bar
 * images are clicked. The update check downloads a text file from a configured address, compares
 * its contents with the running assembly's version, and shows a status panel in place of the page
 * frame. The panel's buttons hide it and bring the frame back. The text the update check puts on
 * the download button decides whether that button later opens the release page in a browser and
 * closes the window, or only closes the panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Drawing;
using System.IO;
using Timer = System.Timers.Timer;
using System.Reflection;
using System.Net;
using System.Diagnostics;
using WGM.Properties;
using Elysium;

namespace WGM
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    
    public partial class MainWindow : Elysium.Controls.Window
    {
        #region Elysium Styles and Themes
        public MainWindow() //constructor
        {
            InitializeComponent();
            themesetting();
            window_main.Title = "Taldafen WGM - Release version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Maps two saved setting strings onto an application-wide theme through the Manager. If
        /// the theme setting matches neither case, Light is kept. If the accent setting matches no
        /// case, Manager.Apply is not called at all, and whatever theme is already active stays.
        /// </summary>
        public void themesetting()
        {
            var apptheme = Theme.Light;
            var acctheme = new SolidColorBrush();
            // The contrast brush is opaque white.
            acctheme.Color = Colors.White;

            // Only the exact, case-sensitive strings "Light" and "Dark" are recognized. "dark",
            // for example, falls through and leaves Light.
            switch (Properties.Settings.Default.tscolor)
            {
                case "Light":
                    apptheme = Theme.Light;
                    break;
                case "Dark":
                    apptheme = Theme.Dark;
                    break;
            }

            // Each case differs only in the accent brush passed, so a new color needs both a case
            // here and a matching setting value.
            switch (Properties.Settings.Default.tcolor)
            {
                case "Blue":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Blue, acctheme);
                    break;
                case "Rose":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Rose, acctheme);
                    break;
                case "Lime":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Lime, acctheme);
                    break;
                case "Red":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Red, acctheme);
                    break;
                case "Green":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Green, acctheme);
                    break;
                case "Orange":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Orange, acctheme);
                    break;
                case "Magenta":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Magenta, acctheme);
                    break;
                case "Sky":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Sky, acctheme);
                    break;
                case "Mango":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Mango, acctheme);
                    break;
                case "Violet":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Violet, acctheme);
                    break;
                case "Viridian":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Viridian, acctheme);
                    break;
                case "Pink":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Pink, acctheme);
                    break;
                case "Purple":
                    Manager.Apply(Application.Current, apptheme, AccentBrushes.Purple, acctheme);
                    break;

            }
        }
        #endregion
        #region Settings Windows Setting
        /// <summary>
        /// The screen setting is stored as a string. Only "1" maximizes; any other value leaves the
        /// state set in the window's markup.
        /// </summary>
        private void window_main_Loaded(object sender, RoutedEventArgs e)
        {
            switch (Settings.Default.screen)
            {
                case "1":
                    base.WindowState = WindowState.Maximized;
                    break;
            }
        }
        #endregion
        #region Navigation Animation
        /// <summary>
        /// Each navigation handler closes the app bar first so it does not cover the newly loaded
        /// page. The relative URI resolves against the application's own pages.
        /// </summary>
        private void image_game_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            appbar.IsOpen = false;
            frame_main.Navigate(new Uri("PageGames.xaml", UriKind.Relative));
        }

        private void image_stats_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            appbar.IsOpen = false;
            frame_main.Navigate(new Uri("PageStats.xaml", UriKind.Relative));
        }

        private void image_backup_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            appbar.IsOpen = false;
            frame_main.Navigate(new Uri("PageBackup.xaml", UriKind.Relative));
        }

        private void image_setting_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            appbar.IsOpen = false;
            frame_main.Navigate(new Uri("PageSetting.xaml", UriKind.Relative));
        }

        private void image_about_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            appbar.IsOpen = false;
            frame_main.Navigate(new Uri("PageAbout.xaml", UriKind.Relative));
        }

        private void image_license_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            appbar.IsOpen = false;
            frame_main.Navigate(new Uri("PageLicense.xaml", UriKind.Relative));
        }

        private void image_information_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            appbar.IsOpen = false;
            frame_main.Navigate(new Uri("PageInformation.xaml", UriKind.Relative));
        }
        #endregion

        /// <summary>
        /// Fetches the release marker, compares it with the running version, and then switches the
        /// window from page view to the status panel.
        /// </summary>
        private void image_update_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            appbar.IsOpen = false;
            
            string url = Settings.Default.updateurl;
            string filename = "currentrelease.txt";
            string urlAddress;

            // Only a WebException is caught. A failure to write the local file, such as an
            // IOException, propagates out of the click handler.
            WebClient client = new WebClient();
            using (client)
            {
                urlAddress = url + filename;
                // The file is written to the current working directory under a relative name.
                // When the release server cannot be reached, a notification says so and nothing
                // else changes.
                try
                {
                    client.DownloadFile(urlAddress, filename);
                }
                catch (WebException ex)
                {
                    Elysium.Notifications.NotificationManager.TryPushAsync("Update", "The update check failed: " + ex.Message);
                    return;
                }
            }

            string value;
            // Reads back the file just written under the same relative name, so the working
            // directory must not change between the download and this read.
            using (StreamReader reader = new StreamReader("currentrelease.txt"))
            {
                value = reader.ReadToEnd();
            }

            string current = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            #region StatusText

            // Matches the title against beta and alpha forms with the same version suffix. In
            // those cases the panel only reports that the feature is unsupported, and the Later
            // button is not shown.
            if (window_main.Title == "Taldafen WGM - Beta release version " + Assembly.GetExecutingAssembly().GetName().Version.ToString() || window_main.Title == "Taldafen WGM - Alpha release version " + Assembly.GetExecutingAssembly().GetName().Version.ToString())
            {
                frame_main.Visibility = Visibility.Hidden;
                textbox_status.Visibility = Visibility.Visible;
                pb_download.Visibility = Visibility.Visible;
                button_download.Visibility = Visibility.Visible;
                textbox_status.Text = "This feature is not supported in Beta phase";
                button_download.Content = "Close";
            }
            else
            {
                if (current != value)
                {
                    frame_main.Visibility = Visibility.Hidden;
                    textbox_status.Visibility = Visibility.Visible;
                    pb_download.Visibility = Visibility.Visible;
                    button_download.Visibility = Visibility.Visible;
                    // Only the update-available state shows Later, giving the user a way to
                    // dismiss the panel without the Download path.
                    button_later.Visibility = Visibility.Visible;
                    textbox_status.Text = "Update available";
                    button_download.Content = "Download";
                }
                else
                {
                    frame_main.Visibility = Visibility.Hidden;
                    textbox_status.Visibility = Visibility.Visible;
                    pb_download.Visibility = Visibility.Visible;
                    button_download.Visibility = Visibility.Visible;
                    textbox_status.Text = "No new update";
                    button_download.Content = "Close";
                }
                #region Delete File
                // The marker file is removed after the comparison, so the next check downloads a
                // fresh copy rather than reading a stale one.
                File.Delete("currentrelease.txt");
                #endregion
            }
            #endregion
        }

        #region Update Downloaded
        /// <summary>
        /// Restores the page view for every button label. Only when the update check set the label
        /// to "Download" does it also launch the release page.
        /// </summary>
        private void button_download_Click(object sender, RoutedEventArgs e)
        {
            frame_main.Visibility = Visibility.Visible;
            textbox_status.Visibility = Visibility.Hidden;
            pb_download.Visibility = Visibility.Hidden;
            button_download.Visibility = Visibility.Hidden;
            button_later.Visibility = Visibility.Hidden;

            if (button_download.Content == "Download")
            {
                // Setting a URL as FileName relies on the shell to open it in the default browser.
                Process browser = new Process
                {
                    StartInfo = { FileName = "https://releases.example/" },
                    EnableRaisingEvents = false
                };
                browser.Start();

                // Closing the main window after the browser starts ends the session, so the user
                // installs the new release from outside this process.
                this.Close();
            }
        }
        #endregion
        #region Update Later Button
        /// <summary>
        /// Returns from the status panel to the page frame with the same visibility changes as the
        /// Close path, without opening anything.
        /// </summary>
        private void button_later_Click(object sender, RoutedEventArgs e)
        {
            frame_main.Visibility = Visibility.Visible;
            textbox_status.Visibility = Visibility.Hidden;
            pb_download.Visibility = Visibility.Hidden;
            button_download.Visibility = Visibility.Hidden;
            button_later.Visibility = Visibility.Hidden;
        }
        #endregion
    }
}
