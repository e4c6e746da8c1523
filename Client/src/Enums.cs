/*
 * TaoistPoisonType starts at one, so zero names no member; Suit and WeatherSetting count up from
 * zero, and all are stored as bytes.
 */
using Client.MirSounds;
using ClientPackets;

public enum TaoistPoisonType : byte
{
    Green = 1,
    Red,
    Equipped,
}

public enum Suit : byte
{
    Clubs,
    Diamonds,
    Hearts,
    Spades,
}

public enum WeatherSetting : byte
{
    Fog = 0,
    RedEmber,
    WhiteEmber,
    YellowEmber,
    FireParticle,
    Snow,
    Rain,
    Leaves,
    FireyLeaves,
    PurpleLeaves,
}
