using System.Collections.Concurrent;

namespace VelteRia.Structure;
/// <summary>
/// Each element belongs to at most one container; both maps must be kept in step, with the element
/// map acting as the gate.
/// </summary>
public class AssociationDictionary<TContainer, TElement>
{
    private readonly ConcurrentDictionary<TContainer, ConcurrentDictionary<TElement, byte>> containerToElements = new();
    private readonly ConcurrentDictionary<TElement, TContainer> elementToContainer = new();

    /// <summary>
    /// 要素とコンテナを紐づける
    /// </summary>
    /// <param name="container">コンテナ</param>
    /// <param name="element">要素</param>
    public void Add(TContainer container, TElement element)
    {
        // An element already linked to any container is ignored, even a different container; call
        // RemoveElement first to move it.
        if (!elementToContainer.TryAdd(element, container))
            return;

        // Runs after the element map is claimed, so a concurrent FindContainer may briefly see the
        // element before GetElements does. The lock keeps a concurrent RemoveElement or
        // RemoveContainer from dropping the set that this element joins.
        lock (containerToElements) containerToElements.AddOrUpdate(
            container,
            _ => {
                var newElements = new ConcurrentDictionary<TElement, byte>();
                newElements.TryAdd(element, 0);
                return newElements;
            },
            (_, elements) => {
                elements.TryAdd(element, 0);
                return elements;
            });
    }

    /// <summary>
    /// 要素の所属コンテナを取得する
    /// </summary>
    /// <param name="element">要素</param>
    /// <returns>指定した要素の所属元コンテナ</returns>
    public TContainer FindContainer(TElement element)
        => elementToContainer.GetValueOrDefault(element)!;

    /// <summary>
    /// 指定したコンテナに所属している要素を取得する
    /// </summary>
    /// <param name="container">コンテナ</param>
    /// <returns>指定したコンテナの要素一覧</returns>
    public IEnumerable<TElement> GetElements(TContainer container)
    {
        // The returned key collection is a snapshot taken at call time.
        if (containerToElements.TryGetValue(container, out var elements))
            return elements.Keys;

        return [];
    }

    /// <summary>
    /// 指定したコンテナを辞書から削除する
    /// </summary>
    /// <remarks>
    /// このメソッドの呼び出し後はanyElement_in_specifiedContainerを指定してFindContainerを呼び出した際に<c>null</c>を返すようになる
    /// </remarks>
    /// <param name="container">辞書から削除したいコンテナ</param>
    /// <returns>指定したコンテナの削除に成功したか否か</returns>
    public bool RemoveContainer(TContainer container)
    {
        lock (containerToElements)
        {
            if (!containerToElements.TryRemove(container, out var elements))
                return false;

            // Elements are taken from the detached set; an Add to this container waits for the
            // lock and then starts a new set.
            foreach (TElement element in elements.Keys)
            {
                elementToContainer.TryRemove(element, out _);
            }
        }

        return true;
    }

    /// <summary>
    /// 指定した要素を辞書から削除する
    /// </summary>
    /// <remarks>
    /// このメソッドの呼び出し後はAddメソッドで要素を追加できるようになる
    /// </remarks>
    /// <param name="element">辞書から削除したい要素</param>
    /// <returns>は指定した要素の削除に成功したか否か</returns>
    public bool RemoveElement(TElement element)
    {
        if (!elementToContainer.TryRemove(element, out var container))
            return false;

        lock (containerToElements)
        {
            if (containerToElements.TryGetValue(container, out var elements))
            {
                elements.TryRemove(element, out _);
                // Emptying a container drops it, so Count and GetElements then report 0 and an empty
                // list as for an unknown container.
                if (elements.IsEmpty)   // 要素数が0になった場合はコンテナも削除する
                    containerToElements.TryRemove(container, out _);
            }
        }

        return true;
    }

    /// <summary>
    /// 指定した要素が辞書内に登録されているかどうかを返す
    /// </summary>
    /// <param name="element">要素</param>
    /// <returns>指定した要素が辞書に登録されているか否か</returns>
    public bool Contains(TElement element)
        => elementToContainer.ContainsKey(element);

    /// <summary>
    /// 指定したコンテナに含まれる要素数を返す
    /// </summary>
    /// <param name="container">コンテナ</param>
    /// <returns>指定したコンテナの要素数</returns>
    public int Count(TContainer container)
    {
        if (!containerToElements.TryGetValue(container, out var elements))
            return 0;

        return elements.Count;
    }
}
