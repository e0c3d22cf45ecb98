using System;
using System.Security.Cryptography;

namespace RallaRia.EIC.Tools.Crypto
{
    /// <summary>
    /// Keeps a byte array in protected form while it is held in memory (DPAPI). Protect works on
    /// whole 16-byte blocks, so the protected copy may be longer than the data and Decrypt is given
    /// the original length. Where the runtime has no in-memory protection (Mono), the data is
    /// protected for the current user instead.
    /// </summary>
    internal static class MemoryProtector
    {
        private const int BlockSize = 16;
        private static bool _memorySupported = true;

        public static byte[] Encrypt(byte[] data)
        {
            if (_memorySupported)
            {
                byte[] buffer = new byte[(data.Length + BlockSize - 1) / BlockSize * BlockSize];
                Buffer.BlockCopy(data, 0, buffer, 0, data.Length);
                try
                {
                    ProtectedMemory.Protect(buffer, MemoryProtectionScope.SameProcess);
                    return buffer;
                }
                catch (PlatformNotSupportedException)
                {
                    _memorySupported = false;
                }
            }
            return ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser);
        }

        public static byte[] Decrypt(byte[] data, int length)
        {
            byte[] buffer;
            if (_memorySupported)
            {
                buffer = (byte[]) data.Clone();
                ProtectedMemory.Unprotect(buffer, MemoryProtectionScope.SameProcess);
            }
            else
            {
                buffer = ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser);
            }
            byte[] result = new byte[length];
            Buffer.BlockCopy(buffer, 0, result, 0, length);
            return result;
        }
    }
}
