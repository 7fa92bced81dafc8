using System;
using System.IO;
using System.Windows;

namespace WGM
{
    public partial class App : Application
    {
        /// <summary>
        /// Runs before MainWindow opens: a first start gets an empty library and the folder that
        /// PageGames copies covers into.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            ClassDatabase.Create(AppDomain.CurrentDomain.BaseDirectory + "\\Resources\\");
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover");
        }
    }
}
