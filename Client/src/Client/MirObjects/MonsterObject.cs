/*
 * A monster on the map, as the target frame shows it: its name colour, level, health and poisons.
 */
using System.Drawing;

namespace Client.MirObjects
{
    public class MonsterObject : MapObject
    {
        public override ObjectType Race => ObjectType.Monster;

        public Color NameColour = Color.White;
        public ushort Level, MobLevel;
        public uint Health;
        public byte PercentHealth = 100;
        public PoisonType Poison;
        public bool Dead, IsBoss;
    }
}
