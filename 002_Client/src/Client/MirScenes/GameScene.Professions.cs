/*
 * The professions part of the game scene: the paragon windows, the trade-profession choice, the
 * profession stations with their crafting panels, the profession trade and self-refine windows with
 * their pickers. It makes them, ticks the crafting panels' autocraft each frame and hands them the
 * paragon, recipe, craft and profession-trade packets. Keys: P the paragon window, O the older
 * tabbed paragon window.
 */
using Client.MirScenes.Dialogs;
using S = ServerPackets;

namespace Client.MirScenes
{
    public sealed partial class GameScene
    {
        public ParagonDialogNew ParagonDialogNew;
        public ParagonDialog ParagonDialog;

        partial void CreateProfessionsDialogs()
        {
            ParagonDialogNew = new ParagonDialogNew { Parent = this, Visible = false };
            ParagonDialog = new ParagonDialog { Parent = this, Visible = false };
        }

        partial void ProcessProfessionsPacket(Packet p)
        {
            switch (p)
            {
                case S.ParagonAttributesMax max:
                    User.ParagonMaxAttributes = max.MaxAttributes;
                    break;
                case S.ParagonError error:
                    OutputMessage(error.Error, OutputMessageType.Error);
                    break;
            }
        }
    }
}
