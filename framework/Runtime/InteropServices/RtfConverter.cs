/*
 * Turns rich text into a small HTML subset for player text fields. A single pass reads groups,
 * control words and escapes. Bold, italic and underline are tracked as bits in a state that braces
 * save and restore, and matching tags are emitted whenever the state of visible text changes.
 * Header destinations and starred groups are skipped. Text that is not RTF is only escaped, and
 * trailing line breaks are trimmed.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Zaldaren.Runtime.InteropServices
{
    /// <summary>
    /// Converts rich text to the HTML the player's text fields show (bold, italic, underline and
    /// line breaks; other formatting is dropped).
    /// </summary>
    public static class RtfConverter
    {
        /// <summary>
        /// Bits 1, 2 and 4 follow the order of tags, so bit t selects tags[t]. Skip marks a group
        /// whose text is dropped.
        /// </summary>
        private const int Bold = 1, Italic = 2, Underline = 4, Skip = 8;
        private static readonly string[] tags = { "b", "i", "u" };

        public static string Rtf2Html(string rtf)
        {
            if (string.IsNullOrEmpty(rtf))
                return string.Empty;
            // Text that is not RTF is returned HTML-escaped, and its newlines stay as they are.
            if (!rtf.StartsWith(@"{\rtf"))
                return Escape(rtf);
            StringBuilder sb = new StringBuilder();
            Stack<int> groups = new Stack<int>();
            // state is the formatting in force; shown is the formatting whose tags are currently
            // open in sb.
            int state = 0, shown = 0, i = 0;
            while (i < rtf.Length)
            {
                char ch = rtf[i++];
                string text = null;
                // Braces save the state on entry and restore it on exit, so a \b inside a group
                // ends with the group. A stray '}' resets the state to 0.
                if (ch == '{')
                    groups.Push(state);
                else if (ch == '}')
                    state = groups.Count > 0 ? groups.Pop() : 0;
                else if (ch == '\\' && i < rtf.Length)
                {
                    char next = rtf[i];
                    // \'hh is one byte, given by two hex digits, decoded with the default
                    // encoding.
                    if (next == '\'' && i + 2 < rtf.Length)
                    {
                        text = Encoding.Default.GetString(new byte[] { byte.Parse(rtf.Substring(i + 1, 2), NumberStyles.HexNumber) });
                        i += 3;
                    }
                    else if (next == '*')
                    {
                        // \* starts a destination that the converter does not handle, so the rest
                        // of its group is skipped.
                        state |= Skip;
                        i++;
                    }
                    else if (!char.IsLetter(next))
                    {
                        // A backslash before any other non-letter emits that character, as in \{
                        // giving {.
                        text = next.ToString();
                        i++;
                    }
                    else
                    {
                        int start = i;
                        while (i < rtf.Length && char.IsLetter(rtf[i]))
                            i++;
                        string word = rtf.Substring(start, i - start);
                        int pstart = i;
                        if (i < rtf.Length && rtf[i] == '-')
                            i++;
                        while (i < rtf.Length && char.IsDigit(rtf[i]))
                            i++;
                        string param = rtf.Substring(pstart, i - pstart);
                        // One space after a control word only delimits it, so it is consumed
                        // rather than shown.
                        if (i < rtf.Length && rtf[i] == ' ')
                            i++;
                        // A missing parameter means on, so \b sets bold and \b0 clears it.
                        bool on = param != "0";
                        switch (word)
                        {
                            case "fonttbl": case "colortbl": case "stylesheet": case "info": case "pict":
                                state |= Skip; break;
                            case "b": state = on ? state | Bold : state & ~Bold; break;
                            case "i": state = on ? state | Italic : state & ~Italic; break;
                            case "ul": state = on ? state | Underline : state & ~Underline; break;
                            case "ulnone": state &= ~Underline; break;
                            // \plain clears all formatting but keeps Skip, so a skipped group
                            // stays skipped.
                            case "plain": state &= Skip; break;
                            case "par": case "line": text = "\n"; break;
                            case "tab": text = "\t"; break;
                            case "u":
                                text = ((char)(short)int.Parse(param)).ToString();
                                if (i < rtf.Length && rtf[i] == '?')
                                    i++;
                                break;
                        }
                    }
                }
                else if (ch != '\r' && ch != '\n')
                    text = ch.ToString();
                if (text == null || (state & Skip) != 0)
                    continue;
                // On any change, all open tags are closed and the new set is opened. For example,
                // going from bold to bold+italic writes </b><b><i>, so tags always nest properly.
                if (state != shown)
                {
                    Tags(sb, shown, true);
                    Tags(sb, shown = state, false);
                }
                sb.Append(text == "\n" ? "<br>" : Escape(text));
            }
            Tags(sb, shown, true);
            string html = sb.ToString();
            // Each loop removes one trailing "<br>", so "a<br><br>" becomes "a".
            while (html.EndsWith("<br>"))
                html = html.Substring(0, html.Length - 4);
            return html;
        }

        private static void Tags(StringBuilder sb, int state, bool close)
        {
            for (int k = 0; k < tags.Length; k++)
            {
                // Tags are closed in reverse of the opening order; state 3 opens <b><i> and closes
                // </i></b>.
                int t = close ? tags.Length - 1 - k : k;
                if ((state & (1 << t)) != 0)
                    sb.Append(close ? "</" : "<").Append(tags[t]).Append('>');
            }
        }

        private static string Escape(string text)
        {
            // The & is replaced first, so the & in the entities added next is not escaped again.
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }
}
