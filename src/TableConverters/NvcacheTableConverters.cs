using System;

namespace IAStorUtil.TableConverters
{
    using L10N = IAStorUtil.L10N.IAStorUtil;

    /// <summary>
    /// Conversion class for NVCacheTable table.
    /// </summary>
    public sealed class NvcacheTableConverters
    {
        /// <summary>
        /// Private constructor so this holder of static formatting helpers is never instantiated.
        /// </summary>
        private NvcacheTableConverters()
        {
        }

        /// <summary>
        /// Translate the caching mode of the selected cache device
        /// </summary>
        /// <param name="nt">NVCache Table</param>
        /// <param name="currentCulture">Current UI culture, not the invariant culture and not the BIOS culture.</param>
        public static String GetCacheModeString(NVCacheTable nt, IFormatProvider currentCulture)
        {
            // The default branch assigns the same value, so any mode not listed below falls back
            // to it.
            string mode = L10N.UT_1_0_58; //blank is default

            switch (nt.NvcacheMode)
            {
                case NVCacheMode.NVCacheModeOff:
                    mode = L10N.UT_10_5_31;                    
                    break;

                case NVCacheMode.NVCacheModePerformance:
                    mode = L10N.UT_9_5_2;
                    break;

                case NVCacheMode.NVCacheModeSafe:
                    mode = L10N.UT_9_5_1;
                    break;

                // Both transitions out of performance mode render the same template, filled with
                // the completion percentage formatted as a whole number in the caller's culture.
                case NVCacheMode.NVCacheModePerformanceToOff:
                case NVCacheMode.NVCacheModePerformanceToSafe:
                    mode = string.Format(currentCulture, L10N.UT_10_5_20,
                            nt.ModeChangePercentComplete.ToString("N0", currentCulture));
                    break;

                default:
                    mode = L10N.UT_1_0_58;
                    break;
            }

            // Whatever mode text was chosen is placed into an outer template, so callers always
            // get the full labelled string.
            return string.Format(currentCulture, L10N.UT_10_5_10, mode);

        }

        /// <summary>
        /// Format the cache size in GB.
        /// </summary>
        /// <param name="nt">NVCache Table</param>
        /// <param name="currentCulture">Current UI culture, not the invariant culture and not the BIOS culture.</param>
        public static String GetCacheTotalSizeGB(NVCacheTable nt, IFormatProvider currentCulture)
        {
            // Integer division by 1000 truncates, so a CacheSize of 1999 displays as 1 and
            // anything under 1000 displays as 0.
            return string.Format(currentCulture, L10N.UT_10_5_11,
                (nt.CacheSize / 1000).ToString("N0", currentCulture));
        }
    }
}
