/*
 * Converts strings to Base64 ciphertext and back, using DES with the 8-byte key and IV or Triple
 * DES with the 24-byte key and IV held in static fields. Encrypt pairs only with Decrypt, and
 * EncryptTriple only with DecryptTriple. Text goes through a StreamWriter into a CryptoStream over
 * a MemoryStream, and the resulting bytes are Base64-encoded. DecryptTriple logs Base64 format
 * errors and then either rethrows or hands back its input. IsTripleEncrypted relies on that
 * rethrow path to test a string.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Zaldazo.Utilities.Data
{
    class DataEncrypt
    {
        /// <summary>
        /// DES needs an 8-byte key and an 8-byte IV; text encrypted with one key/IV pair decrypts
        /// only with the same pair.
        /// </summary>
        private static byte[] KEY_64 = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        private static byte[] IV_64 = new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 };

        /// <summary>
        /// A 24-byte key is three 8-byte DES keys, as Triple DES expects.
        /// </summary>
        private static byte[] KEY_192 = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
        private static byte[] IV_192 = new byte[] { 24, 23, 22, 21, 20, 19, 18, 17, 16, 15, 14, 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 };

        public static String Encrypt(string value)
        {
            String output = String.Empty;

            // Only "" is skipped, so a null value still goes through the pipeline.
            if (value != "")
            {
                DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();

                using (MemoryStream mStream = new MemoryStream())
                {
                    using (CryptoStream cStream = new CryptoStream(mStream, cryptic.CreateEncryptor(KEY_64, IV_64), CryptoStreamMode.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(cStream))
                        {
                            writer.Write(value);
                            // The writer is flushed first so its buffered characters reach the
                            // cipher. FlushFinalBlock then pads and writes the last block, without
                            // which ToArray would miss it. For example, a 5-character ASCII string
                            // becomes 5 UTF-8 bytes, padded to 8, giving 12 Base64 characters.
                            writer.Flush();
                            cStream.FlushFinalBlock();
                            mStream.Flush();
                            output = Convert.ToBase64String(mStream.ToArray());
                        }
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Nothing is caught here: non-Base64 input throws FormatException, null throws from
        /// FromBase64String, and a bad key or padding throws during the read.
        /// </summary>
        public static String Decrypt(string value)
        {
            String output = String.Empty;

            if (value != "")
            {
                DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
                Byte[] bytes = Convert.FromBase64String(value);

                using (MemoryStream mStream = new MemoryStream(bytes))
                {
                    using (CryptoStream cStream = new CryptoStream(mStream, cryptic.CreateDecryptor(KEY_64, IV_64), CryptoStreamMode.Read))
                    {
                        using (StreamReader reader = new StreamReader(cStream))
                        {
                            // Reading to the end pulls every block through the decryptor, which
                            // strips the padding before the bytes are decoded as text.
                            output = reader.ReadToEnd();
                        }
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// This follows the same pipeline as Encrypt, but with Triple DES and the 24-byte key. Its
        /// output cannot be read by Decrypt.
        /// </summary>
        public static String EncryptTriple(string value)
        {
            String output = String.Empty;

            if (value != "")
            {
                TripleDESCryptoServiceProvider cryptic = new TripleDESCryptoServiceProvider();

                using (MemoryStream mStream = new MemoryStream())
                {
                    using (CryptoStream cStream = new CryptoStream(mStream, cryptic.CreateEncryptor(KEY_192, IV_192), CryptoStreamMode.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(cStream))
                        {
                            writer.Write(value);
                            writer.Flush();
                            cStream.FlushFinalBlock();
                            mStream.Flush();
                            output = Convert.ToBase64String(mStream.ToArray());
                        }
                    }
                }
            }

            return output;
        }

        public static String DecryptTriple(string value, bool suppressExceptions = true)
        {
            String output = String.Empty;

            // Both null and empty input give an empty result.
            if (!string.IsNullOrEmpty(value))
            {
                TripleDESCryptoServiceProvider cryptic = new TripleDESCryptoServiceProvider();
             
                try
                {
                    Byte[] bytes = Convert.FromBase64String(value);

                    using (MemoryStream mStream = new MemoryStream(bytes))
                    {
                        using (CryptoStream cStream = new CryptoStream(mStream, cryptic.CreateDecryptor(KEY_192, IV_192), CryptoStreamMode.Read))
                        {
                            using (StreamReader reader = new StreamReader(cStream))
                            {
                                output = reader.ReadToEnd();
                            }
                        }
                    }
                }
                catch (FormatException exception)
                {
                    // Only Base64 format errors land here; cryptographic errors pass out
                    // regardless of suppressExceptions.
                    Logging.AppLog.Error(exception);
                    if (!suppressExceptions)
                    {
                        throw exception;
                    }
                    // Input that is not Base64 is returned unchanged, so plain text passes
                    // through. For example, "abc" fails because its length is not a multiple of 4.
                    return value;
                }
            }

            return output;
        }

        /// <summary>
        /// Returns true only if DecryptTriple finishes without throwing. Passing false makes Base64
        /// failures throw, and the catch-all also treats padding errors as not encrypted.
        /// </summary>
        public static Boolean IsTripleEncrypted(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    DecryptTriple(value, false);
                    return true;
                }
                catch (Exception)
                {                    
                }
            }
            return false;
        }

    }
}
