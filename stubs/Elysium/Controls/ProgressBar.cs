// Stand-in for the Elysium library, which is not served here: its progress bar, progress ring
// and toggle switch, drawn as WPF's own ProgressBar and ToggleButton.
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Elysium.Controls
{
    public class ProgressBar : System.Windows.Controls.ProgressBar
    {
    }

    public class ProgressRing : System.Windows.Controls.ProgressBar
    {
        static ProgressRing()
        {
            WidthProperty.OverrideMetadata(typeof(ProgressRing), new FrameworkPropertyMetadata(100.0));
        }
    }

    /// <summary>
    /// A toggle button whose caption tells its state.
    /// </summary>
    public class ToggleSwitch : ToggleButton
    {
        public ToggleSwitch()
        {
            MinWidth = 50;
            Content = "Off";
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            Content = "On";
            base.OnChecked(e);
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            Content = "Off";
            base.OnUnchecked(e);
        }
    }
}
