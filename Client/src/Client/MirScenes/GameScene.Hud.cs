/*
 * The HUD's part of the game scene: the bottom bars, chat and its toolbar, the bag, belt,
 * character, inspect, storage, socket and target windows, the small windows the bars open, and
 * the overlays. It creates them, runs them each frame and hands them the server packets they take;
 * it also holds the item tooltip (CreateItemLabel), the grade colours, the menu's buttons, the
 * keys bound to the bar buttons and logging out.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Client.Emoji;
using Client.MirControls;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirScenes.Dialogs;
using C = ClientPackets;
using S = ServerPackets;

namespace Client.MirScenes
{
    public sealed partial class GameScene
    {
        public static MirItemCell SelectedCell;
        /// <summary>
        /// Starts with 320 slots, but S.UserStorage replaces the whole array, so its length is then
        /// whatever the server sends. StoreItem and TakeBackItem index it by the packet's slot
        /// numbers.
        /// </summary>
        public static UserItem[] Storage = new UserItem[320];
        /// <summary>
        /// Keyed by set type and filled by S.ItemSetInfoPacket, where a later entry for the same
        /// type replaces the earlier one. CreateItemLabel adds set lines only for sets already
        /// received here.
        /// </summary>
        public static Dictionary<ItemSet, ItemSetInfo> ItemSets = new Dictionary<ItemSet, ItemSetInfo>();

        /// <summary>
        /// Replaced as a whole by the profession-trade accept and self-refine open packets handled
        /// in the professions part.
        /// </summary>
        public List<int> ProfessionTradeCraftersShardItemIndexes = new List<int>();
        /// <summary>
        /// The one tooltip on screen, or null when none shows. CreateItemLabel disposes the old one
        /// first, so at most one exists at a time.
        /// </summary>
        public MirControl ItemLabel;

        public LeftMain LeftMain;
        public RightMain RightMain;
        public ChatDialog ChatDialog;
        public ChatControlBar ChatControlBar;
        public InventoryDialog InventoryDialog;
        public StorageDialog StorageDialog;
        public CharacterDialog CharacterDialog;
        public InspectDialogNew InspectDialog;
        public TargetDialog TargetDialog;
        public BeltDialog BeltDialog;
        public ItemSocketsDialog ItemSocketsDialog;
        public MenuDialog MenuDialog;
        public QuestLogDialog QuestLogDialog;
        public GameShopDialog GameShopDialog;
        public BountyShopDialog BountyShopDialog;
        public GroupDialog GroupDialog;
        public GuildDialog GuildDialog;
        public OptionDialog OptionDialog;
        public BigMapDialog BigMapDialog;
        public EmojiPickerDialog EmojiPickerDialog;
        public BuyGameGoldDialog BuyGameGoldDialog;
        public HelpDialog HelpDialog;
        public LiveOpeningDialog LiveOpeningDialog;
        public MapTransitionOverlay MapTransitionOverlay;

        /// <summary>
        /// Order matters here. ChatDialog must exist before ChatControlBar is placed from its
        /// location. MenuDialog must exist before any AddMenuButton call, whether in this method or
        /// in the other parts' create methods.
        /// </summary>
        partial void CreateHudDialogs()
        {
            ChatDialog = new ChatDialog { Parent = this };
            ChatControlBar = new ChatControlBar { Parent = this };
            ChatControlBar.Location = new Point(ChatControlBar.Location.X, ChatDialog.Location.Y - 20); // as its size button leaves it
            LeftMain = new LeftMain { Parent = this };
            // Pins the left bar to the bottom-left corner: on a 768-pixel-high screen a
            // 100-pixel-high bar gets Y = 668.
            LeftMain.Location = new Point(0, Settings.ScreenHeight - LeftMain.Size.Height);
            RightMain = new RightMain { Parent = this };
            // Pins the right bar to the bottom-right corner: on a 1024 by 768 screen a 300 by 100
            // bar sits at (724, 668).
            RightMain.Location = new Point(Settings.ScreenWidth - RightMain.Size.Width, Settings.ScreenHeight - RightMain.Size.Height);
            InventoryDialog = new InventoryDialog { Parent = this };
            StorageDialog = new StorageDialog { Parent = this, Visible = false };
            CharacterDialog = new CharacterDialog { Parent = this };
            InspectDialog = new InspectDialogNew { Parent = this };
            TargetDialog = new TargetDialog { Parent = this };
            BeltDialog = new BeltDialog { Parent = this };
            ItemSocketsDialog = new ItemSocketsDialog { Parent = this };
            MenuDialog = new MenuDialog { Parent = this };
            QuestLogDialog = new QuestLogDialog { Parent = this };
            GameShopDialog = new GameShopDialog { Parent = this };
            BountyShopDialog = new BountyShopDialog { Parent = this };
            GroupDialog = new GroupDialog { Parent = this };
            GuildDialog = new GuildDialog { Parent = this };
            OptionDialog = new OptionDialog { Parent = this };
            BigMapDialog = new BigMapDialog { Parent = this };
            EmojiPickerDialog = new EmojiPickerDialog { Parent = this };
            BuyGameGoldDialog = new BuyGameGoldDialog { Parent = this, Visible = false };
            HelpDialog = new HelpDialog { Parent = this };
            LiveOpeningDialog = new LiveOpeningDialog { Parent = this };
            MapTransitionOverlay = new MapTransitionOverlay { Parent = this };

            // Each AddMenuButton stacks below the lowest control already on the menu, so buttons
            // appear top to bottom in the order the calls run.
            AddMenuButton("Buy GameGold", BuyGameGoldDialog.Show);
            AddMenuButton("Help", HelpDialog.Toggle);
            KeyPress += PressBoundButton;
        }

        /// <summary>A bound key, with Alt for AltKeys' actions, does what the bar button whose hint names it does.</summary>
        private void PressBoundButton(object sender, KeyPressEventArgs e)
        {
            // Upper-cased so that 'i' and 'I' match the same binding. Because only one character
            // is compared, only a binding whose key text is a single character can ever match.
            string key = char.ToUpperInvariant(e.KeyChar).ToString();
            // Rebuilt on every key press, so it always points at the current button instances.
            Dictionary<KeybindOptions, MirButton> buttons = new Dictionary<KeybindOptions, MirButton>
            {
                { KeybindOptions.Equipment, RightMain.CharacterButton }, { KeybindOptions.Inventory, RightMain.InventoryButton },
                { KeybindOptions.Skills, RightMain.SkillButton }, { KeybindOptions.GameShop, RightMain.GameShopButton },
                { KeybindOptions.Bigmap, ChatControlBar.BigMapButton }, { KeybindOptions.Trade, ChatControlBar.TradeButton },
                { KeybindOptions.Group, ChatControlBar.GroupButton }, { KeybindOptions.Guilds, ChatControlBar.GuildButton },
                { KeybindOptions.Options, ChatControlBar.SettingsButton },
                { KeybindOptions.Logout, ChatControlBar.LogOutButton }, { KeybindOptions.Exit, ChatControlBar.ExitButton },
                { KeybindOptions.Quests, RightMain.QuestButton },
            };
            foreach (KeyValuePair<KeybindOptions, MirButton> bound in buttons)
            {
                // Skips unless the binding's key text equals the pressed character and the
                // binding's presence in AltKeys matches whether Alt is held. A binding in AltKeys
                // therefore fires only with Alt, and any other binding only without it.
                if (CMain.InputKeys.GetKey(bound.Key) != key || CMain.InputKeys.AltKeys.Contains(bound.Key) != CMain.Alt) continue;
                // A simulated left click, so the key runs exactly the button's own click handlers.
                // The loop does not stop after a match, so every entry that shares the key and Alt
                // state is clicked.
                bound.Value.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Puts a button that opens a window on the menu, below the menu's other controls; the
        /// menu grows downwards to hold it.
        /// </summary>
        public void AddMenuButton(string text, System.Action open)
        {
            // y is the bottom edge of the lowest control plus a 2-pixel gap: a lowest control at Y
            // 100 that is 18 high gives y = 120. Max over an empty sequence throws, so the menu
            // must already hold a control.
            int y = MenuDialog.Controls.Max(c => c.Location.Y + c.Size.Height) + 2;
            // The button spans the menu's width less an 8-pixel margin on each side and is 18
            // pixels high.
            MirButton button = new MirButton { Parent = MenuDialog, Text = text, Size = new Size(MenuDialog.Size.Width - 16, 18), CenterText = true, Location = new Point(8, y), BackColour = Color.FromArgb(70, 70, 80) };
            button.Click += (o, e) => open();
            // The height becomes y plus the 18-pixel button plus 8 pixels below it: y = 120 gives
            // 146, and the next button then lands at 140.
            MenuDialog.Size = new Size(MenuDialog.Size.Width, y + 26);
        }

        partial void ProcessHudDialogs()
        {
            // Of the HUD windows, only the two bars and the bag get a per-frame Process call from
            // this part.
            LeftMain.Process();
            RightMain.Process();
            InventoryDialog.Process();
            ItemLabel?.BringToFront(); // the tooltip stays above the windows
        }

        /// <summary>
        /// The first case whose type matches wins, and packets with no case are left untouched.
        /// Some packets, such as S.UserInformation, are also handled by other parts of the scene.
        /// </summary>
        partial void ProcessHudPacket(Packet p)
        {
            switch (p)
            {
                case S.UserInformation _:
                    InventoryDialog.RefreshEnchantUI();
                    // Both buttons are made visible together once the user's information arrives;
                    // the PvP button is then refreshed from that state.
                    LeftMain.PvPButton.Visible = LeftMain.ParagonButton.Visible = true;
                    LeftMain.RefreshPvPButton();
                    break;
                case S.AscensionUpdate _:
                    ChatControlBar.RefreshEmojiButtonState();
                    break;
                case S.Chat chat:
                    ChatDialog.ReceiveChat(chat.Message, chat.Type, chat.HasItem, chat.ItemName, chat.ItemIndex);
                    break;
                case S.ObjectChat chat:
                    ObjectChat(chat);
                    break;
                case S.UserStorage storage:
                    // Swaps in the server's whole array; since Storage is static, every reader of
                    // GameScene.Storage sees the new one.
                    Storage = storage.Storage;
                    StorageDialog.Show();
                    break;
                case S.PlayerInspect inspect:
                    InspectDialog.Inspect(inspect);
                    break;
                case S.StoreItem store:
                    // Moves the bag item's reference into the storage slot and empties the bag
                    // slot. On failure nothing changes, so the client mirrors only moves the
                    // server confirmed.
                    if (!store.Success) break;
                    Storage[store.To] = User.Inventory[store.From];
                    User.Inventory[store.From] = null;
                    break;
                case S.TakeBackItem take:
                    // The same as storing, in reverse: the storage slot's item goes to the bag
                    // slot, and only on success.
                    if (!take.Success) break;
                    User.Inventory[take.To] = Storage[take.From];
                    Storage[take.From] = null;
                    break;
                case S.MoveSocketShard move:
                    MoveSocketShard(move);
                    break;
                case S.ItemSetInfoPacket sets:
                    // Stored by SetType, so a resent set updates its entry instead of adding a
                    // second one.
                    foreach (ItemSetInfo set in sets.ItemSets) ItemSets[set.SetType] = set;
                    break;
                case S.LiveOpening opening:
                    LiveOpeningDialog.Apply(opening);
                    break;
                case S.MapTransition transition:
                    MapTransitionOverlay.Apply(transition);
                    break;
                case S.AddMember member:
                    GroupDialog.GroupList.Add(member.Name);
                    break;
                case S.DeleteMember member:
                    GroupDialog.GroupList.Remove(member.Name);
                    break;
                case S.DeleteGroup _:
                    GroupDialog.GroupList.Clear();
                    break;
                // The balances change by the packet's amount. The Gained packets for honor,
                // conquest, valor and profession also replace the weekly progress and its cap,
                // while the Lost packets only subtract.
                case S.GainedGold gold: Gold += gold.Amount; break;
                case S.LoseGold gold: Gold -= gold.Amount; break;
                case S.GainedCredit credit: Credit += credit.Amount; break;
                case S.LoseCredit credit: Credit -= credit.Amount; break;
                case S.GainedHonor honor: Honor += honor.Amount; HonorWeeklyValue = honor.WeeklyValue; HonorMaxWeeklyValue = honor.MaxWeeklyValue; break;
                case S.LostHonor honor: Honor -= honor.Amount; break;
                case S.GainedConquest conquest: Conquest += conquest.Amount; ConquestWeeklyValue = conquest.WeeklyValue; ConquestMaxWeeklyValue = conquest.MaxWeeklyValue; break;
                case S.LostConquest conquest: Conquest -= conquest.Amount; break;
                case S.GainedValorPoint valor: Valor += valor.Amount; ValorPointWeeklyValue = valor.WeeklyValue; ValorMaxWeeklyValue = valor.MaxWeeklyValue; break;
                case S.LostValorPoint valor: Valor -= valor.Amount; break;
                case S.GainedProfession profession: Profession += profession.Amount; ProfessionWeeklyValue = profession.WeeklyValue; ProfessionMaxWeeklyValue = profession.MaxWeeklyValue; break;
                case S.LostProfession profession: Profession -= profession.Amount; break;
            }
        }

        /// <summary>
        /// An object's chat line goes to the chat window; an emoji in it shows above the object
        /// for as long as its chat text shows.
        /// </summary>
        private void ObjectChat(S.ObjectChat chat)
        {
            // The line is logged to the chat window before the sender is looked up, so it shows
            // even when no object is found.
            ChatDialog.ReceiveChat(chat.Text, chat.Type, chat.HasItem, chat.ItemName, chat.ItemIndex);
            // Only the user's own ID resolves to an object here; any other ID returns once the
            // line is logged.
            MapObject ob = chat.ObjectID == User.Id ? User : null;
            if (ob == null) return;
            // The chat text stays up for 5000 units of CMain.Time: said at 120000, it shows until
            // 125000.
            ob.ChatTime = CMain.Time + 5000;
            // Only the first emoji token in the text, if there is one, becomes an overhead effect,
            // and the effect is given the object it sits above.
            if (EmojiLibrary.TryGetFirstToken(chat.Text, out int emoji))
                ob.Effects.Add(new EmojiOverheadEffect(ob, emoji));
        }

        /// <summary>A shard moved between the bag and a socket of the item the socket window shows.</summary>
        private void MoveSocketShard(S.MoveSocketShard move)
        {
            // Acts only on success and only when the socket window shows the very item named,
            // matched by UniqueID; otherwise the packet changes nothing.
            UserItem item = ItemSocketsDialog.Item;
            if (!move.Success || item == null || item.UniqueID != move.ItemUniqueID) return;
            // Finds the socket by Id, skipping null entries; an unknown Id ends the handler with
            // no change.
            ItemSocket socket = System.Array.Find(item.ItemSockets, s => s != null && s.Id == move.SocketId);
            if (socket == null) return;
            // A move into ItemSockets takes a shard from the bag into the socket; any other target
            // grid is taken as a move out of the socket into the bag.
            if (move.GridTo == MirGridType.ItemSockets)
            {
                // The shard is found in the bag by its unique ID rather than by a slot number. If
                // it is not there, nothing changes and the window is not refreshed.
                int from = System.Array.FindIndex(User.Inventory, i => i != null && i.UniqueID == move.ShardUniqueID);
                if (from < 0) return;
                socket.EquippedShard = User.Inventory[from];
                User.Inventory[from] = null;
            }
            else
            {
                // The bag slot at ToIndex receives the socket's shard reference, replacing
                // whatever the slot held.
                User.Inventory[move.ToIndex] = socket.EquippedShard;
                socket.EquippedShard = null;
            }
            // Reached after either direction of move, so the window redraws from the item's new
            // sockets.
            ItemSocketsDialog.Refresh(item);
        }

        public Color GradeNameColor(ItemGrade grade)
        {
            // Any grade without a case, including ones added later, shows in white.
            switch (grade)
            {
                case ItemGrade.Common: return Color.Yellow;
                case ItemGrade.Rare: return Color.DeepSkyBlue;
                case ItemGrade.Legendary: return Color.DarkOrange;
                case ItemGrade.Mythical: return Color.Plum;
                case ItemGrade.Godly: return Color.Red;
                default: return Color.White;
            }
        }

        /// <summary>
        /// The item tooltip beside the pointer: the name in its grade colour, the stats the item
        /// has and, for a piece of a set, the set's name and its bonus lines per tier.
        /// </summary>
        public void CreateItemLabel(UserItem item, bool inspect = false, string extra = "")
        {
            // The old tooltip always goes first, so a call with a null item or a missing Info just
            // clears the tooltip.
            DisposeItemLabel();
            if (item?.Info == null) return;
            List<KeyValuePair<string, Color>> lines = new List<KeyValuePair<string, Color>>
            {
                new KeyValuePair<string, Color>(item.FriendlyName, GradeNameColor(item.Grade)),
            };
            // Add drops null or empty text and trims what it keeps. A helper that returns an empty
            // string for a tier therefore adds no line.
            void Add(string text, Color colour) { if (!string.IsNullOrEmpty(text)) lines.Add(new KeyValuePair<string, Color>(text.Trim(), colour)); }
            // A stat is shown only when its maximum is above zero. For DC, an info of 5~10 plus an
            // item bonus of 0~2 gives "DC + 5~12".
            void Range(string name, int min, int max) { if (max > 0) Add(string.Format("{0} + {1}~{2}", name, min, max), Color.White); }
            Range("DC", item.Info.MinDC + item.MinDC, item.Info.MaxDC + item.MaxDC);
            Range("MC", item.Info.MinMC + item.MinMC, item.Info.MaxMC + item.MaxMC);
            Range("SC", item.Info.MinSC + item.MinSC, item.Info.MaxSC + item.MaxSC);
            Range("AC", item.MinAc, item.MaxAC);
            Range("MAC", item.MinMAC, item.MaxMAC);
            if (item.Accuracy > 0) Add("Accuracy + " + item.Accuracy, Color.White);
            // Durability is divided by 1000 with integer division: 15500 of 20000 shows as
            // "Durability 15/20".
            if (item.Info.Durability > 0) Add(string.Format("Durability {0}/{1}", item.CurrentDura / 1000, item.MaxDura / 1000), Color.White);
            if (item.Info.RequiredAmount > 0) Add("Required Level " + item.Info.RequiredAmount, Color.White);
            // A count line appears only for stacks, meaning a count of 2 or more.
            if (item.Count > 1) Add("Count " + item.Count, Color.White);
            // Set lines need both a set on the item and that set's info already received in
            // ItemSets.
            if (item.Info.Set != ItemSet.None && ItemSets.TryGetValue(item.Info.Set, out ItemSetInfo set))
            {
                Add(set.SetName, Color.LimeGreen);
                // Tiers 1 to 6 are checked. A tier with no bonus is skipped, and each kept tier
                // adds a heading and up to three bonus lines.
                for (int tier = 1; tier <= 6; tier++)
                {
                    if (!ItemSetHelper.TierHasAnyBonus(set, tier)) continue;
                    Add(string.Format("Tier {0}:", tier), Color.LimeGreen);
                    Add(ItemSetHelper.FormatDefenceLine(set, tier), Color.LimeGreen);
                    Add(ItemSetHelper.FormatAttackLine(set, tier), Color.LimeGreen);
                    Add(ItemSetHelper.FormatUtilityLine(set, tier), Color.LimeGreen);
                }
            }
            // The caller's extra text goes last and is dropped when empty.
            Add(extra, Color.White);

            // The background is a near-black colour at alpha 220 out of 255, so the game shows
            // faintly through it.
            ItemLabel = new MirControl { Parent = this, BackColour = Color.FromArgb(220, 10, 10, 20), Border = true, BorderColour = Color.Gray, NotControl = true };
            int width = 0;
            // Lines sit 14 pixels apart from y = 4. The width is the widest label plus 8 pixels of
            // padding.
            for (int i = 0; i < lines.Count; i++)
            {
                MirLabel label = new MirLabel { Parent = ItemLabel, AutoSize = true, Text = lines[i].Key, ForeColour = lines[i].Value, Location = new Point(4, 4 + i * 14), NotControl = true };
                width = System.Math.Max(width, label.Size.Width + 8);
            }
            // The height is 14 pixels per line plus 8: three lines give 50.
            ItemLabel.Size = new Size(width, lines.Count * 14 + 8);
            // The tooltip sits 15 pixels right of the pointer, pulled back so it stays within the
            // right and bottom screen edges. Pointer X 1000 on a 1024-wide screen with a 120-wide
            // tooltip gives Min(1015, 904) = 904.
            ItemLabel.Location = new Point(System.Math.Min(CMain.MPoint.X + 15, Settings.ScreenWidth - width), System.Math.Min(CMain.MPoint.Y, Settings.ScreenHeight - ItemLabel.Size.Height));
        }

        public void DisposeItemLabel()
        {
            // Works when no tooltip exists. Nulling the field stops the per-frame BringToFront
            // from touching a disposed control.
            ItemLabel?.Dispose();
            ItemLabel = null;
        }

        /// <summary>Asks the server to leave the game; its answer brings the character list back.</summary>
        public void LogOut()
        {
            // Only queues the request; nothing in the scene changes here.
            Network.Enqueue(new C.LogOut());
        }
    }
}
