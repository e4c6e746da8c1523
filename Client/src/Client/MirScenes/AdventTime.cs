/*
 * Defines a class whose only state is a private timestamp taken at construction.
 */
using System;
using System.Windows.Forms;
using Client.MirSounds;
using Client.MirControls;
using Client.MirScenes.Dialogs;
using Client.MirGraphics;
using C = ClientPackets;
using S = ServerPackets;

namespace Client.MirScenes
{
    public class AdventTime
    {
        /// <summary>
        /// Field initializer sets this to local time whenever an instance is created.
        /// </summary>
        private DateTime date1 = DateTime.Now;
    }
}
