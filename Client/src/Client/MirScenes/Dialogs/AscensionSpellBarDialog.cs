/*
 * Shows a fixed background image with two vertically stacked summon buttons. Each slot appears
 * only when its talent (index 6 plus the slot) has a rank at or above the configured cap. Process
 * keeps no timer of its own: each call shows or hides the slots, grays out buttons on cooldown and
 * overlays the remaining time, and hides the whole bar when no slot is unlocked or there is no
 * user. A click checks the unlock again, then any active summon, then the cooldown, reporting
 * blocks in system chat, and otherwise queues a summon request carrying the slot number.
 * AscensionSummonCooldown works out each slot's remaining cooldown from the user's last summon
 * time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using Client.MirObjects;
using Client.MirSounds;
using C = ClientPackets;

namespace Client.MirScenes.Dialogs
{
    public sealed class AscensionSpellBarDialog : MirImageControl
    {
        /// <summary>
        /// IconIndex, PressedIconIndex, SlotHints and SlotNames are indexed by slot and must each
        /// hold SlotCount entries.
        /// </summary>
        public const int SlotCount = 2;
        public const int SlotSize = 36;
        public const int SlotStrideY = 41;
        /// <summary>
        /// A slot's top is TopInset + slot * SlotStrideY: slot 0 at 54 and slot 1 at 95, which
        /// leaves a 5-pixel gap between the 36-pixel slots.
        /// </summary>
        public const int TopInset = 54;
        public const int LeftInset = 6;

        private static readonly int[] IconIndex = { 272, 274 };
        private static readonly int[] PressedIconIndex = { 273, 275 };
        private static readonly string[] SlotHints =
        {
            "Summon RepairTravel\nLasts 2 minutes\n1 hour cooldown",
            "Summon PotionTravel\nLasts 2 minutes\n1 hour cooldown"
        };

        private static readonly string[] SlotNames = { "RepairTravel", "PotionTravel" };

        public readonly MirButton[] Slots = new MirButton[SlotCount];
        public readonly MirLabel[] CooldownLabels = new MirLabel[SlotCount];

        public AscensionSpellBarDialog()
        {
            Index = 993;
            Library = Libraries.Prguse3;
            DrawImage = true;
            Movable = false;
            Sort = true;
            NotControl = false;
            Visible = true;

            for (int i = 0; i < SlotCount; i++)
            {
                // A for-loop variable is shared by every iteration, so the click lambda captures
                // this per-iteration copy to get its own slot number.
                int slot = i;
                Slots[i] = new MirButton
                {
                    Index = IconIndex[i],
                    HoverIndex = IconIndex[i],
                    PressedIndex = PressedIconIndex[i],
                    Library = Libraries.MagIcon3,
                    Parent = this,
                    Location = new Point(LeftInset, TopInset + i * SlotStrideY),
                    Sound = SoundList.ButtonA,
                    Hint = SlotHints[i]
                };
                Slots[i].Click += (o, e) => OnSlotClicked(slot);

                // Sits exactly over its button and starts hidden; Process shows it only while that
                // slot is cooling down.
                CooldownLabels[i] = new MirLabel
                {
                    Parent = this,
                    Location = new Point(LeftInset, TopInset + i * SlotStrideY),
                    Size = new Size(SlotSize, SlotSize),
                    NotControl = true,
                    Visible = false,
                    Font = new Font(Settings.FontName, 10F, FontStyle.Bold),
                    ForeColour = Color.Cyan,
                    OutLine = true,
                    OutLineColour = Color.Black,
                    Sort = true,
                    DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
                };
            }
        }

        private static void OnSlotClicked(int slot)
        {
            var user = MapObject.User;
            if (user == null) return;

            // Slot 0 maps to talent 6 and slot 1 to talent 7. A null or too-short rank array
            // counts as locked, and a cap of 0 makes any rank count as unlocked.
            int travelTalentIndex = 6 + slot;
            uint cap = AscensionConfigRuntime.Active.GetTalentCap(travelTalentIndex);
            bool talentUnlocked = user.AscensionTalentRanks != null &&
                                  travelTalentIndex < user.AscensionTalentRanks.Length &&
                                  user.AscensionTalentRanks[travelTalentIndex] >= cap;

            // A locked slot ignores the click without any chat message.
            if (!talentUnlocked) return;

            // An end time of 0 means no summon is running. While one is running, both slots are
            // blocked, whichever slot started it.
            if (user.AscensionSummonEndTime != 0 && CMain.Time < user.AscensionSummonEndTime)
            {
                NotifySummonBlocked(slot, "is already being summoned.");
                return;
            }

            long remaining = AscensionSummonCooldown.GetRemaining(slot, user);
            if (remaining > 0)
            {
                NotifySummonBlocked(slot, $"is on cooldown ({FormatCooldownRemaining(remaining)} remaining).");
                return;
            }

            // The slot number is sent as the byte Type.
            Network.Enqueue(new C.StartAscensionSummon { Type = (byte)slot });
        }

        private static void NotifySummonBlocked(int slot, string reason)
        {
            if (GameScene.Scene?.ChatDialog == null) return;
            // A slot outside the name table is reported as "Summon"; without a chat dialog,
            // nothing is reported.
            string name = slot >= 0 && slot < SlotNames.Length ? SlotNames[slot] : "Summon";
            GameScene.Scene.ChatDialog.ReceiveChat($"{name} {reason}", ChatType.System, false, "", 0);
        }

        /// <summary>
        /// Examples: 5,400,000 ms gives "1h 30m", 90,000 ms gives "1m 30s", and 500 ms has 0 whole
        /// seconds, so Max makes it "1s".
        /// </summary>
        private static string FormatCooldownRemaining(long remainingMs)
        {
            if (remainingMs <= 0) return "0s";
            var span = TimeSpan.FromMilliseconds(remainingMs);
            if (span.TotalHours >= 1)
                return $"{(int)span.TotalHours}h {span.Minutes}m";
            if (span.TotalMinutes >= 1)
                return $"{span.Minutes}m {span.Seconds}s";
            return $"{Math.Max(1, span.Seconds)}s";
        }

        public void Process()
        {
            var user = MapObject.User;
            if (user == null)
            {
                Visible = false;
                return;
            }

            bool anyUnlocked = false;
            for (int i = 0; i < SlotCount; i++)
            {
                int travelTalentIndex = 6 + i;
                uint cap = AscensionConfigRuntime.Active.GetTalentCap(travelTalentIndex);
                bool talentUnlocked = user.AscensionTalentRanks != null &&
                                      travelTalentIndex < user.AscensionTalentRanks.Length &&
                                      user.AscensionTalentRanks[travelTalentIndex] >= cap;

                if (Slots[i] != null) Slots[i].Visible = talentUnlocked;
                // Every label is hidden first on each pass, so only slots found on cooldown below
                // show one.
                if (CooldownLabels[i] != null) CooldownLabels[i].Visible = false;
                if (!talentUnlocked) continue;

                anyUnlocked = true;
                long remaining = AscensionSummonCooldown.GetRemaining(i, user);
                if (remaining > 0)
                {
                    // The overlay uses the shared skill-bar formatter; the chat messages use
                    // FormatCooldownRemaining instead.
                    CooldownLabels[i].Text = Functions.FormatSkillBarCooldown(remaining);
                    CooldownLabels[i].Visible = true;
                    // Keeps the countdown drawn above the button it covers.
                    CooldownLabels[i].BringToFront();
                    Slots[i].GrayScale = true;
                }
                else
                {
                    Slots[i].GrayScale = false;
                }
            }

            Visible = anyUnlocked;
        }
    }

    /// <summary>
    /// Per-slot summon cooldown helpers. Slot 0 RepairTravel, Slot 1 PotionTravel.
    /// </summary>
    internal static class AscensionSummonCooldown
    {
        /// <summary>
        /// Returns 0 for a null user or any slot other than 0 or 1. Otherwise it returns the
        /// milliseconds until the last summon time plus SummonCooldown: with a one-hour cooldown
        /// and a summon 20 minutes ago, that is 2,400,000. It uses DateTime.Now, whereas the
        /// active-summon check above compares against CMain.Time.
        /// </summary>
        public static long GetRemaining(int slot, UserObject user)
        {
            if (user == null || slot < 0 || slot > 1) return 0;
            DateTime last = slot == 0
                ? user.LastAscensionRepairSummonTime
                : user.LastAscensionPotionSummonTime;

            DateTime end = last + AscensionMilestoneInfo.SummonCooldown;
            if (DateTime.Now >= end) return 0;
            return (long)(end - DateTime.Now).TotalMilliseconds;
        }
    }
}
