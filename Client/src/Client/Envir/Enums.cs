/*
 * Fixes the numeric values that the client and the game server have to agree on: two independent
 * tables of message codes, one for each direction, plus the fixed categories the rest of the
 * client works with, such as spells, visual effects, poison bits, quest states, pet modes, class
 * and gender masks and guild rank rights. Nothing here holds state or runs code. Because these
 * numbers are the codes exchanged with the server, a member's number, not its name, is what has to
 * stay stable. Some enums spell out every value by hand, while others let the compiler number
 * members in order. Which of the two an enum uses decides what happens to existing codes when a
 * member is added.
 */
global using Client.Envir;
using System;
using System.Reflection;

namespace Client.Envir
{
    #region Action
    /// <summary>
    /// Codes for messages coming from the server, held in a 16-bit signed short, so the largest
    /// usable code is 0x7FFF. Every member carries an explicit value, so members can be regrouped
    /// in source without changing any code. A new member must take a code no other member uses,
    /// because the compiler accepts two enum names with the same value without any warning.
    /// </summary>
    public enum ServerPacketIds : short
    {
        /// <summary>
        /// Numbering here is independent of ClientPacketIds, so the same name can carry different
        /// codes in each direction. For example, Disconnect is 0x00 here but 0x01 there, and Login
        /// is 0x06 here but 0x05 there.
        /// </summary>
        Disconnect = 0x00,
        LoginBanned = 0x01,
        KeepAlive = 0x02,

        NewAccount = 0x03,
        ChangePassword = 0x04,
        ChangePasswordBanned = 0x05,

        Login = 0x06,
        LoginSuccess = 0x07,

        NewCharacter = 0x08,
        NewCharacterSuccess = 0x09,
        DeleteCharacter = 0x0A,
        DeleteCharacterSuccess = 0x0B,

        StartGame = 0x0C,
        StartGameBanned = 0x0D,
        StartGameDelay = 0x0E,

        MapInformation = 0x0F,

        UserInformation = 0x10,

        LogOutFailed = 0x11,

        UserLocation = 0x12,

        ObjectPlayer = 0x13,
        ObjectRemove = 0x14,

        /// <summary>
        /// The codes jump from 0x14 to 0x37 here, leaving 0x15 through 0x36 unassigned. A number in
        /// that range cast to ServerPacketIds still gives a value, but it matches no named member,
        /// so Enum.IsDefined returns false for it.
        /// </summary>
        ObjectTurn = 0x37,
        ObjectWalk = 0x38,
        ObjectRun = 0x39,

        /// <summary>
        /// ClientVersion is 0x3A in this table, while the same name opens ClientPacketIds at 0x00.
        /// </summary>
        ClientVersion = 0x3A,

        Chat = 0x3B,
        ObjectChat = 0x3C,

        NewItemInfo = 0x3D,
        MoveItem = 0x3E,
        EquipItem = 0x3F,
        MergeItem = 0x40,
        RemoveItem = 0x41,
        RemoveSlotItem = 0x42,
        TakeBackItem = 0x43,
        StoreItem = 0x44,

        SplitItem = 0x45,
        SplitItem1 = 0x46,

        //Item Storage
        DepositRefineItem = 0x47,
        RetrieveRefineItem = 0x48,
        RefineCancel = 0x49,
        RefineItem = 0x4A,

        DepositTradeItem = 0x4B,
        RetrieveTradeItem = 0x4C,

        UseItem = 0x4D,
        DropItem = 0x4E,

        Connected = 0x4F,
        PlayerUpdate = 0x50,
        PlayerInspect = 0x51,

        LogOutSuccess = 0x52,
        TimeOfDay = 0x53,

        ChangeAMode = 0x54,
        /// <summary>
        /// Another jump: after ChangeAMode at 0x54 the next code is 0xF5, so 0x55 through 0xF4 are
        /// unused here. The matching ChangePMode in ClientPacketIds is 0x73.
        /// </summary>
        ChangePMode = 0xF5,

        ObjectItem = 0xF6,
        ObjectGold = 0xF7,
        GainedItem = 0xF8,
        GainedGold = 0xF9,

        LoseGold = 0xFA,

        GainedCredit = 0xFB,
        LoseCredit = 0xFC,
        GainedBounty = 0xFD,
        LoseBounty = 0xFE,


        /// <summary>
        /// ObjectMonster takes 0xFF, the last one-byte value, and ObjectAttack continues at 0x100.
        /// From here on the codes no longer fit in a byte, which is why the underlying type is
        /// short.
        /// </summary>
        ObjectMonster = 0xFF,
        ObjectAttack = 0x100,
        Struck = 0x101,
        ObjectStruck = 0x102,
        DamageIndicator = 0x103,
        DuraChanged = 0x104,
        HealthChanged = 0x105,
        DeleteItem = 0x106,
        Death = 0x107,
        ObjectDied = 0x108,
        ColourChanged = 0x109,
        ObjectColourChanged = 0x10A,
        ObjectGuildNameChanged = 0x10B,

        GainExperience = 0x10C,
        LevelChanged = 0x10D,

        ObjectLeveled = 0x10E,
        ObjectHarvest = 0x10F,

        ObjectHarvested = 0x110,
        ObjectNpc = 0x111,
        NPCResponse = 0x112,

        ObjectHide = 0x113,
        ObjectShow = 0x114,

        Poisoned = 0x115,
        ObjectPoisoned = 0x116,

        MapChanged = 0x117,
        ObjectTeleportOut = 0x118,
        ObjectTeleportIn = 0x119,

        TeleportIn = 0x11A,
        NPCGoods = 0x11B,
        NPCSell = 0x11C,
        NPCRepair = 0x11D,
        NPCSRepair = 0x11E,
        NPCRefine = 0x11F,
        NPCCheckRefine = 0x120,
        NPCCollectRefine = 0x121,
        NPCReplaceWedRing = 0x122,
        NPCStorage = 0x123,
        SellItem = 0x124,
        RepairItem = 0x125,
        ItemRepaired = 0x126,

        NewMagic = 0x127,
        RemoveMagic = 0x128,
        MagicLeveled = 0x129,
        Magic = 0x12A,
        MagicDelay = 0x12B,
        MagicCast = 0x12C,

        ObjectMagic = 0x12D,
        ObjectEffect = 0x12E,
        RangeAttack = 0x12F,
        Pushed = 0x130,
        ObjectPushed = 0x131,
        ObjectPulled = 0x132,

        ObjectName = 0x133,

        UserStorage = 0x134,

        SwitchGroup = 0x135,

        DeleteGroup = 0x136,
        DeleteMember = 0x137,

        GroupInvite = 0x138,
        AddMember = 0x139,
        UpdateMember = 0x13A,

