/*
 * Keeps a sparse grid of cells keyed by row and column, and rebuilds dense rows or columns on
 * demand. IndirectTable stores only the cells written to it, in a SortedList keyed by RawColumn.
 * Raws and Columns scan up to the highest used indexes and fill every unwritten position with an
 * empty Cell. Raw is a row of cells reached by position or by label name; Write appends one as the
 * next row, and ToString prints the rows as comma-joined text under a label line.
 */
using System.Drawing;
using System.Text;

namespace VelteRia.Spreadsheet;
public class IndirectTable : ITable
{
    /// <summary>
    /// SortedList orders keys by RawColumn.CompareTo, which ranks lower rows and columns first, so
    /// enumeration runs from (0,0) to the last cell.
    /// </summary>
    private SortedList<RawColumn, Cell> AllItems = new SortedList<RawColumn, Cell>();
    private RawColumn size;
    public RawColumn Size { get { return size; } set { size = value; } }
    /// <summary>
    /// Column names, written as the first line of ToString and handed to every Raw that Raws
    /// yields.
    /// </summary>
    public string[] Labels { get; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="labels">列の名前</param>
    public IndirectTable(params string[] labels)
    {
        Labels = labels;
    }

    public IEnumerable<Cell> Raw(int number)
    {
        // Scans every stored cell; results follow column order because the list is sorted, and
        // unwritten positions are left out rather than filled.
        return AllItems.Where(s => s.Key.Raw == number).Select(s => s.Value);
    }
    public IEnumerable<Cell> Column(int number)
    {
        return AllItems.Where(s => s.Key.Column == number).Select(s => s.Value);
    }
    public IEnumerable<Raw> Raws()
    {
        // Extents are one past the largest stored index, so cells at (0,0) and (2,4) give 3 rows
        // of 5 cells; an empty table yields nothing.
        var rMax = AllItems.Count > 0 ? AllItems.Select(s => s.Key.Raw).Max() + 1 : 0;
        var cMax = AllItems.Count > 0 ? AllItems.Select(s => s.Key.Column).Max() + 1 : 0;
        for (int i = 0; i < rMax; i++)
        {
            var list = new List<Cell>();
            for (int j = 0; j < cMax; j++)
            {
                if (AllItems.ContainsKey(new RawColumn(i, j)))
                {
                    list.Add(AllItems[new RawColumn(i, j)]);
                }
                else
                {
                    // Gaps get a fresh empty Cell, so every yielded row has exactly cMax cells.
                    list.Add(new Cell());
                }
            }
            // Every yielded row shares the table's Labels array.
            yield return new Raw(Labels, list.ToArray());
        }
    }
    public IEnumerable<Cell[]> Columns()
    {
        var rMax = AllItems.Count > 0 ? AllItems.Select(s => s.Key.Raw).Max() + 1 : 0;
        var cMax = AllItems.Count > 0 ? AllItems.Select(s => s.Key.Column).Max() + 1 : 0;
        // The outer loop runs over columns, so each array is one column read top to bottom, the
        // transpose of Raws.
        for (int j = 0; j < cMax; j++)
        {
            var list = new List<Cell>();
            for (int i = 0; i < rMax; i++)
            {
                if (AllItems.ContainsKey(new RawColumn(i, j)))
                {
                    list.Add(AllItems[new RawColumn(i, j)]);
                }
                else
                {
                    list.Add(new Cell());
                }
            }
            yield return list.ToArray();
        }
    }
    public void Write(int raw, int column, Cell value)
    {
        // SortedList.Add throws ArgumentException when the position already holds a cell, so this
        // cannot overwrite a cell.
        AllItems.Add(new RawColumn(raw, column), value);
    }
    public void Write(Raw value)
    {
        // Appends after the highest used row; on an empty table the first appended row is 0.
        var number = AllItems.Count > 0 ? AllItems.Select(s => s.Key.Raw).Max()+1 : 0;
        // Cells go into columns 0 to Length-1 of the new row, in the order Items returns them.
        for (int i = 0; i < value.Items.Length; i++)
        {
            AllItems.Add(new RawColumn(number, i), value.Items[i]);
        }
    }
    public new string ToString()
    {
        StringBuilder builder = new StringBuilder();
        // Header line first, then one comma-joined line per dense row, with gaps included.
        builder.AppendLine(Utility.Join(Labels, ","));
        foreach (var item in Raws())
        {
            builder.AppendLine(Utility.Join(item.Items, ","));
        }
        return builder.ToString();
    }

}
/// <summary>
/// Holds cells in a dictionary keyed by position 0 to n-1; a label name maps to the position of its
/// index in Labels.
/// </summary>
public struct Raw
{
    string[] Labels;
    Dictionary<int, Cell> items = new();
    /// <summary>
    /// Builds a new array from the dictionary values on each call.
    /// </summary>
    public readonly Cell[] Items { get { return items.Values.ToArray(); } }
    public Cell this[string index]
    {
        get
        {
            if (Labels.Contains(index))
            {
                // With labels {"a","b"}, this["b"] reads key 1; a label whose position holds no
                // cell makes the dictionary throw KeyNotFoundException.
                return items[Array.IndexOf(Labels, index)];
            }
            else
            {
                throw new IndexOutOfRangeException();
            }
        }
        set
        {
            if (Labels.Contains(index))
            {
                items[Array.IndexOf(Labels, index)] = value;
            }
            else
            {
                throw new IndexOutOfRangeException();
            }

        }
    }
    public Raw(string[] labels, params Cell[] items)
    {
        Labels = labels;
        // Pairs each cell with its index, so the cells become keys 0, 1, 2 in argument order.
        this.items = items.Select((Value, Key) => (Key, Value)).ToDictionary(s => s.Key, s => s.Value);
    }
    public Raw(string[] labels, params string[] items)
    {
        Labels = labels;
        this.items = items.Select((v, Key) => (Key, new Cell(v))).ToDictionary(s => s.Key, s => s.Item2);
    }
    public Raw(string[] labels, params object[] items)
    {
        Labels = labels;
        // The dynamic cast picks the Cell constructor overload at run time from each value's
        // actual type.
        this.items = items.Select((v, Key) => (Key, new Cell((dynamic)v))).ToDictionary(s => s.Key, s => s.Item2);
    }
    public Raw(params string[] items)
    {
        // Without labels, the names are the strings "1" to n, so position 0 is labelled "1".
        Labels = Enumerable.Range(1, items.Length).Select(s => s.ToString()).ToArray();
        this.items = items.Select((v, Key) => (Key, new Cell(v))).ToDictionary(s => s.Key, s => s.Item2);
    }
    public Raw(params object[] items)
    {
        Labels = Enumerable.Range(1, items.Length).Select(s => s.ToString()).ToArray();
        this.items = items.Select((v, Key) => (Key, new Cell((dynamic)v))).ToDictionary(s => s.Key, s => s.Item2);
    }
    public void Set(int index, Cell value)
    {
        // Replaces only an existing position below Count and never grows the row.
        if (items.Count > index)
        {
            items[index] = value;
        }
        else
        {
            throw new IndexOutOfRangeException();
        }
    }
    public new string ToString()
    {
        return Utility.Join(Items, ",");
    }
    public void Add(Cell cell)
    {
        // The current count becomes the next key, so a row built from 3 items gets key 3 for its
        // first added cell.
        var n = items.Count();
        items.Add(n, cell);
    }
    public void Add(object cell)
    {
        var n = items.Count();
        items.Add(n, new Cell((dynamic)cell));
    }
}
/// <summary>
/// Orders positions by row, then column, both ascending: (1,5) compares before (2,0).
/// </summary>
public struct RawColumn : IComparable, IComparable<RawColumn>
{
    public int Raw { get; set; }
    public int Column { get; set; }
    public RawColumn(int raw, int column)
    {
        Raw = raw;
        Column = column;
    }
    public int CompareTo(RawColumn target)
    {
        if (Raw == target.Raw)
        {
            // The subtraction gives the sign: (1,5) against (1,2) returns 3, so (1,5) sorts later.
            return Column - target.Column;
        }
        else
        {
            return Raw - target.Raw;
        }
    }
    public override bool Equals(object obj)
    {
        if (obj is RawColumn item)
        {
            return Raw == item.Raw && Column == item.Column;
        }
        else
        {
            return false;
        }
    }

