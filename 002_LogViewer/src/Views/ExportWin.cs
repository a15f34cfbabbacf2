/*
 * A modal dialog, built in code, that picks the scope of an export. The answer travels through the
 * shared Application.Current.Properties table rather than a property of the window. Cancel and
 * closing the window leave key 315 untouched, so the caller must check that ShowDialog returned
 * true before reading it.
 */
using System.Windows;
using System.Windows.Controls;

namespace LogViewer.Views
{
    /// <summary>
    /// Asks whether an export takes the current (zoomed) view or all the data. OK writes the
    /// choice to Application.Current.Properties[315]: "current" or "all".
    /// </summary>
    public class ExportWin : Window
    {
        private const int exportOptionKey = 315;

        private readonly RadioButton m_current;

        public ExportWin()
        {
            Title = "Export";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = "Export which data?", Margin = new Thickness(0, 0, 0, 8) });
            // Current view is preselected. Both radio buttons share one parent panel, which puts
            // them in one group, so reading m_current alone tells which is chosen.
            m_current = new RadioButton { Content = "Current view", IsChecked = true, Margin = new Thickness(0, 0, 0, 4) };
            panel.Children.Add(m_current);
            panel.Children.Add(new RadioButton { Content = "All data", Margin = new Thickness(0, 0, 0, 8) });

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button ok = new Button { Content = "OK", Width = 75, IsDefault = true };
            ok.Click += (s, e) =>
            {
                // IsChecked is a nullable bool, so it is compared with true explicitly.
                Application.Current.Properties[exportOptionKey] = m_current.IsChecked == true ? "current" : "all";
                // Setting DialogResult also closes the window and makes ShowDialog return true.
                DialogResult = true;
            };
            buttons.Children.Add(ok);
            // IsCancel lets this button and Escape close the dialog with a false result, without
            // writing key 315.
            buttons.Children.Add(new Button { Content = "Cancel", Width = 75, IsCancel = true, Margin = new Thickness(4, 0, 0, 0) });
            panel.Children.Add(buttons);
            Content = panel;
        }
    }
}
