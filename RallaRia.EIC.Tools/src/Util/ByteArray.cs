using System.Collections.Generic;

namespace RallaRia.EIC.Tools.Util
{
    /// <summary>
    /// Extensions to the built in <see cref="T:byte[]"/> class. Performs
    /// operations that the normal array class doesn't support.
    /// </summary>
    public static class ByteArray
    {
        /// <summary>
        /// Returns whether or not the passed arrays are the same. Checks
        /// for out-of-range exceptions. Arrays must be contain the same
        /// elements and be the same length.
        /// </summary>
        /// <param name="lhs">First <see cref="T:byte[]"/> to compare</param>
        /// <param name="rhs">Second <see cref="T:byte[]"/> to compare</param>
        /// <returns>true if both arrays are the same length and contain the same elements, false otherwise</returns>
        public static bool AreEqual(byte[] lhs, byte[] rhs)
        {
            bool retVal;
            // Two null arrays count as equal; one null array never equals a non-null one.
            if (lhs == null && rhs == null)
            {
                retVal = true;
            }
            else if (lhs == null || rhs == null)
            {
                retVal = false;
            }
            else if (lhs.Length != rhs.Length)
            {
                retVal = false;
            }
            else
            {
                // Lengths already match here, so the range compare covers every element.
                retVal = AreEqual(lhs, 0, rhs, 0, lhs.Length);
            }

            return retVal;
        }

