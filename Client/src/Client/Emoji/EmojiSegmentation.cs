/*
 * Marks a piece of chat text as plain Text or an Emoji.
 */
namespace Client.Emoji
{
    public struct EmojiSegment
    {
        public EmojiSegmentKind Kind;
        public string Text;
        public int EmojiIndex;
    }

    public enum EmojiSegmentKind
    {
        Text,
        Emoji
    }
}
