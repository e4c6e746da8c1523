/*
 * Holds the bonus table of one item set and moves it to and from a binary stream. Each stat has
 * six numbered tiers. The reading constructor fills them from a BinaryReader, and Save writes them
 * to a BinaryWriter. The two must visit the same fields in the same order with the same widths,
 * because the stream carries no field names or markers. The stream order differs from the
 * declaration order: tiers 1 to 3 of the main stats come first, then the piece counts, then tiers
 * 4 to 6, then the percent and weight stats split the same way.
 */
using System.IO;

/// <summary>
/// A plain data record that applies no bonus itself and checks no value, so each property keeps
/// whatever a caller or the stream put in it.
/// </summary>
public class ItemSetInfo
{
    //What Sets are we checking against
    public ItemSet SetType { get; set; }

    //Item Set Name / Description
    public string SetName { get; set; }

    //Max Items of this Set
    public byte MaxPieces { get; set; }

    //How many Parts does the Player need to wear
    public byte RecallPiecesRequired { get; set; }

    //AC Increase %
    public byte AcInc1 { get; set; }
    /// <summary>
    /// Tiers 2 to 6 follow the same pattern as tier 1. As bytes, each tier holds only 0 to 255, so
    /// a value such as 300 cannot be stored.
    /// </summary>
    public byte AcInc2 { get; set; }
    public byte AcInc3 { get; set; }
    public byte AcInc4 { get; set; }
    public byte AcInc5 { get; set; }
    public byte AcInc6 { get; set; }

    //Mac Increase %
    public byte MacInc1 { get; set; }
    public byte MacInc2 { get; set; }
    public byte MacInc3 { get; set; }
    public byte MacInc4 { get; set; }
    public byte MacInc5 { get; set; }
    public byte MacInc6 { get; set; }

    //DC Increase %
    public byte DCInc1 { get; set; }
    public byte DCInc2 { get; set; }
    public byte DCInc3 { get; set; }
    public byte DCInc4 { get; set; }
    public byte DCInc5 { get; set; }
    public byte DCInc6 { get; set; }

    //MC Increase %
    public byte MCInc1 { get; set; }
    public byte MCInc2 { get; set; }
    public byte MCInc3 { get; set; }
    public byte MCInc4 { get; set; }
    public byte MCInc5 { get; set; }
    public byte MCInc6 { get; set; }

    //SC Increase %
    public byte SCInc1 { get; set; }
    public byte SCInc2 { get; set; }
    public byte SCInc3 { get; set; }
    public byte SCInc4 { get; set; }
    public byte SCInc5 { get; set; }
    public byte SCInc6 { get; set; }

    //ACC Increase %
    public byte AccInc1 { get; set; }
    public byte AccInc2 { get; set; }
    public byte AccInc3 { get; set; }
    public byte AccInc4 { get; set; }
    public byte AccInc5 { get; set; }
    public byte AccInc6 { get; set; }

    //AGIL Increase %
    public byte AgilInc1 { get; set; }
    public byte AgilInc2 { get; set; }
    public byte AgilInc3 { get; set; }
    public byte AgilInc4 { get; set; }
    public byte AgilInc5 { get; set; }
    public byte AgilInc6 { get; set; }

    //Attack Speed Increase %
    public byte AspeedInc1 { get; set; }
    public byte AspeedInc2 { get; set; }
    public byte AspeedInc3 { get; set; }
    public byte AspeedInc4 { get; set; }
    public byte AspeedInc5 { get; set; }
    public byte AspeedInc6 { get; set; }

    //HP Increase ~ Note: This is not a %
    public short HPInc1 { get; set; }
    /// <summary>
    /// These are shorts rather than bytes, taking two bytes each in the stream with a range of
    /// -32768 to 32767, so unlike the byte stats they can hold negative values.
    /// </summary>
    public short HPInc2 { get; set; }
    public short HPInc3 { get; set; }
    public short HPInc4 { get; set; }
    public short HPInc5 { get; set; }
    public short HPInc6 { get; set; }

    //MP Increase ~ Note: This is not a %
    public short MPInc1 { get; set; }
    public short MPInc2 { get; set; }
    public short MPInc3 { get; set; }
    public short MPInc4 { get; set; }
    public short MPInc5 { get; set; }
    public short MPInc6 { get; set; }

    //Holy Increase
    public short HolyInc1 { get; set; }
    public short HolyInc2 { get; set; }
    public short HolyInc3 { get; set; }
    public short HolyInc4 { get; set; }
    public short HolyInc5 { get; set; }
    public short HolyInc6 { get; set; }

    //Significant Improved Stats

