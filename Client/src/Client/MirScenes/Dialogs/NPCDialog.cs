/*
 * The window an NPC talks through. The instance finders open beside it, at its width; nothing
 * else of it is used yet.
 */
using Client.MirControls;
using Client.MirGraphics;

namespace Client.MirScenes.Dialogs
{
    public sealed class NPCDialog : MirImageControl
    {
        public NPCDialog()
        {
            Index = 995;
            Library = Libraries.Prguse;
            Visible = false;
        }
    }
}
