/*
 * Holds a table of Cell rows under a header of labels, either loaded from a comma-separated text
 * file or built empty and filled through a staging buffer. Rows passed to the Store overloads wait
 * in Buffer and join Items only when Flush runs, so reads and ToCSV see them only after that call.
 * Tables loaded from a file are read-only, and the indexer setters then do nothing. SplitCsvLine
 * parses each line for ReadCSV, and QuoteCsvField quotes comma-bearing values on output so the
 * same parser reads them back as one field.
 */
using System.Collections;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic.FileIO;

namespace VelteRia.Spreadsheet;

public class Table : ITable, IDisposable
{
    /// <summary>
    /// Jagged, so rows may differ in length; the accessors below check each row's length before
    /// indexing into it.
    /// </summary>
    public Cell[][] Items;
    /// <summary>
    /// Rows staged by the Store overloads; Flush appends them to Items in insertion order and then
    /// empties this list.
    /// </summary>
    private List<Cell[]> Buffer = [];
    public bool TitleRaw { get; }
    public bool ReadOnly { get; set; }
    public string[] Labels { get; }

    public Cell this[int index, string label]
    {
        // An unknown label throws IndexOutOfRangeException, and a row index outside Items throws
        // from the array access itself.
        get => Labels.Contains(label)
            ? Items[index][Labels.IndexOf(label)]
            : throw new IndexOutOfRangeException();
        set
        {
            // Writes are silently dropped, not thrown, on a read-only table, an unknown label or a
            // row past the end.
            if (ReadOnly || !Labels.Contains(label) || index >= Items.Length) return;
            Items[index][Labels.IndexOf(label)] = value;
        }
    }

    public IEnumerable<Cell> this[string label]
    {
        get => Labels.Contains(label)
            ? Column(Labels.IndexOf(label))
            : throw new IndexOutOfRangeException();
        set
        {
            if (ReadOnly || !Labels.Contains(label)) return;
            var array = value.ToArray();
            int index = Labels.IndexOf(label);

            // Fills from row 0 onward, up to the last row. Rows beyond the sequence keep their cells,
            // and rows too short for the column are passed over.
            for (int i = 0; i < array.Length && i < Items.Length; i++)
                if (Items[i].Length > index) Items[i][index] = array[i];
        }
    }

    public Table(string fileName, bool titleRaw, Encoding? enc = null)
    {
        // Files are read as Shift_JIS unless told otherwise, whereas WriteText and WriteCSV write
        // UTF-8, so a written file must be read back with Encoding.UTF8.
        enc ??= IO.Shift_JIS;
        var items = ReadCSV(fileName, enc);

        ReadOnly = true;
        TitleRaw = titleRaw;

        if (TitleRaw)
        {
            // ReadCSV is lazy, so this call and the query below each reopen and reparse the file;
            // an empty file makes ElementAt throw ArgumentOutOfRangeException.
            Labels = items.ElementAt(0);

            Items = items
                .Where((h, i) => i != 0)
                .Select(s => s.Select(f => new Cell(f)).ToArray())
                .ToArray();
            return;
        }

        // Without a header row, labels are the column positions "0", "1" and so on, counted from
        // the first line's field count only.
        Labels = Enumerable.Range(0, items.ElementAt(0).Length)
            .Select(s => s.ToString())
            .ToArray();

        Items = items
            .Select(s => s.Select(f => new Cell(f)).ToArray())
            .ToArray();
    }

    public Table(int raw, string[] labels)
    {
        // Creates raw rows, each sized to the label count, with every cell left at its default
        // value.
        Items = Enumerable.Range(0, raw)
            .Select(s => new Cell[labels.Length])
            .ToArray();

        Labels = labels;
        ReadOnly = false;
    }

    public Table(string[] labels)
    {
        // Starts with no rows; rows are added through Store and become visible after Flush.
        Items = [];

        Labels = labels;
        ReadOnly = false;
    }

    private bool InvalidateLabel()
    {
        for (int i = 0; i < Labels.Length; i++)
            if (Labels.Contains(Labels[i])) return false;

        return true;
    }

    public void Store(Raw raw)
    {
        Buffer.Add(raw.Items);
    }

    public Raw StoreAndGet(Raw raw)
    {
        Buffer.Add(raw.Items);
        return raw;
    }

    public Table Generate()
    {
        // Returns a new empty, writable table sharing this table's Labels array, not its rows.
        return new(Labels);
    }

