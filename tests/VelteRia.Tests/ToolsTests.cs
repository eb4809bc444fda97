/*
 * Checks the named and ID-keyed node trees, JEnum numbering and the singleton base, using small
 * helper types defined for the checks.
 */
using VelteRia.Args;
using VelteRia.Tools;
using VelteRia.Voicepeak;

namespace VelteRia.Tests;

/// <summary>
/// The ID set here is the key used by parent lookups, searches and the duplicate check.
/// </summary>
public class IdNode : NamedNodeBase<IdNode>
{
    public IdNode(string id) => ID = id;
}

/// <summary>
/// Members declared without a number are numbered from 0 in declaration order.
/// </summary>
public class AutoNumbered : JEnum<AutoNumbered>
{
    public static readonly AutoNumbered A = new(), B = new();
}

/// <summary>
/// A gets 5. B passes the default -1 and gets the next number, 6.
/// </summary>
public class PartlyNumbered : JEnum<PartlyNumbered>
{
    private PartlyNumbered(int number = -1) : base(number) { }

    public static readonly PartlyNumbered A = new(5), B = new();
}

public class ToolsTests
{
    [Fact]
    public void NameNodeTreeBuiltWithAddChildAnswersPathsAndOutline()
    {
        var root = new ArgsNode("root");
        var a = root.AddChild("a");
        var b = a.AddChild("b");
        root.AddChild("c");

        // GetParent(2) climbs two levels from b to the root.
        Assert.Same(root, b.GetParent(2));
        Assert.Same(root, b.GetRoot());
        Assert.Equal(2, b.Depth);
        Assert.Equal(2, root.Height);
        // On a named tree, SearchNode returns the path from the root to the match, and an empty
        // result when nothing matches.
        Assert.Equal([root, a, b], root.SearchNode("b"));
        Assert.Empty(root.SearchNode("x"));
        Assert.Equal(["root", "a", "b", "c"], root.GetAllChildren().Select(n => n.Name));
        // Each node is written on its own line, with one > for each level of depth.
        Assert.Equal("root\n>a\n>>b\n>c\n", root.ToString().ReplaceLineEndings("\n"));
    }

    [Fact]
    public void AddChildOrReplaceReplacesTheChildOfThatName()
    {
        var root = new ArgsNode("root");
        var old = root.AddChild("a");
        old.AddChild("b");

        // The fresh leaf takes the place of the old a and drops its child b, and the root still
        // has one child.
        var replaced = root.AddChildOrReplace("a");

        Assert.Same(replaced, root.GetOrNull("a"));
        Assert.True(replaced.IsLeaf());
        Assert.Single(root.Children);
    }

    [Fact]
    public void IdNodeTreeAnswersDepthHeightAndSearches()
    {
        var root = new IdNode("root");
        var a = new IdNode("a");
        var b = new IdNode("b");
        root.AddChild(a);
        a.AddChild(b);

        Assert.Equal(2, b.Depth);
        Assert.Equal(2, root.Height);
        Assert.Same(root, b.GetParent(2));
        // Climbing past the root gives null.
        Assert.Null(b.GetParent(3));
        Assert.Equal(["root", "a", "b"], root.GetAllChildren().Keys);
        // GetAllChildren includes the starting node, while GetAllParent lists only the ancestors,
        // root first.
        Assert.Equal(["root", "a"], b.GetAllParent().Keys);
        // Unlike the named tree, this search returns the node itself, or null.
        Assert.Same(b, root.SearchNode("b"));
        Assert.Null(root.SearchNode("x"));

        // Removing a detaches it, so a becomes a root and the old root a leaf.
        root.RemoveChild(a);
        Assert.True(a.IsRoot());
        Assert.True(root.IsLeaf());
        a.Clear();
        Assert.Equal(0, a.Height);
    }

    [Fact]
    public void INodeViewReadsAndReplacesTheChildren()
    {
        var root = new IdNode("root");
        var a = new IdNode("a");
        root.AddChild(a);
        // Setting Children through the interface replaces the set and makes root the parent of b.
        INode<IdNode> view = root;

        Assert.Equal([a], view.Children);

        var b = new IdNode("b");
        view.Children = [b];

        Assert.Equal(["b"], root.Children.Keys);
        Assert.Same(root, b.Parent);
    }

    [Fact]
    public void IdNodeRejectsADuplicateId()
    {
        var root = new IdNode("root");
        root.AddChild(new IdNode("a"));

        // A second child with the same ID throws ArgumentException.
        Assert.Throws<ArgumentException>(() => root.AddChild(new IdNode("a")));
    }

    [Fact]
    public void JEnumListsNumbersAndNamesOfItsMembers()
    {
        Assert.Equal([0, 1, 2, 3], Season.Values.Select(s => s.Number));
        // Casting to int gives the member's number, and ToString gives the member's field name.
        Assert.Equal(2, (int)Season.Autumn);
        Assert.Equal("Winter", Season.Winter.ToString());
        // ToString gives the field name without a space, while Name holds the spaced form used
        // elsewhere.
        Assert.Equal("MiyamaiMoca", Narrators.MiyamaiMoca.ToString());
    }

    [Fact]
    public void JEnumNumbersMembersWithoutANumber()
    {
        Assert.Equal([0, 1], AutoNumbered.Values.Select(s => s.Number));
        Assert.Equal([5, 6], PartlyNumbered.Values.Select(s => s.Number));
    }

    private sealed class Counter : Singleton<Counter>
    {
        private Counter() { }
    }

    [Fact]
    public void SingletonGivesOneInstance()
    {
        // Every read of Instance returns the same object, even though the constructor is private.
        Assert.Same(Counter.Instance, Counter.Instance);
    }
}
