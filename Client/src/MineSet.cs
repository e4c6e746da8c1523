/*
 * The ore a mine spot yields (MineSpot.Mine). The client only keeps the reference; nothing on
 * this side reads its members.
 */
public class MineSet
{
}