        Revived = 0x13B,
        ObjectRevived = 0x13C,

        SpellToggle = 0x13D,

        ObjectHealth = 0x13E,

        MapEffect = 0x13F,

        ObjectRangeAttack = 0x140,

        AddBuff = 0x141,
        RemoveBuff = 0x142,
        RemoveDebuff = 0x143,
        ObjectHidden = 0x144,

        RefreshItem = 0x145,
        ObjectSpell = 0x146,

        UserDash = 0x147,
        ObjectDash = 0x148,
        UserDashFail = 0x149,
        ObjectDashFail = 0x14A,

        NPCConsign = 0x14B,
        NPCMarket = 0x14C,
        NPCMarketPage = 0x14D,

        ConsignItem = 0x14E,

        MarketFail = 0x14F,
        MarketSuccess = 0x150,

        ObjectSitDown = 0x151,

        InTrapRock = 0x152,

        BaseStatsInfo = 0x153,

        UserName = 0x154,
        ChatItemStats = 0x155,

        GuildNoticeChange = 0x156,
        GuildMemberChange = 0x157,
        GuildStatus = 0x158,
        GuildInvite = 0x159,
        GuildExpGain = 0x15A,
        GuildNameRequest = 0x15B,

        GuildStorageGoldChange = 0x15C,
        GuildStorageItemChange = 0x15D,
        GuildStorageList = 0x15E,

        GuildRequestWar = 0x15F,

        DefaultNPC = 0x160,
        NPCUpdate = 0x161,

        MarriageRequest = 0x162,
        DivorceRequest = 0x163,

        MentorRequest = 0x164,

        TradeRequest = 0x165,
        TradeAccept = 0x166,

        TradeGold = 0x167,
        TradeItem = 0x168,

        TradeConfirm = 0x169,
        TradeCancel = 0x16A,

        MountUpdate = 0x16B,
        EquipSlotItem = 0x16C,
        FishingUpdate = 0x16D,

        ChangeQuest = 0x16E,
        CompleteQuest = 0x16F,
        ShareQuest = 0x170,

        NewQuestInfo = 0x171,
        GainedQuestItem = 0x172,
        DeleteQuestItem = 0x173,

        CancelReincarnation = 0x174,
        RequestReincarnation = 0x175,

        UserBackStep = 0x176,
        ObjectBackStep = 0x177,

        UserDashAttack = 0x178,
        ObjectDashAttack = 0x179,
        UserAttackMove = 0x17A,

        CombineItem = 0x17B,
        ItemUpgraded = 0x17C,

        /// <summary>
        /// Codes jump from 0x17C (ItemUpgraded) straight to 0x22C, leaving 0x17D through 0x22B
        /// unassigned in this enum.
        /// </summary>
        SetConcentration = 0x22C,
        SetObjectConcentration = 0x22D,
        SetElemental = 0x22E,
        SetObjectElemental = 0x22F,

        RemoveDelayedExplosion = 0x230,
        RemoveDelayedBomb = 0x231,

        ObjectDeco = 0x232,
        ObjectSneaking = 0x233,

        ObjectLevelEffects = 0x234,
        SetBindingShot = 0x235,
        SendOutputMessage = 0x236,
        NPCAwakening = 0x237,
        NPCDisassemble = 0x238,
        NPCDowngrade = 0x239,
        NPCReset = 0x23A,
        AwakeningNeedMaterials = 0x23B,
        AwakeningLockedItem = 0x23C,
        Awakening = 0x23D,

        ReceiveMail = 0x23E,
        MailLockedItem = 0x23F,
        MailSendRequest = 0x240,
        MailSent = 0x241,
        ParcelCollected = 0x242,
        MailCost = 0x243,

        ResizeInventory = 0x244,
        ResizeStorage = 0x245,

        NewIntelligentCreature = 0x246,
        UpdateIntelligentCreatureList = 0x247,
        IntelligentCreatureEnableRename = 0x248,
        IntelligentCreaturePickup = 0x249,
        NPCPearlGoods = 0x24A,

        Title = 0x24B,

        TransformUpdate = 0x24C,

        FriendUpdate = 0x24D,
        NewRank = 0x24E,
        SetVIP = 0x24F,
        LoverUpdate = 0x250,
        MentorUpdate = 0x251,

        GuildBuffList = 0x252,

        NPCRequestInput = 0x253,
        GameShopInfo = 0x254,
        GameShopStock = 0x255,
        BountyShopInfo = 0x256,
        BountyShopStock = 0x257,
        Rankings = 0x258,
        Opendoor = 0x259,

        JoinGame = 0x25A,

        CraftingInfoPacket = 0x25B,
        SendCraftingState = 0x25C,

        UpdateItemInfo = 0x25D,
        RequestItemStats = 0x25E,
        RequestItemStatsFailed = 0x25F,

        ProcessList = 0x260,

        GetMapInstanceInfo = 0x261,

        GainedProfession = 0x262,
        LostProfession = 0x263,
        GainedValorPoint = 0x264,
        LostValorPoint = 0x265,
        GainedHonor = 0x266,
        LostHonor = 0x267,
        GainedConquest = 0x268,
        LostConquest = 0x269,


        DarkChainsFail = 0x26A,

        PlayerInQueue = 0x26B,
        CancelPlayerQueue = 0x26C,
        RespawnTime = 0x26D,
        RespawnTimeRemoval = 0x26E,

        ParagonAttributesMax = 0x26F,
        ParagonUpdate = 0x270,
        GroupLootNotification = 0x271,
        RemoveGroupLoot = 0x272,
        RemoveCraftingItems = 0x273,
        ParagonError = 0x274,

        DisenchantItemCallBack = 0x275,
        LoseCurrency = 0x276,
        AllowForceStartInstance = 0x277,

        FailOpenConquestDoor = 0x278,
        ItemSetInfoPacket = 0x279,
        InstanceEnded = 0x27A,
        EnterInstance = 0x27B,

        EquipItemShard = 0x27C,
        MoveSocketShard = 0x27D,
        ShowCombatLogs = 0x27E,

        SafeArea = 0x27F,
        ChangeTaoistPoisonMode = 0x280,
        BlinkLocation = 0x281,

        DailyAwardSytemInfo = 0x282,
        AddGroupScrollItem = 0x283,
        AddScrollNotification = 0x284,
        RemoveScrollNotification = 0x285,
        LeavePublicEvent = 0x286,
        ActivateEvent = 0x287,
        DeactivateEvent = 0x288,
        EnterPublicEvent = 0x289,

        NPCInstanceFinder = 0x28A,

        InstanceStarted = 0x28B,

        InstanceBoardUpdate = 0x28C,

