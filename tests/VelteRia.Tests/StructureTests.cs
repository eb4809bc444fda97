/*
 * Checks the two AssociationDictionary types, the two RotateArray types and a value that resets
 * after idle time. The paired types are run through matching steps, so their results can be
 * compared.
 */
namespace VelteRia.Tests;

public class StructureTests
{
    [Fact]
    public void StructureAssociationDictionaryKeepsEachElementInOneContainer()
    {
        var dictionary = new Structure.AssociationDictionary<string, int>();
        dictionary.Add("x", 1);
        dictionary.Add("x", 2);
        // Element 1 is already in x, so adding it to y leaves it in x. FindContainer gives x and y
        // counts 0.
        dictionary.Add("y", 1);

        Assert.Equal("x", dictionary.FindContainer(1));
        Assert.Equal(2, dictionary.Count("x"));
        Assert.Equal(0, dictionary.Count("y"));
        Assert.True(dictionary.RemoveElement(1));
        Assert.False(dictionary.Contains(1));
        Assert.True(dictionary.RemoveElement(2));
        Assert.Empty(dictionary.GetElements("x"));
        // Once both elements are removed, x has no elements and RemoveContainer("x") returns
        // false.
        Assert.False(dictionary.RemoveContainer("x"));
    }

    [Fact]
    public void ToolsAssociationDictionaryRemovesAContainerWithItsElements()
    {
        var dictionary = new Tools.AssociationDictionary<string, int>();
        dictionary.Add("x", 1);
        dictionary.Add("x", 2);
        // Here too, 2 stays in x. Removing x drops both its elements, so RemoveElement(2) then
        // finds nothing.
        dictionary.Add("y", 2);

        Assert.Equal([1, 2], dictionary.GetElements("x").Order());
        Assert.Null(dictionary.FindContainer(3));
        Assert.True(dictionary.RemoveContainer("x"));
        Assert.Null(dictionary.FindContainer(1));
        Assert.False(dictionary.RemoveElement(2));
    }

    [Fact]
    public void RotateArrayWrapsIndexesAndRotates()
    {
        // Offset 3 makes index i read stored element (i+3) mod 4: [2] reads 20, [-1] reads 30, and
        // the order starts at 40.
        var array = new RotateArray<int>([10, 20, 30, 40], 3);

        Assert.Equal(20, array[2]);
        Assert.Equal(30, array[-1]);
        Assert.Equal([40, 10, 20, 30], array);
        array.Rotate();
        // Rotating from 3 wraps the offset to 0.
        Assert.Equal(0, array.Offset);
        array.RotateReverse();
        array.Add(50);
        // Reversing restores offset 3; 50 goes after 40 in storage, so the order is 40, 50, 10,
        // 20, 30.
        Assert.Equal([40, 50, 10, 20, 30], array);

        var copy = array.Copy();
        // Writing to the copy leaves the source unchanged.
        copy[0] = 0;
        Assert.Equal(40, array[0]);
        Assert.Equal([30, 40, 50, 10, 20], array.Copy(1, 1));
        Assert.Equal([3, 1, 2], array.Copy([1, 2, 3], 1, 1));
    }

    [Fact]
    public void StructureRotateArrayWrapsIndexesAndRotates()
    {
        // Same storage and offset as the other type, so it gives the same reads. Here
        // RotateReverse(2) moves the offset from 0 to 2 before 50 is added.
        var array = new Structure.RotateArray<int>([10, 20, 30, 40], 3);

        Assert.Equal(20, array[2]);
        Assert.Equal(30, array[-1]);
        array.Rotate();
        Assert.Equal([10, 20, 30, 40], array);
        array.RotateReverse(2);
        array.Add(50);
        Assert.Equal([30, 40, 50, 10, 20], array);

        var copy = array.Copy();
        copy[0] = 0;
        Assert.Equal(30, array[0]);
        Assert.Equal([40, 50, 10, 20, 30], array.Copy(2, 1));
        Assert.Equal([3, 1, 2], array.Copy([1, 2, 3], 1, 1));
    }

    [Fact]
    public async Task SlidingResetResetsOnlyAfterIdleTimeSinceLastAccess()
    {
        // The untouched initial value 5 is still there after 300 ms. After 7 is set and read, a
        // one-second idle period returns the value to 0.
        using var value = new Structure.SlidingReset<int>(TimeSpan.FromMilliseconds(100), 0, 5);
        await Task.Delay(300);
        Assert.Equal(5, value.Value);

        value.Value = 7;
        Assert.Equal(7, value.Value);
        await Task.Delay(1000);
        Assert.Equal(0, value.Value);
    }
}
