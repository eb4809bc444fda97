/*
 * Holds one spreadsheet cell as a dynamic value plus a type tag that says how to read it. The
 * string and dynamic constructors turn text into the narrowest matching type through
 * InitFromString. Only the string constructor also records a culture date/time pattern for Date
 * and Time cells, and ToString then uses that pattern. The conversion helpers work from ToString
 * output, so they follow that formatting too.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Numerics;

namespace VelteRia.Spreadsheet;

public struct Cell
{
    /// <summary>
    /// Tag kept in step with Value. The constructors and InitFromString set it, and Type() and
    /// ToString read it.
    /// </summary>
    internal CellValueType CValueType { get; private set; }
    public dynamic Value { get; set; }
    /// <summary>
    /// Only the string constructor replaces the empty default, with the matched pattern, or with
    /// null when no culture pattern parses the text. Null makes ToString fall back to
    /// Convert.ToString.
    /// </summary>
    string? format { get; }

    public Cell(int num)
    {
        CValueType = CellValueType.Integer;
        Value = num;
        format = "";
    }
    public Cell(string value)
    {
        CValueType = CellValueType.String;
        Value = value;
        format = "";

        // Parsing may overwrite the Value and tag assigned above. Text that no parser accepts
        // stays a String cell holding the original text.
        InitFromString(value);
        if (CValueType == CellValueType.Date ||
            CValueType == CellValueType.Time)
        {
            format = DetectDateTimeFormat(value, System.Globalization.CultureInfo.CurrentCulture);
        }
    }
    /// <summary>
    /// Parses the value's text, so a boxed 42 ends up as an Integer cell rather than keeping its
    /// runtime type as is.
    /// </summary>
    public Cell(dynamic? value)
    {
        CValueType = CellValueType.String;
        Value = value;
        format = "";

        InitFromString(value.ToString());
    }
    /// <summary>
    /// Stores the value and tag exactly as given, with no parsing and no format detection.
    /// </summary>
    public Cell(dynamic? value, CellValueType type)
    {
        CValueType = type;
        Value = value;
        format = "";
    }

    private IEnumerable<string?> DateTimeFormatPatterns(DateTimeFormatInfo format)
        => new Func<DateTimeFormatInfo, string>[] {
        f => f.FullDateTimePattern,
        f => f.LongDatePattern,
        f => f.LongTimePattern,
        f => f.MonthDayPattern,
        f => f.ShortDatePattern,
        f => f.SortableDateTimePattern,
        f => f.UniversalSortableDateTimePattern,
        f => f.YearMonthPattern,
        f => f.RFC1123Pattern,
        f => f.ShortTimePattern
    }.Select(accessor => accessor(format));

    /// <summary>
    /// Returns the first of the culture's patterns that exactly parses the text, or null when none
    /// does.
    /// </summary>
    private string DetectDateTimeFormat(string date, CultureInfo culture)
    {
        return culture.DateTimeFormat
            .GetAllDateTimePatterns()
            .FirstOrDefault(pattern => DateTime.TryParseExact(date, pattern,
                culture, DateTimeStyles.None, out _));
    }

    /// <summary>
    /// Parsers are tried in a fixed order and the first success wins, all using the current
    /// culture. For example, "42" becomes Integer, "3000000000" is too big for int and becomes
    /// Long, and "1.5" becomes Double.
    /// </summary>
    private void InitFromString(string? value)
    {
        if (int.TryParse(value, out int i))
        {
            CValueType = CellValueType.Integer;
            Value = i;
            return;
        }

        if (long.TryParse(value, out long l))
        {
            CValueType = CellValueType.Long;
            Value = l;
            return;
        }

        if (double.TryParse(value, out double d))
        {
            CValueType = CellValueType.Double;
            Value = d;
            return;
        }

        // Reached only for text the numeric parsers reject, so "12:30" becomes a Time of 12 hours
        // 30 minutes.
        if (TimeSpan.TryParse(value, out TimeSpan t))
        {
            CValueType = CellValueType.Time;
            Value = t;
            return;
        }

        if (DateTime.TryParse(value, out DateTime dt))
        {
            CValueType = CellValueType.Date;
            Value = dt;
            return;
        }

        // Decimal is tried only after double.TryParse has failed on the same text.
        if (decimal.TryParse(value, out decimal dc))
        {
            CValueType = CellValueType.Currency;
            Value = dc;
            return;
        }

        // Comparing lowercased text accepts "True", "TRUE" and the like.
        if (value?.ToLower() == "true")
        {
            CValueType = CellValueType.Boolean;
            Value = true;
            return;
        }

        if (value?.ToLower() == "false")
        {
            CValueType = CellValueType.Boolean;
            Value = false;
            return;
        }

        CValueType = CellValueType.String;
        Value = value;
    }

    /// <summary>
    /// Tests the text ToString produces, so a Currency cell counts as a number and a Boolean cell
    /// does not.
    /// </summary>
    public bool IsNumber()
        => double.TryParse(ToString(), out _);

    [SuppressMessage("code", "畳み込みを使用")]
    public Type Type()
    {
        return CValueType switch {
            CellValueType.Integer => typeof(int),
            CellValueType.Long => typeof(long),
            CellValueType.Currency => typeof(decimal),
            CellValueType.Double => typeof(double),
            CellValueType.String => typeof(string),
            CellValueType.Time => typeof(TimeSpan),
            CellValueType.Date => typeof(DateTime),
            CellValueType.Boolean => typeof(bool),
            CellValueType.Variant => typeof(object),
            _ => typeof(object),
        };
    }

    /// <summary>
    /// A cell that is not a number gives 0.
    /// </summary>
    public int ToInt32()
        => IsNumber() ? Utility.RoundDown(double.Parse(ToString())) : 0;
    /// <summary>
    /// A cell that is not a number gives -1.
    /// </summary>
    public double ToDouble()
        => IsNumber() ? double.Parse(ToString()) : -1;
    public DateTime ToDateTime()
        => DateTime.Parse(Value.ToString());
    public TimeSpan ToTimeSpan()
        => TimeSpan.Parse(Value.ToString());

    public override string ToString()
    {
        if ((CValueType == CellValueType.Date ||
            CValueType == CellValueType.Time) && format != null)
            return ToDateTime().ToString(format);

        return Convert.ToString(Value);
    }
}
