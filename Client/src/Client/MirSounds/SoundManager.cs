/*
 * A stand-in for the sound device: the client runs where there is no sound device, so PlaySound
 * takes the sound's number and plays nothing. SoundList numbers the sounds the controls name.
 */
namespace Client.MirSounds
{
    public static class SoundManager
    {
        public static void PlaySound(int index)
        {
        }
    }

    public static class SoundList
    {
        public const int None = 0, ButtonA = 103, Gold = 106, LevelUp = 112;
    }
}