        SeasonDialog = 0x28D,
        NPCRerollStats = 0x28E,

        AdvRankings = 0x28F,
        GoldSeasonPass = 0x290,
        ObjectNewLevelup = 0x291,
        NewLevelChanged = 0x292,
        DailyAwardNPC = 0x293,
        NPCGoodsCurrency = 0x294,
        GuildGetTaxContributions = 0x295,
        SetExp = 0x296,

        HolyCircleFail = 0x297,
        EditCharacter = 0x298,
        EditCharacterSuccess = 0x299,

        NPCItemLeveling = 0x29A,
        NPCItemLevelingSend = 0x29B,
        ItemLeveled = 0x29C,

        ConquestPointsUpdate = 0x29D,
        ConquestPointsEnter = 0x29E,

        NPCPublicGamble = 0x29F,
        GambleRollValue = 0x2A0,
        GroupFinder = 0x2A1,
        GroupFinderPage = 0x2A2,
        GroupFinderRequest = 0x2A3,
        DeleteGroupFinder = 0x2A4,

        ResetItemLevelingSend = 0x2A5,

        ForgeNPC = 0x2A6,
        GainedForgeItem = 0x2A7,
        BountyMobInfo = 0x2A8,

        BountyAchievementInfo = 0x2A9,
        GameFinder = 0x2AA,
        GameFinderPage = 0x2AB,
        PokerGamePacket = 0x2AC,

        PokerGameOutThisRoundPacket = 0x2AD,
        PokerGameDecisionPacket = 0x2AE,
        CheckVS = 0x2AF,
        GainedChips = 0x2B0,
        LoseChips = 0x2B1,
        PlayerCards = 0x2B2,
        PlayerDecision = 0x2B3,

        MilestoneList = 0x2B4,
        MilestoneUpdate = 0x2B5,
        MilestoneRanking = 0x2B6,
        PlayerBounty = 0x2B7,

        TradeProfessionRecipeList = 0x2B8,
        TradeProfessionCraftResult = 0x2B9,
        OpenTradeProfessionStation = 0x2BA,
        ObjectProfessionTable = 0x2BB,
        ProfessionTableSummonState = 0x2BC,
        ProfessionGatherState = 0x2BD,

        NecromancerSouls = 0x2BE,
        AscensionUpdate = 0x2BF,
        AscensionSummonState = 0x2C0,
        RaidCauldronSummonState = 0x2C1,
        NewAscensionAura = 0x2C2,
        AscensionConfig = 0x2C3,
        LiveOpening = 0x2C4,
        MapTransition = 0x2C5,
        MobDisguiseUpdate = 0x2C6,

        //Updated profession items
        GainedProfessionItem = 0x2C7,
        DeleteProfessionItem = 0x2C8,
        TransferItem = 0x2C9,

        //Achievements
        AchievementList = 0x2CA,
        AchievementComplete = 0x2CB,
        AchievementUpdate = 0x2CC,
        TitleAppearanceConfig = 0x2CD,
        UnlockedTitlesList = 0x2CE,

        GraveYardPull = 0x2CF,

        // Professions
        ProfessionTradeRequest = 0x2D0,
        ProfessionTradeAccept = 0x2D1,
        ProfessionTradeStatus = 0x2D2,

        ProfessionSelfRefineOpen = 0x2D3,
        ProfessionSelfRefineStatus = 0x2D4,

        NPCStatUpgrade = 0x2D5,
        StatUpgradeResult = 0x2D6,

        TownDefenseState = 0x2D7,

        NewPetSystemPet = 0x2D8,
        /// <summary>
        /// UpdatePetSystemList at 0x2D9 (729) is the highest server code. Continuing the sequence,
        /// the next free value is 0x2DA, far below the short limit of 0x7FFF.
        /// </summary>
        UpdatePetSystemList = 0x2D9,
    }

    /// <summary>
    /// Codes the client sends to the server, also a 16-bit short. Unlike ServerPacketIds, only the
    /// members up to ChangeObservable carry explicit values. Every later member takes the previous
    /// value plus one, so its code depends only on its position in the list.
    /// </summary>
    public enum ClientPacketIds : short
    {
        /// <summary>
        /// Disconnect is 0x01 here and 0x00 in ServerPacketIds, and Login is 0x05 here and 0x06
        /// there, so a code must always be read against the table for its direction.
        /// </summary>
        ClientVersion = 0x00,
        Disconnect = 0x01,
        KeepAlive = 0x02,

        NewAccount = 0x03,
        ChangePassword = 0x04,

        Login = 0x05,
        NewCharacter = 0x06,
        DeleteCharacter = 0x07,

        StartGame = 0x08,

        Turn = 0x09,
        Walk = 0x0A,
        Run = 0x0B,
        Chat = 0x0C,
        RequestItemInfo = 0x0D, // id, x, y
        MoveItem = 0x0E,
        EquipItem = 0x0F,
        MergeItem = 0x10,
        RemoveItem = 0x11,
        TakeBackItem = 0x12,
        StoreItem = 0x13,

        SplitItem = 0x14,
        SplitItem1 = 0x15,

        //Item Storage
        DepositRefineItem = 0x16,
        RetrieveRefineItem = 0x17,
        RefineCancel = 0x18,
        RefineItem = 0x19,

        DepositTradeItem = 0x1A,
        RetrieveTradeItem = 0x1B,

        UseItem = 0x1C,
        DropItem = 0x1D,

        ToggleGroupRequest = 0x1E,
        DeleteGroup = 0x1F,
        DeleteMember = 0x20,

        GroupInvite = 0x21,
        AddMember = 0x22,

        CallNPC = 0x23,
        BuyItem = 0x24,
        SellItem = 0x25,
        RepairItem = 0x26,
        SRepairItem = 0x27,

        Magic = 0x28,
        SwitchClass = 0x29,

        MountUpdate = 0x2A,

        PurchaseItem = 0x2B,
        QueryMarket = 0x2C,
        BuyItemBack = 0x2D,

        RentItem = 0x2E,
        PaySoldRentingFee = 0x2F,
        AcquireRentingItem = 0x30,

        RetrieveRentedItem = 0x31,
        CancelItemRental = 0x32,
        CancelRentalLock = 0x33,

        ConsignItem = 0x34,
        MarketSearch = 0x35,
        MarketRefresh = 0x36,

        MarketPage = 0x37,

        TradeRequest = 0x38,
        TradeAccept = 0x39,

        TradeGold = 0x3A,
        TradeItem = 0x3B,

        TradeConfirm = 0x3C,
        TradeCancel = 0x3D,

        EquipSlotItem = 0x3E,
        FishingCast = 0x3F,
        FishingChangeAutocast = 0x40,

