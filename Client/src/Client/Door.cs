/*
 * Plain holder for one map door's state, image, timing and position.
 */
namespace Client
{
    public class Door
    {
        public byte index, DoorState, ImageIndex;
        public long LastTick;
        public System.Drawing.Point Location;
    }
}
