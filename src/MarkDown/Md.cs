/*
 * Builds Markdown fragments from a string: the six header levels and the block quote put a marker
 * and a space in front of the text, while bold and italic wrap it in double or single asterisks.
 * Each Header, Bold and Italic method has a short extension-method twin that only forwards to it,
 * so Md.Header2(s) and s.H2() return the same string. Quote exists only as an extension method.
 */
namespace VelteRia.MarkDown {
    public static class Md {
        /// <summary>
        /// Called with no argument, it returns just the marker and space, so Header1() gives "# ".
        /// </summary>
        public static string Header1(string text = "") => "# " + text;

        public static string H1(this string text) => Header1(text);

        public static string Header2(string text = "") => "## " + text;

        public static string H2(this string text) => Header2(text);

        public static string Header3(string text = "") => "### " + text;

        public static string H3(this string text) => Header3(text);

        public static string Header4(string text = "") => "#### " + text;

        public static string H4(this string text) => Header4(text);

        public static string Header5(string text = "") => "##### " + text;

        public static string H5(this string text) => Header5(text);

        public static string Header6(string text = "") => "###### " + text;

        public static string H6(this string text) => Header6(text);

        public static string Quote(this string text) => "> " + text;

        // show text in bold
        public static string Bold(string text) => "**" + text + "**";

        public static string B(this string text) => Bold(text);

        // show text in italic
        public static string Italic(string text) => "*" + text + "*";

        public static string I(this string text) => Italic(text);
    }
}
