/*
 * Base for class-style enumerations: a subclass declares public static fields of its own type, and
 * Values finds them through reflection. Each member either takes an explicit number or, when given
 * -1, takes one more than the highest number among fields already set. ToString returns the name
 * of the field that holds this exact instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VelteRia.Tools;

public abstract class JEnum<T> where T : JEnum<T>
{
    public int Number
    {
        get; private set;
    }
    protected JEnum(int number = -1)
    {
        // -1 means assign automatically, so -1 itself can never be chosen as an explicit number.
        if (number == -1)
            Number = ResolveNumber();
        else
            Number = number;
    }
    /// <summary>
    /// Fields not yet assigned are null and skipped: the first member gets 0, each later one the
    /// highest number so far plus one.
    /// </summary>
    private static int ResolveNumber()
        => Values.Where(s => s is not null).Select(s => s.Number).DefaultIfEmpty(-1).Max() + 1;
    public static IEnumerable<T> Values =>
        typeof
        (T).GetFields(BindingFlags.Public | BindingFlags.Static)
        .Where(f => f.FieldType == typeof(T))
        .Select(f => f.GetValue(null)).Cast<T>();

    public static explicit operator int(JEnum<T> target) => target.Number;

    /// <summary>
    /// Compares references and throws if the instance is held in no public static field of T.
    /// </summary>
    public override string ToString() => typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
        .First(f => f.FieldType == typeof(T) && f.GetValue(null) == this).Name;
}

public class Season : JEnum<Season>
{
    public string Name { get; private set; }
    Season(int num, string name) : base(num)
    {
        this.Name = name;
    }
    /// <summary>
    /// Explicit numbers 0 to 3. ToString gives the field name, such as "Spring", while Name holds
    /// the display text.
    /// </summary>
    public static readonly Season
        Spring = new Season(0, "春"),
        Summer = new Season(1, "夏"),
        Autumn = new Season(2, "秋"),
        Winter = new Season(3, "冬");
}