        /// <summary>
        /// Returns whether or not a portion of the passed arrays are the
        /// same. Checks for out-of-range exceptions. You can specify a
        /// certain portion of the array to compare.
        /// </summary>
        /// <param name="lhs">First <see cref="T:byte[]"/> to compare</param>
        /// <param name="indexLhs">Index of the first <see cref="T:byte[]"/> to start comparing at</param>
        /// <param name="rhs">Second <see cref="T:byte[]"/> to compare</param>
        /// <param name="indexRhs">Index of the second <see cref="T:byte[]"/> to start comparing at</param>
        /// <param name="length">Number of elements to compare in both arrays</param>
        /// <returns>
        /// true if the specified portions of the arrays are the same,
        /// false otherwise
        /// </returns>
        public static bool AreEqual(byte[] lhs, int indexLhs, byte[] rhs,
            int indexRhs, int length)
        {
            // A zero or negative length compares nothing, so two non-null arrays return true.
            bool retVal = true;
            if (lhs == null && rhs == null)
            {
                retVal = true;
            }
            else if (lhs == null || rhs == null)
            {
                retVal = false;
            }
            else
            {
                // An index past either array's end returns false instead of throwing.
                try
                {
                    for (int i = 0; i < length; i++)
                    {
                        if (lhs[indexLhs + i] != rhs[indexRhs + i])
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
                catch (System.IndexOutOfRangeException)
                {
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns whether or not the passed lists are the same. Checks
        /// for out-of-range exceptions. Lists must be contain the same
        /// elements and be the same length.
        /// </summary>
        /// <param name="lhs">First <see cref="T:IList{byte}"/> to compare</param>
        /// <param name="rhs">Second <see cref="T:IList{byte}"/> to compare</param>
        /// <returns>
        /// true if both lists are the same length and contain the same
        /// elements, false otherwise
        /// </returns>
        public static bool AreEqual(IList<byte> lhs, IList<byte> rhs)
        {
            bool retVal;
            // The null rules match the array overloads: both null is true, one null is false.
            if (lhs == null && rhs == null)
            {
                retVal = true;
            }
            else if (lhs == null || rhs == null)
            {
                retVal = false;
            }
            else if (lhs.Count != rhs.Count)
            {
                retVal = false;
            }
            else
            {
                // Counts already match here, so every element is compared.
                retVal = AreEqual(lhs, 0, rhs, 0, lhs.Count);
            }

            return retVal;
        }

        /// <summary>
        /// Returns whether or not a portion of the passed arrays are the
        /// same. Checks for out-of-range exceptions. You can specify a
        /// certain portion of the array to compare.
        /// </summary>
        /// <param name="lhs">First <see cref="T:IList{byte}"/> to compare</param>
        /// <param name="indexLhs">Index of the first <see cref="T:IList{byte}"/> to start comparing at</param>
        /// <param name="rhs">Second <see cref="T:IList{byte}"/> to compare</param>
        /// <param name="indexRhs">Index of the second <see cref="T:IList{byte}"/> to start comparing at</param>
        /// <param name="length">Number of elements to compare in both lists</param>
        /// <returns>
        /// true if the specified portions of the lists are the same,
        /// false otherwise
        /// </returns>
        public static bool AreEqual(IList<byte> lhs, int indexLhs, IList<byte> rhs,
            int indexRhs, int length)
        {
            // A zero or negative length compares nothing, so two non-null lists return true.
            bool retVal = true;
            if (lhs == null && rhs == null)
            {
                retVal = true;
            }
            else if (lhs == null || rhs == null)
            {
                retVal = false;
            }
            else
            {
                try
                {
                    for (int i = 0; i < length; i++)
                    {
                        if (lhs[indexLhs + i] != rhs[indexRhs + i])
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns whether or not the passed list and array are the same.
        /// Checks for out-of-range exceptions. The list and array must be
        /// the same length with the same elements.
        /// </summary>
        /// <param name="lhs">The <see cref="IList{byte}"/> to compare</param>
        /// <param name="rhs">The <see cref="T:byte[]"/> to compare</param>
        /// <returns>
        /// true if the list and array contain the same elements, false
        /// otherwise
        /// </returns>
        public static bool AreEqual(IList<byte> lhs, byte[] rhs)
        {
            bool retVal;
            // Both null is true, and one null is false.
            if (lhs == null && rhs == null)
            {
                retVal = true;
            }
            else if (lhs == null || rhs == null)
            {
                retVal = false;
            }
            else if (lhs.Count != rhs.Length)
            {
                retVal = false;
            }
            else
            {
                // Count and Length already match here, so the whole list and array are compared.
                retVal = AreEqual(lhs, 0, rhs, 0, lhs.Count);
            }

            return retVal;
        }

        /// <summary>
        /// Returns whether or not the passed list and array are the same.
        /// Checks for out-of-range exceptions. You can specify the portion
        /// of the list and array to compare.
        /// </summary>
        /// <param name="lhs">First <see cref="T:IList{byte}"/> to compare</param>
        /// <param name="indexLhs">Index of the first <see cref="T:IList{byte}"/> to start comparing at</param>
        /// <param name="rhs">Second <see cref="T:byte[]"/> to compare</param>
        /// <param name="indexRhs">Index of the second <see cref="T:byte[]"/> to start comparing at</param>
        /// <param name="length">Number of elements to compare in both data structures</param>
        /// <returns>
        /// true if the specified portions of the lists are the same,
        /// false otherwise
        /// </returns>
        public static bool AreEqual(IList<byte> lhs, int indexLhs, byte[] rhs,
            int indexRhs, int length)
        {
            // A zero or negative length compares nothing, so two non-null inputs return true.
            bool retVal = true;

            if (lhs == null && rhs == null)
            {
                retVal = true;
            }
            else if (lhs == null || rhs == null)
            {
                retVal = false;
            }
            else
            {
                try
                {
                    for (int i = 0; i < length; i++)
                    {
                        if (lhs[indexLhs + i] != rhs[indexRhs + i])
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
                catch (System.IndexOutOfRangeException)
                {
                    retVal = false;
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Copies the data from the <param name="from"></param> parameter to the <param name="to"></param>
        /// parameter. <param name="indexTo"></param> specifies where in <param name="to"></param> to start
        /// copying to.
        /// </summary>
        /// <param name="from">The data to copy from</param>
        /// <param name="to">The data to copy to</param>
        /// <param name="indexTo">The index of <param name="to"></param>
        /// to start copying to
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// If <param name="from"></param> is null or <param name="to"></param> is null
        /// </exception>
        /// <exception cref="System.IndexOutOfRangeException">
        /// If <param name="indexTo"></param> is out of range of <param name="to"></param>
        /// </exception>
        public static void Copy(byte[] from, byte[] to, int indexTo)
        {
            if (from == null)
            {
                throw new System.ArgumentNullException("from");
            }

            if (to == null)
            {
                throw new System.ArgumentNullException("to");
            }

            // Only a negative start is rejected here; running past the end of "to" surfaces from
            // the copy loop.
            if (indexTo < 0)
            {
                throw new System.IndexOutOfRangeException("indexTo");
            }

            // Copies all of "from", so "to" needs at least indexTo + from.Length elements.
            Copy(from, 0, to, indexTo, from.Length);
        }

        /// <summary>
        /// Copies the data from the <param name="from"></param> parameter to the <param name="to"></param>
        /// parameter. <param name="indexFrom"></param> specifies where in <param name="from"></param> to
        /// start copying from. <param name="indexTo"></param> specifies where in
        /// <param name="to"></param> to start copying to.
        /// </summary>
        /// <param name="from">The data to copy from</param>
        /// <param name="indexFrom">The index of <param name="from"></param> to start copying from</param>
        /// <param name="to">The data to copy to</param>
        /// <param name="indexTo">The index of <param name="to"></param> to start copying to</param>
        /// <param name="length">The number of elements to copy from <param name="from"></param></param>
        /// <exception cref="System.ArgumentNullException">
        /// If <param name="from"></param> is null or <param name="to"></param> is null
        /// </exception>
        /// <exception cref="System.IndexOutOfRangeException">
        /// If <param name="indexFrom"></param> or <param name="indexTo"></param> are out
        /// of range
        /// </exception>
        public static void Copy(byte[] from, int indexFrom, byte[] to,
            int indexTo, int length)
        {
            if (from == null)
            {
                throw new System.ArgumentNullException("from");
            }

            if (to == null)
            {
                throw new System.ArgumentNullException("to");
            }

            // Negative starts throw before any byte is written; other range errors occur partway
            // through the copy.
            if (indexFrom < 0)
            {
                throw new System.IndexOutOfRangeException("indexFrom");
            }

            if (indexTo < 0)
            {
                throw new System.IndexOutOfRangeException("indexTo");
            }

            // Copies forward one byte at a time, so bytes written before an out-of-range index
            // stay written. A zero or negative length copies nothing.
            for (int i = 0; i < length; i++)
            {
                to[indexTo + i] = from[indexFrom + i];
            }
        }

        /// <summary>
        /// Copies the data from the <param name="from"></param> parameter to the <param name="to"></param>
        /// parameter. <param name="indexTo"></param> specifies where in <param name="to"></param> to start
        /// copying to.
        /// </summary>
        /// <param name="from">The data to copy from</param>
        /// <param name="to">The data to copy to</param>
        /// <param name="indexTo">The index of <param name="to"></param>
        /// to start copying to
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// If <param name="from"></param> is null or <param name="to"></param> is null
        /// </exception>
        /// <exception cref="System.IndexOutOfRangeException">
        /// If <param name="indexTo"></param> is out of range of <param name="to"></param>
        /// </exception>
        public static void Copy(IList<byte> from, byte[] to, int indexTo)
        {
            if (from == null)
            {
                throw new System.ArgumentNullException("from");
            }

            if (to == null)
            {
                throw new System.ArgumentNullException("to");
            }

            // Only a negative start is rejected here; running past the end of "to" surfaces from
            // the copy loop.
            if (indexTo < 0)
            {
                throw new System.IndexOutOfRangeException("indexTo");
            }

            // Copies all of "from", so "to" needs at least indexTo + from.Count elements.
            Copy(from, 0, to, indexTo, from.Count);
        }

        /// <summary>
        /// Copies the data from the <param name="from"></param> parameter to the <param name="to"></param>
        /// parameter. <param name="indexFrom"></param> specifies where in <param name="from"></param> to
        /// start copying from. <param name="indexTo"></param> specifies where in
        /// <param name="to"></param> to start copying to.
        /// </summary>
        /// <param name="from">The data to copy from</param>
        /// <param name="indexFrom">The index of <param name="from"></param> to start copying from</param>
        /// <param name="to">The data to copy to</param>
        /// <param name="indexTo">The index of <param name="to"></param> to start copying to</param>
        /// <param name="length">The number of elements to copy from <param name="from"></param></param>
        /// <exception cref="System.ArgumentNullException">
        /// If <param name="from"></param> is null or <param name="to"></param> is null
        /// </exception>
        /// <exception cref="System.IndexOutOfRangeException">
        /// If <param name="indexFrom"></param> or <param name="indexTo"></param> are out
        /// of range
        /// </exception>
        public static void Copy(IList<byte> from, int indexFrom, byte[] to,
            int indexTo, int length)
        {
            // The try block wraps the checks too, but only ArgumentOutOfRangeException is caught,
            // so the null checks still throw ArgumentNullException.
            try
            {
                if (from == null)
                {
                    throw new System.ArgumentNullException("from");
                }

                if (to == null)
                {
                    throw new System.ArgumentNullException("to");
                }

                if (indexFrom < 0)
                {
                    throw new System.IndexOutOfRangeException("indexFrom");
                }

                if (indexTo < 0)
                {
                    throw new System.IndexOutOfRangeException("indexTo");
                }

                for (int i = 0; i < length; i++)
                {
                    to[indexTo + i] = from[indexFrom + i];
                }
            }
            catch (System.ArgumentOutOfRangeException)
            {
                // List range errors are rethrown as IndexOutOfRangeException so every Copy
                // overload reports bad ranges with the same type. Bytes copied before the error
                // remain in "to".
                throw new System.IndexOutOfRangeException();
            }
        }
    }
}