        AcceptQuest = 0x41,
        FinishQuest = 0x42,
        ShareQuest = 0x43,
        AbandonQuest = 0x44,

        AwakeningNeedMaterials = 0x45,
        AwakeningLockedItem = 0x46,
        Awakening = 0x47,
        ReceiveMail = 0x48,
        MailLockedItem = 0x49,

        MailSendRequest = 0x4A,
        ParcelCollected = 0x4B,

        LockUnlockAwakening = 0x4C,

        MarriageRequest = 0x4D,
        DivorceRequest = 0x4E,

        MentorRequest = 0x4F,
        ResizeInventory = 0x50,
        ResizeStorage = 0x51,

        NewIntelligentCreature = 0x52,
        UpdateIntelligentCreature = 0x53,
        IntelligentCreatureRename = 0x54,
        IntelligentCreaturePickup = 0x55,

        RequestMapInfo = 0x56,

        ReincarnatedRequest = 0x57,
        CancelReincarnation = 0x58,

        RequestGuildInfo = 0x59,
        GuildNameReturn = 0x5A,

        GuildStorageGoldChange = 0x5B,
        GuildStorageItemChange = 0x5C,

        GuildStorageRequest = 0x5D,

        GuildWarRequest = 0x5E,

        GuildBuffListRequest = 0x5F,
        GuildBuffUpdate = 0x60,

        NPCConfirmInput = 0x61,
        NPCSetValueUpdate = 0x62,

        GameShopRequest = 0x63,

        BountyShopRequest = 0x64,
        BountyShopBuy = 0x65,

        RankingsRequest = 0x66,

        TeleportToNPC = 0x67,
        ToggleNPCHighlight = 0x68,

        FriendUpdateRequest = 0x69,
        AddFriend = 0x6A,
        RemoveFriend = 0x6B,
        AddMemo = 0x6C,

        RequestUserName = 0x6D,
        RequestChatItem = 0x6E,

        OpenDoor = 0x6F,
        GetRanking = 0x70,

        Inspect = 0x71,

        ChangeAMode = 0x72,
        ChangePMode = 0x73,

        ChangeTrade = 0x74,
        /// <summary>
        /// ChangeObservable at 0x75 is the last explicit code. From here the compiler counts on:
        /// Fishing is 0x76, AcceptReincarnation 0x77, GameshopBuy 0x78, LogOut 0x79, and so on,
        /// down to PerformStatUpgrade at 0xCC (204).
        /// </summary>
        ChangeObservable = 0x75,

        /// <summary>
        /// Inserting, deleting or reordering any member from here down shifts the code of every
        /// member after it, so the server's table for these messages has to shift in the same way.
        /// Appending after PerformStatUpgrade is the only change that leaves existing codes as they
        /// are; the appended member would take 0xCD.
        /// </summary>
        Fishing,

        AcceptReincarnation,

        GameshopBuy,

        LogOut,
        CraftingState,
        ParagonUse,
        ParagonUnlock,
        ParagonReset,
        GroupLootMode,
        ClearCraftableItems,
        EditGuildNotice,

        EquipSlotShard,
        SocketShard,

        EnchantItem,
        DisenchantItem,
        ChangeTaoistPoisonMode,
        Blink,
        AbortMovement,

        DailyAwardRequest,

        ScrollLockGroup,
        LeacePublicEvent,

        RequestInstances,
        JoinInstance,
        CreateInstance,

        BoardRequest,
        BoardSwitch,
        BoardRestart,

        SeasonDialog,
        RemoveSpell,

        NPCRerollStats,
        GetAdvRankings,
        BuyGoldSeasonPass,
        ActivateLevelup,
        CheckDailyAward,
        GetGuildTaxContributions,
        SetGuildTaxContribution,
        OpenLevelDoor,
        NPCPublicGamble,
        EditCharacter,

        NPCItemLeveling,
        CancelItemLeveling,
        CheckGroupFinder,
        GroupFinderRequest,
        JoinGroupFinder,
        DeleteGroupFinder,
        ResetItemLevelingReceive,
        GamblingRequest,
        ForgeBountyArm,

        BountyMobInfoRequest,
        BountyAchievementInfoRequest,
        OpenGameFinder,
        JoinGameFinder,
        PokerGameGiveDecision,
        PokerGameOutRequest,

        DeleteCharacterRequest,
        MilestoneRequest,
        ExtractItemOn,
        OpenTradeProfessionStation,
        CraftTradeProfessionItem,
        ProfessionPhlebotomy,
        ProfessionSplicing,
        ProfessionPreservation,
        ProfessionAutopsy,
        ConfirmCarrionCauldron,
        DisassembleItem,
        NecromancerOrb,
        SummonProfessionTable,
        SummonAscensionAltar,
        SummonRaidCauldron,
        SpendAscensionPoint,
        LiveOpeningSelections,
        FeedPetFood,
        MapTransitionLoaded,

        ProfessionTradeRequest,
        ProfessionTradeAccept,
        ProfessionTradeCancel,

        ProfessionSelfRefineUpgrade,
        ProfessionSelfRefineAdd,
        ProfessionSelfImbue,
        ProfessionChangeImbue,

        RequestAchievementList,
        CompleteAchievement,
        EditTitleAppearance,
        RequestUnlockedTitlesList,
        DraugrPitRequest,

        NPCStatUpgrade,
        PerformStatUpgrade,
    }

    #endregion
    #region Game

    /// <summary>
    /// Categories of messages shown to the player, numbered by position: Normal is 0, Quest 1,
    /// Guild 2, and so on through Warning at 11. Normal, being 0, is also the default. Because the
    /// numbers are implicit, adding a member anywhere but the end renumbers every member after it.
    /// </summary>
    public enum OutputMessageType : byte
    {
        Normal,
        Quest,
        Guild,
        Gold,
        PetPickup,
        Item,
        GainedLevel,
        Currency,
        LoseCurrency,
        Exp,
        Error,
        Warning,
    }

    /// <summary>
    /// None is 0, so a default or zero-filled value reads as None. DC, MC and SC follow as 1, 2 and
    /// 3.
    /// </summary>
    public enum RefinedValue : byte
    {
        None,
        DC,
        MC,
        SC,
    }

    /// <summary>
    /// Stored as a signed byte, so the range is -128 to 127. Any is 0 and is therefore what a
    /// default value reads as. The colours follow as 1 through 5.
    /// </summary>
    public enum SocketType : sbyte
    {
        Any,
        Red,
        Blue,
        Green,
        Purple,
        Yellow,
    }

