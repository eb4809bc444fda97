namespace VelteRia.Spreadsheet;

/// <summary>
/// EXCELセルを辞書として扱うインスタンスのメソッド定義
/// </summary>
public interface ITable
{
    /// <summary>
    /// 行を指定してEXCELセルを取得する
    /// </summary>
    /// <param name="number">行数</param>
    /// <returns>EXCELセルの配列</returns>
    IEnumerable<Cell> Raw(int number);
    /// <summary>
    /// 列を指定してEXCELセルを取得する
    /// </summary>
    /// <param name="number">列数</param>
    /// <returns>EXCELセルの配列</returns>
    IEnumerable<Cell> Column(int number);
    /// <summary>
    /// 行ごとにEXCELセルを取得する
    /// </summary>
    /// <returns>行の配列</returns>
    IEnumerable<Raw> Raws();
    /// <summary>
    /// 列ごとにEXCELセルを取得する
    /// </summary>
    /// <returns>EXCELセルの配列</returns>
    IEnumerable<Cell[]> Columns();
}
