/*
 * The game scene: what the player sees once in the game. It starts when the server sends the
 * user's information. Scene is the running scene, and the statics hold the state the dialogs read:
 * the user, gold and the currencies with their weekly values, item infos, achievements, season
 * and instance lists. Each frame it runs every dialog's Process; each server packet goes to the
 * state it changes and then to the dialogs that take it. The dialogs of each area are created, run
 * and fed in that area's part of this class: GameScene.Hud.cs, GameScene.Progress.cs,
 * GameScene.Instances.cs and GameScene.Professions.cs.
 */
using System.Collections.Generic;
using System.Drawing;
using Client.MirControls;
using Client.MirObjects;
using S = ServerPackets;

namespace Client.MirScenes
{
    public sealed partial class GameScene : MirScene
    {
        private const long OutputMessageTime = 5000;

        public static GameScene Scene;
        public static UserObject User => MapObject.User;

        public static uint Gold, Credit, Honor, Conquest, Valor, Profession;
        public static uint HonorWeeklyValue, HonorMaxWeeklyValue, ConquestWeeklyValue, ConquestMaxWeeklyValue,
            ValorPointWeeklyValue, ValorMaxWeeklyValue, ProfessionWeeklyValue, ProfessionMaxWeeklyValue;
        public static bool PickedUpGold;
        public static UserItem HoverItem;
        public static long InspectTime;
        public static List<ItemInfo> ItemInfoList = new List<ItemInfo>();
        public static List<MapInstanceItem> MapInstances = new List<MapInstanceItem>();
        public static List<ClientAchievementRow> AchievementRows = new List<ClientAchievementRow>();
        public static int TotalAchievementPoints;
        public static uint PlayerKills, Deaths, MonsterKills, SeasonLevel, SeasonPercentage, PVPRating;

        public MapControl MapControl = new MapControl();
        public List<Buff> Debuffs = new List<Buff>();
        private readonly List<KeyValuePair<long, MirLabel>> OutputLines = new List<KeyValuePair<long, MirLabel>>();

        public GameScene()
        {
            Scene = this;
            CreateHudDialogs();
            CreateProgressDialogs();
            CreateInstancesDialogs();
            CreateProfessionsDialogs();
        }

        partial void CreateHudDialogs();
        partial void CreateProgressDialogs();
        partial void CreateInstancesDialogs();
        partial void CreateProfessionsDialogs();

        partial void ProcessHudDialogs();
        partial void ProcessProgressDialogs();
        partial void ProcessInstancesDialogs();
        partial void ProcessProfessionsDialogs();

        partial void ProcessHudPacket(Packet p);
        partial void ProcessProgressPacket(Packet p);
        partial void ProcessInstancesPacket(Packet p);
        partial void ProcessProfessionsPacket(Packet p);

        public override void Process()
        {
            while (OutputLines.Count > 0 && OutputLines[0].Key <= CMain.Time)
            {
                OutputLines[0].Value.Dispose();
                OutputLines.RemoveAt(0);
            }
            for (int i = 0; i < OutputLines.Count; i++)
                OutputLines[i].Value.Location = new Point(10, 10 + i * 15);

            ProcessHudDialogs();
            ProcessProgressDialogs();
            ProcessInstancesDialogs();
            ProcessProfessionsDialogs();
        }

