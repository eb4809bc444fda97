/*
 * Presents an array as a ring: logical index i reads the slot that Utility.RangeMove gives for
 * offset plus i over the range 0 to Length. Rotating changes only the offset and moves no element.
 * Enumeration walks logical indexes 0 to Length-1. Copy overloads without an array parameter clone
 * the storage. Overloads that take an array use that array as given.
 */
using System;
using System.Collections.Generic;

namespace VelteRia.Structure;

public class RotateArray<T> : IEnumerable<T>
{
    private T[] _array;
    private int _offset;
    public RotateArray(T[] array) => _array = array;
    public RotateArray(T[] array, int offset)
    {
        _array = array;
        _offset = offset;
    }

    /// <summary>
    /// Both get and set go through the same offset mapping, so writes land where later reads look.
    /// </summary>
    public T this[int index]
    {
        get => _array[Utility.RangeMove(_offset + index, 0, _array.Length)];
        set => _array[Utility.RangeMove(_offset + index, 0, _array.Length)] = value;
    }

    /// <summary>
    /// Builds a new array with the item appended at the physical end and keeps the offset.
    /// </summary>
    public void Add(T item)
        => _array = [.._array, item];

    public void Rotate(int count = 1)
        => _offset = Utility.RangeMove(_offset + count, 0, _array.Length);
    public void RotateReverse(int count = 1)
        => _offset = Utility.RangeMove(_offset - count, 0, _array.Length);

    public IEnumerator<T> GetEnumerator()
    {
        for (var i = 0; i < _array.Length; i++)
        {
            yield return this[i];
        }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        for (var i = 0; i < _array.Length; i++)
        {
            yield return this[i];
        }
    }

    /// <summary>
    /// Returns the stored array itself in physical order, not in rotated order.
    /// </summary>
    public T[] ToArray()
        => this._array;

    public int Length => _array.Length;
    public int Offset => _offset;
    public T[] Array => _array;

    /// <summary>
    /// A shallow clone, so copies share the element objects but not the slots.
    /// </summary>
    public T[] CopyArray()
        => (T[])_array.Clone();
    public RotateArray<T> Copy()
        => new RotateArray<T>(CopyArray(), _offset);
    public RotateArray<T> Copy(int offset)
        => new RotateArray<T>(CopyArray(), offset);
    public RotateArray<T> Copy(T[] array)
        => new RotateArray<T>(array, _offset);
    public RotateArray<T> Copy(T[] array, int offset)
        => new RotateArray<T>(array, offset);
    /// <summary>
    /// The copy starts at offset and is rotated count steps further, on a clone of the array.
    /// </summary>
    public RotateArray<T> Copy(T[] array, int offset, int count)
        => new RotateArray<T>(array, offset + count).Copy();
    public RotateArray<T> Copy(int offset, int count)
        => new RotateArray<T>(CopyArray(), offset + count);
}
