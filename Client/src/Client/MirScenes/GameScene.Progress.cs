/*
 * The game scene's progress dialogs: achievements (the book, the on-screen tracker and the
 * completion banner), titles, ascension (panel, level tracker and summon bar), the season pass and
 * its rankings, the ranking board, the pet system and the world map. The windows open from buttons
 * added under the menu's own (the world map from the left bar's); the server's packets go to the
 * dialogs that show them.
 */
using Client.MirNetwork;
using Client.MirScenes.Dialogs;
using S = ServerPackets;

namespace Client.MirScenes
{
    public sealed partial class GameScene
    {
        /// <summary>
        /// Creates the progress dialogs under the scene and adds the menu buttons that open them.
        /// It runs the per-frame Process of three of the dialogs and passes each server packet to
        /// the dialogs it concerns. GameScene.ProcessPacket calls ProcessProgressPacket only after
        /// its own switch has written the packet into User and the statics, so the handlers here
        /// read state that is already current. Season data comes only when the season button asks
        /// for it; achievement, ascension, title, ranking and pet packets refresh whichever dialogs
        /// show them.
        /// </summary>
        public AchievementDialog AchievementDialog;
        public AchievementTrackingDialog AchievementTrackingDialog;
        public AchievementCompletePopup AchievementCompletePopup;
        public TitleWardrobeDialog TitleWardrobeDialog;
        public AcsensionDialog AcsensionDialog;
        public AscensionLevelTrackerDialog AscensionLevelTrackerDialog;
        public AscensionSpellBarDialog AscensionSpellBarDialog;
        public SeasonDialog SeasonDialog;
        public AdvRankingDialog AdvRankingDialog;
        public AdvPvPRankingDialog AdvPvPRankingDialog;
        public RankingDialog RankingDialog;
        public PetSystemDialog PetSystemDialog;
        public BuffSystem BuffSystem;

        partial void CreateProgressDialogs()
        {
            // Dialogs given Visible = false start hidden; the others keep whatever visibility
            // their own constructors set.
            AchievementDialog = new AchievementDialog { Parent = this, Visible = false };
            AchievementTrackingDialog = new AchievementTrackingDialog { Parent = this };
            AchievementCompletePopup = new AchievementCompletePopup { Parent = this };
            TitleWardrobeDialog = new TitleWardrobeDialog { Parent = this };
            AcsensionDialog = new AcsensionDialog { Parent = this, Visible = false };
            AscensionLevelTrackerDialog = new AscensionLevelTrackerDialog { Parent = this, Visible = false };
            AscensionSpellBarDialog = new AscensionSpellBarDialog { Parent = this };
            SeasonDialog = new SeasonDialog { Parent = this, Visible = false };
            AdvRankingDialog = new AdvRankingDialog { Parent = this };
            AdvPvPRankingDialog = new AdvPvPRankingDialog { Parent = this };
            RankingDialog = new RankingDialog { Parent = this, Visible = false };
            PetSystemDialog = new PetSystemDialog { Parent = this, Visible = false };
            BuffSystem = new BuffSystem { Parent = this, Visible = false };

            // Must run after AscensionLevelTrackerDialog exists, since it shows or hides that
            // dialog from the saved setting.
            ApplyAscensionTrackerVisibility();

            AddMenuButton("Achievements", AchievementDialog.Toggle);
            AddMenuButton("Ascension", () => { if (AcsensionDialog.Visible) AcsensionDialog.Hide(); else AcsensionDialog.Show(); });
            // The season button does not show the dialog itself: it asks the server, and the
            // dialog opens when the NPCSeasonDialog reply is handled below, with its awards
            // already filled in.
            AddMenuButton("Season", () => { if (SeasonDialog.Visible) SeasonDialog.Hide(); else Network.Enqueue(new ClientPackets.GetSeasonDialog()); });
            AddMenuButton("Rankings", RankingDialog.Toggle);
            AddMenuButton("Pets", () => { if (PetSystemDialog.Visible) PetSystemDialog.Hide(); else PetSystemDialog.Show(); });
        }

