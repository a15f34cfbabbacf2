/*
 * A dialog for choosing a zoom window on the chart, built in code as a two-column grid of labels
 * and text boxes. The constructor fills both boxes with the log's full span. Ok_Click parses them
 * and clamps them into that span, then either shows an error line and keeps the dialog open, or
 * stores the range and closes. The range is passed on through Application.Current.Properties
 * rather than returned, so cancelling leaves the chart's zoom keys as they were.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Chart2DControl.Views;

namespace LogViewer.Views
{
    /// <summary>
    /// Asks for a date/time range within the log. OK stores the range (DateTime values) under the
    /// keys the chart's ZoomIn reads (Chart2DControlLib.ZoomStartTimeKey / ZoomEndTimeKey), so the
    /// following ZoomIn zooms to it.
    /// </summary>
    public class dateRange : Window
    {
        /// <summary>
        /// Used both for showing and for parsing, and it drops fractions of a second. A start of
        /// 10:00:00.500 shows as 10:00:00, parses back earlier than m_start, and is then raised to
        /// m_start by the clamp in Ok_Click.
        /// </summary>
        private const string format = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// The log's bounds: entered times are clamped to them, and the error text quotes them.
        /// </summary>
        private readonly DateTime m_start;
        private readonly DateTime m_end;
        private readonly TextBox m_from;
        private readonly TextBox m_to;
        private readonly TextBlock m_error;

        public dateRange(DateTime start, DateTime end)
        {
            m_start = start;
            m_end = end;

            Title = "Zoom Date/Time";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            Grid grid = new Grid { Margin = new Thickness(12) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(160) });
            // The four rows hold, in order: From, To, the error line, and the buttons.
            for (int i = 0; i < 4; i++) grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            m_from = new TextBox { Text = start.ToString(format, CultureInfo.InvariantCulture), Margin = new Thickness(4) };
            m_to = new TextBox { Text = end.ToString(format, CultureInfo.InvariantCulture), Margin = new Thickness(4) };
            // Empty until OK finds a problem; the message then appears here while the dialog stays
            // open.
            m_error = new TextBlock { Foreground = System.Windows.Media.Brushes.Red, Margin = new Thickness(4) };
            AddCell(grid, new TextBlock { Text = "From (" + format + "):", Margin = new Thickness(4) }, 0, 0);
            AddCell(grid, m_from, 0, 1);
            AddCell(grid, new TextBlock { Text = "To:", Margin = new Thickness(4) }, 1, 0);
            AddCell(grid, m_to, 1, 1);
            AddCell(grid, m_error, 2, 0);
            Grid.SetColumnSpan(m_error, 2);

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button ok = new Button { Content = "OK", Width = 75, IsDefault = true };
            ok.Click += Ok_Click;
            buttons.Children.Add(ok);
            buttons.Children.Add(new Button { Content = "Cancel", Width = 75, IsCancel = true, Margin = new Thickness(4, 0, 0, 0) });
            AddCell(grid, buttons, 3, 0);
            Grid.SetColumnSpan(buttons, 2);
            Content = grid;
        }

        private static void AddCell(Grid grid, UIElement element, int row, int column)
        {
            Grid.SetRow(element, row);
            Grid.SetColumn(element, column);
            grid.Children.Add(element);
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            DateTime from, to;
            // An exact parse with the invariant culture demands exactly this layout, so text
            // without the seconds part, for example, fails. The To box is only parsed once From
            // has succeeded.
            if (!DateTime.TryParseExact(m_from.Text.Trim(), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out from)
                || !DateTime.TryParseExact(m_to.Text.Trim(), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out to))
            {
                m_error.Text = "Enter both times as " + format + ".";
                return;
            }
            // Times outside the log are pulled in rather than rejected. With a log from 08:00 to
            // 17:00, entering 07:00 to 18:00 gives the whole log.
            if (from < m_start) from = m_start;
            if (to > m_end) to = m_end;
            // Checked after clamping, so a range wholly outside the log is refused. For example,
            // 18:00 to 19:00 against a log ending at 17:00 clamps To to 17:00, which is before
            // From.
            if (from >= to)
            {
                m_error.Text = "The start must be before the end, within " + m_start.ToString(format, CultureInfo.InvariantCulture)
                    + " to " + m_end.ToString(format, CultureInfo.InvariantCulture) + ".";
                return;
            }
            // Both keys are written only on success, so a failed or cancelled dialog leaves
            // whatever values they already held.
            Application.Current.Properties[Chart2DControlLib.ZoomStartTimeKey] = from;
            Application.Current.Properties[Chart2DControlLib.ZoomEndTimeKey] = to;
            // Setting DialogResult closes the dialog and makes ShowDialog return true.
            DialogResult = true;
        }
    }
}
