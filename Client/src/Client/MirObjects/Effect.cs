/*
 * An animation drawn on a map object: Count frames of Library from BaseIndex, shown over Duration
 * milliseconds from Start. A Repeat effect starts over until RepeatUntil; any other effect takes
 * itself off its owner when its frames have run.
 */
using System.Drawing;
using Client.MirGraphics;

namespace Client.MirObjects
{
    public class Effect
    {
        public MLibrary Library;
        public int BaseIndex, Count, Duration;
        public long Start, RepeatUntil;
        public bool Blend = true, Repeat, DrawBehind;
        public MapObject Owner;
        public Point DrawLocation;
        public Color DrawColor = Color.White;

        public Effect(MLibrary library, int baseIndex, int count, int duration, MapObject owner, long startTime, bool drawBehind)
        {
            Library = library;
            BaseIndex = baseIndex;
            Count = count;
            Duration = duration;
            Owner = owner;
            Start = startTime > 0 ? startTime : CMain.Time;
            DrawBehind = drawBehind;
        }

        public virtual void Process()
        {
            if (CMain.Time >= Start + Duration && !(Repeat && CMain.Time < RepeatUntil)) Remove();
        }

        public int GetFrameIndex()
        {
            if (Count <= 0 || Duration <= 0) return 0;
            return (int)((CMain.Time - Start) * Count / Duration) % Count;
        }

        public virtual void Draw()
        {
            if (CMain.Time < Start) return;
            Library.Draw(BaseIndex + GetFrameIndex(), DrawLocation, DrawColor, true);
        }

        public void Remove()
        {
            Owner?.Effects.Remove(this);
        }
    }
}
