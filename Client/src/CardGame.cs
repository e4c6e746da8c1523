/*
 * Carries card-game data: single cards, a table's settings and seated player names, and a player's
 * seat and chip state. Each class writes its fields in a fixed order, and its BinaryReader
 * constructor reads them back in the same order. Enums are written as single bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class Card
{
    public Suit Suit { get; set; }
    public Value Value { get; set; }
    public Card() { }
    public Card(BinaryReader reader)
    {
        // Each enum value is stored in one byte, so only values from 0 to 255 survive a round
        // trip.
        Suit = (Suit)reader.ReadByte();
        Value = (Value)reader.ReadByte();
    }
    public void Save(BinaryWriter writer)
    {
        writer.Write((byte)Suit);
        writer.Write((byte)Value);
    }
}
public class CardGameInfo
{
    public CardGameType GameType { get; set; }
    public int MinimumBet { get; set; }
    public int MaximumBet { get; set; }
    public Guid GameId { get; set; }
    public List<string> Players { get; set; }
    public string TableName { get; set; }
    public CardGameInfo() { }
    public CardGameInfo(BinaryReader reader)
    {
        // TableName comes first in the stream even though the property list puts it last, and Save
        // uses the same order.
        TableName = reader.ReadString();
        GameType = (CardGameType)reader.ReadByte();
        MinimumBet = reader.ReadInt32();
        MaximumBet = reader.ReadInt32();
        // Guid.ToByteArray always yields 16 bytes, which is why exactly 16 are read back here.
        GameId = new Guid(reader.ReadBytes(16));
        Players = new List<string>();
        // Player names are count-prefixed, with the Int32 count first and then that many strings.
        var count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            Players.Add(reader.ReadString());
        }
    }
    public void Save(BinaryWriter writer)
    {
        writer.Write(TableName);
        writer.Write((byte)GameType);
        writer.Write(MinimumBet);
        writer.Write(MaximumBet);
        writer.Write(GameId.ToByteArray());
        writer.Write(Players.Count);
        foreach (var item in Players)
        {
            writer.Write(item);
        }
    }
}
public class GamePlayerInfo
{
    public int CharInfoIndex { get; set; }
    public int GameSeatIndex { get; set; }
    public string Name { get; set; }
    public int Pot { get; set; }
    public int Chips { get; set; }
    public bool IsPlayingThisRound { get; set; }
    public bool HasCards { get; set; }
    public MirGender Gender { get; set; }
    public MirClass Class { get; set; }
    public GamePlayerInfo() { }
    public GamePlayerInfo(BinaryReader reader)
    {
        CharInfoIndex = reader.ReadInt32();
        GameSeatIndex = reader.ReadInt32();
        Pot = reader.ReadInt32();
        Chips = reader.ReadInt32();
        Name = reader.ReadString();
        IsPlayingThisRound = reader.ReadBoolean();
        HasCards = reader.ReadBoolean();
        // Gender and Class use the same one-byte encoding as the card enums.
        Gender = (MirGender)reader.ReadByte();
        Class = (MirClass)reader.ReadByte();
    }
    public void Save(BinaryWriter writer)
    {
        writer.Write(CharInfoIndex);
        writer.Write(GameSeatIndex);
        writer.Write(Pot);
        writer.Write(Chips);
        writer.Write(Name);
        writer.Write(IsPlayingThisRound);
        writer.Write(HasCards);
        writer.Write((byte)Gender);
        writer.Write((byte)Class);
    }
}
