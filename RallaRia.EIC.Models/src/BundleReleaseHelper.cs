using System;
using System.Collections.Generic;

namespace RallaRia.EIC.Models
{
    /// <summary>
    /// Bundle release lists come from the BundleRelease enum, whose last declared value counts as
    /// the latest release.
    /// </summary>
    public static class BundleReleaseHelper
    {

        /// <summary>
        /// Gets the previous bundle releases.
        /// </summary>
        /// <value>The previous bundle releases.</value>
        public static BundleRelease[] PreviousBundleReleases
        {
            get
            {
                // A new list is built on every call, so callers may change the returned array
                // freely.
                List<BundleRelease> list = new List<BundleRelease>(AllBundleReleases);
                list.RemoveAll(delegate(BundleRelease match)
                {
                    // Enum values are compared, so any member sharing the latest value's number is
                    // removed as well.
                    return (match == LatestBundleRelease);
                });
                return list.ToArray();
            }
        }


        /// <summary>
        /// Gets the latest bundle release.
        /// </summary>
        /// <value>The latest bundle release.</value>
        public static BundleRelease LatestBundleRelease
        {
            get
            {
                BundleRelease[] ourList = AllBundleReleases;
                // Declaration order sets which value is last; an enum with no members would make
                // this index -1 and throw.
                return ((BundleRelease)ourList.GetValue((ourList.Length - 1)));
            }
        }


        /// <summary>
        /// Gets all bundle releases.
        /// </summary>
        /// <value>All bundle releases.</value>
        public static BundleRelease[] AllBundleReleases
        {
            get
            {
                // Enum.GetValues returns values sorted by their underlying number, not by name.
                return ((BundleRelease[])(Enum.GetValues(typeof(BundleRelease))));
            }
        }
    }
}
