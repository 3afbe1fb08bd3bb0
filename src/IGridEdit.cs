/*
 * A grid editor addressing cells by number, with overall text, a default value, and WPF routed
 * events for cell and grid size changes.
 */
using System.Windows;

namespace CalroVex.Utils
{
    public interface IGridEdit
    {
        int GetCellCount { get; }
        object GetCell(int cellNumber);
        int CellNumberFromCell(object cell);

        string Text { get; set; }
        string DefaultValue { get; set; }

        event RoutedEventHandler CellChanged;
        event RoutedEventHandler GridSizeChanged;
    }
}
