using VelteRia.Tools;
using VelteRia.Voicepeak;

namespace VelteRia.Tests;

public class IdNode : NamedNodeBase<IdNode>
{
    public IdNode(string id) => ID = id;
}

public class ToolsTests
{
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
        Assert.Null(b.GetParent(3));
        Assert.Equal(["root", "a", "b"], root.GetAllChildren().Keys);
        Assert.Equal(["root", "a"], b.GetAllParent().Keys);
        Assert.Same(b, root.SearchNode("b"));
        Assert.Null(root.SearchNode("x"));

        root.RemoveChild(a);
        Assert.True(a.IsRoot());
        Assert.True(root.IsLeaf());
        a.Clear();
        Assert.Equal(0, a.Height);
    }

    [Fact]
    public void IdNodeRejectsADuplicateId()
    {
        var root = new IdNode("root");
        root.AddChild(new IdNode("a"));

        Assert.Throws<ArgumentException>(() => root.AddChild(new IdNode("a")));
    }

    [Fact]
    public void JEnumListsNumbersAndNamesOfItsMembers()
    {
        Assert.Equal([0, 1, 2, 3], Season.Values.Select(s => s.Number));
        Assert.Equal(2, (int)Season.Autumn);
        Assert.Equal("Winter", Season.Winter.ToString());
        Assert.Equal("MiyamaiMoca", Narrators.MiyamaiMoca.ToString());
    }

    private sealed class Counter : Singleton<Counter>
    {
        private Counter() { }
    }

    [Fact]
    public void SingletonGivesOneInstance()
    {
        Assert.Same(Counter.Instance, Counter.Instance);
    }
}
