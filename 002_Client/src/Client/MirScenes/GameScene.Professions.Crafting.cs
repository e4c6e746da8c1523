/*
 * The crafting part of the professions: the six profession stations, each holding the crafting
 * panel of its profession, and the crafting window. A station's panel shows, and so asks for its
 * recipes, while the station shows; Profession on the menu opens the user's own station, and the
 * server opens the one it names. The recipe list goes to the panel of its profession, a craft
 * result to the panel autocrafting or else the one last opened; the autocraft runs on each frame.
 * The server opens the crafting window with its recipe.
 */
using Client.MirControls;
using Client.MirScenes.Dialogs;
using S = ServerPackets;

namespace Client.MirScenes
{
    public sealed partial class GameScene
    {
        public static UserItem[] TradeProfessionPreviewSlots = new UserItem[16];
        public int CraftingLeft;

        public AlchemyDialog AlchemyDialog;
        public BlacksmithingDialog BlacksmithingDialog;
        public HerbalismDialog HerbalismDialog;
        public JewelCraftingDialog JewelCraftingDialog;
        public ShardCraftingDialog ShardCraftingDialog;
        public EnchantingDialog EnchantingDialog;
        public CraftingPanel CraftingPanel;
        private TradeProfessionCraftingPanel OpenCraftingPanel;

        partial void CreateCraftingDialogs()
        {
            AlchemyDialog = Station(TradeProfessionType.Alchemy, new AlchemyDialog());
            BlacksmithingDialog = Station(TradeProfessionType.Blacksmithing, new BlacksmithingDialog());
            HerbalismDialog = Station(TradeProfessionType.Herbalism, new HerbalismDialog());
            JewelCraftingDialog = Station(TradeProfessionType.JewelCrafting, new JewelCraftingDialog());
            ShardCraftingDialog = Station(TradeProfessionType.ShardCrafting, new ShardCraftingDialog());
            EnchantingDialog = Station(TradeProfessionType.Enchanting, new EnchantingDialog());
            CraftingPanel = new CraftingPanel { Parent = this, Visible = false };
        }

        private T Station<T>(TradeProfessionType profession, T station) where T : MirImageControl
        {
            station.Parent = this;
            station.Visible = false;
            TradeProfessionCraftingPanel panel = TradeProfessionCraftingPanel.For((byte)profession);
            panel.Visible = false;
            station.VisibleChanged += (o, e) =>
            {
                panel.Visible = station.Visible;
                if (station.Visible) OpenCraftingPanel = panel;
            };
            return station;
        }

        partial void OpenStation(TradeProfessionType profession)
        {
            switch (profession)
            {
                case TradeProfessionType.Alchemy: AlchemyDialog.Show(); break;
                case TradeProfessionType.Blacksmithing: BlacksmithingDialog.Show(); break;
                case TradeProfessionType.Herbalism: HerbalismDialog.Show(); break;
                case TradeProfessionType.JewelCrafting: JewelCraftingDialog.Show(); break;
                case TradeProfessionType.ShardCrafting: ShardCraftingDialog.Show(); break;
                case TradeProfessionType.Enchanting: EnchantingDialog.Show(); break;
            }
        }

        partial void ProcessCraftingDialogs()
        {
            TradeProfessionCraftingPanel.TickAutocraft();
        }

        partial void ProcessCraftingPacket(Packet p)
        {
            switch (p)
            {
                case S.TradeProfessionRecipeList list:
                    TradeProfessionCraftingPanel.For(list.Profession)?.ApplyServerList(list);
                    break;
                case S.TradeProfessionCraftResult result:
                    (TradeProfessionCraftingPanel.ActiveAutocraftPanel ?? OpenCraftingPanel)?.ApplyCraftResult(result);
                    break;
                case S.OpenTradeProfessionStation station:
                    OpenStation((TradeProfessionType)station.Profession);
                    break;
                case S.CraftingInfoPacket crafting:
                    CraftingPanel.ChosenItem = crafting.Info;
                    CraftingPanel.Show();
                    break;
            }
        }
    }
}
