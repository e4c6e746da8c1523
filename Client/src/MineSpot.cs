/*
 * Holds a mine set with its remaining stone count and LastRegenTick.
 */
using System;

public class MineSpot
{
    public MineSet Mine;
    public Byte StonesLeft = 0;
    public long LastRegenTick = 0;
}