    /// <summary>
    /// Guild rank rights as a bit mask: each right owns one bit, and a rank's rights are the OR of
    /// its bits. For example, CanRecruit | CanKick is 0x02 | 0x04 = 0x06. The eight rights fill all
    /// eight bits of the byte, so all rights together is 0xFF, and a ninth right would need a wider
    /// underlying type. There is no zero member, so a rank with no rights is 0, and ToString prints
    /// it as "0".
    /// </summary>
    [Flags]
    [Obfuscation(Exclude = true)]
    public enum RankOptions : byte
    {
        CanChangeRank = 0x01,
        CanRecruit = 0x02,
        CanKick = 0x04,
        CanStoreItem = 0x08,
        CanRetrieveItem = 0x10,
        CanAlterAlliance = 0x20,
        CanChangeNotice = 0x40,
        CanActivateBuff = 0x80
    }

    /// <summary>
    /// Genders as a bit mask with one bit each, Male 0x01 and Female 0x02, so a requirement can
    /// name either one or both.
    /// </summary>
    [Flags]
    [Obfuscation(Exclude = true)]
    public enum RequiredGender : byte
    {
        Male = 0x01,
        Female = 0x02,
        /// <summary>
        /// None is not the empty mask but both bits, 0x01 | 0x02 = 0x03. HasFlag(Male) and
        /// HasFlag(Female) are therefore both true for None, while a mask of 0 has no name and
        /// passes neither bit test.
        /// </summary>
        None = (byte)(Male | Female)
    }

    /// <summary>
    /// Classes as a bit mask, one bit per class from Warrior 0x01 up to Monk 0x40, so a requirement
    /// can accept several classes by OR-ing their bits. The 0x80 bit is unassigned.
    /// </summary>
    [Flags]
    [Obfuscation(Exclude = true)]
    public enum RequiredClass : byte
    {
        Warrior = 0x01,
        Wizard = 0x02,
        Taoist = 0x04,
        Assassin = 0x08,
        Archer = 0x10,
        Necromancer = 0x20,
        Monk = 0x40,
        /// <summary>
        /// WarWizTao is 0x01 | 0x02 | 0x04 = 0x07. WarWizTaoNecro adds Necromancer's 0x20, giving
        /// 0x27.
        /// </summary>
        WarWizTao = Warrior | Wizard | Taoist,
        WarWizTaoNecro = WarWizTao | Necromancer,
        /// <summary>
        /// None is all seven class bits, 0x7F, not zero, so a bit test for any single class
        /// succeeds on it. A class added at 0x80 would not be part of None unless None is extended
        /// to include it.
        /// </summary>
        None = Warrior | Wizard | Taoist | Assassin | Archer | Necromancer | Monk
    }

    /// <summary>
    /// A plain list numbered by position, from Level at 0 to SC at 5, rather than a mask, so its
    /// values are not meant to be OR-ed together.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public enum RequiredType : byte
    {
        Level,
        AC,
        MAC,
        DC,
        MC,
        SC,
    }

    /// <summary>
    /// Numbered by position: Reins 0, Bells 1, Saddle 2, Ribbon 3, Mask 4.
    /// </summary>
    public enum MountSlot : byte
    {
        Reins,
        Bells,
        Saddle,
        Ribbon,
        Mask
    }

    /// <summary>
    /// Values start at 1 and the underlying type is the default int, so the default value 0 of a
    /// FishingState matches no member, and Enum.IsDefined is false for it.
    /// </summary>
    public enum FishingState
    {
        Casting = 1,
        Waiting = 2,
        Floating = 3,
        Landing = 4,

        Fail = 5,
        Success = 6,
        Reeling = 7
    }

    /// <summary>
    /// General is 0 and therefore the default, and the rest follow as 1 through 4 by position.
    /// </summary>
    public enum QuestType : byte
    {
        General,
        Daily,
        Repeatable,
        Story,
        Weekly
    }

    /// <summary>
    /// Add 0, Update 1 and Remove 2 by position, so inserting a state before Remove would change
    /// Remove's number.
    /// </summary>
    public enum QuestState : byte
    {
        Add,
        Update,
        Remove
    }

    /// <summary>
    /// Icon codes are explicit and not consecutive: 4 and 7 through 51 are unassigned. Casting such
    /// a number gives an unnamed value, so stepping through integers does not visit only members.
    /// None at 0 is the default.
    /// </summary>
    public enum QuestIcon : byte
    {
        None = 0,
        QuestionWhite = 1,
        ExclamationYellow = 2,
        QuestionYellow = 3,
        ExclamationBlue = 5,
        QuestionBlue = 6,
        ExclamationGreen = 52,
        QuestionGreen = 53,

    }

    /// <summary>
    /// A struct, so assigning or passing it copies all eleven fields, and a default instance has
    /// null strings and zero numbers. Level is a ushort (0 to 65535), while HP, MaxHP, MP and MaxMP
    /// are uint.
    /// </summary>
    public struct QuestTextVariables
    {
        public string UserName;
        public string AccountName;
        public ushort Level;
        public string Class;
        public string MapFileName;
        public int X;
        public int Y;
        public uint HP;
        public uint MaxHP;
        public uint MP;
        public uint MaxMP;
    }

    /// <summary>
    /// Numbered by position from None at 0, which is also the default, through ProfessionTable at
    /// 8.
    /// </summary>
    public enum ObjectType : byte
    {
        None,
        Player,
        Item,
        Merchant,
        Spell,
        Monster,
        Deco,
        Creature,
        ProfessionTable,
    }

    /// <summary>
    /// Item modes as powers of two on an int, without the Flags attribute. Up to LessDuraLoss
    /// (65536, bit 16) every member is a single bit, so modes can still be OR-ed, for example
    /// Paralize | Teleport = 1 | 2 = 3. None at 0 means no bits set.
    /// </summary>
    public enum SpecialItemMode
    {
        None = 0,

        Paralize = 1,
        Teleport = 2,
        Clearring = 4,
        Protection = 8,
        Revival = 16,
        Muscle = 32,
        Flame = 64,
        Healing = 128,
        Probe = 256,
        Skill = 512,
        NoDuraLoss = 1024,

        NoDuraLossBrace = 2048,
        NoDuraLossNecklaceHelm = 4096,
        NoDuraLossBeltBoot = 8192,
        NoDuraLossArmorWep = 16384,
        NoDuraLossRings = 32768,

        LessDuraLoss = 65536,

        /// <summary>
        /// ThunderEnhance, 69632, is not a new bit: it equals 65536 + 4096, the bits of
        /// LessDuraLoss and NoDuraLossNecklaceHelm together. A value holding both of those
        /// therefore compares equal to ThunderEnhance, and a bit test for either one succeeds on
        /// ThunderEnhance.
        /// </summary>
        ThunderEnhance = 69632,