        /// <summary>
        /// Shows or hides the level tracker to match Settings.ShowAscensionLevelTracker, leaving
        /// the setting itself unchanged.
        /// </summary>
        public void ApplyAscensionTrackerVisibility()
        {
            if (Settings.ShowAscensionLevelTracker) AscensionLevelTrackerDialog.Show();
            else AscensionLevelTrackerDialog.Hide();
        }

        partial void ProcessProgressDialogs()
        {
            AchievementTrackingDialog.Process();
            AchievementCompletePopup.Process();
            AscensionSpellBarDialog.Process();
        }

        partial void ProcessProgressPacket(Packet p)
        {
            switch (p)
            {
                // The main switch has already built User from this packet, so User.Name is set;
                // the character's tracked slots are read into Settings before the tracker loads
                // them.
                case S.UserInformation _:
                    Settings.LoadTrackedAchievements(User.Name);
                    AchievementTrackingDialog.LoadFromSettings();
                    break;
                case S.AscensionConfig config:
                    AscensionConfigRuntime.Active = config.ToData();
                    break;
                // The main switch has already set User's ascension fields from this packet, so the
                // refresh shows the new values.
                case S.AscensionUpdate _:
                    AscensionLevelTrackerDialog.RefreshInterface();
                    break;
                case S.TitleAppearanceConfig titles:
                    TitleAppearanceConfigRuntime.Active = titles.ToData();
                    break;
                // User.UnlockedTitles and TitleIndex were set by the main switch; an open wardrobe
                // rereads them here, and a hidden one is left alone.
                case S.UnlockedTitlesList _:
                    if (TitleWardrobeDialog.Visible) TitleWardrobeDialog.RefreshFromUser();
                    break;
                // Order matters: the book gets the rows and points first, then the tracker
                // restores its saved slots, then the server's tracked indexes are added, and the
                // tracker is drawn once at the end.
                case S.AchievementList list:
                    AchievementDialog.ApplyServerList(list.TotalAchievementPoints, list.Rows);
                    AchievementTrackingDialog.RestoreTrackedAchievements();
                    foreach (int index in list.TrackedIndexes)
                        AchievementTrackingDialog.AddAchievement(index, true, true);
                    AchievementTrackingDialog.DisplayAchievements();
                    break;
                case S.AchievementUpdate update:
                    AchievementDialog.ApplyServerUpdate(update.Row);
                    AchievementTrackingDialog.OnAchievementUpdated(update.Row);
                    break;
                case S.AchievementComplete complete:
                    AchievementCompletePopup.ShowAchievement(complete);
                    break;
                case S.NPCSeasonDialog season:
                    SeasonDialog.UpdateAwards(season);
                    SeasonDialog.Show();
                    break;
                // IsPvP decides which of the two advanced ranking dialogs receives the listings.
                case S.AdvRankings ranks:
                    (ranks.IsPvP ? AdvPvPRankingDialog : AdvRankingDialog).ShowRanks(ranks.Listings);
                    break;
                // When the pet is not summoned, the summoned type is reset to None whatever
                // PetType the packet carries.
                case S.NewPetSystemPet pet:
                    User.PetSystemSummoned = pet.Summoned;
                    User.SummonedPetSystemType = pet.Summoned ? pet.PetType : PetSystemType.None;
                    PetSystemDialog.Update();
                    break;
                case S.Rankings ranks:
                    RankingDialog.RecieveRanks(ranks.Listings, ranks.BoardType, ranks.ClassFilter);
                    break;
                // The main switch has already replaced User.PetSystemPets, so Update reads the new
                // list.
                case S.UpdatePetSystemList _:
                    PetSystemDialog.Update();
                    break;
            }
        }
    }
}
