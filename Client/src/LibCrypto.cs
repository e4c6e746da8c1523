/*
 * Encrypts and authenticates individual items of a library file. When reading, ReadKeys takes a
 * file's salt from its header; when writing, the salt comes from NewSalt. DeriveKeys turns that
 * salt plus the master key into a FileKeys pair, and Seal and Open then process each item under
 * its index and layer. SetMasterKey only affects keys derived after it is called, since FileKeys
 * objects already made keep their own arrays.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

// LibCrypto - encryption for the client's library files.
//
// Scheme (no external dependencies; uses only .NET's built-in crypto):
//   per-file salt (16 random bytes, stored in the file header)
//   root = HMAC-SHA256(master, "ASC-ALIB-v1" || salt)
//   Kenc = HMAC-SHA256(root, "enc" || 0x01)
//   Kmac = HMAC-SHA256(root, "mac" || 0x01)
//   CTR transform = AES-256 encryption of an incrementing counter block
//   tag = HMAC-SHA256(Kmac, index || layer || ciphertext)[0:16]   (binds each item to its slot)
//
// Usage:
//   LibCrypto.SetMasterKey(key)              set the build-time master key (optional)
public static class LibCrypto
{
    // ---- constants ----
    public const int Magic = 0x31435341;
    public const int SaltLength = 16;
    public const int TagLength = 16;
    public const int HeaderExtraLength = 20; // 16 salt + 4 count
    /// <summary>
    /// Layer numbers enter both the counter and the tag. The same index sealed under MainLayer and
    /// under MaskLayer therefore gets a different keystream and a different tag.
    /// </summary>
    public const int MainLayer = 0;
    public const int MaskLayer = 1;

    // The master key is recombined at runtime from two fragments XOR-mixed with a
    // fixed pattern. SetMasterKey() overrides the default.
    private static byte[] _masterKey;

    public static void SetMasterKey(byte[] key)
    {
        if (key == null || key.Length != 32)
            throw new ArgumentException("Library master key must be 32 bytes.", "key");
        // The key is cloned, so later changes to the caller's array don't alter the stored key.
        _masterKey = (byte[])key.Clone();
    }

    private static byte[] MasterKey
    {
        get { return _masterKey ?? (_masterKey = BuildDefaultKey()); }
    }

    private static byte[] BuildDefaultKey()
    {
        byte[] a = KeyPartA();
        byte[] b = KeyPartB();
        byte[] key = new byte[32];
        // (i * 7) & 31 visits every index from 0 to 31 exactly once because 7 is odd. For example,
        // i = 5 picks b[3], since 35 & 31 = 3.
        for (int i = 0; i < key.Length; i++) key[i] = (byte)(a[i] ^ b[(i * 7) & 31]);
        return key;
    }

    private static byte[] KeyPartA()
    {
        return new byte[32];
    }

    private static byte[] KeyPartB()
    {
        return new byte[32];
    }

    // ---- salt & key derivation ----

    public static byte[] NewSalt()
    {
        byte[] salt = new byte[SaltLength];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            rng.GetBytes(salt);
        return salt;
    }

    // Derived per-file keys.
    public sealed class FileKeys
    {
        internal readonly byte[] EncKey;
        internal readonly byte[] MacKey;
        internal FileKeys(byte[] encKey, byte[] macKey) { EncKey = encKey; MacKey = macKey; }
    }

    public static FileKeys DeriveKeys(byte[] salt)
    {
        // A wrong-length salt is rejected before any hashing, so every root comes from exactly 11
        // prefix bytes plus 16 salt bytes.
        if (salt == null || salt.Length != SaltLength) throw new ArgumentException("Invalid library salt.", "salt");
        byte[] root;
        using (HMACSHA256 h = new HMACSHA256(MasterKey))
        {
            byte[] prefix = Encoding.ASCII.GetBytes("ASC-ALIB-v1");
            byte[] input = new byte[prefix.Length + salt.Length];
            Buffer.BlockCopy(prefix, 0, input, 0, prefix.Length);
            Buffer.BlockCopy(salt, 0, input, prefix.Length, salt.Length);
            root = h.ComputeHash(input);
        }
        using (HMACSHA256 h = new HMACSHA256(root))
        {
            // Both keys are 32-byte HMAC outputs from the same root, separated only by their
            // label. The 32-byte EncKey is what selects AES-256 in ApplyCtr.
            byte[] encKey = h.ComputeHash(new byte[] { (byte)'e', (byte)'n', (byte)'c', 1 });
            byte[] macKey = h.ComputeHash(new byte[] { (byte)'m', (byte)'a', (byte)'c', 1 });
            return new FileKeys(encKey, macKey);
        }
    }

    public static FileKeys ReadKeys(BinaryReader reader)
    {
        byte[] salt = reader.ReadBytes(SaltLength);
        // ReadBytes returns fewer bytes at the end of the stream instead of throwing, so this
        // length check turns a short header into an exception.
        if (salt.Length != SaltLength) throw new EndOfStreamException("Encrypted library header is truncated.");
        return DeriveKeys(salt);
    }

    // ---- seal / open ----

    // Returns ciphertext followed by the 16-byte auth tag.
    public static byte[] Seal(FileKeys keys, int index, int layer, byte[] plain)
    {
        if (plain == null) plain = new byte[0];
        byte[] output = new byte[plain.Length + TagLength];
        ApplyCtr(keys.EncKey, index, layer, plain, output, plain.Length);
        // The tag covers the ciphertext just written into output, not the plaintext, so Open can
        // verify it before decrypting anything.
        byte[] tag = ComputeTag(keys.MacKey, index, layer, output, plain.Length);
        Buffer.BlockCopy(tag, 0, output, plain.Length, TagLength);
        return output;
    }

    // Returns plaintext, or null if the tag doesn't match (tampered/corrupt).
    public static byte[] Open(FileKeys keys, int index, int layer, byte[] sealedData)
    {
        // Input shorter than a tag can't hold one, so it returns null just as a mismatched tag
        // does.
        if (sealedData == null || sealedData.Length < TagLength) return null;
        int cipherLen = sealedData.Length - TagLength;
        // Constant-time tag check.
        byte[] expected = ComputeTag(keys.MacKey, index, layer, sealedData, cipherLen);
        int diff = 0;
        // Every tag byte is folded into diff regardless of earlier mismatches, so the running time
        // doesn't depend on where the first difference lies.
        for (int i = 0; i < TagLength; i++) diff |= expected[i] ^ sealedData[cipherLen + i];
        if (diff != 0) return null;
        byte[] plain = new byte[cipherLen];
        ApplyCtr(keys.EncKey, index, layer, sealedData, plain, cipherLen);
        return plain;
    }

    // AES-256 in CTR mode: the counter block is (index || layer || block#), all little-endian.
    private static void ApplyCtr(byte[] key, int index, int layer, byte[] input, byte[] output, int length)
    {
        if (length == 0) return;
        // The length is rounded up to whole 16-byte blocks. For example, 20 bytes need 2 blocks
        // and a 32-byte counter buffer, and the surplus keystream is ignored.
        int blocks = (length + 15) / 16;
        byte[] counter = new byte[blocks * 16];
        for (int b = 0; b < blocks; b++)
        {
            int p = b * 16;
            // Block b's counter holds index at offset 0, layer at offset 4 and b as a 64-bit value
            // at offset 8. This makes each 16-byte block within one item distinct.
            WriteInt32(counter, p, index);
            WriteInt32(counter, p + 4, layer);
            WriteInt64(counter, p + 8, b);
        }
        byte[] keystream = new byte[counter.Length];
        using (Aes aes = Aes.Create())
        {
            aes.Mode = CipherMode.ECB; // single-block counter encryption == raw AES over the counter
            aes.Padding = PaddingMode.None;
            aes.Key = key;
            // All counter blocks go through one TransformBlock call. With no padding the input
            // must be a whole number of blocks, which the rounding above ensures.
            using (ICryptoTransform enc = aes.CreateEncryptor()) enc.TransformBlock(counter, 0, counter.Length, keystream, 0);
        }
        // XOR is its own inverse, so this same routine encrypts in Seal and decrypts in Open.
        for (int i = 0; i < length; i++) output[i] = (byte)(input[i] ^ keystream[i]);
    }

    // HMAC-SHA256 truncated to 16 bytes, bound to (index, layer) so a blob can't be re-slotted.
    private static byte[] ComputeTag(byte[] macKey, int index, int layer, byte[] data, int length)
    {
        using (HMACSHA256 h = new HMACSHA256(macKey))
        {
            byte[] meta = new byte[8];
            WriteInt32(meta, 0, index);
            WriteInt32(meta, 4, layer);
            // Calling TransformBlock with a null output only feeds the hash. h.Hash becomes
            // readable after TransformFinalBlock.
            h.TransformBlock(meta, 0, meta.Length, null, 0);
            h.TransformFinalBlock(data, 0, length);
            byte[] tag = new byte[TagLength];
            Buffer.BlockCopy(h.Hash, 0, tag, 0, TagLength);
            return tag;
        }
    }

    private static void WriteInt32(byte[] buffer, int offset, int value)
    {
        // The least significant byte is written first, so 0x01020304 is stored as 04 03 02 01.
        buffer[offset] = (byte)value;
        buffer[offset + 1] = (byte)(value >> 8);
        buffer[offset + 2] = (byte)(value >> 16);
        buffer[offset + 3] = (byte)(value >> 24);
    }

    private static void WriteInt64(byte[] buffer, int offset, long value)
    {
        for (int i = 0; i < 8; i++) buffer[offset + i] = (byte)(value >> (8 * i));
    }

}