    public void Store(Cell[] raw)
    {
        Buffer.Add(raw);
    }

    public Cell[] StoreAndGet(Cell[] raw)
    {
        Buffer.Add(raw);
        return raw;
    }

    public void Store(IEnumerable<Raw> raws)
    {
        raws.ForEach(s => Buffer.Add(s.Items));
    }

    public void Store(IEnumerable<Cell[]> raws)
    {
        raws.ForEach(s => Buffer.Add(s));
    }

    public void Flush()
    {
        // Appends staged rows after the existing ones; e.g. 3 rows plus 2 buffered give 5, and the
        // buffer is then reset.
        Items = [.. Items.Concat(Buffer)];
        Buffer = [];
    }

    public IEnumerable<Cell> Raw(int number)
    {
        // Yields nothing for a row past the end; otherwise stops at whichever is shorter, the
        // label list or that row.
        if (Items.Length > number)
            for (int i = 0; i < Labels.Length && i < Items[number].Length; i++)
                yield return Items[number][i];
    }

    public IEnumerable<Cell> Column(int number)
    {
        for (int i = 0; i < Items.Length; i++)
            if (Items[i].Length > number)
                yield return Items[i][number];
    }

    public IEnumerable<Raw> Raws()
    {
        // Empty rows are skipped, so the count here can be lower than Items.Length.
        for (var i = 0; i < Items.Length; i++)
            if (Items[i].Length != 0)
                yield return new Raw(Labels, Items[i]);
    }

    public IEnumerable<Cell[]> Columns()
    {
        // One array per label; rows too short for a column are left out, so an array may be
        // shorter than the row count.
        for (int i = 0; i < Labels.Length; i++)
            yield return Column(i).ToArray();
    }

    public void Dispose()
    {
        Buffer = [];
        Items = [];
        GC.Collect();
    }

    public string ToCSV(bool title = true)
    {
        StringBuilder stb = new();
        if (title) stb.AppendLine(Labels.Select(QuoteCsvField).Join(","));
        // Each row is written as stored, with no padding to the label count.
        foreach (var s in Items) stb.AppendLine(s.Select(c => QuoteCsvField(c.ToString())).Join(","));

        return stb.ToString();
    }

    /// <summary>
    /// カンマを含む値を引用符で囲み、SplitCsvLine で一つの値として読み戻せるようにする
    /// </summary>
    private static string? QuoteCsvField(string? field)
        => field != null && field.Contains(',') ? $"\"{field}\"" : field;

    public static IEnumerable<string[]> ReadCSV(string fileName, Encoding enc)
    {
        using StreamReader reader = !File.Exists(fileName)
            ? throw new FileNotFoundException("ファイルが存在しません。", fileName)
            : new(fileName, enc);
        while (!reader.EndOfStream)
        {
            // EndOfStream was checked first, so the line read here is not null.
            string? line = reader.ReadLineAsync().GetAwaiter().GetResult();
            yield return [.. SplitCsvLine(line!)];
        }
    }

    private static IEnumerable<string> SplitCsvLine(string line)
    {
        StringBuilder sb = new();
        bool inQuote = false;
        // Quote marks are dropped and only toggle whether commas split; each field is trimmed.
        // E.g. a, "b,c" ,d gives a, then b,c, then d; an empty line gives one empty field.
        foreach (var c in line)
            switch (c)
            {
                case '"':
                    inQuote = !inQuote;
                    break;
                case ',' when inQuote:
                    sb.Append(c);
                    break;
                case ',':
                    yield return sb.ToString().Trim();
                    sb.Clear();
                    break;
                default:
                    sb.Append(c);
                    break;
            }

        yield return sb.ToString().Trim();
    }

    public static void WriteText(string fileName, string text)
    {
        try
        {
            using var sw = new StreamWriter(fileName, false, Encoding.UTF8);
            sw.Write(text);
        }
        catch (Exception e)
        {
            // The original exception's text is appended to the message rather than kept as an
            // inner exception.
            throw new FileLoadException("書き込みに失敗しました" + e);
        }
    }

    public static void WriteCSV(string fileName, Table table)
    {
        try
        {
            using var sw = new StreamWriter(fileName, false, Encoding.UTF8);
            sw.Write(table.ToCSV());
        }
        catch (Exception e)
        {
            throw new FileLoadException("書き込みに失敗しました" + e);
        }
    }
}
