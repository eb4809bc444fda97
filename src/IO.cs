using System.Text;

namespace VelteRia;

/// <summary>
/// 入出力で使う設定
/// </summary>
public static class IO
{
    /// <summary>
    /// Shift_JIS エンコーディング
    /// </summary>
    public static readonly Encoding Shift_JIS = CodePagesEncodingProvider.Instance.GetEncoding("shift_jis")!;
}
