using System;
using System.Globalization;

namespace IAStorUtil.TableConverters
{
    using L10N = IAStorUtil.L10N.IAStorUtil;

    /// <summary>
    /// Static helpers that turn PortTable fields into localized display strings.
    /// </summary>
    public sealed class PortTableConverters
    {
        //private constructor to prohibit creating an instance of this class
        private PortTableConverters(){}

        /// <summary>
        /// The same internal and external texts as DiskTableConverters.GetDiskLocation.
        /// </summary>
        public static string GetPortLocation(PortTable pt, CultureInfo currentCulture)
        {
            return string.Format(currentCulture, pt.IsInternal ? L10N.UT_1_0_97 : L10N.UT_1_0_98);
        }
    }
}
