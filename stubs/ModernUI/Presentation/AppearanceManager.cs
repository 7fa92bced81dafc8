// Stand-in for the ModernUI.WPF library, which is not served here: the accent colour and the
// light or dark theme of the application, kept in its resources.
using System;
using System.Windows;
using System.Windows.Media;

namespace FirstFloor.ModernUI.Presentation
{
    public class AppearanceManager
    {
        /// <summary>
        /// Each theme is a resource dictionary with the brushes WindowBackground and WindowText.
        /// </summary>
        public static readonly Uri LightThemeSource = new Uri("/FirstFloor.ModernUI;component/Assets/ModernUI.Light.xaml", UriKind.Relative);
        public static readonly Uri DarkThemeSource = new Uri("/FirstFloor.ModernUI;component/Assets/ModernUI.Dark.xaml", UriKind.Relative);

        private static readonly AppearanceManager current = new AppearanceManager();
        private ResourceDictionary theme;
        private Color accentColor;

        public static AppearanceManager Current
        {
            get { return current; }
        }

        /// <summary>
        /// Setting it puts the colour into the application's resources as AccentColor, and a brush
        /// of it as Accent.
        /// </summary>
        public Color AccentColor
        {
            get { return accentColor; }
            set
            {
                accentColor = value;
                Application.Current.Resources["AccentColor"] = value;
                Application.Current.Resources["Accent"] = new SolidColorBrush(value);
            }
        }

        /// <summary>
        /// Setting it replaces the theme dictionary among the application's merged dictionaries.
        /// </summary>
        public Uri ThemeSource
        {
            get { return theme == null ? null : theme.Source; }
            set
            {
                var dictionaries = Application.Current.Resources.MergedDictionaries;
                if (theme != null)
                    dictionaries.Remove(theme);
                theme = new ResourceDictionary { Source = value };
                dictionaries.Add(theme);
            }
        }
    }
}
