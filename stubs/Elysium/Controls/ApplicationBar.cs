// Stand-in for the Elysium library, which is not served here: a row of command buttons that is
// shown only while IsOpen is true (see Themes/Generic.xaml).
using System.Windows;
using System.Windows.Controls;

namespace Elysium.Controls
{
    public class ApplicationBar : ItemsControl
    {
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(ApplicationBar), new FrameworkPropertyMetadata(false));

        static ApplicationBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ApplicationBar), new FrameworkPropertyMetadata(typeof(ApplicationBar)));
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }
    }
}
