/*
 * Enums of characters, chat and cards: class (seven, Warrior first, in RequiredClass's order),
 * gender, the actions a map object plays, the kind of a chat line, and a card's rank in the order
 * of the card images (Ace first). All are stored as bytes.
 */
public enum MirClass : byte
{
    Warrior = 0,
    Wizard,
    Taoist,
    Assassin,
    Archer,
    Necromancer,
    Monk,
}

public enum MirGender : byte
{
    Male = 0,
    Female,
}

public enum MirAction : byte
{
    Standing = 0,
    Move,
    Run,
    Jump,
    Stance,
    Stance2,
    MountWalking,
    MountRunning,
}

public enum ChatType : byte
{
    Normal = 0,
    System,
}

public enum Value : byte
{
    Ace = 0,
    Two,
    Three,
    Four,
    Five,
    Six,
    Seven,
    Eight,
    Nine,
    Ten,
    Jack,
    Queen,
    King,
}
