/*
 * Checks that an argument command runs switch actions in the order the arguments list them without
 * reordering the array, and that Exist follows nested names.
 */
using VelteRia.Args;

namespace VelteRia.Tests;

public class ArgsTests
{
    [Fact]
    public void ExecuteRunsTheActionsOfTheSwitchesInOrder()
    {
        var command = new ArgsCommand();
        var log = new List<string>();
        command["a"].SetAction(() => log.Add("a"));
        command["b"].SetAction(() => log.Add("b"));
        string[] args = ["--b", "--a"];

        command.Execute(args);

        Assert.Equal(["b", "a"], log);
        Assert.Equal(["b", "a"], args);
        // "file" has no leading dashes and runs nothing; only --a adds one more entry to the log.
        command.Execute(["file", "--a"]);
        Assert.Equal(["b", "a", "a"], log);
    }

    [Fact]
    public void ExistFollowsAPathOfNames()
    {
        var command = new ArgsCommand();
        command["a"]["x"].SetAction(() => { });

        Assert.True(command.Exist(["a", "x"]));
        Assert.False(command.Exist(["a", "y"]));
        // An empty path gives false, so the root alone does not count as an existing command.
        Assert.False(command.Exist([]));
    }
}
