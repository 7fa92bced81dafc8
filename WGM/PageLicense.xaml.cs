using System.Windows;
using System.Windows.Controls;

namespace WGM
{
    /// <summary>
    /// Логика взаимодействия для PageLicense.xaml
    /// </summary>
    public partial class PageLicense : Page
    {
        /// <summary>
        /// Only builds the XAML tree; nothing here fills the text box.
        /// </summary>
        public PageLicense()
        {
            InitializeComponent();
        }
    }
}
