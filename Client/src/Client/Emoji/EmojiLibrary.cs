/*
 * Maps emoji indexes to frames in the Emojis image library, writes them into chat text as tokens
 * such as ":e07:", and parses, counts, strips, splits and wraps text holding those tokens. The
 * frames sit in three blocks: chat frames start at 0, UI frames at 90, and 10-frame animations at
 * 180. Split turns text into an ordered list of text and emoji segments, and the token-aware
 * branch of WrapText uses that list to break lines by pixel width. EmojiOverheadEffect loops an
 * emoji animation above a map object and removes itself once the owner's ChatTime has passed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Client.MirGraphics;
using Client.MirObjects;

namespace Client.Emoji
{
    public static class EmojiLibrary
    {
        public const int ChatBase = 0;
        public const int UiBase = 90;
        public const int AnimBase = 180;
        public const int AnimFrameCount = 10;
        public const int EmojiCount = 90;
        public const int ChatDisplaySize = 12;
        public const int UiDisplaySize = 24;

        public static int ChatFrame(int index) => ChatBase + index;
        public static int UiFrame(int index) => UiBase + index;
        /// <summary>
        /// Each emoji owns AnimFrameCount consecutive frames: index 3 starts at 180 + 3 * 10 = 210
        /// and uses frames 210 to 219.
        /// </summary>
        public static int AnimStart(int index) => AnimBase + (index * AnimFrameCount);

        public static bool IsValidIndex(int index)
        {
            return index >= 0 && index < EmojiCount;
        }

        public static string FormatToken(int index)
        {
            // D2 pads to two digits, so 7 becomes ":e07:"; every index from 0 to 89 yields exactly
            // two digits, which TokenRegex expects.
            return ":e" + index.ToString("D2") + ":";
        }

        /// <summary>
        /// Exactly two digits are required, so ":e7:" and ":e123:" do not match.
        /// </summary>
        public static readonly Regex TokenRegex = new Regex(@":e(\d{2}):", RegexOptions.Compiled);

        public static bool TryParseToken(string token, out int index)
        {
            index = -1;
            if (string.IsNullOrEmpty(token)) return false;

            Match match = TokenRegex.Match(token);
            // Match returns the first match, so equal lengths mean the match covers the whole
            // string; "x:e05:" fails.
            if (!match.Success || match.Length != token.Length) return false;
            // A false return can leave index at the parsed value, for example 95 for ":e95:", not
            // -1.
            if (!int.TryParse(match.Groups[1].Value, out index)) return false;

            return IsValidIndex(index);
        }

        /// <summary>
        /// Only the first match is checked: in ":e95: :e03:" the first token is out of range, so
        /// null is returned without looking further.
        /// </summary>
        public static int? FindFirstTokenIndex(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;

            Match match = TokenRegex.Match(text);
            if (!match.Success) return null;
            if (!int.TryParse(match.Groups[1].Value, out int idx)) return null;
            if (!IsValidIndex(idx)) return null;

            return idx;
        }

        public static bool TryGetFirstToken(string text, out int index)
        {
            index = -1;
            int? result = FindFirstTokenIndex(text);
            if (!result.HasValue) return false;

            index = result.Value;
            return true;
        }

        public static int CountTokens(string text)
        {
            if (string.IsNullOrEmpty(text)) return 0;
            // Out-of-range tokens such as ":e95:" are counted too, unlike in Split.
            return TokenRegex.Matches(text).Count;
        }

        public static string StripTokens(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            // Every pattern match is removed, including out-of-range ones.
            return TokenRegex.Replace(text, string.Empty);
        }

        public static List<EmojiSegment> Split(string text)
        {
            List<EmojiSegment> segments = new List<EmojiSegment>();
            if (string.IsNullOrEmpty(text)) return segments;

            int lastIndex = 0;
            foreach (Match match in TokenRegex.Matches(text))
            {
                // Any text between the previous token and this one becomes its own segment.
                if (match.Index > lastIndex)
                {
                    segments.Add(new EmojiSegment
                    {
                        Kind = EmojiSegmentKind.Text,
                        Text = text.Substring(lastIndex, match.Index - lastIndex)
                    });
                }

                // For "hi:e03:!" the result is Text "hi", Emoji 3, Text "!"; ":e95:" instead stays
                // as a Text segment.
                if (int.TryParse(match.Groups[1].Value, out int idx) && IsValidIndex(idx))
                {
                    segments.Add(new EmojiSegment
                    {
                        Kind = EmojiSegmentKind.Emoji,
                        EmojiIndex = idx
                    });
                }
                else
                {
                    segments.Add(new EmojiSegment
                    {
                        Kind = EmojiSegmentKind.Text,
                        Text = match.Value   // preserve the literal if the inner number is out of range
                    });
                }

                // Moves past the token so the next gap, or the tail, starts right after it.
                lastIndex = match.Index + match.Length;
            }

            if (lastIndex < text.Length)
            {
                segments.Add(new EmojiSegment
                {
                    Kind = EmojiSegmentKind.Text,
                    Text = text.Substring(lastIndex)
                });
            }

            return segments;
        }

        public static bool ContainsToken(string text)
        {
            return !string.IsNullOrEmpty(text) && TokenRegex.IsMatch(text);
        }

        public static List<string> WrapText(string text, System.Drawing.Font font, int maxWidth)
        {
            List<string> lines = new List<string>();

            if (string.IsNullOrEmpty(text))
            {
                // Callers always get at least one line, even for empty input.
                lines.Add(string.Empty);
                return lines;
            }

            if (!ContainsToken(text))
            {
                int start = 0;
                // Grows a substring from start; once it is wider than maxWidth, the line ends one
                // character earlier. For "abcd", if "abc" is too wide, "ab" is emitted and the
                // next line starts at "c".
                for (int i = 1; i < text.Length; i++)
                {
                    if (TextRenderer.MeasureText(CMain.Graphics, text.Substring(start, i - start), font).Width > maxWidth)
                    {
                        lines.Add(text.Substring(start, i - start - 1));
                        start = i - 1;
                    }
                }
                lines.Add(text.Substring(start, text.Length - start));
                return lines;
            }

            // Token-aware wrap: break where the cumulative pixel width exceeds maxWidth
            // (emojis counted at ChatDisplaySize, text measured per character via TextRenderer).
            List<EmojiSegment> segments = Split(text);
            StringBuilder current = new StringBuilder();
            int currentWidth = 0;

            // Local function shared by both segment kinds; it ends the line and resets the running
            // width.
            void flush()
            {
                lines.Add(current.ToString());
                current.Clear();
                currentWidth = 0;
            }

            for (int s = 0; s < segments.Count; s++)
            {
                EmojiSegment seg = segments[s];

                if (seg.Kind == EmojiSegmentKind.Emoji)
                {
                    // The currentWidth > 0 check lets an item wider than maxWidth sit alone on a
                    // line instead of producing an empty one.
                    if (currentWidth > 0 && currentWidth + ChatDisplaySize > maxWidth)
                    {
                        flush();
                    }
                    // The token text is written back, so each wrapped line still carries tokens
                    // for later splitting.
                    current.Append(FormatToken(seg.EmojiIndex));
                    currentWidth += ChatDisplaySize;
                }
                else
                {
                    // Plain text segments wrap letter by letter.
                    string txt = seg.Text ?? string.Empty;
                    for (int i = 0; i < txt.Length; i++)
                    {
                        char c = txt[i];
                        // Widths are summed one character at a time.
                        int cw = TextRenderer.MeasureText(CMain.Graphics, c.ToString(), font).Width;
                        if (currentWidth > 0 && currentWidth + cw > maxWidth)
                        {
                            flush();
                        }
                        current.Append(c);
                        currentWidth += cw;
                    }
                }
            }

            if (current.Length > 0) lines.Add(current.ToString());
            else if (lines.Count == 0) lines.Add(string.Empty);

            return lines;
        }
    }

    /// <summary>
    /// Plays one emoji's animation above its owner, repeating until the owner's ChatTime.
    /// </summary>
    public sealed class EmojiOverheadEffect : Effect
    {
        private const int OffsetY = -72;
        private const int LoopDuration = 2000;

        public EmojiOverheadEffect(MapObject owner, int emojiIndex)
            : base(
                Libraries.Emojis,
                EmojiLibrary.AnimStart(emojiIndex),
                EmojiLibrary.AnimFrameCount,
                LoopDuration,
                owner,
                0L,
                false)
        {
            Blend = false;
            Repeat = true;
            // Starts the repeat limit at the owner's current chat expiry.
            RepeatUntil = owner.ChatTime;
        }

        public override void Process()
        {
            // Once the owner is gone or its chat has expired, the effect removes itself instead of
            // running base processing.
            if (Owner == null || CMain.Time > Owner.ChatTime)
            {
                Remove();
                return;
            }

            // Refreshed on every tick, so a later chat that pushes ChatTime forward keeps the loop
            // running.
            RepeatUntil = Owner.ChatTime;
            base.Process();
        }

        public override void Draw()
        {
            // Draw repeats the expiry check, so nothing is drawn before Start or after the chat
            // ends.
            if (CMain.Time < Start) return;
            if (Owner == null || CMain.Time > Owner.ChatTime) return;

            // Follows the owner each frame, shifted vertically by OffsetY.
            DrawLocation = new System.Drawing.Point(Owner.DrawLocation.X, Owner.DrawLocation.Y + OffsetY);
            int frame = GetFrameIndex();
            Libraries.Emojis.Draw(BaseIndex + frame, DrawLocation, DrawColor, true);
        }
    }
}
