/*
 * Computes a SHA-2 digest of a file's contents and returns it as Base64 text, with the hash size
 * chosen by a HashType value.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace LordeNo.Logic.AutoUpdate
{
    public enum HashType { SHA256, SHA384, SHA512 }

    public static class Hasher
    {
        /// <summary>
        /// Each case opens the file read-only and closes it before encoding, and a missing or
        /// locked file throws to the caller.
        /// </summary>
        public static string HashFile(string filePath, HashType algo)
        {
            byte[] hash;

            switch (algo)
            {
                case HashType.SHA256:
                    var sha256 = SHA256.Create();
                    using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        hash = sha256.ComputeHash(stream);
                    }
                    // A 32-byte SHA-256 digest becomes 44 Base64 characters, a SHA-384 digest 64
                    // and a SHA-512 digest 88.
                    return Convert.ToBase64String(hash);

                case HashType.SHA384:
                    var sha384 = SHA384.Create();
                    using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        hash = sha384.ComputeHash(stream);
                    }
                    return Convert.ToBase64String(hash);

                case HashType.SHA512:
                    var sha512 = SHA512.Create();
                    using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        hash = sha512.ComputeHash(stream);
                    }
                    return Convert.ToBase64String(hash);

                default:
                    // Reached only for HashType values outside the three named members, such as a
                    // cast integer.
                    return string.Empty;
            }
        }
    }
}
