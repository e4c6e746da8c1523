/*
 * Tests client rules and helpers against fixed inputs: trade starts by profession, chat during the
 * live opening, sealed library data, ParagonInfo saving and emoji tokens in chat text.
 */
using System.IO;
using System.Linq;
using Client;
using Client.Emoji;
using Xunit;

// The client keeps its scene, user and settings in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests
{
    [Fact]
    public void ProfessionTradeStartsOnlyForTradingProfessions()
    {
        Assert.True(ProfessionTradeRules.CanInitiate(TradeProfessionType.Enchanting, out string none));
        Assert.Null(none);
        // A refusal gives its reason in the out string; the allowed case leaves it null.
        Assert.False(ProfessionTradeRules.CanInitiate(TradeProfessionType.Alchemy, out string error));
        Assert.Equal("Alchemy does not support player-to-player profession trade.", error);
        Assert.False(ProfessionTradeRules.CanInitiate(TradeProfessionType.None, out _));
    }

    [Fact]
    public void LiveOpeningBlocksShoutChannelsButNotCommands()
    {
        // A line starting with "!" is refused with the shared blocked-channel text, one starting
        // with "/" passes, and the third call passes true as the second argument.
        Assert.False(LiveOpeningChatRules.IsMessageAllowed("!hello", false, out string error));
        Assert.Equal(LiveOpeningChatRules.BlockedChannelMessage, error);
        Assert.True(LiveOpeningChatRules.IsMessageAllowed("/whisper", false, out _));
        Assert.False(LiveOpeningChatRules.IsMessageAllowed(":) hi", true, out _));
    }

    [Fact]
    public void SealedLibraryItemOpensOnlyInItsOwnSlot()
    {
        var keys = LibCrypto.DeriveKeys(LibCrypto.NewSalt());
        byte[] plain = Enumerable.Range(0, 40).Select(i => (byte)i).ToArray();
        byte[] sealedData = LibCrypto.Seal(keys, 7, LibCrypto.MainLayer, plain);
        Assert.Equal(plain, LibCrypto.Open(keys, 7, LibCrypto.MainLayer, sealedData));
        // Open returns null when the slot, the layer or one bit of the sealed bytes differs from
        // what Seal used.
        Assert.Null(LibCrypto.Open(keys, 8, LibCrypto.MainLayer, sealedData));
        Assert.Null(LibCrypto.Open(keys, 7, LibCrypto.MaskLayer, sealedData));
        sealedData[0] ^= 1;
        Assert.Null(LibCrypto.Open(keys, 7, LibCrypto.MainLayer, sealedData));
    }

    [Fact]
    public void ParagonInfoSavesAndReadsBack()
    {
        var info = new ParagonInfo { PlayerIndex = 3, Luck = 5, AttackSpeed = 3, CritDamage = 2, UtilityAvailablePoints = 9, Ultimate2Selected = true };
        var stream = new MemoryStream();
        info.Save(new BinaryWriter(stream));
        stream.Position = 0;
        var read = new ParagonInfo(new BinaryReader(stream));
        // 10 matches Luck 5 + AttackSpeed 3 + CritDamage 2.
        Assert.Equal(10, read.CoreTotalSpent);
        Assert.Equal(9, read.UtilityAvailablePoints);
        Assert.True(read.Ultimate2Selected);
        // Ending at the stream's length shows the reader takes exactly the bytes Save wrote.
        Assert.Equal(stream.Length, stream.Position);
    }

    [Fact]
    public void ChatTextSplitsIntoTextAndEmojiSegmentsKeepingOutOfRangeTokens()
    {
        var segments = EmojiLibrary.Split("hi :e05: :e95:!");
        // The kinds fit "hi ", ":e05:", " ", ":e95:" and "!", so ":e95:" stays text instead of
        // becoming an emoji.
        Assert.Equal(new[] { EmojiSegmentKind.Text, EmojiSegmentKind.Emoji, EmojiSegmentKind.Text, EmojiSegmentKind.Text, EmojiSegmentKind.Text }, segments.Select(s => s.Kind).ToArray());
        Assert.Equal(5, segments[1].EmojiIndex);
        Assert.Equal(":e95:", segments[3].Text);
        Assert.True(EmojiLibrary.TryParseToken(":e07:", out int index) && index == 7);
        // Trailing characters after a token make parsing fail.
        Assert.False(EmojiLibrary.TryParseToken(":e07:x", out _));
    }
}
