/*
 * Replaces the standard message box with a window built in code that can carry a collapsible
 * details text. Callers set ParentWindow once. Each Show call builds a new window, centres it on
 * that parent when the parent is loaded and on the screen otherwise, and blocks in ShowDialog
 * until it closes. The answer is kept in a local that only the OK button changes, and that local
 * is then adjusted for the button set.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPF.Components.Controls
{
    public enum WPFMessageBoxButtons
    {
        OK,
        OKCancel
    }

    public enum WPFMessageBoxImage
    {
        Alert,
        Error
    }

    public enum WPFMessageBoxResult
    {
        OK,
        Cancel
    }

    /// <summary>
    /// A message box with an expandable details text, owned by ParentWindow.
    /// </summary>
    public static class WPFMessageBox
    {
        /// <summary>
        /// Static, so it is shared by every call. Show uses it as owner only once it has loaded,
        /// and otherwise centres the box on the screen.
        /// </summary>
        public static Window ParentWindow { get; set; }

        /// <summary>
        /// Show the box modally. Closing it any way other than OK gives Cancel.
        /// </summary>
        public static WPFMessageBoxResult Show(string caption, string message, string details,
            WPFMessageBoxButtons buttons, WPFMessageBoxImage image)
        {
            Window box = new Window();
            box.Title = caption;
            box.SizeToContent = SizeToContent.WidthAndHeight;
            box.ResizeMode = ResizeMode.NoResize;
            box.ShowInTaskbar = false;
            if (ParentWindow != null && ParentWindow.IsLoaded)
            {
                box.Owner = ParentWindow;
                box.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                box.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            StackPanel panel = new StackPanel { Margin = new Thickness(12), MaxWidth = 520 };
            // The image value only picks a text prefix and no icon is shown, so Alert reads as
            // "Warning: ".
            panel.Children.Add(new TextBlock
            {
                Text = (image == WPFMessageBoxImage.Error ? "Error: " : "Warning: ") + message,
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(0, 0, 0, 8)
            });
            // An Expander starts collapsed, so long details stay hidden until the user opens them.
            // A null or empty details text adds no Expander at all.
            if (!string.IsNullOrEmpty(details))
            {
                panel.Children.Add(new Expander
                {
                    Header = "Details",
                    Content = new TextBox
                    {
                        Text = details,
                        IsReadOnly = true,
                        TextWrapping = TextWrapping.Wrap,
                        MaxHeight = 200,
                        VerticalScrollBarVisibility = ScrollBarVisibility.Auto
                    },
                    Margin = new Thickness(0, 0, 0, 8)
                });
            }

            // Starts as Cancel; only the OK click handler assigns it, just before closing the box.
            WPFMessageBoxResult result = WPFMessageBoxResult.Cancel;
            StackPanel buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button ok = new Button { Content = "OK", Width = 75, Margin = new Thickness(4, 0, 0, 0), IsDefault = true };
            ok.Click += (s, e) => { result = WPFMessageBoxResult.OK; box.Close(); };
            buttonPanel.Children.Add(ok);
            if (buttons == WPFMessageBoxButtons.OKCancel)
            {
                // IsCancel lets this button and Escape close the box without a handler, leaving
                // result as Cancel.
                Button cancel = new Button { Content = "Cancel", Width = 75, Margin = new Thickness(4, 0, 0, 0), IsCancel = true };
                buttonPanel.Children.Add(cancel);
            }
            panel.Children.Add(buttonPanel);
            box.Content = panel;

            // ShowDialog blocks until the box closes. Its own return value is ignored, because the
            // local result carries the answer.
            box.ShowDialog();
            // With OK only, closing the box still means OK.
            return buttons == WPFMessageBoxButtons.OK ? WPFMessageBoxResult.OK : result;
        }
    }
}
