/*
 * Checks the packet serializer and two shared helpers without any network or UI. GetPacketBytes
 * turns a packet into one frame. Packet.Receive reads one frame and hands the bytes after it back
 * through its out array, so frames can be read one after another from a joined buffer.
 * SocketedItem builds a ring whose three sockets are equipped, null and empty. It feeds both the
 * frame test and the user-information round trip. The last tests cover unique server packet ids,
 * the PathFinder grid search and quest text expansion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Client;
using Client.Envir;
using Xunit;
using S = ServerPackets;

public class PacketAndRuleTests
{
    static T RoundTrip<T>(Packet packet) where T : Packet
    {
        // Receive gets exactly one frame here, so extra must be empty; leftover bytes would mean
        // writer and reader disagree on the frame's length.
        Packet read = Packet.Receive(packet.GetPacketBytes(), true, out byte[] extra);
        Assert.Empty(extra);
        return Assert.IsType<T>(read);
    }

    internal static UserItem SocketedItem()
    {
        // The shard's UniqueID 77 is checked after the round trip to prove the nested item inside
        // a socket is written too.
        var shard = new UserItem(new ItemInfo { Index = 9, Type = ItemType.ItemShard, Shape = 2 }) { UniqueID = 77 };
        return new UserItem(new ItemInfo { Index = 3, Type = ItemType.Ring })
        {
            UniqueID = 5, ItemIndex = 3, Count = 2, Grade = ItemGrade.Mythical, EnchantStat = RefinedValue.MC, EnchantMax = 4,
            ItemSockets = new[] { new ItemSocket { Type = SocketType.Blue, EquippedShard = shard }, null, new ItemSocket { Type = SocketType.Red } },
        };
    }

    [Fact]
    public void FramesCarryListsAndOptionalItemsAndSplitOnTheirLength()
    {
        var ranks = new S.Rankings { BoardType = 2, ClassFilter = 5 };
        ranks.Listings.Add(new Rank_Character_Info { PlayerId = 11, Name = "Ann", level = 40, Class = MirClass.Monk });
        ranks.Listings.Add(new Rank_Character_Info { PlayerId = 12, Name = "Bo", level = 39, Class = MirClass.Wizard });
        var deposit = new S.DepositTradeItem { From = 4, To = 1, Success = true, GridFrom = MirGridType.ProfessionInventory, TradeItem = SocketedItem() };
        // Two frames back to back: Receive must stop at the end of Rankings and return the
        // deposit's bytes in rest.
        byte[] both = ranks.GetPacketBytes().Concat(deposit.GetPacketBytes()).ToArray();

        var readRanks = Assert.IsType<S.Rankings>(Packet.Receive(both, true, out byte[] rest));
        Assert.Equal(new[] { "Ann", "Bo" }, readRanks.Listings.Select(r => r.Name));
        Assert.Equal(MirClass.Monk, readRanks.Listings[0].Class);
        Assert.Equal(5, readRanks.ClassFilter);
        var item = Assert.IsType<S.DepositTradeItem>(Packet.Receive(rest, true, out rest)).TradeItem;
        Assert.Empty(rest);
        Assert.Equal((ulong)5, item.UniqueID);
        Assert.Equal(ItemGrade.Mythical, item.Grade);
        Assert.Equal(4, item.EnchantMax);
        Assert.True(item.ItemSockets[0].IsEquipped);
        Assert.Equal((ulong)77, item.ItemSockets[0].EquippedShard.UniqueID);
        Assert.Null(item.ItemSockets[1]);
        Assert.False(item.ItemSockets[2].IsEquipped);

        // A deposit with no TradeItem reads back with null, so the item is optional in the frame.
        Assert.Null(RoundTrip<S.DepositTradeItem>(new S.DepositTradeItem()).TradeItem);
        var table = new CardGameInfo { GameType = CardGameType.BlackJack, TableName = "T", MinimumBet = 5, Players = new List<string> { "Ann" } };
        CardGameInfo readTable = RoundTrip<S.GameFinderPacket>(new S.GameFinderPacket { Listings = { table } }).Listings.Single();
        Assert.Equal((CardGameType.BlackJack, 5, "Ann"), (readTable.GameType, readTable.MinimumBet, readTable.Players.Single()));
        // Cutting the last byte leaves the deposit frame one byte short; Receive returns null and
        // gives all those bytes back in rest, keeping the partial frame for a later read.
        Assert.Null(Packet.Receive(both.Take(both.Length - 1).Skip(ranks.GetPacketBytes().Length).ToArray(), true, out rest));
        Assert.Equal(deposit.GetPacketBytes().Length - 1, rest.Length);
    }

    [Fact]
    public void TrailingOptionalFieldIsReadOnlyFromItsOwnFrame()
    {
        var body = new MemoryStream();
        var writer = new BinaryWriter(body);
        // The leading int 15 equals the frame's own size (4 + 2 + 4 + 4 + 1 bytes), then a short
        // packet id, From 1, To 2 and Success true, with no GridFrom byte.
        writer.Write(15); writer.Write((short)76); writer.Write(1); writer.Write(2); writer.Write(true);
        byte[] data = body.ToArray().Concat(new S.RetrieveTradeItem { GridFrom = MirGridType.Inventory }.GetPacketBytes()).ToArray();

        var shortForm = Assert.IsType<S.RetrieveTradeItem>(Packet.Receive(data, true, out byte[] rest));
        // With the trailing field absent, GridFrom keeps Trade instead of reading into the next
        // frame, which still yields its own Inventory value.
        Assert.Equal(MirGridType.Trade, shortForm.GridFrom);
        Assert.Equal(2, shortForm.To);
        Assert.Equal(MirGridType.Inventory, Assert.IsType<S.RetrieveTradeItem>(Packet.Receive(rest, true, out rest)).GridFrom);
    }

    [Fact]
    public void UserInformationKeepsGridsSpellsAndParagon()
    {
        var info = new S.UserInformation
        {
            Name = "Ann", Class = MirClass.Archer, Level = 61, Gold = 1234, Honor = 7, PVPRating = 900, CanDisenchant = true,
            Inventory = new[] { null, SocketedItem() }, Equipment = new UserItem[18],
            Paragon = new ParagonInfo { Luck = 4 }, ParagonLevelCap = 150,
        };
        info.Magics.Add(new ClientMagic { Spell = Spell.Focus, Delay = 2500 });

        var read = RoundTrip<S.UserInformation>(info);
        Assert.Equal("Ann", read.Name);
        Assert.Equal(MirClass.Archer, read.Class);
        Assert.Equal(new uint[] { 1234, 7, 900 }, new[] { read.Gold, read.Honor, read.PVPRating });
        Assert.Null(read.Inventory[0]);
        Assert.Equal((ulong)5, read.Inventory[1].UniqueID);
        Assert.Equal(18, read.Equipment.Length);
        Assert.Equal(Spell.Focus, read.Magics.Single().Spell);
        Assert.Equal(2500, read.Magics[0].Delay);
        Assert.Equal(4, read.Paragon.Luck);
        Assert.Equal(150, read.ParagonLevelCap);
        Assert.True(read.CanDisenchant);
    }

    [Fact]
    public void EachServerPacketClassHasItsOwnId()
    {
        // Every concrete Packet type in ServerPackets is built with its parameterless constructor
        // and grouped by Index; each clashing group becomes a comma-joined list of class names, so
        // a failure names the types involved.
        var ids = typeof(Packet).Assembly.GetTypes().Where(t => t.Namespace == "ServerPackets" && !t.IsAbstract && typeof(Packet).IsAssignableFrom(t))
            .GroupBy(t => ((Packet)Activator.CreateInstance(t)).Index).Where(g => g.Count() > 1).Select(g => string.Join(",", g.Select(t => t.Name)));
        Assert.Empty(ids);
    }

    [Fact]
    public void PathGoesAroundAWallAndIsNullWhenShutIn()
    {
        // Column 2 is built with false as the first Node argument for y 0 to 3, leaving (2, 4) as
        // the only open cell between the left and right halves.
        var grid = new Node[5, 5];
        for (int x = 0; x < 5; x++)
            for (int y = 0; y < 5; y++)
                grid[x, y] = new Node(!(x == 2 && y < 4), new System.Drawing.Point(x, y));
        List<Node> path = new PathFinder(grid).FindPath(new System.Drawing.Point(0, 0), new System.Drawing.Point(4, 0), 0, 0);
        Assert.Equal(new System.Drawing.Point(4, 0), path.Last().Location);
        Assert.Contains(path, n => n.Location == new System.Drawing.Point(2, 4));
        // Each consecutive pair of nodes is exactly one cell apart in the larger of the X and Y
        // distances, so the path moves one cell per step, diagonals allowed.
        Assert.All(path.Zip(path.Skip(1), (a, b) => Math.Max(Math.Abs(a.Location.X - b.Location.X), Math.Abs(a.Location.Y - b.Location.Y))), step => Assert.Equal(1, step));

        // An object id is placed on the only gap: FindPath still finds a route when its third
        // argument is 99, but returns null when it is 1.
        grid[2, 4].ObjectIds.Add(99);
        Assert.NotNull(new PathFinder(grid).FindPath(new System.Drawing.Point(0, 0), new System.Drawing.Point(4, 0), 99, 0));
        Assert.Null(new PathFinder(grid).FindPath(new System.Drawing.Point(0, 0), new System.Drawing.Point(4, 0), 1, 0));
    }

    [Fact]
    public void QuestTextFillsBothPlaceholderFormsAndKeepsUnknownOnes()
    {
        var variables = new QuestTextVariables { UserName = "Ann", Level = 12, X = 3 };
        // Both the <$NAME> and <% name %> forms are filled, and an unknown placeholder is left as
        // written.
        Assert.Equal("Ann at 12 (3) <$NOPE>", QuestTextHelper.Expand("<$USERNAME> at <% level %> (<$X_COORD>) <$NOPE>", variables));
    }
}
