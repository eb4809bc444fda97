namespace VelteRia.Tools;

public class NamedNodeBase<T> : INode<T> where T : NamedNodeBase<T>
{
	/// <summary>
	/// このノードのIDを取得します
	/// </summary>
	public string ID { get; set; }

	/// <summary>
	///  親ノードを取得します
	/// </summary>
	public T? Parent { get; set; }

	/// <summary>
	/// 子ノードを取得します。設定すると子ノードを置き換えます
	/// </summary>
	IEnumerable<T> INode<T>.Children
	{
		get => this.Children.Values;
		set
		{
			this.Clear();
			foreach (var child in value) this.AddChild(child);
		}
	}
	/// <summary>
	///  子ノードを取得します
	/// </summary>
	public Dictionary<string, T> Children { get; }

	/// <summary>
	/// NodeBase
	/// </summary>
	public NamedNodeBase()
	{
		this.Parent = default;
		this.Children = new Dictionary<string, T>();
	}
	/// <summary>
	/// ルートノードかどうかを確かめます
	/// </summary>
	/// <returns>親ノードがいないときは真</returns>
	public bool IsRoot() => this.Parent is null;

	/// <summary>
	/// 子ノードを持たないかどうかを確かめます。
	/// </summary>
	/// <returns>子ノードがないときは真</returns>
	public bool IsLeaf() => this.Children.Count == 0;
	/// <summary>
	/// 子ノードがあるかどうかを確かめます。
	/// </summary>
	/// <returns>子ノードがあるときは真</returns>
	public bool HasChildren() => this.Children.Count > 0;

	/// <summary>
	/// 子ノードを追加します。
	/// </summary>
	/// <param name="child">子ノード</param>
	public void AddChild(T child)
	{
		// Dictionary.Add throws on a duplicate ID. The child's Parent is replaced, but the child
		// is not removed from any earlier parent.
		this.Children.Add(child.ID, child);
		child.Parent = (T)this;
	}
    /// <summary>
    /// 子ノードを削除します。
    /// </summary>
    /// <param name="child">子ノード</param>
    public void RemoveChild(T child)
	{
		this.Children.Remove(child.ID);
		// The Parent is cleared even if the ID was not present in this node's children.
		child.Parent = default(T);
	}
	/// <summary>
	/// 子ノードをクリアします。
	/// </summary>
	public void Clear()
	{
		this.Children.Clear();
	}
	/// <summary>
	/// 深度を取得します
	/// </summary>
	/// <value>ルートノードからの距離</value>
	public int Depth { get => this.CountToRoot(0); }

	/// <summary>
	/// 高さを取得します
	/// </summary>
	/// <value>葉までの深さ</value>
	public int Height { get => this.CountToLeaf(0); }

	/// <summary>
	/// 親ノードから、ルートまでの数を返します。
	/// </summary>
	/// <param name="count"></param>
	/// <returns>ルートノードならば 0</returns>
	private int CountToRoot(int count = 0)
	{
		// Recurses upward once per level, so the depth is the number of edges to the root. The
		// root gives 0.
		if (!this.IsRoot()) return this.Parent!.CountToRoot(count + 1);
		return count;
	}
	/// <summary>
	/// 子ノードから、葉までの数を返します。
	/// </summary>
	/// <param name="count"></param>
	/// <returns>葉ノードならば 0</returns>
	private int CountToLeaf(int count = 0)
	{
		if (!this.IsLeaf())
			return this.Children.Select(s => s.Value.CountToLeaf(count + 1)).Max();
		return count;
	}
	/// <summary>
	/// ルートノードを取得します。
	/// </summary>
	/// <returns>ルートノードならば this にアクセス</returns>
	public T GetRoot()
	{
		if (!this.IsRoot()) return this.Parent!.GetRoot();
		return (T)this;
	}
	/// <summary>
	/// 親ノードを取得します。
	/// </summary>
	/// <param name="generation">世代</param>
	/// <returns>generationの数だけ遡った祖先ノード。遡る過程で親ノードがなくなるとnull</returns>
	public T? GetParent(int generation = 1) => generation <= 0 ? (T)this : generation == 1 ? this.Parent : this.Parent?.GetParent(generation - 1);

