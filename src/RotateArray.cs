/*
 * Presents an array as a circular sequence read from a movable start offset. Indexing, enumeration
 * and rotation all add the offset to a position and pass the sum through RangeMove with bounds 0
 * and the array length. Rotating only changes the offset and never moves elements.
 */
using System.Collections;

namespace VelteRia;

public class RotateArray<T>(T[] array, int offset) : IEnumerable<T>
{
    T[] _array = array;
    int _offset = offset;

    /// <summary>
    /// The offset starts at the default int value, 0.
    /// </summary>
    public RotateArray(T[] array) : this(array, default) { }

    public T this[int index]
    {
        get { return _array[(_offset + index).RangeMove(0, _array.Length)]; }
        set { _array[(_offset + index).RangeMove(0, _array.Length)] = value; }
    }

    public void Add(T item)
    {
        // Add builds a new array one element longer, so arrays handed out earlier by ToArray or
        // Array keep the old contents.
        _array = [.. _array, item];
    }

    public void Rotate(int count = 1)
    {
        _offset = (_offset + count).RangeMove(0, _array.Length);
    }

    public void RotateReverse(int count = 1)
    {
        _offset = (_offset - count).RangeMove(0, _array.Length);
    }

    #region IEnumerable<T> 实现

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < _array.Length; i++)
        {
            yield return this[i];
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        for (int i = 0; i < _array.Length; i++)
        {
            yield return this[i];
        }
    }

    #endregion

    public T[] ToArray()
    {
        // This is the backing array itself in storage order, not a rotated copy; CopyArray is the
        // method that returns a clone.
        return _array;
    }

    public int Length { get { return _array.Length; } }

    public int Offset { get { return _offset; } }

    public T[] Array { get { return _array; } }

    public T[] CopyArray()
    {
        return (T[])_array.Clone();
    }

    #region 复制对象

    public RotateArray<T> Copy()
    {
        // Clone is shallow, so reference-type elements stay shared between the two instances.
        return new RotateArray<T>(CopyArray(), _offset);
    }

    public RotateArray<T> Copy(int offset)
    {
        return new RotateArray<T>(CopyArray(), offset);
    }

    public RotateArray<T> Copy(T[] array)
    {
        // The given array is used without cloning, so later writes to it show through the new
        // instance.
        return new RotateArray<T>(array, _offset);
    }

    public RotateArray<T> Copy(T[] array, int offset)
    {
        return new RotateArray<T>(array, offset);
    }

    public RotateArray<T> Copy(T[] array, int offset, int count)
    {
        // The offset and count are summed into a single start offset, and the trailing Copy clones
        // the given array.
        return new RotateArray<T>(array, offset + count).Copy();
    }

    public RotateArray<T> Copy(int offset, int count)
    {
        return new RotateArray<T>(CopyArray(), offset + count);
    }
    #endregion
}
