using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace fendeVel.Tests
{
    /// <summary>A left click on a grid cell (row -1: the column header), through the grid's own mouse handling.</summary>
    public static class GridMouse
    {
        public static void Click(DataGridView grid, int column, int row)
        {
            Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            var e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                typeof(DataGridView).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { e });
        }
    }
}
