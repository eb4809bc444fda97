/*
 * Contract for writing plain text to the clipboard and reading it back.
 */
namespace VelteRia.Clipboard;
internal interface IClipboardHandler
{
    void Write(string text);
    string Read();
}