    //Increased DMG %
    public byte PowerInc1 { get; set; }
    /// <summary>
    /// These are bytes again, one byte each in the stream, like the stats above HP.
    /// </summary>
    public byte PowerInc2 { get; set; }
    public byte PowerInc3 { get; set; }
    public byte PowerInc4 { get; set; }
    public byte PowerInc5 { get; set; }
    public byte PowerInc6 { get; set; }

    //Reduce DMG %
    public byte ResilienceInc1 { get; set; }
    public byte ResilienceInc2 { get; set; }
    public byte ResilienceInc3 { get; set; }
    public byte ResilienceInc4 { get; set; }
    public byte ResilienceInc5 { get; set; }
    public byte ResilienceInc6 { get; set; }

    //Exp Rate
    public byte ExpInc1 { get; set; }
    public byte ExpInc2 { get; set; }
    public byte ExpInc3 { get; set; }
    public byte ExpInc4 { get; set; }
    public byte ExpInc5 { get; set; }
    public byte ExpInc6 { get; set; }

    //Drop Rate
    public byte DrpInc1 { get; set; }
    public byte DrpInc2 { get; set; }
    public byte DrpInc3 { get; set; }
    public byte DrpInc4 { get; set; }
    public byte DrpInc5 { get; set; }
    public byte DrpInc6 { get; set; }

    //Player HP Inc by percent
    public byte HPPercentInc1 { get; set; }
    public byte HPPercentInc2 { get; set; }
    public byte HPPercentInc3 { get; set; }
    public byte HPPercentInc4 { get; set; }
    public byte HPPercentInc5 { get; set; }
    public byte HPPercentInc6 { get; set; }

    //Player Bag Weight Inc by percent
    public byte BagWeightInc1 { get; set; }
    public byte BagWeightInc2 { get; set; }
    public byte BagWeightInc3 { get; set; }
    public byte BagWeightInc4 { get; set; }
    public byte BagWeightInc5 { get; set; }
    public byte BagWeightInc6 { get; set; }

    //Player Wear Weight Inc by percent
    public byte WearWeightInc1 { get; set; }
    public byte WearWeightInc2 { get; set; }
    public byte WearWeightInc3 { get; set; }
    public byte WearWeightInc4 { get; set; }
    public byte WearWeightInc5 { get; set; }
    public byte WearWeightInc6 { get; set; }

    /// <summary>
    /// Leaves every number at 0, SetType at the enum's zero value and SetName null. Set SetName
    /// before calling Save, because BinaryWriter cannot write a null string.
    /// </summary>
    public ItemSetInfo() { }


