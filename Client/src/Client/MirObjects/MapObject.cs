/*
 * An object on the map: a player, the user or a monster. User is the player's own object, the one
 * the dialogs read whichever way they reach it (GameScene.User, MapControl.User, MainDialog.User and
 * LeftMain.User all give this one). ChatTime is when the object's last chat text stops showing;
 * Effects are the effects drawn on it, each taking itself off when it ends.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Client.MirObjects
{
    public abstract class MapObject
    {
        public static UserObject User;

        public abstract ObjectType Race { get; }
        public string Name = string.Empty;
        public long ChatTime;
        public Point DrawLocation;
        public List<Effect> Effects = new List<Effect>();
    }
}
