namespace VelteRia.Spreadsheet;

/// <summary>
/// EXCELセルの値の型
/// </summary>
public enum CellValueType
{
    /// <summary>
    /// 整数型
    /// </summary>
    Integer,
    /// <summary>
    /// ロング型
    /// </summary>
    Long,
    /// <summary>
    /// 通貨型
    /// </summary>
    Currency,
    /// <summary>
    /// 小数型
    /// </summary>
    Double,
    /// <summary>
    /// 文字列型
    /// </summary>
    String,
    /// <summary>
    /// 時刻型
    /// </summary>
    Time,
    /// <summary>
    /// 日時型
    /// </summary>
    Date,
    /// <summary>
    /// 論理型
    /// </summary>
    Boolean,
    /// <summary>
    /// バリアント型
    /// </summary>
    Variant
}
