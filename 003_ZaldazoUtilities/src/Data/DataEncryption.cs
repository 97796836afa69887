/*
 * An instance wrapper over the static DataEncrypt methods for callers that need an object; it
 * keeps no state and its constructor does nothing.
 */
namespace Zaldazo.Utilities.Data
{
    /// <summary>
    /// Provides the mechanism to perform data encryption.
    /// </summary>
    public class DataEncryption
    {
        #region Constructors

        /// <summary>
        /// Creates a new DataEncryption object.
        /// </summary>
        public DataEncryption()
        {
            // Do nothing.
        }

        #endregion

        #region Encrypt Functions

        /// <summary>
        /// Encrypts a string value.
        /// </summary>
        /// <param name="value">The value to encrypt.</param>
        /// <returns>The encrypted form of the specified value.</returns>
        public string EncryptTriple(string value)
        {
            // Forwards the value to DataEncrypt.EncryptTriple and returns its result unchanged;
            // Encrypt below does the same with DataEncrypt.Encrypt.
            return DataEncrypt.EncryptTriple(value);
        }

        /// <summary>
        /// Encrypts a string value.
        /// </summary>
        /// <param name="value">The value to encrypt.</param>
        /// <returns>The encrypted form of the specified value.</returns>
        public string Encrypt(string value)
        {
            return DataEncrypt.Encrypt(value);
        }

        #endregion
    }
}
