// Stand-in for the ModernUI.WPF library, which is not served here: its message dialog, shown as
// a plain WPF message box.
using System.Windows;

namespace FirstFloor.ModernUI.Windows.Controls
{
    public static class ModernDialog
    {
        /// <summary>
        /// True for OK or Yes, false for Cancel or No, null when the box is closed otherwise.
        /// </summary>
        public static bool? ShowMessage(string text, string title, MessageBoxButton button)
        {
            switch (MessageBox.Show(text, title, button))
            {
                case MessageBoxResult.OK:
                case MessageBoxResult.Yes:
                    return true;
                case MessageBoxResult.Cancel:
                case MessageBoxResult.No:
                    return false;
                default:
                    return null;
            }
        }
    }
}
