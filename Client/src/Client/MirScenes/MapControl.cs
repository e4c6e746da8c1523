/*
 * The map the user is on: its title, and User, the one user object (MapObject.User).
 */
using Client.MirObjects;

namespace Client.MirScenes
{
    public sealed class MapControl
    {
        public static UserObject User => MapObject.User;

        public string Title = string.Empty;
    }
}
