/*
 * Models a major.minor.patch version whose Compare, equality operators, Equals and GetHashCode all
 * work on the three integer fields, so separate instances holding the same numbers are equal.
 * Implicit conversions turn an instance into a dotted string and parse a dotted string back.
 * Format4CharacterDBVersion normalises each dotted part of a database version through
 * DataConvert.ToInt.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zaldazo.Utilities
{
    public class ZaldazoVersion : IComparer<ZaldazoVersion>
    {
        int major;
        int minor;
        int patch;

        public ZaldazoVersion(int major, int minor, int patch)
        {
            this.major = major;
            this.minor = minor;
            this.patch = patch;
        }

        public ZaldazoVersion()
        {
            major = 0;
            minor = 0;
            patch = 0;
        }

        private static void BumpPatch(ZaldazoVersion version)
        {
            version.patch++;
        }

        /// <summary>
        /// Raising the minor number resets patch, so 1.4.7 becomes 1.5.0.
        /// </summary>
        private static void BumpMinor(ZaldazoVersion version)
        {
            version.minor++;
            version.patch = 0;
        }

        /// <summary>
        /// Raising the major number resets minor and patch, so 1.4.7 becomes 2.0.0.
        /// </summary>
        private static void BumpMajor(ZaldazoVersion version)
        {
            version.major++;
            version.minor = 0;
            version.patch = 0;
        }

        /// <summary>
        /// Compares major first and falls through to minor and then patch only on ties: 1.10.0
        /// against 1.9.5 stops at minor, 10 against 9, and is positive. Neither argument may be
        /// null.
        /// </summary>
        public int Compare(ZaldazoVersion x, ZaldazoVersion y)
        {
            int result = x.major.CompareTo(y.major);
            if (result == 0)
            {
                result = x.minor.CompareTo(y.minor);
                if (result == 0)
                {
                    result = x.patch.CompareTo(y.patch);
                }
            }
            return result;
        }

        public static bool operator ==(ZaldazoVersion x, ZaldazoVersion y)
        {
            // Two nulls are equal and a single null is unequal; the fields are compared only when
            // both are non-null.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return ReferenceEquals(x, y);
            return x.Compare(x,y) == 0;
        }

        public static bool operator !=(ZaldazoVersion x, ZaldazoVersion y)
        {
            return !(x == y);
        }

        /// <summary>
        /// The ordering operators read the sign from Compare, and &gt;= and &lt;= combine them with
        /// ==, so unlike ==, they need both operands to be non-null.
        /// </summary>
        public static bool operator >(ZaldazoVersion x, ZaldazoVersion y)
        {
            return (x.Compare(x,y) == 1);
        }

        public static bool operator <(ZaldazoVersion x, ZaldazoVersion y)
        {
            return (x.Compare(x, y) == -1);
        }

        public static bool operator >=(ZaldazoVersion x, ZaldazoVersion y)
        {
            return (x > y || x == y);
        }

        public static bool operator <=(ZaldazoVersion x, ZaldazoVersion y)
        {
            return (x < y || x == y);
        }

        /// <summary>
        /// Serializes ZaldazoVersion to String
        /// </summary>
        /// <param name="version">Pass ZaldazoVersion</param>
        /// <returns>A string representations of ZaldazoVersion</returns>
        public static implicit operator String(ZaldazoVersion version) 
        {
            // Produces "major.minor.patch", e.g. version 2.0.13 becomes "2.0.13".
            return String.Format("{0}.{1}.{2}", version.major, version.minor, version.patch);
        }

        /// <summary>
        /// Converts String to ZaldazoVersion
        /// </summary>
        /// <param name="version">pass string</param>
        /// <returns>Equivlant of ZaldazoVersion</returns>
        public static implicit operator ZaldazoVersion (String version)
        {

            ZaldazoVersion zaldazoVersion = new ZaldazoVersion();
            String[] versionInformation = version.Split('.');
            if (versionInformation.Count() > 3)
            {
                throw new ArgumentException("Invalid version String format...Expecting Format 'Major.minor.patch'");
            }
            for (int i = 0; i < versionInformation.Count(); i++)
            {
                if (i == 0) //get major
                {
                    zaldazoVersion.major = DataConvert.ToInt(versionInformation[i]);
                }
                else if (i == 1) //get minor
                {
                    zaldazoVersion.minor = DataConvert.ToInt(versionInformation[i]);
                }
                else if (i == 2)//get patch
                {
                    zaldazoVersion.patch = DataConvert.ToInt(versionInformation[i]);
                }
            }
            return zaldazoVersion;
        }

        public override bool Equals(object obj)
        {
            // A null argument or one of another type becomes null through as, which == treats as
            // unequal to this instance.
            return this == (obj as ZaldazoVersion);
        }

        public override int GetHashCode()
        {
            // The hash mixes all three fields, in line with Equals, so equal versions hash alike.
            return (major * 397 ^ minor) * 397 ^ patch;
        }

        /// <summary>
        /// Takes the version stored in the database and writes each dot-separated part as a plain number
        /// </summary>
        /// <param name="dbVersion">Pass Version to convert</param>
        /// <returns></returns>
        public static string Format4CharacterDBVersion(string dbVersion)
        {
            // Null or blank input returns an empty string; otherwise every dotted part, however
            // many there are, is run through DataConvert.ToInt and rejoined with dots, and
            // Substring removes the final trailing dot.
            string returnVersion = "";
            if (!string.IsNullOrWhiteSpace(dbVersion))
            {
                string[] splitVersion = dbVersion.Split('.');
                foreach (var s in splitVersion)
                {
                    returnVersion += DataConvert.ToInt(s) + ".";
                }
                returnVersion = returnVersion.Substring(0, returnVersion.Length - 1);
                return returnVersion;
            }
            else
            {
                return "";
            }
        }
    }
}
