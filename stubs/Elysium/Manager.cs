// Stand-in for the Elysium library, which is not served here: its themes, accent brushes and
// the Manager that applies them to an application.
using System.Windows;
using System.Windows.Media;

namespace Elysium
{
    public enum Theme
    {
        Light,
        Dark
    }

    public static class AccentBrushes
    {
        public static readonly SolidColorBrush Blue = Brush(0x1B, 0xA1, 0xE2);
        public static readonly SolidColorBrush Rose = Brush(0xE0, 0x5D, 0x8A);
        public static readonly SolidColorBrush Lime = Brush(0x8C, 0xBF, 0x26);
        public static readonly SolidColorBrush Red = Brush(0xE5, 0x14, 0x00);
        public static readonly SolidColorBrush Green = Brush(0x33, 0x99, 0x33);
        public static readonly SolidColorBrush Orange = Brush(0xF0, 0x96, 0x09);
        public static readonly SolidColorBrush Magenta = Brush(0xD8, 0x00, 0x73);
        public static readonly SolidColorBrush Sky = Brush(0x57, 0xB8, 0xE6);
        public static readonly SolidColorBrush Mango = Brush(0xFF, 0xA5, 0x00);
        public static readonly SolidColorBrush Violet = Brush(0x8E, 0x44, 0xAD);
        public static readonly SolidColorBrush Viridian = Brush(0x00, 0x80, 0x80);
        public static readonly SolidColorBrush Pink = Brush(0xE6, 0x71, 0xB8);
        public static readonly SolidColorBrush Purple = Brush(0xA2, 0x00, 0xFF);

        private static SolidColorBrush Brush(byte red, byte green, byte blue)
        {
            var brush = new SolidColorBrush(Color.FromRgb(red, green, blue));
            brush.Freeze();
            return brush;
        }
    }

    public static class Manager
    {
        /// <summary>
        /// Gives every window of the application the theme's background and text colours, and puts
        /// the accent and contrast brushes into the application's resources as AccentBrush and
        /// ContrastBrush, where the application bar and notifications read them.
        /// </summary>
        public static void Apply(Application application, Theme theme, SolidColorBrush accentBrush, SolidColorBrush contrastBrush)
        {
            Brush background = theme == Theme.Dark ? new SolidColorBrush(Color.FromRgb(0x1E, 0x1E, 0x1E)) : Brushes.White;
            Brush foreground = theme == Theme.Dark ? Brushes.White : Brushes.Black;
            application.Resources["AccentBrush"] = accentBrush;
            application.Resources["ContrastBrush"] = contrastBrush;
            foreach (Window window in application.Windows)
            {
                window.Background = background;
                window.Foreground = foreground;
            }
        }
    }
}
