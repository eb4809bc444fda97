namespace VelteRia.Tools;

/// <summary>
/// ノードを実現するにあたっての最低限のプロパティとメソッド
/// </summary>
/// <typeparam name="T">ノードのクラス</typeparam>
public interface INode<T> where T : INode<T>
{
    /// <summary>
    /// 親ノード
    /// </summary>
    T? Parent
    {
        // Null for the root node.
        get; set;
    }

    /// <summary>
    /// 下位ノードの配列
    /// </summary>
    IEnumerable<T> Children
    {
        // Settable so an implementation may replace the whole child collection.
        get; set;
    }

    /// <summary>
    /// ルートノードか
    /// </summary>
    bool IsRoot();

    /// <summary>
    /// 子を持たないリーフノードか
    /// </summary>
    bool IsLeaf();

    /// <summary>
    /// 下位を持っているか
    /// </summary>
    bool HasChildren();

    /// <summary>
    /// 下位ノードを追加する
    /// </summary>
    /// <param name="child">下位ノード</param>
    void AddChild(T child);

    /// <summary>
    /// 下位ノードを削除する
    /// </summary>
    /// <param name="child">下位ノード</param>
    void RemoveChild(T child);

    /// <summary>
    /// ノードを削除する
    /// </summary>
    void Clear();
}
