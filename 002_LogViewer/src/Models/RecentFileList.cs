using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace LogViewer.Models
{
    /// <summary>
    /// The recent files section of the File menu: placed in the menu as a separator, it puts one
    /// menu item per recent file below itself. The list is kept between runs in a text file in
    /// the user's application data folder.
    /// </summary>
    public class RecentFileList : Separator
    {
        public class MenuClickEventArgs : EventArgs
        {
            public MenuClickEventArgs(string filepath)
            {
                Filepath = filepath;
            }

            public string Filepath { get; private set; }
        }

        private int m_maxNumberOfFiles = 6;
        private readonly List<MenuItem> m_menuItems = new List<MenuItem>();

        public event EventHandler<MenuClickEventArgs> MenuClick;

        /// <summary>
        /// Get and set how many files are listed. Setting it (done once the window has loaded)
        /// also shows the saved list.
        /// </summary>
        public int MaxNumberOfFiles
        {
            get { return m_maxNumberOfFiles; }
            set
            {
                m_maxNumberOfFiles = value;
                ShowFiles(LoadFiles());
            }
        }

        private static string StorePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "LogViewer", "RecentFiles.txt");
            }
        }

        /// <summary>
        /// Put a file at the top of the list.
        /// </summary>
        public void InsertFile(string filepath)
        {
            List<string> files = LoadFiles();
            files.RemoveAll(f => string.Equals(f, filepath, StringComparison.OrdinalIgnoreCase));
            files.Insert(0, filepath);
            files = files.Take(m_maxNumberOfFiles).ToList();
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(StorePath));
                File.WriteAllLines(StorePath, files);
            }
            catch
            {
                // The list still shows for this run when it cannot be saved.
            }
            ShowFiles(files);
        }

        private List<string> LoadFiles()
        {
            try
            {
                if (File.Exists(StorePath))
                {
                    return File.ReadAllLines(StorePath).Where(l => l.Length > 0).Take(m_maxNumberOfFiles).ToList();
                }
            }
            catch
            {
            }
            return new List<string>();
        }

        private void ShowFiles(List<string> files)
        {
            ItemsControl menu = Parent as ItemsControl;
            if (menu == null)
            {
                return;
            }
            foreach (MenuItem item in m_menuItems)
            {
                menu.Items.Remove(item);
            }
            m_menuItems.Clear();

            int index = menu.Items.IndexOf(this);
            for (int i = 0; i < files.Count; i++)
            {
                string file = files[i];
                MenuItem item = new MenuItem();
                item.Header = "_" + (i + 1) + " " + file;
                item.Click += (s, e) =>
                {
                    if (MenuClick != null)
                    {
                        MenuClick(this, new MenuClickEventArgs(file));
                    }
                };
                menu.Items.Insert(index + 1 + i, item);
                m_menuItems.Add(item);
            }
            // The separator is shown only while there are files below it.
            Visibility = files.Count > 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }
    }
}
