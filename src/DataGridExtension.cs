/*
 * Extension methods for DataGridView that apply one of two dark themes, paint row numbers, select
 * rows by index, and copy headers and cell values into string lists, dictionaries or a DataTable.
 * The methods share no state except the BackgroundColor property, which both themes use for the
 * grid background and cells. UseSolleraStyle replaces the header and cell style objects, while
 * UseSolleraStyle2 edits the existing ones in place. If UseSolleraStyle runs after
 * UseSolleraStyle2, it discards the header and cell settings made by UseSolleraStyle2.
 * UseIndexColumn and UseSolleraStyle2 subscribe event handlers, so calling either one twice on the
 * same grid doubles its handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WinForm.Core;

public static class DataGridExtension
{
    /// <summary>
    /// Reads Styles.SolleraColor.Brand on each access, so both theme methods use the same value as
    /// that source.
    /// </summary>
    public static Color BackgroundColor
    {
        get
        {
            return Styles.SolleraColor.Brand;
        }
    }
    /// <summary>
    ///     使用索引列
    /// </summary>
    /// <param name="dg"></param>
    public static void UseIndexColumn(this DataGridView dg)
    {
        // Runs after each row is painted, so the number is drawn over the row header. Nothing
        // shows when RowHeadersVisible is false, as UseSolleraStyle2 sets. Each call adds another
        // handler.
        dg.RowPostPaint += (sender, e) =>
        {
            //adjusting rectangle and putting row numbers in
            var centerFormat = new TextFormatFlags();// Text Formatter
            // Combining VerticalCenter with Right centers the number vertically and aligns it to
            // the right edge of the header rectangle.
            centerFormat |= TextFormatFlags.VerticalCenter;
            centerFormat |= TextFormatFlags.Right;
            // The rectangle starts at the row's left edge and is RowHeadersWidth minus 4 wide, so
            // the number ends 4 pixels before the header's right edge. The first row (RowIndex 0)
            // is labelled "1".
            Rectangle headerBounds = new(e.RowBounds.Location.X, e.RowBounds.Location.Y, dg.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dg.RowHeadersDefaultCellStyle.Font, headerBounds, dg.RowHeadersDefaultCellStyle.ForeColor, centerFormat);

        };

    }

    /// <summary>
    /// 使用Winm样式
    /// </summary>
    /// <param name="dg"></param>
    public static void UseSolleraStyle(this DataGridView dg)
    {
        // These settings make the grid a read-only view where one whole row is selected at a time.
        dg.MultiSelect = false;
        dg.ReadOnly = true;
        dg.AllowUserToAddRows = false;
        dg.AllowUserToDeleteRows = false;
        dg.AllowUserToResizeRows = false;
        // The fonts below are copied from dg.Font at call time, so a later change to the grid's
        // font does not reach these styles.
        dg.BackgroundColor = BackgroundColor;
        //单行选中
        dg.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        //表头样式
        dg.ColumnHeadersDefaultCellStyle = new DataGridViewCellStyle
        {
            Font = dg.Font,
            BackColor = SystemColors.Control,
            ForeColor = SystemColors.WindowText,
            SelectionBackColor = SystemColors.Control,
            SelectionForeColor = SystemColors.WindowText
        };
        //单元格样式
        dg.DefaultCellStyle = new DataGridViewCellStyle
        {
            Font = dg.Font,
            BackColor = BackgroundColor,
            ForeColor = Color.WhiteSmoke,
            SelectionForeColor = Color.WhiteSmoke,
            NullValue = "-"
        };
        //不使用模板
        dg.EnableHeadersVisualStyles = false;
        //边框
        dg.BorderStyle = BorderStyle.None;
        //表头列风格
        dg.ColumnHeadersHeight = 40;
        // Header selection colors equal the normal colors, so selecting a cell does not change the
        // header's look. No SelectionBackColor is set for cells, so the default highlight color
        // still applies.
        dg.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
        dg.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
        dg.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        // Replacing RowTemplate sets the height for rows added from now on; rows already in the
        // grid keep their height.
        dg.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

        //行高
        dg.RowTemplate = new DataGridViewRow()
        {
            Height = 40
        };
    }

    /// <summary>
    /// 使用Winm样式2
    /// </summary>
    /// <param name="dataGridView"></param>
    public static void UseSolleraStyle2(this DataGridView dataGridView)
    {
        //不允许调整列头高度
        dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        //列头高度
        dataGridView.ColumnHeadersHeight = 45;
        //列头字体
        dataGridView.ColumnHeadersDefaultCellStyle.Font = new Font(dataGridView.Font.FontFamily, 10, FontStyle.Bold);
        //列头的字体颜色
        dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
        //列头的背景颜色
        dataGridView.ColumnHeadersDefaultCellStyle.BackColor = BackgroundColor;
        //表头模板
        dataGridView.EnableHeadersVisualStyles = false;
        //列头的边框样式
        dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        //单行选中

        dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        //列自动调整
        dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        // The assignments to SelectionMode and MultiSelect later in this method settle those
        // options, whatever they were before.
        dataGridView.AllowUserToAddRows = false;
        dataGridView.ReadOnly = true;
        //不允许删除行
        dataGridView.AllowUserToDeleteRows = false;
        //不显示行头
        dataGridView.RowHeadersVisible = false;
        //行高
        dataGridView.RowTemplate.Height = 40;
        //不允许调整行高
        dataGridView.AllowUserToResizeRows = false;
        //不允许调整列宽
        dataGridView.AllowUserToResizeColumns = false;

        //选中变化时重置列头颜色
        dataGridView.SelectionChanged += (sender, e) =>
        {
            // 重置所有列的背景和前景颜色
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                // Sets the header colors back to the theme values each time the selection changes,
                // including when the selection changes in code.
                column.HeaderCell.Style.BackColor = BackgroundColor;
                column.HeaderCell.Style.ForeColor = Color.White;
            }
        };

        // 订阅CellClick事件
        dataGridView.CellClick += (sender, e) =>
        {
            // 确保不是表头被点击
            if (e.RowIndex >= 0)
            {
                // 重置所有列的背景和前景颜色
                foreach (DataGridViewColumn column in dataGridView.Columns)
                {
                    // RowIndex is -1 for a header click, so only clicks on data cells reach this
                    // reset.
                    column.HeaderCell.Style.BackColor = BackgroundColor;
                    column.HeaderCell.Style.ForeColor = Color.White;
                }
            }
        };


        //设置背景颜色
        dataGridView.BackgroundColor = BackgroundColor;
        //设置单元格的样式
        dataGridView.DefaultCellStyle.BackColor = BackgroundColor;
        // The font is rebuilt at 9 points from the grid's current font family. Column headers use
        // the same family at 10 points in bold.
        dataGridView.DefaultCellStyle.ForeColor = Color.White;
        dataGridView.DefaultCellStyle.Font = new Font(dataGridView.Font.FontFamily, 9);
        //边框颜色
        dataGridView.GridColor = Color.FromArgb(86, 104, 150);
        //单行选中
        dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        //单选
        dataGridView.MultiSelect = false;
        //边框设置为零边框样式。
        dataGridView.BorderStyle = BorderStyle.None;
    }

    /// <summary>
    /// 设置列宽
    /// </summary>
    /// <param name="dg"></param>
    /// <param name="columnIndex"></param>
    /// <param name="width"></param>
    public static void SetColumnWidth(this DataGridView dg, int columnIndex, int width)
    {
        // An index outside the Columns collection makes the indexer throw. With
        // AutoSizeColumnsMode set to AllCells, as AutoAdjustColumns and UseSolleraStyle2 set it,
        // the grid sizes columns itself, so this width may not hold.
        dg.Columns[columnIndex].Width = width;
    }


    /// <summary>
    /// 自动调整列
    /// </summary>
    public static void AutoAdjustColumns(this DataGridView dg)
    {
        // From now on, each column's width follows its widest cell, header included.
        dg.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
    }


    /// <summary>
    /// 获取表题
    /// </summary>
    /// <param name="dg"></param>
    /// <param name="headerTexts"></param>
    public static void GetHeaderContent(this DataGridView dg, out List<string> headerTexts)
    {
        // A new list is built on each call. The grid's column order and header texts map one to
        // one, and an empty grid gives an empty list.
        headerTexts = new List<string>();
        foreach (DataGridViewColumn column in dg.Columns)
        {
            headerTexts.Add(column.HeaderText);
        }
    }


    /// <summary>
    /// 获取列内容
    /// </summary>
    /// <param name="dg"></param>
    /// <param name="col"></param>
    /// <param name="colTexts"></param>
    public static void GetColumnContent(this DataGridView dg, int col, out List<string> colTexts)
    {
        // Unlike ToDictList, this loop does not skip the new-row placeholder. Null cell values
        // become empty strings, so the list always has one entry per row.
        colTexts = new List<string>();
        foreach (DataGridViewRow row in dg.Rows)
        {
            colTexts.Add(row.Cells[col].Value?.ToString() ?? "");
        }
    }

    /// <summary>
    /// 选中多行
    /// </summary>
    /// <param name="dg"></param>
    /// <param name="rowIndexs"></param>
    public static void SelectRows(this DataGridView dg, List<int> rowIndexs)
    {
        dg.ClearSelection();
        foreach (var row in rowIndexs)
        {
            // ClearSelection ran first, so only the listed rows stay selected. An empty list
            // leaves nothing selected, and an index outside Rows throws.
            dg.Rows[row].Selected = true;
        }

    }

    /// <summary>
    /// 选中一行
    /// </summary>
    /// <param name="dg"> DataGridView</param>
    /// <param name="rowIndex"></param>
    public static void SelectRow(this DataGridView dg, int rowIndex)
    {
        dg.ClearSelection();
        dg.Rows[rowIndex].Selected = true;
    }



    /// <summary>
    /// 获取详细行
    /// </summary>
    /// <param name="dataGridView"></param>
    /// <param name="rowIndex"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static List<Dictionary<string, string>> GetRowWithHeaders(this DataGridView dataGridView, int rowIndex)
    {
        // rowIndex is checked against Rows.Count, which counts the new-row placeholder when the
        // grid has one.
        if (dataGridView == null)
        {
            throw new ArgumentNullException(nameof(dataGridView));
        }
        if (rowIndex < 0 || rowIndex >= dataGridView.Rows.Count)
        {
            throw new ArgumentOutOfRangeException(nameof(rowIndex));
        }

        // 获取列标题
        var headers = dataGridView.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToList();

        // 获取行值
        var values = dataGridView.Rows[rowIndex].Cells.Cast<DataGridViewCell>().Select(cell => cell.Value?.ToString() ?? string.Empty).ToList();
        // 将列标题和行值组合成字典

        var headerValuePairs = headers.Zip(values, (header, value) => new { header, value });

        // Each header is paired with the cell in the same position. Duplicate header texts make
        // ToDictionary throw. For headers A,B and values "1",null the result is {A:"1", B:""},
        // wrapped in a one-item list.
        var rowDictionary = headerValuePairs.ToDictionary(x => x.header, x => x.value);

        // 返回一个包含该行数据的字典列表
        return new List<Dictionary<string, string>> { rowDictionary };
    }




    /// <summary>
    /// 转换成Datatable
    /// </summary>
    /// <param name="dataGridView"></param>
    /// <param name="includeHeaders">表头</param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public static DataTable ToDataTable(this DataGridView dataGridView, bool includeHeaders = true)
    {
        if (dataGridView == null)
        {
            throw new ArgumentNullException(nameof(dataGridView));
        }

        var dataTable = new DataTable();

        // includeHeaders picks the table's column names: true uses HeaderText, false uses the
        // column Name. Columns with no ValueType are typed as string. A duplicated name makes
        // DataTable throw.
        if (includeHeaders)
        {
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                dataTable.Columns.Add(column.HeaderText, column.ValueType ?? typeof(string));
            }
        }
        else
        {
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                dataTable.Columns.Add(column.Name, column.ValueType ?? typeof(string));
            }
        }

        foreach (DataGridViewRow row in dataGridView.Rows)
        {
            if (!row.IsNewRow)
            {
                // Values are copied by position and null becomes DBNull. For three columns with an
                // empty middle cell, the row is [v0, DBNull, v2]. A value that cannot convert to
                // its column type makes Rows.Add throw.
                var dataRow = new object[dataGridView.Columns.Count];
                for (int i = 0; i < dataGridView.Columns.Count; i++)
                {
                    dataRow[i] = row.Cells[i].Value ?? DBNull.Value;
                }
                dataTable.Rows.Add(dataRow);
            }
        }

        return dataTable;
    }


    /// <summary>
    /// 转换成字典列表
    /// </summary>
    /// <param name="dataGridView"></param>
    /// <returns></returns>
    public static List<Dictionary<string, string>> ToDictList(this DataGridView dataGridView)
    {

        var dictList = new List<Dictionary<string, string>>();

        foreach (DataGridViewRow row in dataGridView.Rows)
        {
            // The new-row placeholder is skipped, so a grid whose only row is the placeholder
            // gives an empty list.
            if (!row.IsNewRow)
            {
                var dict = new Dictionary<string, string>();

                foreach (DataGridViewColumn column in dataGridView.Columns)
                {
                    string key = column.HeaderText;
                    object? value = row.Cells[column.Index].Value;
                    string valueString = value?.ToString() ?? string.Empty;
                    // The indexer overwrites on duplicate header texts, so the rightmost column
                    // with a given header wins instead of throwing, unlike GetRowWithHeaders.
                    dict[key] = valueString;
                }

                dictList.Add(dict);
            }
        }

        return dictList;
    }


}
