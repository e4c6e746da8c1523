/*
 * Skips one byte and one 64-bit integer from a stream and keeps nothing, so reading continues
 * after this record.
 */
using System.IO;

namespace Client
{
    public class GuildBuffOld
    {
        public GuildBuffOld()
        {
        }

        /// <summary>
        /// Old Guild Buff for backwards compatibility
        /// </summary>
        public GuildBuffOld(BinaryReader reader)
        {
            reader.ReadByte();
            reader.ReadInt64();
        }
    }
}
