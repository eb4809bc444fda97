/*
 * Keeps a two-way mapping in which each element belongs to at most one container. Inner concurrent
 * dictionaries serve as per-container element sets. Add and both removals take a lock on the outer
 * dictionary for their updates, while the lookups read without locking. When a container's last
 * element is removed, its entry is dropped as well.
 */
using System.Collections.Concurrent;

namespace VelteRia.Tools;

public class AssociationDictionary<TContainer, TElement>
{
    private readonly ConcurrentDictionary<TContainer, ConcurrentDictionary<TElement, byte>> containerToElements = [];
    private readonly ConcurrentDictionary<TElement, TContainer> elementToContainer = [];

    public void Add(TContainer container, TElement element)
    {
        // If the element already has a container, Add returns without changes, so the first
        // container it was added to is kept.
        if (!elementToContainer.TryAdd(element, container)) return;
        // The lock keeps a concurrent RemoveElement or RemoveContainer from dropping the set that
        // this element joins.
        lock (containerToElements) containerToElements.AddOrUpdate(container, _ =>
        {
            ConcurrentDictionary<TElement, byte> elements = new();
            // The byte value is never read; only the keys form the set.
            elements.TryAdd(element, 0);
            return elements;
        }, (_, elements) =>
        {
            elements.TryAdd(element, 0);
            return elements;
        });
    }

    public TContainer FindContainer(TElement element)
    {
        // An unknown element yields the default of TContainer, which can be null for reference
        // types.
        if (!elementToContainer.TryGetValue(element, out var container)) return default;
        return container;
    }

    public IEnumerable<TElement> GetElements(TContainer container)
    {
        // The Keys of a ConcurrentDictionary are a snapshot, so later adds or removals do not
        // change the returned sequence.
        if (containerToElements.TryGetValue(container, out var elements)) return elements.Keys;
        return [];
    }

    public bool RemoveContainer(TContainer container)
    {
        lock (containerToElements)
        {
            if (!containerToElements.TryRemove(container, out var elements)) return false;
            // Removing each reverse entry lets those elements be added to another container
            // afterwards.
            foreach (var element in elements.Keys) elementToContainer.TryRemove(element, out _);
        }
        return true;
    }

    public bool RemoveElement(TElement element)
    {
        if (!elementToContainer.TryRemove(element, out var container)) return false;
        lock (containerToElements)
        {
            if (containerToElements.TryGetValue(container, out var elements))
            {
                elements.TryRemove(element, out _);
                // Dropping an empty set means GetElements returns an empty sequence and a later
                // Add creates a fresh set.
                if (elements.IsEmpty) containerToElements.TryRemove(container, out _);
            }
        }
        return true;
    }
}
