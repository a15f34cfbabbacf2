using System.Windows;

namespace LogViewer.Views
{
    /// <summary>
    /// About box for customer branding (every mode but "Lansano"): the window's own title and the
    /// version, without the maker's name.
    /// </summary>
    public class C_AboutBox : Window
    {
        public C_AboutBox(Window parent)
        {
            Owner = parent;
            AboutBox.Build(this, parent.Title, "");
        }
    }
}
