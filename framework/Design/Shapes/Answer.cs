/*
 * Holds a choosable piece of rich text along with its feedback, correctness, points and shuffle
 * flag, tied to an owning decision. Changing Text first records undo history on the decision's
 * slide, then marks the decision's shape dirty. The static helpers convert both ways between RTF
 * and plain text. GetPlainText is a small scanner that tracks group depth and skips destinations
 * that hold no text. GetRTF writes one paragraph run in a single font and colour that GetPlainText
 * can read back. Serialization stores five fields by name; the decision is not stored and has to
 * be set again through Decision.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// A piece of rich text that can be chosen: a Likert scale label or a match of a matching
    /// choice. Also holds the RTF helpers every choice uses.
    /// </summary>
    [Serializable]
    public class Answer : IChoice, IAnswer, ISerializable
    {
        private string text = string.Empty;
        private string feedbacktext = string.Empty;
        private bool correct;
        /// <summary>
        /// Defaults to true here, and the deserializing constructor uses the same default when the
        /// key is missing.
        /// </summary>
        private bool includeinshuffle = true;
        private int points;
        /// <summary>
        /// Not serialized; the collection that holds the answer assigns it through Decision.
        /// </summary>
        private IDecision decision;

        public Answer()
        {
        }

        public Answer(IDecision decision, string text)
        {
            this.decision = decision;
            this.text = text;
        }

        public string Text
        {
            get { return text; }
            set
            {
                // Null is stored as empty so the equality check and GetPlainText always see a
                // string.
                if (value == null)
                    value = string.Empty;
                // Assigning the same value returns early, so a no-op assignment leaves no undo
                // entry and no dirty mark.
                if (text == value)
                    return;
                // History is taken before the assignment so the snapshot still holds the old text.
                AddHistory(decision);
                text = value;
                MakeDirty(decision);
            }
        }

        public string PlainText
        {
            // Recomputed on every read; nothing is cached.
            get { return GetPlainText(text); }
        }

        public bool Correct
        {
            get { return correct; }
            set { correct = value; }
        }

        public string FeedbackText
        {
            get { return feedbacktext; }
            set { feedbacktext = value == null ? string.Empty : value; }
        }

        public int Points
        {
            get { return points; }
            set { points = value; }
        }

        public bool IncludeInShuffle
        {
            get { return includeinshuffle; }
            set { includeinshuffle = value; }
        }

        /// <summary>
        /// The decision this answer belongs to, set by the collection that holds it; null for a
        /// free-standing answer.
        /// </summary>
        public IDecision Decision
        {
            get { return decision; }
            set { decision = value; }
        }

        /// <summary>An answer has no answers of its own.</summary>
        public AnswerCollection Answers
        {
            get { return null; }
        }

        public override string ToString()
        {
            return PlainText;
        }

        /// <summary>
        /// Records the slide of the decision before an answer of it changes: the slide keeps the
        /// answers of its matching choices and Likert scale.
        /// </summary>
        internal static void AddHistory(IDecision decision)
        {
            // History is recorded only when the decision is a Shape that sits on a slide;
            // otherwise the call does nothing.
            Shape shape = decision as Shape;
            if (shape != null && shape.Slide != null)
                shape.Slide.AddHistory();
        }

        internal static void MakeDirty(IDecision decision)
        {
            Shape shape = decision as Shape;
            if (shape != null)
                shape.MakeDirty();
        }

        /// <summary>
        /// The text of an RTF string without its formatting; text that is not RTF is returned as
        /// it is. Paragraph marks become line breaks and the trailing one is dropped.
        /// </summary>
        public static string GetPlainText(string rtf)
        {
            if (string.IsNullOrEmpty(rtf))
                return string.Empty;
            if (!rtf.StartsWith(@"{\rtf"))
                return rtf;
            StringBuilder sb = new StringBuilder();
            // skip[depth] tells whether the group at that depth is a destination without text.
            bool[] skip = new bool[rtf.Length + 2];
            int depth = 0;
            int i = 0;
            while (i < rtf.Length)
            {
                char ch = rtf[i];
                if (ch == '{')
                {
                    depth++;
                    // A new group inherits its parent's flag, so groups nested in a font table
                    // stay skipped; a later group at the same depth overwrites the flag again.
                    skip[depth] = skip[depth - 1];
                    i++;
                }
                else if (ch == '}')
                {
                    // An unbalanced closing brace leaves the depth at zero instead of going
                    // negative.
                    if (depth > 0)
                        depth--;
                    i++;
                }
                else if (ch == '\\')
                {
                    i++;
                    if (i >= rtf.Length)
                        break;
                    char next = rtf[i];
                    // Escaped backslashes and braces are literal text.
                    if (next == '\\' || next == '{' || next == '}')
                    {
                        if (!skip[depth])
                            sb.Append(next);
                        i++;
                    }
                    else if (next == '\'')
                    {
                        // The two hex digits after \' are parsed as one byte and decoded with the
                        // system ANSI code page; i always moves past the quote and both digits.
                        if (i + 2 < rtf.Length && !skip[depth])
                            sb.Append(Encoding.Default.GetString(new byte[] { byte.Parse(rtf.Substring(i + 1, 2), NumberStyles.HexNumber) }));
                        i += 3;
                    }
                    else if (next == '*')
                    {
                        // \* marks an optional destination, so the rest of its group is skipped.
                        skip[depth] = true;
                        i++;
                    }
                    else if (char.IsLetter(next))
                    {
                        // A control word is its letters, then an optional signed number, then at
                        // most one delimiting space, which is consumed.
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
                        if (i < rtf.Length && rtf[i] == ' ')
                            i++;
                        switch (word)
                        {
                            case "fonttbl":
                            case "colortbl":
                            case "stylesheet":
                            case "info":
                            case "pict":
                                skip[depth] = true;
                                break;
                            case "par":
                            case "line":
                                if (!skip[depth])
                                    sb.Append("\n");
                                break;
                            case "tab":
                                if (!skip[depth])
                                    sb.Append("\t");
                                break;
                            case "u":
                                if (!skip[depth] && param.Length > 0)
                                    sb.Append((char)(short)int.Parse(param));
                                // the replacement character that follows is not text
                                if (i < rtf.Length && rtf[i] == '?')
                                    i++;
                                break;
                        }
                    }
                    else
                        i++;
                }
                else if (ch == '\r' || ch == '\n')
                    i++;
                else
                {
                    if (!skip[depth])
                        sb.Append(ch);
                    i++;
                }
            }
            // Trailing paragraph marks are dropped; for example "...Hi\par}" yields "Hi".
            return sb.ToString().TrimEnd('\n');
        }

        public static string GetRTF(string text, Font font, Color color)
        {
            // Defaults to multiline, left-aligned text.
            return GetRTF(text, font, color, true, false);
        }

        /// <summary>
        /// RTF for plain text in one font and colour. With multiLine false line breaks become
        /// spaces; centered centres every paragraph.
        /// </summary>
        public static string GetRTF(string text, Font font, Color color, bool multiLine, bool centered)
        {
            if (text == null)
                text = string.Empty;
            // Text that is already RTF is passed through untouched.
            if (text.StartsWith(@"{\rtf"))
                return text;
            // A null font gives unstyled 12 pt Arial.
            string name = font != null ? font.Name : "Arial";
            float size = font != null ? font.SizeInPoints : 12;
            StringBuilder sb = new StringBuilder();
            // Colour table index 0 is the empty auto entry, so the given colour is index 1 and
            // \cf1 selects it.
            sb.Append(@"{\rtf1\ansi\deff0{\fonttbl{\f0 ").Append(name).Append(";}}");
            sb.AppendFormat(@"{{\colortbl ;\red{0}\green{1}\blue{2};}}", color.R, color.G, color.B);
            sb.Append(@"\pard");
            if (centered)
                sb.Append(@"\qc");
            sb.Append(@"\cf1\f0");
            if (font != null && font.Bold)
                sb.Append(@"\b");
            if (font != null && font.Italic)
                sb.Append(@"\i");
            // \fs is measured in half-points, and Math.Round rounds half to even: 10.5 pt gives
            // 21, while 11.25 pt gives 22.5, which rounds to 22.
            sb.AppendFormat(CultureInfo.InvariantCulture, @"\fs{0} ", (int)Math.Round(size * 2));
            foreach (char ch in text.Replace("\r\n", "\n"))
            {
                if (ch == '\\' || ch == '{' || ch == '}')
                    sb.Append('\\').Append(ch);
                else if (ch == '\n')
                    sb.Append(multiLine ? @"\par " : " ");
                else if (ch == '\t')
                    sb.Append(@"\tab ");
                else if (ch > 127)
                    sb.AppendFormat(@"\u{0}?", (int)(short)ch);
                else
                    sb.Append(ch);
            }
            // GetPlainText trims this closing \par, so for example "A\nB" round-trips to "A\nB".
            sb.Append(@"\par}");
            return sb.ToString();
        }

        #region ISerializable

        protected Answer(SerializationInfo info, StreamingContext context)
        {
            // Missing keys fall back to the same defaults as the field initializers; decision
            // stays null until the holder sets it.
            text = Serialization.GetString(info, "text", string.Empty);
            feedbacktext = Serialization.GetString(info, "feedbacktext", string.Empty);
            correct = Serialization.GetBoolean(info, "correct", false);
            includeinshuffle = Serialization.GetBoolean(info, "includeinshuffle", true);
            points = Serialization.GetInt32(info, "points", 0);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The decision is not written; only these five values are.
            info.AddValue("text", text);
            info.AddValue("feedbacktext", feedbacktext);
            info.AddValue("correct", correct);
            info.AddValue("includeinshuffle", includeinshuffle);
            info.AddValue("points", points);
        }

        #endregion
    }
}
