// Stand-in for the Elysium library, which is not served here: a notification is a small window
// in the lower right corner of the screen that closes itself after a few seconds.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Elysium.Notifications
{
    public static class NotificationManager
    {
        /// <summary>
        /// Must be called on the UI thread. The task ends with true once the notification has been
        /// shown and closed again, or with false when there is no application to show it in.
        /// </summary>
        public static Task<bool> TryPushAsync(string title, string message)
        {
            var done = new TaskCompletionSource<bool>();
            if (Application.Current == null)
            {
                done.SetResult(false);
                return done.Task;
            }

            var text = new StackPanel { Margin = new Thickness(10) };
            text.Children.Add(new TextBlock { Text = title, FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap });
            text.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap });
            var window = new Window
            {
                Content = text,
                Width = 300,
                SizeToContent = SizeToContent.Height,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                ShowActivated = false,
                Topmost = true,
                Background = Application.Current.Resources["AccentBrush"] as Brush ?? SystemColors.InfoBrush,
                Foreground = Application.Current.Resources["ContrastBrush"] as Brush ?? SystemColors.InfoTextBrush
            };
            window.Loaded += (sender, e) =>
            {
                window.Left = SystemParameters.WorkArea.Right - window.ActualWidth - 10;
                window.Top = SystemParameters.WorkArea.Bottom - window.ActualHeight - 10;
            };
            window.Closed += (sender, e) => done.TrySetResult(true);

            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(4) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                window.Close();
            };
            window.Show();
            timer.Start();
            return done.Task;
        }
    }
}