        /// <summary>
        /// Likewise, 73728 = 65536 + 8192, the bits of LessDuraLoss and NoDuraLossBeltBoot. Because
        /// the enum lacks the Flags attribute, ToString prints a member name for a combination only
        /// when the sum equals a member, as with these two, and otherwise prints the number.
        /// </summary>
        UltimateEXPEnhance = 73728
    }
    /// <summary>
    /// Both is 0, so an unset mode reads as Both. None is 3 and TargetOnly is 4, so None is not the
    /// zero value here.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public enum PetMode : byte
    {
        Both,
        MoveOnly,
        AttackOnly,
        None,
        TargetOnly
    }
    /// <summary>
    /// Empty is 0 and is the default, and Core through Utility follow as 1 to 4 by position.
    /// </summary>
    public enum ParagonTree : byte
    {
        Empty,
        Core,
        Offense,
        Defense,
        Utility
    }

    /// <summary>
    /// Positional numbering makes each member's value match its name: None 0, One 1, Two 2, Three
    /// 3. Inserting a member anywhere but the end would break that match.
    /// </summary>
    public enum ParagonTalentTreeType : byte
    {
        None,
        One,
        Two,
        Three
    }
    /// <summary>
    /// None 0, Open 1, AwaitingCollect 2 by position, so None is what a default value reads as.
    /// </summary>
    public enum ProfessionTradePhase : byte
    {
        None,
        Open,
        AwaitingCollect
    }

    /// <summary>
    /// The three tier enums each have two members numbered 0 and 1, so Super is 1 in all three.
    /// They are still separate types, so comparing a value of one with another needs an explicit
    /// cast.
    /// </summary>
    public enum ProfessionSelfRefineShardTier : byte
    {
        Crafters,
        Super
    }

    public enum ProfessionSelfRefineJewelTier : byte
    {
        Standard,
        Super
    }

    public enum ProfessionSelfRefineEnchantTier : byte
    {
        Standard,
        Super
    }
    /// <summary>
    /// Numbered by position from 0 to 35, with None pinned at 99. None is therefore not the
    /// default: a zeroed value reads as the first member. A pet appended before None continues at
    /// 36, and values 36 through 98 are free before None's fixed number.
    /// </summary>
    public enum PetSystemType : byte
    {
        Ghastly,
        PetFireDragon,
        GoldDragonPet,
        WingedCat,
        NinjaDude,
        BlueCat,
        FireBird,
        Panda,
        WaterDude,
        PetBlueDragon,
        Celabi,
        OnionHead,
        Bulbasaur,
        FireChick,
        GoldDragonPet2,
        WhiteTiger,
        Squirral,
        Stawk,
        BunnyHead,
        LoveBirds,
        BellSprout,
        Lamb,
        Wings,
        Charmeleon,
        MegaCharizard,
        Ragnoros,
        PetBird,
        StingRay,
        BlueRaven,
        FlyingRat,
        Sindragosa,
        RedRaven,
        FlyingPig,
        Dumbo,
        DeathWing,
        WallE,
        None = 99
    }

    #endregion
    #region Magic

