using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace LogViewer.Views
{
    /// <summary>
    /// Reaches the generated rows and cells of a DataGrid (used to colour alarm cells).
    /// </summary>
    public static class DataGridHelper
    {
        /// <summary>
        /// The rows that currently have containers (the visible ones with virtualisation).
        /// </summary>
        public static IEnumerable<DataGridRow> GetDataGridRows(DataGrid grid)
        {
            if (grid.ItemsSource == null)
            {
                yield break;
            }
            foreach (object item in grid.ItemsSource)
            {
                DataGridRow row = grid.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
                if (row != null)
                {
                    yield return row;
                }
            }
        }

        /// <summary>
        /// The cell of a row in a column, or null.
        /// </summary>
        public static DataGridCell GetCell(DataGrid grid, DataGridRow row, int column)
        {
            DataGridCellsPresenter presenter = FindChild<DataGridCellsPresenter>(row);
            if (presenter == null)
            {
                return null;
            }
            return presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
        }

        private static T FindChild<T>(Visual parent) where T : Visual
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                Visual child = VisualTreeHelper.GetChild(parent, i) as Visual;
                T found = child as T ?? (child != null ? FindChild<T>(child) : null);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