    /// <summary>
    /// Reads one record of 129 fixed bytes plus the length-prefixed name. For a three-character
    /// ASCII name that is 1 length byte plus 3 name bytes, 133 bytes in all. If the stream ends
    /// early, a read throws EndOfStreamException and no object is returned.
    /// </summary>
    public ItemSetInfo(BinaryReader reader)
    {
        // One byte is cast straight to the enum, so any value from 0 to 255 is accepted, even one
        // that names no ItemSet member.
        SetType = (ItemSet)reader.ReadByte();
        // ReadString reads a 7-bit-encoded length prefix, then that many bytes decoded with the
        // reader's encoding, which is UTF-8 unless the reader was made with another.
        SetName = reader.ReadString();
        // First block: tiers 1 to 3 of each stat, read stat by stat (three AC values, then three
        // MAC values, and so on), 54 bytes in all.
        AcInc1 = reader.ReadByte();
        AcInc2 = reader.ReadByte();
        AcInc3 = reader.ReadByte();
        MacInc1 = reader.ReadByte();
        MacInc2 = reader.ReadByte();
        MacInc3 = reader.ReadByte();
        DCInc1 = reader.ReadByte();
        DCInc2 = reader.ReadByte();
        DCInc3 = reader.ReadByte();
        MCInc1 = reader.ReadByte();
        MCInc2 = reader.ReadByte();
        MCInc3 = reader.ReadByte();
        SCInc1 = reader.ReadByte();
        SCInc2 = reader.ReadByte();
        SCInc3 = reader.ReadByte();
        AccInc1 = reader.ReadByte();
        AccInc2 = reader.ReadByte();
        AccInc3 = reader.ReadByte();
        AgilInc1 = reader.ReadByte();
        AgilInc2 = reader.ReadByte();
        AgilInc3 = reader.ReadByte();
        AspeedInc1 = reader.ReadByte();
        AspeedInc2 = reader.ReadByte();
        AspeedInc3 = reader.ReadByte();
        // HP, MP and Holy take two bytes each in little-endian order, so these nine reads consume
        // 18 of the block's 54 bytes.
        HPInc1 = reader.ReadInt16();
        HPInc2 = reader.ReadInt16();
        HPInc3 = reader.ReadInt16();
        MPInc1 = reader.ReadInt16();
        MPInc2 = reader.ReadInt16();
        MPInc3 = reader.ReadInt16();
        HolyInc1 = reader.ReadInt16();
        HolyInc2 = reader.ReadInt16();
        HolyInc3 = reader.ReadInt16();
        PowerInc1 = reader.ReadByte();
        PowerInc2 = reader.ReadByte();
        PowerInc3 = reader.ReadByte();
        ResilienceInc1 = reader.ReadByte();
        ResilienceInc2 = reader.ReadByte();
        ResilienceInc3 = reader.ReadByte();
        ExpInc1 = reader.ReadByte();
        ExpInc2 = reader.ReadByte();
        ExpInc3 = reader.ReadByte();
        DrpInc1 = reader.ReadByte();
        DrpInc2 = reader.ReadByte();
        DrpInc3 = reader.ReadByte();
        // The two piece counts sit between the tier 1-3 block and the tier 4-6 block, not next to
        // the name. Moving them here, or in Save alone, would shift every later field by two
        // bytes.
        MaxPieces = reader.ReadByte();
        RecallPiecesRequired = reader.ReadByte();
        // Second block: tiers 4 to 6, in the same stat order and widths as the first block,
        // another 54 bytes.
        AcInc4 = reader.ReadByte();
        AcInc5 = reader.ReadByte();
        AcInc6 = reader.ReadByte();
        MacInc4 = reader.ReadByte();
        MacInc5 = reader.ReadByte();
        MacInc6 = reader.ReadByte();
        DCInc4 = reader.ReadByte();
        DCInc5 = reader.ReadByte();
        DCInc6 = reader.ReadByte();
        MCInc4 = reader.ReadByte();
        MCInc5 = reader.ReadByte();
        MCInc6 = reader.ReadByte();
        SCInc4 = reader.ReadByte();
        SCInc5 = reader.ReadByte();
        SCInc6 = reader.ReadByte();
        AccInc4 = reader.ReadByte();
        AccInc5 = reader.ReadByte();
        AccInc6 = reader.ReadByte();
        AgilInc4 = reader.ReadByte();
        AgilInc5 = reader.ReadByte();
        AgilInc6 = reader.ReadByte();
        AspeedInc4 = reader.ReadByte();
        AspeedInc5 = reader.ReadByte();
        AspeedInc6 = reader.ReadByte();
        // Second-block shorts, again two bytes each, 18 bytes for these nine reads.
        HPInc4 = reader.ReadInt16();
        HPInc5 = reader.ReadInt16();
        HPInc6 = reader.ReadInt16();
        MPInc4 = reader.ReadInt16();
        MPInc5 = reader.ReadInt16();
        MPInc6 = reader.ReadInt16();
        HolyInc4 = reader.ReadInt16();
        HolyInc5 = reader.ReadInt16();
        HolyInc6 = reader.ReadInt16();
        PowerInc4 = reader.ReadByte();
        PowerInc5 = reader.ReadByte();
        PowerInc6 = reader.ReadByte();
        ResilienceInc4 = reader.ReadByte();
        ResilienceInc5 = reader.ReadByte();
        ResilienceInc6 = reader.ReadByte();
        ExpInc4 = reader.ReadByte();
        ExpInc5 = reader.ReadByte();
        ExpInc6 = reader.ReadByte();
        DrpInc4 = reader.ReadByte();
        DrpInc5 = reader.ReadByte();
        DrpInc6 = reader.ReadByte();
        // Last 18 bytes: tiers 1 to 3 of HP percent, bag weight and wear weight, followed by their
        // tiers 4 to 6.
        HPPercentInc1 = reader.ReadByte();
        HPPercentInc2 = reader.ReadByte();
        HPPercentInc3 = reader.ReadByte();
        BagWeightInc1 = reader.ReadByte();
        BagWeightInc2 = reader.ReadByte();
        BagWeightInc3 = reader.ReadByte();
        WearWeightInc1 = reader.ReadByte();
        WearWeightInc2 = reader.ReadByte();
        WearWeightInc3 = reader.ReadByte();
        HPPercentInc4 = reader.ReadByte();
        HPPercentInc5 = reader.ReadByte();
        HPPercentInc6 = reader.ReadByte();
        BagWeightInc4 = reader.ReadByte();
        BagWeightInc5 = reader.ReadByte();
        BagWeightInc6 = reader.ReadByte();
        WearWeightInc4 = reader.ReadByte();
        WearWeightInc5 = reader.ReadByte();
        WearWeightInc6 = reader.ReadByte();
    }
    /// <summary>
    /// Writes the record in exactly the order the reading constructor reads it, so a saved record
    /// reads back into the same property values. Throws ArgumentNullException if SetName is null.
    /// </summary>
    public void Save(BinaryWriter writer)
    {
        // The unchecked cast keeps only the low 8 bits of the enum value, matching the single byte
        // the reader expects.
        writer.Write((byte)SetType);
        // BinaryWriter writes the length prefix itself, which is what ReadString expects on the
        // reading side.
        writer.Write(SetName);
        // The Write overload is picked by each property's type: one byte for byte properties and
        // two bytes for short properties. Changing a property's type therefore changes its width
        // in the stream and breaks records written before.
        writer.Write(AcInc1);
        writer.Write(AcInc2);
        writer.Write(AcInc3);
        writer.Write(MacInc1);
        writer.Write(MacInc2);
        writer.Write(MacInc3);
        writer.Write(DCInc1);
        writer.Write(DCInc2);
        writer.Write(DCInc3);
        writer.Write(MCInc1);
        writer.Write(MCInc2);
        writer.Write(MCInc3);
        writer.Write(SCInc1);
        writer.Write(SCInc2);
        writer.Write(SCInc3);
        writer.Write(AccInc1);
        writer.Write(AccInc2);
        writer.Write(AccInc3);
        writer.Write(AgilInc1);
        writer.Write(AgilInc2);
        writer.Write(AgilInc3);
        writer.Write(AspeedInc1);
        writer.Write(AspeedInc2);
        writer.Write(AspeedInc3);
        // Shorts are written in little-endian order, which ReadInt16 reads back unchanged.
        writer.Write(HPInc1);
        writer.Write(HPInc2);
        writer.Write(HPInc3);
        writer.Write(MPInc1);
        writer.Write(MPInc2);
        writer.Write(MPInc3);
        writer.Write(HolyInc1);
        writer.Write(HolyInc2);
        writer.Write(HolyInc3);
        writer.Write(PowerInc1);
        writer.Write(PowerInc2);
        writer.Write(PowerInc3);
        writer.Write(ResilienceInc1);
        writer.Write(ResilienceInc2);
        writer.Write(ResilienceInc3);
        writer.Write(ExpInc1);
        writer.Write(ExpInc2);
        writer.Write(ExpInc3);
        writer.Write(DrpInc1);
        writer.Write(DrpInc2);
        writer.Write(DrpInc3);
        // The piece counts go between the two tier blocks, mirroring the reader.
        writer.Write(MaxPieces);
        writer.Write(RecallPiecesRequired);
        // Tiers 4 to 6 follow in the same stat order as tiers 1 to 3 above.
        writer.Write(AcInc4);
        writer.Write(AcInc5);
        writer.Write(AcInc6);
        writer.Write(MacInc4);
        writer.Write(MacInc5);
        writer.Write(MacInc6);
        writer.Write(DCInc4);
        writer.Write(DCInc5);
        writer.Write(DCInc6);
        writer.Write(MCInc4);
        writer.Write(MCInc5);
        writer.Write(MCInc6);
        writer.Write(SCInc4);
        writer.Write(SCInc5);
        writer.Write(SCInc6);
        writer.Write(AccInc4);
        writer.Write(AccInc5);
        writer.Write(AccInc6);
        writer.Write(AgilInc4);
        writer.Write(AgilInc5);
        writer.Write(AgilInc6);
        writer.Write(AspeedInc4);
        writer.Write(AspeedInc5);
        writer.Write(AspeedInc6);
        writer.Write(HPInc4);
        writer.Write(HPInc5);
        writer.Write(HPInc6);
        writer.Write(MPInc4);
        writer.Write(MPInc5);
        writer.Write(MPInc6);
        writer.Write(HolyInc4);
        writer.Write(HolyInc5);
        writer.Write(HolyInc6);
        writer.Write(PowerInc4);
        writer.Write(PowerInc5);
        writer.Write(PowerInc6);
        writer.Write(ResilienceInc4);
        writer.Write(ResilienceInc5);
        writer.Write(ResilienceInc6);
        writer.Write(ExpInc4);
        writer.Write(ExpInc5);
        writer.Write(ExpInc6);
        writer.Write(DrpInc4);
        writer.Write(DrpInc5);
        writer.Write(DrpInc6);
        // The percent and weight stats come last, tiers 1 to 3 then tiers 4 to 6, as the reader
        // expects.
        writer.Write(HPPercentInc1);
        writer.Write(HPPercentInc2);
        writer.Write(HPPercentInc3);
        writer.Write(BagWeightInc1);
        writer.Write(BagWeightInc2);
        writer.Write(BagWeightInc3);
        writer.Write(WearWeightInc1);
        writer.Write(WearWeightInc2);
        writer.Write(WearWeightInc3);
        writer.Write(HPPercentInc4);
        writer.Write(HPPercentInc5);
        writer.Write(HPPercentInc6);
        writer.Write(BagWeightInc4);
        writer.Write(BagWeightInc5);
        writer.Write(BagWeightInc6);
        writer.Write(WearWeightInc4);
        writer.Write(WearWeightInc5);
        writer.Write(WearWeightInc6);
    }
}
