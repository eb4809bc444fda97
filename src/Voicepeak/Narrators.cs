using VelteRia.Tools;

namespace VelteRia.Voicepeak;

#region Narrators 列挙型

/// <summary>
/// Voicepeakのナレーター列挙型です
/// </summary>
public class Narrators : JEnum<Narrators>
{
    /// <summary>
    /// The number is passed to the JEnum base as the identifier; the Name string is what gets
    /// written after -n.
    /// </summary>
    public static readonly Narrators MiyamaiMoca = new Narrators(0, "Miyamai Moca");
    /// <summary>
    /// Narrators
    /// </summary>
    /// <param name="num">識別番号</param>
    /// <param name="name">使われるときの名前</param>
    public Narrators(int num, string name) : base(num)
    {
        this.Name = name;
    }
    public string Name { get; private set; }
}

#endregion