        /// <summary>
        /// Hands the packet first to the state it changes, then to each area's dialogs.
        /// </summary>
        public override void ProcessPacket(Packet p)
        {
            switch (p)
            {
                case S.UserInformation info:
                    MapObject.User = new UserObject(info);
                    foreach (UserItem[] grid in new[] { User.Inventory, User.Equipment, User.QuestInventory, User.ProfessionInventory })
                        foreach (UserItem item in grid) Bind(item);
                    Gold = info.Gold;
                    Credit = info.Credit;
                    Honor = info.Honor;
                    Conquest = info.Conquest;
                    Valor = info.Valor;
                    Profession = info.Profession;
                    HonorWeeklyValue = info.HonorWeeklyValue;
                    HonorMaxWeeklyValue = info.HonorMaxWeeklyValue;
                    ConquestWeeklyValue = info.ConquestWeeklyValue;
                    ConquestMaxWeeklyValue = info.ConquestMaxWeeklyValue;
                    ValorPointWeeklyValue = info.ValorPointWeeklyValue;
                    ValorMaxWeeklyValue = info.ValorMaxWeeklyValue;
                    ProfessionWeeklyValue = info.ProfessionWeeklyValue;
                    ProfessionMaxWeeklyValue = info.ProfessionMaxWeeklyValue;
                    PlayerKills = info.PlayerKills;
                    Deaths = info.Deaths;
                    MonsterKills = info.MonsterKills;
                    SeasonLevel = info.SeasonLevel;
                    SeasonPercentage = info.SeasonPercentage;
                    PVPRating = info.PVPRating;
                    break;
                case S.InSafeArea safe:
                    User.InSafeZone = safe.Safe;
                    break;
                case S.AscensionConfig config:
                    UserObject.AscensionUnlockLevel = config.UnlockLevel;
                    break;
                case S.AscensionUpdate ascension:
                    User.AscensionLevel = ascension.AscensionLevel;
                    User.AscensionExperience = ascension.AscensionExperience;
                    User.AscensionMaxExperience = ascension.AscensionMaxExperience;
                    User.AscensionPoints = ascension.AscensionPoints;
                    User.AscensionTalentRanks = ascension.TalentRanks;
                    User.LastAscensionResetTime = ascension.LastAscensionResetTime;
                    User.AscensionMilestonesClaimed = ascension.AscensionMilestonesClaimed;
                    User.LastAscensionRepairSummonTime = ascension.LastAscensionRepairSummonTime;
                    User.LastAscensionPotionSummonTime = ascension.LastAscensionPotionSummonTime;
                    break;
                case S.AscensionSummonState summon:
                    User.AscensionSummonEndTime = summon.State != 0 ? CMain.Time + summon.DurationMs : 0;
                    break;
                case S.ParagonUpdate paragon:
                    User.Paragon = paragon.Paragon;
                    User.ParagonLevel = paragon.ParagonLevel;
                    break;
                case S.ParagonAttributesMax max:
                    User.ParagonMaxAttributes = max.MaxAttributes;
                    break;
                case S.UpdatePetSystemList pets:
                    User.PetSystemPets = pets.Pets;
                    break;
                case S.MapInstanceInfo instances:
                    MapInstances = instances.Instances;
                    break;
                case S.UnlockedTitlesList titles:
                    User.UnlockedTitles = new List<byte>(titles.UnlockedTitleIds);
                    User.TitleIndex = titles.EquippedTitle;
                    break;
            }

            ProcessHudPacket(p);
            ProcessProgressPacket(p);
            ProcessInstancesPacket(p);
            ProcessProfessionsPacket(p);
        }

        /// <summary>
        /// Shows a line of text at the top left for a few seconds, errors in red and warnings in
        /// yellow; newer lines go below older ones.
        /// </summary>
        public void OutputMessage(string message, OutputMessageType type)
        {
            OutputLines.Add(new KeyValuePair<long, MirLabel>(CMain.Time + OutputMessageTime, new MirLabel
            {
                Parent = this,
                AutoSize = true,
                NotControl = true,
                Text = message,
                ForeColour = type == OutputMessageType.Error ? Color.Red : type == OutputMessageType.Warning ? Color.Yellow : Color.White,
            }));
        }

        /// <summary>
        /// Gives an item, and the shards in its sockets, the info the server sent for its index;
        /// an index the server sent no info for leaves Info null.
        /// </summary>
        public static void Bind(UserItem item)
        {
            if (item == null) return;
            item.Info = ItemInfoList.Find(info => info.Index == item.ItemIndex);
            foreach (ItemSocket socket in item.ItemSockets) Bind(socket?.EquippedShard);
        }

        /// <summary>
        /// A spell's cooldown after the user's casting speed. The user carries no casting-speed
        /// stat, so it is the spell's own delay.
        /// </summary>
        public static long ApplyMagicFireSpeed(long delay)
        {
            return delay;
        }

        public void QuitGame()
        {
            Program.Form.Close();
        }
    }
}
