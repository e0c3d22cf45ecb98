using System;
using System.IO;
using System.Security.Cryptography;

namespace RallaRia.EIC.Tools.Crypto
{
    /// <summary>
    /// Provides helper methods for performing cryptographic functions and should be
    /// used only by advanced users who know what they're doing. Proceed with caution.
    /// Most of the time, the JdcEncoder and JdcDecoder methods should handle your
    /// encoding and decoding needs for JDC. This class is purely here for an advanced
    /// users who may want to write their own JDC encoders/decoders.
    /// </summary>
    public abstract class JdCryptor : IDisposable
    {
        private bool _disposed;
        private byte[] _iv;
        private byte[] _key;
        private int _ivLen;
        private int _keyLen;
        private RNGCryptoServiceProvider _rng = new RNGCryptoServiceProvider();
        private SymmetricAlgorithm _algorithm;

        /// <summary>
        /// Initializes a new instance of the RallaRia.EIC.Tools.Crypto.JdCryptor
        /// class using the supplied initialization vector and symmetric key.
        /// </summary>
        /// <param name="iv">The desired initialization vector.</param>
        /// <param name="key">The desired symmetric key.</param>
        /// <param name="algorithm">The desired symmetric algorithm.</param>
        protected JdCryptor(byte[] iv, byte[] key, SymmetricAlgorithm algorithm)
        {
            Initialize(iv, key, algorithm);
        }

        /// <summary>
        /// Initializes a new instance of the RallaRia.EIC.Tools.Crypto.JdCryptor
        /// class using the supplied symmetric key and random initialization vector.
        /// </summary>
        /// <param name="key">The desired symmetric key.</param>
        /// <param name="algorithm">The desired symmetric algorithm.</param>
        protected JdCryptor(byte[] key, SymmetricAlgorithm algorithm)
        {
            // The generated IV is read back from the algorithm and stored in protected form
            // alongside the caller's key.
            algorithm.GenerateIV();
            Initialize(algorithm.IV, key, algorithm);
        }

        /// <summary>
        /// Initializes a new instance of the RallaRia.EIC.Tools.Crypto.JdCryptor
        /// class using the random initialization vector and symmetric key.
        /// </summary>
        protected JdCryptor(SymmetricAlgorithm algorithm)
        {
            algorithm.GenerateIV();
            algorithm.GenerateKey();
            Initialize(algorithm.IV, algorithm.Key, algorithm);
        }
        
        /// <summary>
        /// Releases the resources used by this
        /// RallaRia.EIC.Tools.Crypto.JdCryptor instance.
        /// </summary>
        ~JdCryptor()
        {
            // False keeps the finalizer from touching managed arrays and the algorithm, which may
            // already be collected.
            Dispose(false);
        }

        /// <summary>
        /// Gets or sets the symmetric cipher mode.
        /// </summary>
        public CipherMode Mode
        {
            get { return _algorithm.Mode; }
            set { _algorithm.Mode = value; }
        }

        /// <summary>
        /// Gets or sets the symmetric block size.
        /// </summary>
        public int BlockSize
        {
            get { return _algorithm.BlockSize; }
            // The stored IV keeps its length when this changes, and it must match the block size
            // in bytes when Encrypt or Decrypt runs: a 128-bit block needs a 16-byte IV.
            set { _algorithm.BlockSize = value; }
        }

        /// <summary>
        /// Gets or sets the padding mode used in the symmetric algorithm.
        /// </summary>
        public PaddingMode Padding
        {
            get { return _algorithm.Padding; }
            set { _algorithm.Padding = value; }
        }

        /// <summary>
        /// Generates a cryptographically random number.
        /// </summary>
        /// <param name="buffer">The buffer to store the random numbers.</param>
        public void GenerateRandomNumber(byte[] buffer)
        {
            // The whole buffer is filled; its length sets how many bytes are produced.
            _rng.GetBytes(buffer);
        }

        /// <summary>
        /// Encrypts cleartext into ciphertext.
        /// </summary>
        /// <param name="input">The cleartext data to encrypt.</param>
        /// <returns>The encrypted data.</returns>
        public byte[] Encrypt(byte[] input)
        {
            // Key and IV are unprotected again on each call, so every call gets fresh plaintext
            // arrays.
            return Transform(input, _algorithm.CreateEncryptor(Key, IV));
        }

        /// <summary>
        /// Decrypts ciphertext into cleartext.
        /// </summary>
        /// <param name="input">The ciphertext to decrypt.</param>
        /// <returns>The decrypted data.</returns>
        public byte[] Decrypt(byte[] input)
        {
            return Transform(input, _algorithm.CreateDecryptor(Key, IV));
        }

        /// <summary>
        /// Releases all resources used by the current instance of
        /// RallaRia.EIC.Tools.Crypto.JdCryptor.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Cleanup is already done, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }

        private byte[] IV
        {
            // _ivLen holds the unprotected length, which Decrypt receives alongside the protected
            // bytes to rebuild the original array.
            get { return MemoryProtector.Decrypt(_iv, _ivLen); }
            set
            {
                // The length is read before anything is stored, so a null value throws here and
                // leaves both fields as they were.
                _ivLen = value.Length;
                _iv = MemoryProtector.Encrypt(value);
            }
        }

        private byte[] Key
        {
            get { return MemoryProtector.Decrypt(_key, _keyLen); }
            set
            {
                _keyLen = value.Length;
                _key = MemoryProtector.Encrypt(value);
            }
        }

        private void Initialize(byte[] iv, byte[] key, SymmetricAlgorithm algorithm)
        {
            // The algorithm is stored first, so a null iv or key that throws in a setter still
            // leaves _algorithm set.
            _algorithm = algorithm;
            IV = iv;
            Key = key;
        }

        private static byte[] Transform(byte[] input, ICryptoTransform transform)
        {
            byte[] output;

            // yes, technically a using statement is "excessive" here, but if exceptions
            // happen within the following logic, MemoryStream won't be cleaned up as it
            // should. This may seem like an edge case, but erring on the side of caution.
            // IDisposable interface implementations should always be handled gracefully.
            using (MemoryStream stream = new MemoryStream())
            {
                using (CryptoStream encrypt = new CryptoStream(stream, transform, CryptoStreamMode.Write))
                {
                    encrypt.Write(input, 0, input.Length);
                    // FlushFinalBlock writes the last padded block; reading the stream before it
                    // would drop that block. With PKCS7 padding, an empty input still encrypts to
                    // one full block.
                    encrypt.FlushFinalBlock();
                    // The result is copied while the streams are still open.
                    output = stream.ToArray();
                }
            }

            return output;
        }

        /// <summary>
        /// Releases the unmanaged resources used by this instance and optionally
        /// releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// True to release both managed and unmanaged resources; False to release only
        /// unmanaged resources.
        /// </param>
        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls a no-op.
            if( !_disposed )
            {
                if (disposing)
                {                    
                    // if the IV & key get exposed as managed byte[] objects, they will 
                    // be cleaned up by the GC, but we really somehow need to clear them
                    // from the heap before they get abandonded. :-/ The clearData method
                    // takes attempts to do exactly that.
                    ClearData(_iv);
                    // These hold the protected forms of the IV and key, and they are zeroed in
                    // place.
                    ClearData(_key);

                    // clear the algorithm's memory footprint as well
                    _algorithm.Clear();
                }

                _disposed = true;
            }
        }

        private static void ClearData(byte[] data)
        {
            // Fields stay null if Initialize threw before setting them.
            if( data != null )
            {
                Array.Clear(data, 0, data.Length);
            }
        }
    }
}
