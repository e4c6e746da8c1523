/*
 * The HUD's bars and the windows they open: the bottom left and right bars, the chat toolbar,
 * the bag, storage, own character and inspect windows and the target frame.
 */
using System.Drawing;
using Client.MirScenes.Dialogs;
using S = ServerPackets;

namespace Client.MirScenes
{
    public sealed partial class GameScene
    {
        public LeftMain LeftMain;
        public RightMain RightMain;
        public ChatControlBar ChatControlBar;
        public CharacterDialog CharacterDialog;
        public InspectDialogNew InspectDialog;
        public TargetDialog TargetDialog;
        public InventoryDialog InventoryDialog;
        public StorageDialog StorageDialog;

        partial void CreateHudBars()
        {
            ChatControlBar = new ChatControlBar { Parent = this };
            LeftMain = new LeftMain { Parent = this };
            LeftMain.Location = new Point(0, Settings.ScreenHeight - LeftMain.Size.Height);
            RightMain = new RightMain { Parent = this };
            RightMain.Location = new Point(Settings.ScreenWidth - RightMain.Size.Width, Settings.ScreenHeight - RightMain.Size.Height);
            CharacterDialog = new CharacterDialog { Parent = this };
            InspectDialog = new InspectDialogNew { Parent = this };
            TargetDialog = new TargetDialog { Parent = this };
            InventoryDialog = new InventoryDialog { Parent = this };
            StorageDialog = new StorageDialog { Parent = this };
        }

        partial void ProcessHudBars()
        {
            LeftMain.Process();
            RightMain.Process();
            InventoryDialog.Process();
        }

        partial void ProcessHudBarsPacket(Packet p)
        {
            switch (p)
            {
                case S.UserStorage storage:
                    Storage = storage.Storage;
                    StorageDialog.Show();
                    break;
                case S.PlayerInspect inspect:
                    InspectDialog.Inspect(inspect);
                    break;
            }
        }
    }
}
