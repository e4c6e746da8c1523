/*
 * The HUD's way to the player: User is the one user object (MapObject.User).
 */
using Client.MirObjects;

namespace Client.MirScenes.Dialogs
{
    public static class MainDialog
    {
        public static UserObject User => MapObject.User;
    }
}