    public int CompareTo(object? obj)
    {
        if (obj is RawColumn target)
        {
            return CompareTo(target);
        }
        else
        {
            // Anything that is not a RawColumn, null included, ranks before this value.
            return 1;
        }
    }
    /// <summary>
    /// Operators follow CompareTo, so &gt; means a later row or column.
    /// </summary>
    public static bool operator >(RawColumn left, RawColumn right)
    {
        return left.CompareTo(right) > 0;
    }
    public static bool operator >=(RawColumn left, RawColumn right)
    {
        return left.CompareTo(right) >= 0;
    }
    public static bool operator <(RawColumn left, RawColumn right)
    {
        return left.CompareTo(right) < 0;
    }
    public static bool operator <=(RawColumn left, RawColumn right)
    {
        return left.CompareTo(right) <= 0;
    }
    public static bool operator ==(RawColumn left, RawColumn right)
    {
        return left.Equals(right);
    }
    public static bool operator !=(RawColumn left, RawColumn right)
    {
        return !left.Equals(right);
    }
    public static RawColumn operator +(RawColumn left, RawColumn right)
    {
        // Adds each part separately: (1,2) + (3,4) is (4,6).
        return new(left.Raw + right.Raw, left.Column + right.Column);
    }
    public static RawColumn operator -(RawColumn left, RawColumn right)
    {
        return new(left.Raw - right.Raw, left.Column - right.Column);
    }
    public static RawColumn operator *(RawColumn left, int right)
    {
        // Scales both parts: (2,3) * 2 is (4,6).
        return new(left.Raw * right, left.Column * right);
    }
}
