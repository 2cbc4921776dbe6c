using WinForm.Core;

namespace Example;

/// <summary>
/// A view holding a styled grid with numbered rows.
/// </summary>
public class GridView : Form
{
    public GridView()
    {
        var grid = new DataGridView { Dock = DockStyle.Fill };
        Controls.Add(grid);
        grid.UseSolleraStyle2();
        grid.RowHeadersVisible = true;
        grid.UseIndexColumn();
        grid.Columns.Add("name", "Name");
        grid.Columns.Add("city", "City");
        grid.Rows.Add("Ann", "Oslo");
        grid.Rows.Add("Bob", "Lyon");
        grid.Rows.Add("Eve", "Kyoto");
    }
}
