/*
 * Models a tree of named command-line nodes, each holding an optional action and a CommandType,
 * where children are looked up by name and created on demand.
 */
using VelteRia.Tools;

namespace VelteRia.Args;

/// <summary>
/// コマンドライン引数
/// </summary>
/// <remarks>
/// コンストラクタ
/// </remarks>
/// <param name="name">名称</param>
public class ArgsNode(string name) : NameNode<ArgsNode>(name)
{
    /// <summary>
    /// コマンドの種類
    /// </summary>
    public CommandType CommandType { get; set; } = CommandType.None;

    /// <summary>
    /// 実行するアクション
    /// </summary>
    protected Action? ExecutableAction;

    /// <summary>
    /// インデクサー
    /// </summary>
    public ArgsNode this[string index]
    {
        get
        {
            // Reading the indexer adds a child when the name is missing, so any lookup grows the
            // tree; this path never adds a second child with the same name.
            if (Children.All(s => s.Name != index))
            {
                Children.Add(new ArgsNode(index));
            }

            return Children.First(s => s.Name == index);
        }
        private set
        {
            if (Children.All(s => s.Name != index))
            {
                Children.Add(new ArgsNode(index));
            }

            Children.First(s => s.Name == index).SetAction(value.ExecutableAction);
        }
    }

    /// <summary>
    /// ノードの存在チェック
    /// </summary>
    /// <param name="args">対象ノード</param>
    /// <returns>有効判定</returns>
    public bool Exist(string[] args)
    {
        // Checks a path one name per level: ["a", "b"] is true only if child "a" has child "b".
        // Any runs first so that a missing name is not created by the indexer, and an empty path
        // is false.
        return args.Length switch
        {
            >= 2 => Children.Any(s => s.Name == args[0]) && this[args[0]].Exist([.. args.Skip(1)]),
            1 => Children.Any(s => s.Name == args[0]),
            _ => false,
        };
    }

    /// <summary>
    /// アクションをセットする
    /// </summary>
    public void SetAction(Action action)
    {
        ExecutableAction = action;
    }

    public void Execute()
    {
        ExecutableAction.Invoke();
    }
}
