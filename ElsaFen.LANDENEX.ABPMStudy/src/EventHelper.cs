/*
 * Makes a single left click on a DataGrid cell focus and select that cell right away. The preview
 * handler climbs the visual tree from the clicked element to the nearest DataGridCell and ignores
 * cells that are read-only or already editing. It then selects the cell or its row, depending on
 * the grid's SelectionUnit.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

public static class EventHelper
    {
        internal static void DataGridPreviewMouseLeftButtonDownEvent(object sender, RoutedEventArgs e)
        {
            DependencyObject DObject = null;
            MouseButtonEventArgs MS = e as MouseButtonEventArgs;
            // Only mouse button events carry the OriginalSource used here. Any other event
            // argument leaves DObject null, and the handler does nothing.
            if (MS != null)
            {
                DObject = MS.OriginalSource as DependencyObject;
                // The loop walks upward until it reaches a DataGridCell or runs out of parents. A
                // click outside any cell ends with null.
                while (DObject != null && DObject is DataGridCell == false)
                {
                    DObject = VisualTreeHelper.GetParent(DObject);
                }
            }
            DataGridCell MyCell = null;
            if (DObject != null)
            {
                MyCell = DObject as DataGridCell;
            }
            if (MyCell != null && MyCell.IsEditing == false && MyCell.IsReadOnly == false)
            {
                if (!MyCell.IsFocused)
                {
                    MyCell.Focus();
                }
                DataGrid MyDataGrid = FindVisualParent<DataGrid>(MyCell);
                if (MyDataGrid != null)
                {
                    // For Cell or CellOrRowHeader selection, the cell itself is selected. For
                    // FullRow selection, its containing DataGridRow is selected instead.
                    if (MyDataGrid.SelectionUnit != DataGridSelectionUnit.FullRow)
                    {
                        if (!MyCell.IsSelected)
                            MyCell.IsSelected = true;
                    }
                    else
                    {
                        DataGridRow MyRow = FindVisualParent<DataGridRow>(MyCell);
                        if (MyRow != null && !MyRow.IsSelected)
                        {
                            MyRow.IsSelected = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The search begins with the element itself, so a T is returned directly. It ends with
        /// null when a parent is missing or is not a UIElement.
        /// </summary>
        private static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            UIElement parent = element;
            while (parent != null)
            {
                T correctlyTyped = parent as T;
                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }

                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }

            return null;
        }
    }