	/// <summary>
	/// 子ノードを、すべて取得します。
	/// </summary>
	/// <returns>自身を含む子ノード</returns>
	public Dictionary<string, T> GetAllChildren()
	{
		var list = new Dictionary<string, T>() { { this.ID, (T)this}};
		// IDs must be unique across the whole subtree, because Add throws on a duplicate found at
		// any depth.
		foreach (var item in this.Children.SelectMany(item => item.Value.GetAllChildren()))
		{
			list.Add(item.Key, item.Value);
		}
		return list;
	}
	/// <summary>
	/// 全ての親ノードを取得します。
	/// </summary>
	/// <returns>自身を除く親ノード</returns>
	public Dictionary<string, T> GetAllParent()
	{
		var list = new Dictionary<string, T>();
		if (!this.IsRoot())
		{
			// Ancestors are added from the root downward, with the direct parent last.
			foreach (var ancestor in this.Parent!.GetAllParent())
			{
				list.Add(ancestor.Key, ancestor.Value);
			}
			list.Add(this.Parent.ID, this.Parent);
		}
		return list;
	}

	/// <summary>
	/// 指定した名前を探します
	/// </summary>
	/// <param name="id">ノードのID</param>
	/// <returns>見付けたノード</returns>
	public T? SearchNode(string id)
	{
		if (id == this.ID) return (T)this;
		if (!this.Children.TryGetValue(id, out var result))
			return this.Children.Select(items => items.Value.SearchNode(id)).OfType<T>().FirstOrDefault();
		return result;
	}
}

/// <summary>
/// 双方向tree構造のノードを提供します。
/// </summary>
/// <typeparam name="T"></typeparam>
public class NameNode<T> : NodeBase<T> where T : NameNode<T>
{
	/// <summary>
	/// このノードの名前を取得します
	/// </summary>
	public string Name { get; set; }

	/// <summary>
	/// NodeStructure
	/// </summary>
	/// <param name="name">検索時の名前</param>
	public NameNode(string name)
	{
		this.Name = name;
	}
	/// <summary>
	/// NodeStructure
	/// </summary>
	/// <param name="name">検索時の名前</param>
	/// <param name="parent">親ノード</param>
	private NameNode(string name, T parent) : this(name)
	{
		this.Parent = parent;
	}

	/// <summary>
	/// 子ノードを追加します。
	/// </summary>
	/// <param name="name">検索時の名前</param>
	/// <returns>追加された子ノード</returns>
	public T AddChild(string name)
	{
		var child = (T)Activator.CreateInstance(typeof(T), name)!;
		child.Parent = (T)this;
		// Nothing stops two children from having the same name. GetOrNull and Contents return or
		// test only the first one.
		this.Children.Add(child);
		return child;
	}
	/// <summary>
	/// 子ノードを追加します。
	/// </summary>
	/// <param name="name">検索時の名前</param>
	/// <returns>追加された子ノード</returns>
	public T AddChildOrReplace(string name)
	{
		// Only the first child with this name is removed before the new one is added at the end of
		// the list.
		if (this.Contents(name)) this.Children.Remove(this.GetOrNull(name)!);
		return this.AddChild(name);
	}

	/// <summary>
	/// 子ノードを検索し、返します。
	/// </summary>
	/// <param name="name">子ノード検索時の名前</param>
	/// <returns>該当するノードが無いときは null</returns>
	public T? GetOrNull(string name) => this.Children.FirstOrDefault(s => s.Name == name);
	/// <summary>
	/// 指定した名前の子ノードがあるかを確かめます
	/// </summary>
	/// <param name="name">指定する子ノード名</param>
	/// <returns>名前が一致するノードがあれば </returns>
	public bool Contents(string name)
	{
		return this.Children.Any(s => s.Name == name);
	}

	/// <summary>
	/// 子ノードの検索
	/// </summary>>
	/// <param name="name">検索名</param>>
	/// <returns>見つからなければ空のリスト</returns>
	public List<T> SearchNode(string name)
	{
		if (name == this.Name)
		{
			// On a match the result is the path from the root down to the matched node.
			return this.GetAllAncestor();
		}

		var hit = this.Children.Select(s => s.SearchNode(name)).Where(s => s.Count >= 1).FirstOrDefault();
		if (hit is not null) return hit;
		return [];
	}

