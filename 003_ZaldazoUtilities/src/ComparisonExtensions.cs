/*
 * Extension methods on byte[] that test whether one byte sequence appears at the start, at the end
 * or anywhere inside another, and count how often it occurs, comparing byte by byte with plain
 * loops. The search for a position and the count share one scan that stops once fewer bytes remain
 * than the pattern holds, and the presence test reduces to the position search. Every method reads
 * Length on both arrays, so both must be non-null.
 */
namespace Zaldazo.Utilities
{
    /// <summary>
    /// Provides extents for byte array comparison operators.
    /// </summary>
    public static class ComparisonExtensions
    {
        /// <summary>
        /// Returns true or false to determine if a source byte array starts with the bytes of 
        /// the other byte array.
        /// </summary>
        /// <param name="source">the source byte array to check if it starts with another byte array.</param>
        /// <param name="other">the byte array to see if it occurs at the start of the source.</param>
        /// <returns>true or false.</returns>
        public static bool StartsWith(this byte[] source, byte[] other)
        {
            // A pattern longer than the source can't match; an empty pattern skips the loop and
            // returns true.
            if (source.Length < other.Length)
            {
                return false;
            }

            for (int i = 0; i < other.Length; i++)
            {
                if (source[i] != other[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true or false to determine if a source byte array ends with the bytes of 
        /// the other byte array.
        /// </summary>
        /// <param name="source">the source byte array to check if it ends with another byte array.</param>
        /// <param name="other">the byte array to see if it occurs at the end of the source.</param>
        /// <returns>true or false.</returns>
        public static bool EndsWith(this byte[] source, byte[] other)
        {
            if (source.Length < other.Length)
            {
                return false;
            }

            // Counting from 1 lets source.Length - i and other.Length - i walk both arrays
            // backwards from their last byte; e.g. source {9,8,7} and other {8,7} compare 7 with
            // 7, then 8 with 8, and return true.
            for (int i = 1; i <= other.Length; i++)
            {
                if (source[source.Length - i] != other[other.Length - i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns index of first occurrence of the the byte array within another byte array.
        /// </summary>
        /// <param name="source">a byte array to check in for the other byte array.</param>
        /// <param name="other">the byte array to check if the source is well...containing.</param>
        /// <returns>the first index of the byte array inside of the source byte array or -1 if not there.</returns>
        public static int IndexOf(this byte[] source, byte[] other)
        {
            // Stays -1 unless a full match is confirmed, and serves as the success flag after the
            // inner loop.
            int startIndex = -1;

            if (source.Length >= other.Length)
            {
                // The look-ahead below stops the scan at the last start position that leaves room
                // for the whole pattern: with 5 source bytes and a 2-byte pattern, i runs from 0
                // to 3.
                for (int i = 0; i < source.Length; i++)
                {
                    // Look ahead to see if we can exhaust the other string if we are here.
                    if (i + other.Length > source.Length)
                    {
                        // No sense in continuing past the point where we will be searching beyond the array.
                        break;
                    }

                    if (source[i] == other[0])
                    {
                        // The first byte matched, so this start is assumed and the inner loop
                        // resets it to -1 on the first differing byte; e.g. source {5,1,2,1,2} and
                        // other {1,2} give 1, the earliest match.
                        startIndex = i;

                        for (int j = 0; j < other.Length; j++)
                        {
                            if (source[i + j] != other[j])
                            {
                                startIndex = -1;
                                break;
                            }
                        }

                        if (startIndex != -1)
                        {
                            // found it!
                            break;
                        }
                    }
                }
            }

            return startIndex;
        }

        /// <summary>
        /// Returns true or false to determine if a source byte array contains the bytes of 
        /// the other byte array. NOTE: This is not the same as a comparison operator, in that
        /// it only returns the presence of the bytes in the array.
        /// </summary>
        /// <param name="source">the source byte array to check for the other byte array.</param>
        /// <param name="other">the byte array to check for its presence in the source byte array.</param>
        /// <returns>true or false.</returns>
        public static bool Contains(this byte[] source, byte[] other)
        {
            // True exactly when IndexOf finds a start position, so it has the same edge cases as
            // IndexOf.
            return source.IndexOf(other) != -1;
        }

        /// <summary>
        /// Computes the number of times the other byte array is in the first source.
        /// </summary>
        /// <param name="source">a byte array to check in for the other byte array.</param>
        /// <param name="other">the byte array to check if the source is well...containing.</param>
        /// <returns>an integer count of how many times the array is inside of the source.</returns>
        public static int Count(this byte[] source, byte[] other)
        {
            int count = 0;

            if (source.Length >= other.Length)
            {
                // Unlike IndexOf, the scan goes on after a match and tries every start position,
                // so overlapping occurrences all count: source {1,1,1} with other {1,1} matches at
                // 0 and at 1 and returns 2.
                for (int i = 0; i < source.Length; i++)
                {
                    // Look ahead to see if we can exhaust the other string if we are here.
                    if (i + other.Length > source.Length)
                    {
                        // No sense in continuing past the point where we will be searching beyond the array.
                        break;
                    }

                    if (source[i] == other[0])
                    {
                        bool found = true;

                        // The inner loop doesn't stop at the first differing byte; found only
                        // records that one occurred.
                        for (int j = 0; j < other.Length; j++)
                        {
                            if (source[i + j] != other[j])
                            {
                                found = false;
                            }
                        }

                        if (found)
                        {
                            count++;
                        }
                    }
                }
            }

            return count;
        }
    }
}
