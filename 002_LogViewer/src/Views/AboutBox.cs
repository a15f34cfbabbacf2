using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace LogViewer.Views
{
    /// <summary>
    /// About box for the maker's own branding ("Lansano" mode): program title, version and company.
    /// </summary>
    public class AboutBox : Window
    {
        public AboutBox(Window parent)
        {
            Owner = parent;
            string company = ApplicationAttributes.CompanyName;
            Build(this, parent.Title, company.Length > 0 ? "© " + company : "");
        }

        /// <summary>
        /// Lay out an about box: title, version, an optional extra line and OK.
        /// </summary>
        internal static void Build(Window box, string title, string extra)
        {
            box.Title = "About " + title;
            box.SizeToContent = SizeToContent.WidthAndHeight;
            box.ResizeMode = ResizeMode.NoResize;
            box.ShowInTaskbar = false;
            box.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            StackPanel panel = new StackPanel { Margin = new Thickness(16), MinWidth = 260 };
            panel.Children.Add(new TextBlock { Text = title, FontSize = 16, FontWeight = FontWeights.Bold });
            // The version comes from the assembly that holds this class, not from the entry
            // assembly that CompanyName asks first.
            panel.Children.Add(new TextBlock { Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version, Margin = new Thickness(0, 4, 0, 0) });
            if (extra.Length > 0)
            {
                panel.Children.Add(new TextBlock { Text = extra, Margin = new Thickness(0, 4, 0, 0) });
            }
            // Because it is both default and cancel, the one button answers Enter as well as
            // Escape.
            Button ok = new Button { Content = "OK", Width = 75, IsDefault = true, IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 12, 0, 0) };
            ok.Click += (s, e) => box.Close();
            panel.Children.Add(ok);
            box.Content = panel;
        }
    }
}
