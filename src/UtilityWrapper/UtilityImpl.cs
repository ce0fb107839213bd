using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Ixbemex;

using TeltaTro.CoordSysWrapper;
using TeltaTro.UtilityWrapper;
using TeltaTro.AllTypeWrapper;

namespace TeltaTro.UtilityWrapper
{
    /// <summary>
    /// Provides utility methods for TeltaTro.Data layer
    /// </summary>
    public class UtilityImpl
    {
        /// <summary> 
        /// Function for concatenating thread ID into file name
        /// </summary>
        /// <param name="filename">File name</param>
        /// <param name="fileExt">File extension</param>
        /// <returns>The file name with the current thread ID and the extension appended.</returns> 
        public static String ConcatThreadID(String filename, String fileExt)
        {
            StringBuilder strBuilder = new StringBuilder();
            // A null filename or fileExt throws NullReferenceException here.
            strBuilder.Append(filename.ToString());
            strBuilder.Append("_");
            // Adding the managed thread ID gives each thread its own file name; for example,
            // "log", ".txt" on thread 7 gives "log_7.txt".
            strBuilder.Append(Thread.CurrentThread.ManagedThreadId);
            strBuilder.Append(fileExt.ToString());
            return strBuilder.ToString();
        }

        /// <summary>
        /// Check winding orientation of list of points
        /// </summary>
        /// <param name="pPointArray">Pointer to first point in pPnt</param>
        /// <param name="NumPoints">Number of points in the LPNT array</param>
        /// <param name="pbValidGeometry">
        ///		Set to TRUE if the geometry is not degenerate. If geometry 
        ///		is degenerate, pbValidGeometry is set to FALSE and the orientation return value is ignored
        /// </param>
        /// <remarks>
        //	The clockwise winding orientation is defined as follows for an array of points { a, b, c }
        //	{ -1, b, 1 } * Determinent { { a.x, a.y, 1 }, { b.x, b.y, 1 }, { c.x, c.y, 1 } } > 0
        // </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool HasClockwiseOrientation(LPNT* pPointArray, int NumPoints,bool* pbValidGeometry)
        {
            // The caller must supply NumPoints valid points at pPointArray and a writable
            // pbValidGeometry. When pbValidGeometry comes back false, the returned value has no
            // meaning.
            return Module1.HasClockwiseOrientation(pPointArray,NumPoints,pbValidGeometry);
        }

    }
}