    /// <summary>
    /// Spell ids on a byte. Every one is explicit and listed by class rather than by number, so
    /// values jump around; for example, FrozenOrb at 28 sits among wizard spells numbered 31 to 60
    /// and 118. A new spell needs a number from 0 to 255 that no other member uses, because the
    /// compiler gives no warning when a number is repeated.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public enum Spell : byte
    {
        None = 0,

        //Warrior Magic :
        Fencing = 1,
        Slaying = 2,
        Thrusting = 3,
        HalfMoon = 4,
        ShoulderDash = 5,
        TwinDrakeBlade = 6,
        Entrapment = 7,
        FlamingSword = 8,
        LionRoar = 9,
        CrossHalfMoon = 10,
        BladeAvalanche = 11,
        ProtectionField = 12,
        Rage = 13,
        CounterAttack = 14,
        SlashingBurst = 15,
        DemonRush = 18,
        Shackle = 19,

        WarStorm = 88,

        /// <summary>
        /// 252 is also the value of Crystal7LightningBeam at the end of this enum, so the two names
        /// are one value. A 252 equals both, a switch cannot list them as separate cases because
        /// the compiler rejects duplicate case labels, and ToString returns just one of the two
        /// names.
        /// </summary>
        SmokeBlade = 252,
        BladeStorm = 177,

        //Wizard Magic :
        FireBall = 31,
        Repulsion = 32,
        ElectricShock = 33,
        GreatFireBall = 34,
        HellFire = 35,
        ThunderBolt = 36,
        Teleport = 37,
        FireBang = 38,
        FireWall = 39,
        Lightning = 40,
        FrostCrunch = 41,
        ThunderStorm = 42,
        MagicShield = 43,
        TurnUndead = 44,
        Vampirism = 45,
        IceStorm = 46,
        FlameDisruptor = 47,
        Mirroring = 48,
        FlameField = 49,
        Blizzard = 50,
        MagicBooster = 51,
        MeteorStrike = 52,
        IceThrust = 53,
        StormEscape = 55,
        IceField = 56,
        FireSword = 59,
        GlacialShower = 60,
        ADVMeteorStrike = 118,
        FrozenOrb = 28,

        //TaoistMagic = -------
        Healing = 61,
        SpiritSword = 62,
        Poisoning = 63,
        SoulFireBall = 64,
        SummonSkeleton = 65,
        Hiding = 67,
        MassHiding = 68,
        SoulShield = 69,
        Revelation = 70,
        BlessedArmour = 71,
        EnergyRepulsor = 72,
        TrapHexagon = 73,
        Purification = 74,
        MassHealing = 75,
        Hallucination = 76,
        UltimateEnhancer = 77,
        SummonShinsu = 78,
        Reincarnation = 79,
        SummonHolyDeva = 80,
        Curse = 81,
        Plague = 82,
        PoisonCloud = 83,
        EnergyShield = 84,
        PetEnhancer = 85,
        HolyCircle = 86,
        SummonWarlord = 115,
        MassRevelation = 89,
        Sanctury = 145,
        YinYangBurst = 160,

        //New Magic 
        FatalSword = 91,
        DoubleSlash = 92,
        Haste = 93,
        FlashDash = 94,
        LightBody = 95,
        HeavenlySword = 96,
        FireBurst = 97,
        Trap = 98,
        PoisonSword = 99,
        MoonLight = 100,
        MPEater = 101,
        SwiftFeet = 102,
        DarkBody = 103,
        Hemorrhage = 104,
        CrescentSlash = 105,
        FanOfKnives = 107,
        Backstab = 108,
        Assassinate = 109,
        PoisonBlade = 110,
        DevilsBlade = 111,
        Weaken = 113,

        ShadowStep = 151,
        CelestialStrike = 187,
        DarkChains = 57,
        DevilsGrip = 156,

        Focus = 121,
        StraightShot = 122,
        DoubleShot = 123,
        ExplosiveTrap = 124,
        DelayedExplosion = 125,
        RapidFire = 126,
        ElementalShot = 128,
        Concentration = 129,
        ArrowBarrage = 130,
        ElementalBarrier = 131,
        HighShot = 132,
        VampireShot = 133,
        SummonToad = 134,
        PoisonShot = 135,
        CrippleShot = 136,
        SummonSnakes = 137,
        NapalmShot = 138,
        Hawkeye = 139,
        AttunedMind = 140,
        MentalState = 141,
        CursedArrow = 142,
        Frenzy = 143,
        ElectricEye = 144,

        //New Magic Archer
        ArrowStorm = 25,
        CallToArms = 26,
        OneWithNature = 27,
        SteelTrap = 29,
        ArcherPet1 = 90, //Archer Summon

        AttunedBody = 146,
        Deceive = 147,
        FlamingMissile = 148,
        Torpedo = 149,
        ShieldOfHonour = 150,
        BeastCall = 153,

        InnerCharge = 154,
        Veracity = 155,

        ElectricShot = 178,
        PiercingShot = 179,

        Deception = 186,
        DeathsCommand = 194,
        ReapersTriad = 195,
        WraithWalk = 196,
        SoulBarrier = 197,
        ShadowBolt = 198,
        DeathGrip = 199,


        //New Magic Necro
        DeathRay = 192,
        Consume = 206,
        SoulRot = 207,
        GravePact = 208,
        BloodRitual = 209,
        DesecratedGround = 210,
        SoulHarvest = 211,
        ReapSouls = 212,
        GrimReaper = 213,
        CorpseExplosion = 214,
        SoulWell = 193,

        GraveYard = 185,
        SoulChain = 189,

        //Monk
        NecroticPunch = 16,
        /// <summary>
        /// 247 is also the value of BossManFloorCircle further down, so the same rules apply: the
        /// two names compare equal, they cannot be separate switch cases, and ToString shows only
        /// one of them.
        /// </summary>
        PsychicScream = 247,

        ThunderWave = 17,
        Fortify = 20,
        ThunderShaolin = 21,
        SuperShaolin = 22,
        ThunderSlap = 23,
        TempestAura = 54,
        ThunderClap = 30,
        ZenWave = 254,
        /// <summary>
        /// 255 is the largest byte value, so no spell id can be placed above FireShaolin.
        /// </summary>
        FireShaolin = 255,
        ChiRush = 24,
        ChiWave = 253,
        Harden = 66,

        PoleMastery = 58,
        WeaponJab = 161,
        SpinningThrust = 162,
        TripleAttack = 163,
        FrostQuake = 164,
        DoubleFireBall = 165,
        AlmightyPush = 166,
        FirePhoenix = 167,
        SwordStorm = 168,
        BurningBall = 169,
        SpiritTigerAssault = 170,
        DoubleSoulFireBall = 171,
        SwordsOfLight = 172,
        SpiritualFistBurst = 173,
        SpiritFire = 174,
        CrashDown = 175,
        Vengeance = 176,

        DigOutZombie = 200,

        Rubble = 201,
        MapLightning = 202,
        MapLava = 203,

        HealingPulse = 204,
        DamagePulse = 205,

        ParaLordFire = 157,

        //monsters
        Chain = 158,
        BossPortal = 159,

        // Event
        EventLightning = 180,

        MobTornado = 215,
        MobRoot = 216,

        MobLightningTrap = 217,
        MobCamoTrap = 218,
        MobCamoTrap2 = 219,
        MobCamoTrapReal = 220,

        HolyCircleAttack = 221,

        MobFireWall = 222,
        NewMob511LineAttack = 114,

        SZHealing = 223,
        ElementalBurst = 224,
        SmokeBomb = 225,

        SquidLordSquare = 181,

        EvilPlantTrap = 226,
        EvilPlantTrap2 = 227,
        EvilPlantTrapReal = 228,

        ChaosLordBlueTotem = 229,
        ChaosLordRedTotem = 230,
        ChaosLordGreenTotem = 231,
        ChaosLordYellowTotem = 232,
        ChaosMageOrb = 233,
        UndeadHoundBleed = 234,

        MobCyclone = 235,

        MobMovingFirewall = 236,

        TitanOverLordPush = 237,
        TitanOverLordFS = 238,
        TitanOverLordAbsorb = 239,
        TitanOverlordAoeCircle = 240,
        TitanCasterCurse = 241,
        TitanCasterFW = 242,

        CatKingThunder = 243,

        FallenLordAxe = 244,
        IceCyclone = 245,
        LordSultanCircle = 184,
        WaterCyclone = 190,
        EgyptStorm = 248,
        TaoSkins = 249,
        PLCircle = 250,

        IceCycloneLOI = 251,

        LordOfIceCircle = 191,

        AscendedOrb1 = 117,
        AscendedOrb2 = 119,
        AscendedOrb3 = 188,
        AscendedOrb4 = 116,

        AscendedChargeFire = 182,

        AscendedFloorHazard = 183,

        AscendedMineOrb = 246,

        /// <summary>
        /// Shares 247 with PsychicScream.
        /// </summary>
        BossManFloorCircle = 247,

        /// <summary>
        /// Shares 252 with SmokeBlade.
        /// </summary>
        Crystal7LightningBeam = 252
    }

    /// <summary>
    /// Effect codes on a byte, numbered purely by position: None 0, FatalSword 1, Backstab 2,
    /// Teleport 3, and so on. No later member carries an explicit value, so inserting or removing
    /// one anywhere renumbers every effect after it; new effects keep existing codes only if they
    /// are added after the last member. The byte type also caps the list at 256 members, and the
    /// compiler rejects any member beyond that.
    /// </summary>
    public enum SpellEffect : byte
    {
        None = 0,
        FatalSword,
        Backstab,

        Teleport,
        ShadowStep,
        Healing,

        RedMoonEvil,

        OctoKing,
        IceDemon,
        GardenDemon,
        BugKing,

        Orochi,
        Orochi2,

        IceDragonKing,
        IceDragonKing2,
        IceDragonKing3,

        TreeOfLifeSpike,

        MirGodBolt,

        LunarKingRedSpike,
        LunarKingBrownSpike,

        TwinDrakeBlade,

        Execute,

        MagicShieldUp,
        LifeDrinkerUp,
        StaticShieldUp,
        StaticShieldDown,
        MagicShieldDown,
        LifeDrinkerDown,
        GreatFoxSpirit,
        Entrapment,

