/*
 * Defines the upper-case parameter key strings for interpolation, such as "SEARCH RADIUS" and
 * "CELL SIZE", and a class that creates a native interpolator from a format string.
 */
using TeltaTro.ApplicationWrapper;

namespace TeltaTro.InterpolatorWrapper
{
    internal class Params
    {
        public static string szExponent = "EXPONENT";
        public static string szSearchRadius = "SEARCH RADIUS";
        public static string szMinPoints = "MIN POINTS";
        public static string szMaxPoints = "MAX POINTS";

        public static string szGridHeight = "GRID HEIGHT";
        public static string szGridWidth = "GRID WIDTH";
        public static string szCellSize = "CELL SIZE";

        public static string szBorder = "BORDER";
        public static string szAggregationMethod = "AGGREGATION METHOD";
        public static string szReadOnly = "READ ONLY";
    }

    public class mInterpolator
    {
        /// <summary>
        /// private protected: reachable only from derived classes in the same assembly.
        /// </summary>
        private protected unsafe CMIInterpolatorInterface *m_pInterpolator;

        unsafe public mInterpolator(string strFormat)
        {
           // Stores whatever CreateInterpolator returns, null included, without checking it.
           m_pInterpolator = Module1.CreateInterpolator(strFormat);
        }
    }
}
