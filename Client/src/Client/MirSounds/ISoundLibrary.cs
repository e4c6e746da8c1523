/*
 * Sets what every sound object must do (play, stop, change volume, be disposed) and numbers the
 * spell sound events from zero to five.
 */
namespace Client.MirSounds
{
    public interface ISoundLibrary
    {
        int Index { get; set; }

        void Play();
        void PlayAt(int volume, bool allowSpellOverlap = false);
        void Stop();
        void SetVolume(int vol);

        void Dispose();
    }

    public enum SpellSoundEvent
    {
        Cast = 0,
        Hit = 1,
        Landing = 2,
        Buff = 3,
        Floor = 4,
        MagicCastSuccess = 5,
    }
}
