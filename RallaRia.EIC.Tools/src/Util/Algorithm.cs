using System;
using System.Collections.Generic;
using System.Text;

namespace RallaRia.EIC.Tools.Util
{
    /// <summary>
    /// This library defines many algorithms useful for general programming. The
    /// focus in this library is simplicity and readability.
    /// </summary>
    public static class Algorithm
    {
        /// <summary>
        /// Runs an Insert Sort (Slow! The process below CANNOT be done in O(n)
        /// time.)
        /// </summary>
        /// <param name="data">List of data to sort</param>
        public static void InsertSort<T>(List<T> data)
            where T : IComparable
        {
            for (int i = 1; i < data.Count; ++i)
            {
                T y;
                int j;

                y = data[i];
                j = i;
                // The strict > leaves equal items in their original order, so the sort is stable.
                while (j > 0 && data[j - 1].CompareTo(y) > 0)
                {
                    data[j] = data[j - 1];
                    j -= 1;
                }

                data[j] = y;
            }
        }

        /// <summary>
        /// Runs an Insert Sort (Slow! The process below CANNOT be done in O(n)
        /// time.)
        /// </summary>
        /// <param name="data">Array of data to sort</param>
        public static void InsertSort<T>(T[] data)
            where T : IComparable
        {
            for (int i = 1; i < data.Length; ++i)
            {
                T y;
                int j;

                y = data[i];
                for (j = i; j > 0 && data[j - 1].CompareTo(y) > 0; --j)
                {
                    data[j] = data[j - 1];
                }

                data[j] = y;
            }
        }

        /// <summary>
        /// Runs a Shell Sort on the passed <param name="data"></param> array.
        /// </summary>
        /// <param name="data">Array of data to sort</param>
        public static void ShellSort<T>(T[] data)
            where T : IComparable
        {
            int k = 0;
            int j = 0;
            int h = 0;

            // Gaps start at n/2 and shrink by 2.2 each pass. For n = 10 the gaps are 5, 2, 1.
            h = data.Length / 2;
            while (h > 0)
            {
                k = h;
                while (k < data.Length)
                {
                    j = k;
                    T temp = data[k];
                    while (j >= h && data[j - h].CompareTo(temp) > 0)
                    {
                        data[j] = data[j - h];
                        j = j - h;
                    }

                    data[j] = temp;
                    k += 1;
                }

                // 2 / 2.2 would truncate to 0 and skip the final gap-1 pass, so 2 is forced to 1.
                if (h == 2)
                {
                    h = 1;
                }
                else
                {
                    h = (int) (h / 2.2);
                }
            }
        }

        /// <summary>
        /// Performs a shell sort.
        /// </summary>
        /// <param name="data">List of data to sort</param>
        public static void ShellSort<T>(List<T> data)
            where T : IComparable
        {
            int k = 0;
            int j = 0;
            int h = 0;

            // Same gap sequence as the array overload: n/2, then divided by 2.2, with 2 forced to
            // 1.
            h = data.Count / 2;
            while (h > 0)
            {
                k = h;
                while (k < data.Count)
                {
                    j = k;
                    T temp = data[k];
                    while (j >= h && data[j - h].CompareTo(temp) > 0)
                    {
                        data[j] = data[j - h];
                        j = j - h;
                    }

                    data[j] = temp;
                    k += 1;
                }

                if (h == 2)
                {
                    h = 1;
                }
                else
                {
                    h = (int) (h / 2.2);
                }
            }
        }

        /// <summary>
        /// Encrypts or decrypts a string using a very simple xor key-based
        /// encryption.
        /// 
        /// *Not* for national security/banks.
        /// </summary>
        /// <param name="text">The text to encrypt or decrypt</param>
        /// <param name="key">The key to use for encrypting or decrypting</param>
        /// <returns>The encrypted/decrypted text</returns>
        public static string EncryptOrDecrypt(string text, string key)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < text.Length; i++)
            {
                // The key index wraps around, and XOR with the same key restores the text. An
                // empty key throws DivideByZeroException.
                sb.Append((char) (text[i] ^ key[i%key.Length]));
            }

            return sb.ToString();
        }
    }
}