	/// <returns>型により、文字列表現が異なります。</returns>
	public new string ToString()
	{
		var st = new System.Text.StringBuilder();
		// Each node is indented by one ">" per level of depth, and children follow depth-first.
		st.AppendLine($"{Utility.Join(Enumerable.Repeat(">", this.Depth), "")}{this.Name}");
		if (!this.IsLeaf())
		{
			foreach (var item in this.Children)
			{
				st.Append(item.ToString());
			}
		}
		return st.ToString();
	}
}

/// <summary>
/// 双方向tree構造のノードを提供します。
/// </summary>
/// <typeparam name="T"></typeparam>
public class NodeBase<T> where T : NodeBase<T>
{
	/// <summary>
	///  親ノードを取得します
	/// </summary>
	public T? Parent { get; protected set; }

	/// <summary>
	///  子ノードを取得します
	/// </summary>
	public List<T> Children { get; }

	/// <summary>
	/// NodeBase
	/// </summary>
	public NodeBase()
	{
		this.Parent = default;
		this.Children = new List<T>();
	}
	/// <summary>
	/// ルートノードかどうかを確かめます
	/// </summary>
	/// <returns>親ノードがいないときは真</returns>
	public bool IsRoot() => this.Parent is null;

	/// <summary>
	/// 子ノードを持たないかどうかを確かめます。
	/// </summary>
	/// <returns>子ノードがないときは真</returns>
	public bool IsLeaf() => this.Children.Count == 0;

	/// <summary>
	/// 深度を取得します
	/// </summary>
	/// <value>ルートノードからの距離</value>
	public int Depth { get => this.CountToRoot(0); }

	/// <summary>
	/// 高さを取得します
	/// </summary>
	/// <value>葉までの深さ</value>
	public int Height { get => this.CountToLeaf(0); }

	/// <summary>
	/// 親ノードから、ルートまでの数を返します。
	/// </summary>
	/// <param name="count"></param>
	/// <returns>ルートノードならば 0</returns>
	private int CountToRoot(int count = 0)
	{
		if (!this.IsRoot()) return this.Parent!.CountToRoot(count + 1);
		return count;
	}

	/// <summary>
	/// 子ノードから、葉までの数を返します。
	/// </summary>
	/// <param name="count"></param>
	/// <returns>葉ノードならば 0</returns>
	private int CountToLeaf(int count = 0)
	{
		if (!this.IsLeaf())
			return this.Children.Select(s => s.CountToLeaf(count + 1)).Max();
		return count;
	}
	/// <summary>
	/// ルートノードを取得します。
	/// </summary>
	/// <returns>ルートノードならば this にアクセス</returns>
	public T GetRoot()
	{
		if (!this.IsRoot()) return this.Parent!.GetRoot();
		return (T)this;
	}
	/// <summary>
	/// 親ノードを取得します。
	/// </summary>
	/// <param name="generation">世代</param>
	/// <returns>generationの数だけ遡った祖先ノード。遡る過程で親ノードがなくなるとnull</returns>
	public T? GetParent(int generation = 1) =>
		generation <= 0 ? (T)this :
		generation == 1 ? this.Parent :
		this.Parent?.GetParent(generation - 1);

	/// <summary>
	/// 子ノードを、すべて取得します。
	/// </summary>
	/// <returns>自身を含む子ノード</returns>
	public List<T> GetAllChildren()
	{
		var list = new List<T> { (T)this };
		foreach (var item in this.Children)
		{
			list.AddRange(item.GetAllChildren());
		}
		return list;
	}

	/// <summary>
	/// 全ての親ノードを取得します。
	/// </summary>
	/// <returns>自身を含む親ノード</returns>
	public List<T> GetAllAncestor()
	{
		var list = new List<T>();
		if (!this.IsRoot())
		{
			list.AddRange(this.Parent!.GetAllAncestor());
		}
		list.Add((T)this);
		return list;
	}
}
