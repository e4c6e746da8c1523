/*
 * Groups an item's info, its name and an unsigned amount.
 */
using System;

public class ItemVolume
{
    public ItemInfo Item;
    public string ItemName;
    public UInt32 Amount;
}