        Reflect,

        Critical,

        CounterAttackUP,
        CounterAttackDown,
        BerserkUP,
        BerserkDown,

        Mine,

        ElementalBarrierUp,
        ElementalBarrierDown,

        DelayedExplosion,
        DelayedBomb,

        WeakenDebuffDown,
        MPEater,

        Hemorrhage,
        Bleeding,
        Feared,

        Burning,

        AwakeningSuccess,
        AwakeningFail,
        AwakeningMiss,
        AwakeningHit,
        StormEscape,

        TurtleLordNuke,
        TurtleLordAOE,

        SwordHeroPuri,
        SwordHeroLightning,

        BrutalPuri,

        CorruptedKingAOE,

        Assassinate,
        DevilsBlade,

        DeathAngelSlow,
        SwampQueenWater,
        DeathAngelGreen,

        BladeOfDeathShield,
        BladeOfDeathShieldOff,
        FrostGuardianShield,
        FrostGuardianShieldOff,
        FrostGuardianShieldBomb,

        MadKingBigLight,
        MadKingSmallLight,

        FlamingGuardianSpikes,

        Behemoth,

        Stunned,

        IcePillar,

        HealingPulse,
        DemonRush,
        SpinningThrust,
        DemonRushExplosion,

        OrcCasterHeal,
        OrcCasterMassHeal,

        SancturyBuff,
        InnerChargeBuff,
        EvilMirRest,
        CompanionTaunt,
        FlashDashEff,
        ElectricAoe,
        ElectricShotBounceReset,
        OneWithNatureCircle,
        BossShieldDown,

        RageThunder,

        //Chaos Mage
        ChaosMageAOE,
        ChaosMageAttk,

        //newmobs
        NewMob505Range,
        NewMob506Range,
        NewMob506Nuke,
        NewMob506Shield,
        NewMob506ShieldOff,
        EvilPlantShield,
        EvilPlantShieldOff,
        EvilPlantExplode,

        MirEmperorStanceSwitch,
        PhoenixLordStanceSwitch,

        MirEmperorShield,
        MirEmperorAOEEff,
        PhoenixLordAOEEff,
        MirDukeEnrage,
        LavaLordEnrage,
        TDBAttack,
        FSAttack,
        LionRoarEff,

        EarthKingShield,
        EarthKingExplode,

        JungleKingAOE,
        ForestGolemRoot,
        NewMob511LineAttk2,
        ForestGolemHeal,
        ForestGolemBurnEff,

        NewMob511AoeHit,
        NewMob511AoeExplode,
        NewMob511Whirl,
        NewMob511WhirlOff,
        NewMob511RangeAttackExplode,

        SZHealing,
        ElementalBurstBlue,
        ElementalBurstRed,
        ElementalBurstYellow,

        HolyCircleAttack,
        MysteriousKingBleed,

        RuptureExplode,
        RuptureOff,

        Burned,
        BurnedOff,
        FireExplode,

        TitanOverLordStanceSwitch,
        TitanOverLordAoeCircleExplosion,
        TitanBossWhirl,
        TitanBossWhirlOff,
        TitanCasterCurse,

        WizardUltimateUp,
        WizardUltimateDown,
        FieryExplosion,
        FlamingSwordExplosion,
        RedCapePulse,
        FlagPulse,

        FallenKingShieldOn,
        FallenKingShieldOff,
        FallenKingWhirl,
        FallenKingWhirlOff,
        Spikes,
        CrescentSlashTalent,
        CelestialStrikeHeal,
        IceyExplosion,
        PharaohLordRepulse,
        SkyLordWhirl,
        SkyLordWhirlOff,
        FarCryExplosion,

        One1,
        Mob1512,
        Spider,
        BeroAnt,
        BeroAnt2,
        BeroAnt3,

        DeathGripIntro,
        DeathGripRelease,
        ThunderWaveUp,
        ThunderWaveDown,
        ThunderWaveHit,
        ThunderClapLand,

        AscendedOrb1Glow,
        AscendedOrb2Glow,
        AscendedOrb3Glow,
        AscendedOrb4Glow,

        AscendedOrb1Strike,
        AscendedOrb2Strike,
        AscendedOrb3Strike,
        AscendedOrb4Strike,

        AscendedLivingBombMark,
        AscendedLivingBombExplode,

        AscendedStomp,
        AscendedMineExplode,

        SoulChainHit,
        SoulChainBounceReset,

        BossManBombMark,
        BossManBombExplode,

        FrozenOrbHit,

        Crystal7Clap,
        Crystal7Bolt,
        Crystal7Projectile,

        WoomaTaurusEnrage,
        WoomaTaurusEnrageOff
    }

    /// <summary>
    /// Poison states as bits in a ushort, one bit each from Green 0x0001 up to SoulRot 0x4000, so
    /// several poisons can be held at once by OR-ing them; for example, Green | Slow = 0x0005. The
    /// top bit 0x8000 is unassigned.
    /// </summary>
    [Flags]
    [Obfuscation(Exclude = true)]
    public enum PoisonType : ushort
    {
        None = 0,

        Green = 0x0001,
        Red = 0x0002,
        Slow = 0x0004,
        Frozen = 0x0008,
        Stun = 0x0010,
        Paralysis = 0x0020,
        DelayedExplosion = 0x0040,
        Bleeding = 0x0080,
        LRParalysis = 0x0100,

        Burning = 0x0200,

        DelayedBomb = 0x0400,

        /// <summary>
        /// Immobile, 0x0406, is not a bit of its own but 0x0400 | 0x0004 | 0x0002, the bits of
        /// DelayedBomb, Slow and Red. HasFlag(Immobile) is true only when all three are set, and a
        /// value with exactly those three bits prints as Immobile. A value holding Immobile also
        /// tests true for each of the three.
        /// </summary>
        Immobile = 0x0406,

        Freeze = 0x0800,
        Feared = 0x1000,
        DeathGrip = 0x2000,
        SoulRot = 0x4000
    }
    #endregion

    #region Awakening, AllowMailSend and TransformType

    /// <summary>
    /// None is 0 and the default, and Accuracy through PoisonAttack follow as 1 to 8 by position.
    /// </summary>
    public enum AwakeningType : byte
    {
        None,
        Accuracy,
        Agility,
        HP,
        MP,
        AttackSpeed,
        Luck,
        Freezing,
        PoisonAttack
    }
    /// <summary>
    /// No underlying type is given, so it is an int. Off is 0 and the default, and the other
    /// members follow as 1, 2 and 3 by position.
    /// </summary>
    public enum TownDefenseStart
    {
        Off,
        Latern,
        Fountain,
        Hell
    }
    #endregion
}
