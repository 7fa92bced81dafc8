using System.Windows;

namespace MetroGS
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // "on" is what the Appearance page's "Start in full screen" box stores.
            if (Properties.Settings.Default.fulloption == "on")
            {
                WindowState = WindowState.Maximized;
            }
        }
    }
}
