namespace VelteRia;

/// <summary>
/// 共通の拡張メソッド
/// </summary>
public static class Utility
{
    /// <summary>
    /// 値を min 以上 max 未満の範囲に循環させる
    /// </summary>
    /// <param name="value">値</param>
    /// <param name="min">最小値</param>
    /// <param name="max">最大値（含まない）</param>
    /// <returns>範囲内に折り返した値</returns>
    public static int RangeMove(this int value, int min, int max)
    {
        var range = max - min;
        return ((value - min) % range + range) % range + min;
    }

    /// <summary>
    /// 小数点以下を切り捨てる（0に近い方へ）
    /// </summary>
    /// <param name="value">値</param>
    /// <returns>切り捨てた整数</returns>
    public static int RoundDown(this double value) => (int)Math.Truncate(value);

    /// <summary>
    /// 要素の文字列表現を区切り文字で連結する
    /// </summary>
    /// <param name="items">要素</param>
    /// <param name="separator">区切り文字</param>
    /// <returns>連結した文字列</returns>
    public static string Join<T>(this IEnumerable<T> items, string separator) => string.Join(separator, items);

    /// <summary>
    /// 各要素にアクションを実行する
    /// </summary>
    /// <param name="items">要素</param>
    /// <param name="action">実行するアクション</param>
    public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
    {
        foreach (var item in items) action(item);
    }
}
