/*
 * Declares two byte-sized enums with explicit numbering, each starting at None = 0: stat upgrade
 * kinds and trade professions.
 */
using System.Reflection;

public enum StatUpgradeType : byte
{
    None = 0,
    DC = 1,
    MC = 2,
    SC = 3,
    AC = 4,
    AMC = 5,
    AttackSpeed = 6,
    Accuracy = 7,
    Agility = 8,
    Durability = 9,
    Luck = 10
}

[Obfuscation(Exclude = true)]
public enum TradeProfessionType : byte
{
    None = 0,
    Blacksmithing = 1,
    Alchemy = 2,
    JewelCrafting = 3,
    Enchanting = 4,
    Herbalism = 5,
    ShardCrafting = 6,
    SoulbindCrafting = 7,
    ReforgeCrafting = 8
}
