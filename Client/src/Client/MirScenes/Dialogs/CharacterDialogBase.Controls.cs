/*
 * The character window's third part: the controls its constructor builds, the inspected player's
 * level, the skill page's first shown skill, the mount page, and the figure's lookups (the helmet
 * offset, the page image, the archer's armour and the name's place).
 */
using System.Drawing;
using Client.MirControls;
using Client.MirObjects;

namespace Client.MirScenes.Dialogs
{
    public abstract partial class CharacterDialogBase
    {
        public MirImageControl CharacterPage, StatusPage, StatePage, SkillPage, ClassImage, WeaponState;
        public MirAnimatedControl ArmourStateEffect, WeaponStateEffect, ShoulderPadsEffect, WeaponEffect, ArmourEffect, HelmetEffect, NecklaceEffect,
            BraceletREffect, RingREffect, BraceletLEffect, RingLEffect, BootsEffect, BeltEffect, StoneEffect, MedalionEffect, CrystalEffect;
        public MirButton MountButton, CharacterButton, StatusButton, StateButton, SkillButton, CloseButton, NextButton, BackButton;
        public MirLabel NameLabel, GuildLabel, TradeProfessionLabel;
        public MirLabel ACLabel, MACLabel, DCLabel, MCLabel, SCLabel, CritRLabel, CritDLabel, AttkSpdLabel, AccLabel, AgilLabel, LuckLabel,
            LifeStealLabel, ReflectLabel, LevelSLabel, ParagonLv, ExpPLabel, HealthLabel, ManaLabel;
        public MirLabel BagWLabel, WearWLabel, HandWLabel, PoisonResLabel, MagicRLabel, ManaRLabel, HealthRLabel, PoisonRecLabel, PoisonAtkLabel,
            FreezeLabel, PowerLabel, ResilienceLabel, PowerLabeltxt, ResilienceLabeltxt, PlayerKillLabel, MonsterKillLabel, DeathsLabel,
            ProfessionLabel, ValorPointLabel, HonorLabel, ConquestLabel, ExpIncAmountLabel, ExpIncPercentLabel, DropGoldIncPercentLabel, DropRateIncPercentLabel;
        public MirItemCell[] Grid;
        public MagicButton[] Magics;
        public int StartIndex;
        public ushort InspectLevel;
        private MountDialog _mountDialog;

        private MountDialog mountDialog => _mountDialog ?? (_mountDialog = new MountDialog(this));

        /// <summary>The helmet sprite sits on the page's anchor for every class and gender.</summary>
        private static Point GetCharacterPageHelmetOffset(MirClass job, MirGender gender)
        {
            return Point.Empty;
        }

        /// <summary>The figure page's image: the one the constructor sets, whatever the class, gender or archer armour.</summary>
        private static int GetCharacterPageBodyIndex(MirClass job, MirGender gender, ItemInfo attachment)
        {
            return 1972;
        }

        private static ItemInfo ResolveArcherArmourForCharacterPage(UserItem armour, ushort level, MirClass job)
        {
            return Functions.GetRealItem(armour.Info, level, job, GameScene.ItemInfoList);
        }

        /// <summary>Centres a name of textLength characters (about 6 px each) on a dialog width wide.</summary>
        private static int GetCharacterNameLocationX(int width, int textLength)
        {
            return (width - textLength * 6) / 2;
        }
    }

    /// <summary>
    /// The character window's mount page: the worn mount's name where the figure page was. Show
    /// says whether there is a mount to show.
    /// </summary>
    public sealed class MountDialog : MirLabel
    {
        public MountDialog(MirControl parent)
        {
            Parent = parent;
            Location = new Point(70, 100);
            Size = new Size(200, 40);
            ForeColour = Color.Gold;
            Visible = false;
        }

        public bool Show()
        {
            UserItem mount = MapObject.User.Equipment[(int)EquipmentSlot.Mount];
            if (mount?.Info == null) return false;
            Text = mount.FriendlyName;
            Visible = true;
            return true;
        }
    }
}
