/*
 * Splits a command line into blocks that each begin with a switch, strips the switch prefix, and
 * runs the action of the child node named by each block. HeadWords is static and shared by every
 * instance, and each construction appends another "--" prefix to it.
 */
namespace VelteRia.Args;

public class ArgsCommand : ArgsNode
{
    public static List<string> HeadWords = [];

    public ArgsCommand(string name = "") : base(name)
    {
        HeadWords.Add("--");
    }

    public void Execute(string[] args)
    {
        // Each block's first element is the switch name with its prefix already stripped. A leading
        // block of non-switch arguments names no switch and is skipped.
        var first = args.FirstOrDefault() ?? "";
        // For example ["x", "--a", "1", "--b"] yields ["x"], ["a", "1"], ["b"]; "x" is not a
        // switch, so only the nodes "a" and "b" run.
        foreach (var block in Extruct(args).Skip(IsSwitch(ref first) ? 0 : 1))
        {
            this[block[0]].Execute();
        }
    }

    private static IEnumerable<string[]> Extruct(string[] args)
    {
        var block = new List<string>();

        for (var i = 0; i < args.Length; i++)
        {
            // IsSwitch runs before the count test so that the prefix is stripped, in place in
            // args, even for the first element.
            if (IsSwitch(ref args[i]) && block.Count > 0)
            {
                yield return block.ToArray();

                block.Clear();
            }

            block.Add(args[i]);
        }

        if (block.Count > 0)
        {
            yield return block.ToArray();
        }
    }

    private static bool IsSwitch(ref string value)
    {
        foreach (var head in HeadWords)
        {
            if (value.StartsWith(head, StringComparison.Ordinal))
            {
                value = value.Remove(0, head.Length);

                return true;
            }
        }

        return false;
    }
}
