using System;
using System.Windows;
using System.Windows.Media;
using FirstFloor.ModernUI.Presentation;

namespace MetroGS
{
    public partial class App : Application
    {
        /// <summary>
        /// Runs before MainWindow opens: a first start gets an empty library, and the window gets
        /// the light theme and the first accent colour of the Appearance page.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            WGM.ClassDatabase.Create(AppDomain.CurrentDomain.BaseDirectory + "\\DataContent\\");
            AppearanceManager.Current.ThemeSource = AppearanceManager.LightThemeSource;
            AppearanceManager.Current.AccentColor = Pages.SettingsAppearance.Accents[0];
        }
    }
}
