using System.Windows.Media;
using FirstFloor.ModernUI.Presentation;

namespace MetroGS.Pages
{
    /// <summary>
    /// What the Appearance page binds to. A choice is applied at once through AppearanceManager
    /// and is not saved, so each start begins with the light theme and the first accent.
    /// </summary>
    public class SettingsAppearance
    {
        public static readonly Color[] Accents =
        {
            Color.FromRgb(0x1B, 0xA1, 0xE2),
            Color.FromRgb(0xA4, 0xC4, 0x00),
            Color.FromRgb(0x60, 0xA9, 0x17),
            Color.FromRgb(0x00, 0xAB, 0xA9),
            Color.FromRgb(0x00, 0x50, 0xEF),
            Color.FromRgb(0x6A, 0x00, 0xFF),
            Color.FromRgb(0xAA, 0x00, 0xFF),
            Color.FromRgb(0xD8, 0x00, 0x73),
            Color.FromRgb(0xE5, 0x14, 0x00),
            Color.FromRgb(0xFA, 0x68, 0x00),
            Color.FromRgb(0xE3, 0xC8, 0x00),
            Color.FromRgb(0x82, 0x5A, 0x2C)
        };

        public Color[] AccentColors
        {
            get { return Accents; }
        }

        public Color SelectedAccentColor
        {
            get { return AppearanceManager.Current.AccentColor; }
            set { AppearanceManager.Current.AccentColor = value; }
        }

        public string[] Themes
        {
            get { return new[] { "Light", "Dark" }; }
        }

        public string SelectedTheme
        {
            get { return AppearanceManager.Current.ThemeSource == AppearanceManager.DarkThemeSource ? "Dark" : "Light"; }
            set { AppearanceManager.Current.ThemeSource = value == "Dark" ? AppearanceManager.DarkThemeSource : AppearanceManager.LightThemeSource; }
        }
    }
}
