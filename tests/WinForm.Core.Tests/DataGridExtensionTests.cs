/*
 * Tests the DataGridView extensions on a fixed grid of two rows and two columns. It covers the two
 * style helpers and row-number painting, column width and auto-sizing, reading headers, columns
 * and rows back as arrays, dictionaries and a DataTable, and row selection. Rendering uses
 * DrawToBitmap on a shown form so the painting handlers run.
 */
using Xunit;

namespace WinForm.Core.Tests;

public class DataGridExtensionTests
{
    /// <summary>
    /// Turns off the new-row placeholder and leaves a null city in the second row, to check how an
    /// empty cell reads back.
    /// </summary>
    private static DataGridView NewGrid()
    {
        var grid = new DataGridView { AllowUserToAddRows = false, Size = new Size(300, 200) };
        grid.Columns.Add("name", "Name");
        grid.Columns.Add("city", "City");
        grid.Rows.Add("Ann", "Oslo");
        grid.Rows.Add("Bob", null);
        return grid;
    }

    private static Bitmap Render(Control control)
    {
        var bitmap = new Bitmap(control.Width, control.Height);
        control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
        return bitmap;
    }

    [Fact]
    public void SolleraStyleGridPaintsWithNumberedRows()
    {
        using var form = new Form { ClientSize = new Size(300, 200) };
        var grid = NewGrid();
        form.Controls.Add(grid);
        grid.UseSolleraStyle();
        form.Show();
        // The grid is rendered before and after UseIndexColumn; any changed pixel in the first
        // row's header cell shows that a number was painted there.
        using var plain = Render(grid);
        grid.UseIndexColumn();
        using var numbered = Render(grid);

        // The scanned area starts below the column headers and spans the row header width and the
        // first row's height.
        var top = grid.ColumnHeadersHeight;
        var changed = 0;
        for (var x = 0; x < grid.RowHeadersWidth; x++)
            for (var y = top; y < top + grid.Rows[0].Height; y++)
                if (plain.GetPixel(x, y) != numbered.GetPixel(x, y))
                    changed++;
        Assert.True(changed > 0);
        // The first style helper also makes the grid read-only with full-row selection.
        Assert.True(grid.ReadOnly);
        Assert.Equal(DataGridViewSelectionMode.FullRowSelect, grid.SelectionMode);

        grid.SetColumnWidth(0, 120);
        Assert.Equal(120, grid.Columns[0].Width);
        grid.AutoAdjustColumns();
        Assert.Equal(DataGridViewAutoSizeColumnsMode.AllCells, grid.AutoSizeColumnsMode);
    }

    [Fact]
    public void SolleraStyle2PaintsAndResetsHeaderColoursOnSelection()
    {
        using var form = new Form { ClientSize = new Size(300, 200) };
        var grid = NewGrid();
        form.Controls.Add(grid);
        grid.UseSolleraStyle2();
        form.Show();
        Render(grid).Dispose();
        // The second style hides row headers and uses the library's BackgroundColor.
        Assert.False(grid.RowHeadersVisible);
        Assert.Equal(DataGridExtension.BackgroundColor, grid.BackgroundColor);

        // A header colour set to red must come back as BackgroundColor after a row is selected.
        grid.Columns[0].HeaderCell.Style.BackColor = Color.Red;
        grid.SelectRow(1);
        Assert.Equal(DataGridExtension.BackgroundColor, grid.Columns[0].HeaderCell.Style.BackColor);
    }

    [Fact]
    public void GridContentIsReadBack()
    {
        var grid = NewGrid();
        grid.GetHeaderContent(out var headers);
        Assert.Equal(new[] { "Name", "City" }, headers);
        grid.GetColumnContent(1, out var cities);
        // The null cell reads as an empty string here and in ToDictList, but as DBNull in
        // ToDataTable.
        Assert.Equal(new[] { "Oslo", "" }, cities);
        // GetRowWithHeaders returns one dictionary keyed by header text.
        var row = Assert.Single(grid.GetRowWithHeaders(0));
        Assert.Equal(("Ann", "Oslo"), (row["Name"], row["City"]));

        var table = grid.ToDataTable();
        Assert.Equal(new[] { "Name", "City" }, table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
        Assert.Equal(DBNull.Value, table.Rows[1]["City"]);
        // ToDataTable names columns after the header text by default, and after the column names
        // when passed false.
        Assert.Equal("name", grid.ToDataTable(false).Columns[0].ColumnName);
        var list = grid.ToDictList();
        Assert.Equal(("Bob", ""), (list[1]["Name"], list[1]["City"]));

        grid.SelectRow(1);
        Assert.Equal(new[] { 1 }, grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
        grid.SelectRows(new List<int> { 0, 1 });
        Assert.Equal(2, grid.SelectedRows.Count);
    }

    [Fact]
    public void ReadingChecksItsInputsAndSkipsTheNewRow()
    {
        var grid = NewGrid();
        // With two rows, index 2 is one past the end and -1 is before the start, so both are out
        // of range; a null grid throws ArgumentNullException.
        Assert.Throws<ArgumentOutOfRangeException>(() => grid.GetRowWithHeaders(2));
        Assert.Throws<ArgumentOutOfRangeException>(() => grid.GetRowWithHeaders(-1));
        Assert.Throws<ArgumentNullException>(() => DataGridExtension.GetRowWithHeaders(null!, 0));
        Assert.Throws<ArgumentNullException>(() => DataGridExtension.ToDataTable(null!));

        // With the placeholder on, the grid holds three rows, but both conversions still return
        // only the two data rows.
        grid.AllowUserToAddRows = true;
        Assert.Equal(2, grid.ToDataTable().Rows.Count);
        Assert.Equal(2, grid.ToDictList().Count);
    }
}
