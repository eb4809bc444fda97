/*
 * Kinds of command a node can be tagged with; ArgsNode defaults to None.
 */
namespace VelteRia.Args;

public enum CommandType
{
    None,
    Switch,
    SetValue,
    Action,
}
