/*
 * The base of every scene: a screen-sized root control. CMain's frame processes and draws the
 * ActiveScene, and the network hands it each packet that arrives.
 */
using System.Drawing;
using Client.MirControls;

namespace Client.MirScenes
{
    public abstract class MirScene : MirControl
    {
        public static MirScene ActiveScene;

        protected MirScene()
        {
            Size = new Size(Settings.ScreenWidth, Settings.ScreenHeight);
        }

        public abstract void Process();

        public virtual void ProcessPacket(Packet p)
        {
        }
    }
}
