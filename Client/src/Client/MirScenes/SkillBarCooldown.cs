/*
 * Works out when a skill-bar spell's cooldown ends, on the CMain.Time clock in milliseconds. It
 * takes the later of two candidates: the expiry of a buff tied to the spell, and the spell's last
 * cast time plus its fire-speed-adjusted delay. GetRemaining turns that end time into milliseconds
 * left. The only shared state is the two read-only static lookup tables, so calls can come in any
 * order.
 */
using System.Collections.Generic;

namespace Client.MirScenes
{
    internal static class SkillBarCooldown
    {
        /// <summary>
        /// Spells here never get a cast-delay cooldown. None of them is in DebuffCooldowns either,
        /// so their end time is always 0.
        /// </summary>
        private static readonly HashSet<Spell> ToggleSpells = new HashSet<Spell>
        {
            Spell.FatalSword,
            Spell.Slaying,
            Spell.SwiftBlade,
            Spell.Defiance,
            Spell.LionRoar,
            Spell.CrossHalfMoon,
            Spell.DemonSwarm
        };

        /// <summary>
        /// Maps each spell to the buff type whose expiry marks its cooldown. Several spells share
        /// one type: FireBall, Repulsion, ElectricShock and MagicShield all read the Fireball buff,
        /// so that one buff sets the end time for all four.
        /// </summary>
        private static readonly Dictionary<Spell, BuffType> DebuffCooldowns = new Dictionary<Spell, BuffType>
        {
            {Spell.FireBall, BuffType.Fireball},
            {Spell.Repulsion, BuffType.Fireball},
            {Spell.ElectricShock, BuffType.Fireball},
            {Spell.MagicShield, BuffType.Fireball},
            {Spell.Teleportation, BuffType.Teleport},
            {Spell.EnergyRepulsor, BuffType.Repulsion},
            {Spell.DragonRepulse, BuffType.DragonRepulseCD},
            {Spell.Healing, BuffType.Healing},
            {Spell.MonsterHealingSpell, BuffType.MonHealing},
            {Spell.Resilience, BuffType.Resilience},
            {Spell.FrostCrunch, BuffType.Frost},
            {Spell.ElementalStorm, BuffType.ElementalStorm},
            {Spell.KillingSpell, BuffType.Rake},
            {Spell.Hemorrhage, BuffType.Rake},
            {Spell.Assassination, BuffType.Assassination},
            {Spell.Focus, BuffType.FocusCD},
            {Spell.ElementalSuperiority, BuffType.ElementSuperiorityCD},
            {Spell.Teleport, BuffType.TeleportStone},
            {Spell.Poisoning, BuffType.Curse},
            {Spell.BigPoison, BuffType.Curse},
            {Spell.Plague, BuffType.PlagueCD},
            {Spell.PoisonField, BuffType.PoisonField},
            {Spell.EarthQuake, BuffType.Earthquake},
            {Spell.FireBang, BuffType.FireBang},
            {Spell.FireWall, BuffType.Firewall},
            {Spell.Blizzard, BuffType.Blizzard},
            {Spell.MagicBooster, BuffType.MagicBooster},
            {Spell.MeteorStrike, BuffType.Meteorstrike},
            {Spell.ThunderStrike, BuffType.ThunderStrike},
            {Spell.GustBlast, BuffType.GustBlast},
            {Spell.SoulShield, BuffType.SoulShield},
            {Spell.BattleCry, BuffType.BattleCry},
            {Spell.Stonetrap, BuffType.Stonetrap},
            {Spell.RedOrbOfCowardice, BuffType.OrbsOfCowardice},
            {Spell.BlueOrbOfRedemption, BuffType.OrbsOfRedemption},
            {Spell.GreenOrbOfEternality, BuffType.OrbsOfEternality},
            {Spell.OrbOfDecay, BuffType.OrbsOfDecay},
            {Spell.DispellUndead, BuffType.DispellUndead},
            {Spell.LightTorch, BuffType.FormTorch},
            {Spell.Restoration, BuffType.Restoration},
            {Spell.SlashingBurst, BuffType.SlashingBurstCD},
            {Spell.UltimateEnhancer, BuffType.UltimateEnhancer},
            {Spell.EnergyShield, BuffType.EnergyShield},
            {Spell.PillarOfFire, BuffType.PillarOfFire},
            {Spell.AscensionOfFlame, BuffType.AscensionOfFlame},
            {Spell.NapalmEmbers, BuffType.NapalmEmbers},
            {Spell.ProtectionField, BuffType.ProtectionField},
            {Spell.Rage, BuffType.Rage},
            {Spell.CounterAttack, BuffType.CounterAttack},
            {Spell.Infestation, BuffType.InfestationCD},
            {Spell.HealingCircle, BuffType.HealingCircle},
            {Spell.PetEnhancer, BuffType.PetEnhancer},
            {Spell.KingsAura, BuffType.KingsAura}
        };

        /// <summary>
        /// Turns a buff into an end time on the CMain.Time clock, where 0 means no cooldown from
        /// this buff.
        /// </summary>
        private static long GetDebuffCooldownEnd(Buff debuff)
        {
            // Ascension repair cooldowns are skipped so they don't mask
            // the skill's own cooldown on the skill bar.
            if (debuff.Type == BuffType.AscensionRepairCD || debuff.Type == BuffType.AscensionPotionCD) return 0;

            if (debuff.IsRealTime)
            {
                // Real-time buffs carry a wall-clock deadline, so the time left is added to
                // CMain.Time. For example, a deadline 1500 ms away with CMain.Time at 10000 gives
                // 11500.
                var remaining = (long)(debuff.RealTime - System.DateTime.Now).TotalMilliseconds;
                // A deadline already passed gives 0 rather than a time in the past.
                return remaining > 0 ? CMain.Time + remaining : 0;
            }

            // Non-real-time buffs return Expire as is, and GetRemaining compares it directly with
            // CMain.Time.
            return debuff.Expire;
        }

        public static long GetCooldownEndTime(ClientMagic magic, IList<Buff> debuffs)
        {
            // A null magic counts as having no cooldown.
            if (magic == null) return 0;

            long debuffEnd = 0;
            BuffType cd;
            // A spell missing from the table, or a null list, leaves debuffEnd at 0. Only the
            // first buff of the matching type is read.
            if (DebuffCooldowns.TryGetValue(magic.Spell, out cd) && debuffs != null)
            {
                for (var i = 0; i < debuffs.Count; i++)
                {
                    if (debuffs[i].Type != cd) continue;
                    debuffEnd = GetDebuffCooldownEnd(debuffs[i]);
                    break;
                }
            }

            long localEnd = 0;
            // This needs a recorded cast and a positive delay. For example, CastTime 5000 with an
            // adjusted delay of 2000 gives 7000.
            if (!ToggleSpells.Contains(magic.Spell) && magic.CastTime > 0 && magic.Delay > 0)
                localEnd = magic.CastTime + GameScene.ApplyMagicFireSpeed(magic.Delay);

            // The later end wins, so a long buff cooldown is not hidden by a short cast delay. If
            // both are 0, the result is 0.
            return localEnd > debuffEnd ? localEnd : debuffEnd;
        }

        public static long GetRemaining(ClientMagic magic, IList<Buff> debuffs)
        {
            var end = GetCooldownEndTime(magic, debuffs);
            // For example, an end of 7000 at CMain.Time 6200 leaves 800. Once the time passes the
            // end, the result stays at 0 and never goes negative.
            return end > CMain.Time ? end - CMain.Time : 0;
        }
    }
}
