/*
 * Spells and buffs as the client holds them. A ClientMagic is one spell the player knows: the
 * server sends its Spell and its cooldown Delay in milliseconds; CastTime is the CMain.Time of the
 * player's last cast, kept on the client. A Buff is one buff or debuff on the player: it ends at
 * the CMain.Time Expire, or, when IsRealTime, at the wall-clock RealTime.
 */
using System;
using System.IO;

public class ClientMagic
{
    public Spell Spell;
    public long Delay;
    public long CastTime;

    public ClientMagic() { }

    public ClientMagic(BinaryReader reader)
    {
        Spell = (Spell)reader.ReadByte();
        Delay = reader.ReadInt64();
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write((byte)Spell);
        writer.Write(Delay);
    }
}

public class Buff
{
    public BuffType Type;
    public long Expire;
    public bool IsRealTime;
    public DateTime RealTime;
}
