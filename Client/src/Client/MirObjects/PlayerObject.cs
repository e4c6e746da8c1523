/*
 * A player on the map: class, gender, level, health and poisons, as the target frame shows them.
 */
namespace Client.MirObjects
{
    public class PlayerObject : MapObject
    {
        public override ObjectType Race => ObjectType.Player;

        public MirClass Class;
        public MirGender Gender;
        public ushort Level;
        public byte PercentHealth = 100;
        public PoisonType Poison;
        public bool Dead;

        // Progress: the text of a title, as the server's title appearance config names it.
        public string GetTitle(byte titleId) => TitleAppearanceConfigRuntime.Active.TitleText[titleId];
    }
}
