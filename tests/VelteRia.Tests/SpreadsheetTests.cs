/*
 * Checks reading CSV files into tables with and without a title row, storing and flushing rows,
 * writing CSV and text, the indirect table that keeps only written cells, cell type detection and
 * conversions, and row access by label and index.
 */
using System.Text;
using VelteRia.Spreadsheet;

namespace VelteRia.Tests;

public class SpreadsheetTests
{
    [Fact]
    public void TableReadsAShiftJisCsvWithATitleRow()
    {
        var path = Path.GetTempFileName();
        // Shift_JIS で「名前,住所」「田中,"東京,新宿"」「佐藤, 大阪 」の3行
        File.WriteAllBytes(path, Convert.FromHexString(
            "96BC914F2C8F5A8F8A0A936392862C22938C8B9E2C90568F68220A8DB293A12C2091E58DE3200A"));

        // true makes the first row the labels. No encoding is passed, so the default encoding must
        // read these Shift_JIS bytes.
        using var table = new Table(path, true);

        Assert.Equal(["名前", "住所"], table.Labels);
        // A quoted field keeps its comma, so 東京,新宿 stays one cell.
        Assert.Equal("東京,新宿", table[0, "住所"].ToString());
        Assert.Equal(["田中", "佐藤"], table["名前"].Select(c => c.ToString()));
        // Raw(1) is the second data row because the title row is not counted; the spaces around 大阪
        // are dropped.
        Assert.Equal(["佐藤", "大阪"], table.Raw(1).Select(c => c.ToString()));
        Assert.Equal(2, table.Columns().Count());
        // Assigning through the label indexer of a table read from a file leaves the stored cell
        // as it was, so the next read still gives 田中.
        table[0, "名前"] = new Cell("書換");
        Assert.Equal("田中", table[0, "名前"].ToString());
        // A label that is not in the title row throws IndexOutOfRangeException.
        Assert.Throws<IndexOutOfRangeException>(() => table[0, "電話"]);
        File.Delete(path);
    }

    [Fact]
    public void TableWithoutATitleRowNumbersItsLabels()
    {
        var path = Path.GetTempFileName();
        File.WriteAllText(path, "1,2\n3\n", Encoding.UTF8);

        using var table = new Table(path, false, Encoding.UTF8);

        // With no title row the labels are the column numbers as text.
        Assert.Equal(["0", "1"], table.Labels);
        // The short second line still supplies a first cell, so column 0 reads 1 then 3.
        Assert.Equal([1, 3], table.Column(0).Select(c => c.ToInt32()));
        // Raw(1) holds only the one cell present on that line.
        Assert.Equal([3], table.Raw(1).Select(c => c.ToInt32()));
        // The constructor throws FileNotFoundException for a path that does not exist.
        Assert.Throws<FileNotFoundException>(() => new Table(path + ".none", false));
        File.Delete(path);
    }

    [Fact]
    public void TableStoresRowsUntilFlushAndWritesThemAsCsv()
    {
        // A table made from labels alone keeps stored rows pending; Raws stays empty until Flush.
        var table = new Table(["a", "b"]);
        table.Store(new Raw(table.Labels, "1", "x,z"));
        Assert.Empty(table.Raws());
        // Store also takes a list of cell arrays.
        table.Store(new List<Cell[]> { new[] { new Cell(2), new Cell("y") } });
        table.Flush();

        // The label row comes first, and the field holding a comma is quoted.
        Assert.Equal("a,b\n1,\"x,z\"\n2,y\n", table.ToCSV().ReplaceLineEndings("\n"));
        var path = Path.GetTempFileName();
        Table.WriteCSV(path, table);
        // The written file is read back as UTF-8, and the quoted comma survives the round trip.
        using var read = new Table(path, true, Encoding.UTF8);
        Assert.Equal("y", read[1, "b"].ToString());
        Assert.Equal("x,z", read[0, "b"].ToString());
        // Generate gives a table with the same labels and no rows.
        Assert.Equal(table.Labels, table.Generate().Labels);
        Assert.Empty(table.Generate().Raws());
        Table.WriteText(path, "テキスト");
        // WriteText replaces the file content, which File.ReadAllText then reads with its default
        // decoding.
        Assert.Equal("テキスト", File.ReadAllText(path));
        File.Delete(path);
    }

