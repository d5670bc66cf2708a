/*
 * Column and row of a region in a grid, with spans defaulting to one cell.
 */
namespace EvneZo.Models;

public sealed class LayoutPosition
{
    public int Column { get; set; }

    public int ColumnSpan { get; set; } = 1;

    public int Row { get; set; }

    public int RowSpan { get; set; } = 1;
}
