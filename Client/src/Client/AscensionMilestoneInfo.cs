/*
 * The six ascension milestones (AscensionMilestone): even ones give a title, odd ones an aura,
 * except the level 100 one, which unlocks emojis in chat. Each unlocks at the level the server's
 * config gives, or at the level its name gives (50, 100 ... 300) where the config gives none.
 * A milestone's bit in the user's claimed mask is set once it is claimed.
 */
using System;

namespace Client
{
    public static class AscensionMilestoneInfo
    {
        private const int EmojiMilestone = (int)AscensionMilestone.Aura100;

        public static TimeSpan SummonCooldown => TimeSpan.FromHours(AscensionConfigRuntime.Active.SummonCooldownHours);

        public static uint GetUnlockLevel(int index)
        {
            uint level = AscensionConfigRuntime.Active.MilestoneUnlockLevels[index];
            return level != 0 ? level : (uint)(index + 1) * 50;
        }

        public static bool IsTitleMilestone(int index) => index % 2 == 0;

        public static bool IsAuraMilestone(int index) => index % 2 == 1;

        public static bool IsEmojiUnlockMilestone(int index) => index == EmojiMilestone;

        public static bool HasEmojiChatUnlocked(byte claimed) => (claimed & (1 << EmojiMilestone)) != 0;
    }
}