    [Fact]
    public void TableOfGivenRowsTakesWritesInsideItsRows()
    {
        // A table made with one row has only row 0. Writing row 1 does not throw and does not add
        // a row, and assigning the whole column replaces row 0, so the last value 7 is kept.
        var table = new Table(1, ["a"]);
        table[0, "a"] = new Cell(5);
        table[1, "a"] = new Cell(6);
        table["a"] = [new Cell(7)];

        Assert.Equal([7], table.Column(0).Select(c => c.ToInt32()));
    }

    [Fact]
    public void IndirectTableListsWrittenCellsInRowOrder()
    {
        var table = new IndirectTable("a", "b");
        table.Write(new Raw("1", "2"));
        table.Write(new Raw("3", "4"));
        // Row 3, column 1 is past the two written rows, so rows 2 and 3 appear with empty cells.
        table.Write(3, 1, new Cell("x"));

        Assert.Equal(["3", "4"], table.Raw(1).Select(c => c.ToString()));
        // Column 1 lists only the cells that were written, in row order: 2, 4, x.
        Assert.Equal(["2", "4", "x"], table.Column(1).Select(c => c.ToString()));
        // Columns().First() gives column 0 across all four rows, blanks included: 1,3,,.
        Assert.Equal("1,3,,", string.Join(",", table.Columns().First()));
        Assert.Equal(4, table.Raws().Count());
        Assert.Equal("a,b\n1,2\n3,4\n,\n,x\n", table.ToString().ReplaceLineEndings("\n"));
        // Writing the same row and column a second time throws ArgumentException.
        Assert.Throws<ArgumentException>(() => table.Write(3, 1, new Cell("y")));
        // RawColumn compares by row first, then by column: (1,5) < (2,0) and (2,1) >= (2,0).
        Assert.True(new RawColumn(1, 5) < new RawColumn(2, 0));
        Assert.True(new RawColumn(2, 1) >= new RawColumn(2, 0));
    }

    [Fact]
    public void EmptyIndirectTableListsNothing()
    {
        var table = new IndirectTable();

        Assert.Empty(table.Raws());
        Assert.Empty(table.Columns());
        // An empty table still writes one empty label line.
        Assert.Equal("\n", table.ToString().ReplaceLineEndings("\n"));
    }

    [Fact]
    public void CellTypeFollowsTheText()
    {
        Assert.Equal(typeof(int), new Cell("5").Type());
        // 5000000000 is beyond int's range, so the cell becomes long.
        Assert.Equal(typeof(long), new Cell("5000000000").Type());
        Assert.Equal(typeof(double), new Cell("1.5").Type());
        Assert.Equal(typeof(TimeSpan), new Cell("12:30").Type());
        Assert.IsType<TimeSpan>(new Cell("12:30").Value);
        Assert.Equal(typeof(DateTime), new Cell("2024-01-02").Type());
        Assert.Equal(typeof(bool), new Cell("TRUE").Type());
        Assert.Equal(typeof(string), new Cell("abc").Type());
        // A boxed int keeps int as its type.
        Assert.Equal(typeof(int), new Cell((object)7).Type());
        // An explicit CellValueType.Currency gives decimal.
        Assert.Equal(typeof(decimal), new Cell(1.5m, CellValueType.Currency).Type());
    }

    [Fact]
    public void CellNumbersRoundDownAndTextFallsBack()
    {
        // ToInt32 truncates toward zero: 2.7 gives 2 and -2.5 gives -2.
        Assert.Equal(2, new Cell("2.7").ToInt32());
        Assert.Equal(-2, new Cell("-2.5").ToInt32());
        Assert.Equal(1.5, new Cell("1.5").ToDouble());
        Assert.False(new Cell("abc").IsNumber());
        Assert.Equal(0, new Cell("abc").ToInt32());
        Assert.Equal(-1, new Cell("abc").ToDouble());
    }

    [Fact]
    public void RawReadsAndWritesByLabelAndIndex()
    {
        var raw = new Raw(["a", "b"], "1", "x");
        raw["a"] = new Cell(9);
        raw.Set(1, new Cell("y"));
        // Add appends a cell past the two labels, and ToString joins all three cells with commas.
        raw.Add(new Cell(3));

        Assert.Equal("y", raw["b"].ToString());
        Assert.Equal("9,y,3", raw.ToString());
        Assert.Throws<IndexOutOfRangeException>(() => raw["z"]);
        // Index 3 is one past the three cells, so Set throws IndexOutOfRangeException.
        Assert.Throws<IndexOutOfRangeException>(() => raw.Set(3, new Cell(0)));
    }
}
