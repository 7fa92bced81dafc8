// Stand-in for the Elysium library, which is not served here: a window that shows its
// application bar along its bottom edge and opens or closes it on a right-click.
using System.Windows;
using System.Windows.Input;

namespace Elysium.Controls
{
    public class Window : System.Windows.Window
    {
        public static readonly DependencyProperty ApplicationBarProperty =
            DependencyProperty.Register("ApplicationBar", typeof(ApplicationBar), typeof(Window));

        static Window()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Window), new FrameworkPropertyMetadata(typeof(Window)));
        }

        public ApplicationBar ApplicationBar
        {
            get { return (ApplicationBar)GetValue(ApplicationBarProperty); }
            set { SetValue(ApplicationBarProperty, value); }
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            if (ApplicationBar != null)
                ApplicationBar.IsOpen = !ApplicationBar.IsOpen;
        }
    }
}
