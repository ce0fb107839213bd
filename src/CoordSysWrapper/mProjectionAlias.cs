/*
 * Registers an integer code as an alias for a coordinate system, through three static helpers, one
 * per code kind. Each helper hands the code and the system's native pointer to the engine and
 * returns its bool unchanged, marshalled as a single byte.
 */
using System.Runtime.InteropServices;
namespace TeltaTro.CoordSysWrapper
{
    internal class mProjectionAlias
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool AddPOSCCode(int code, mCoordSys pCSys)
        {
            // pCSys must not be null, because the pointer is fetched through an instance call.
            return Module1.AddPOSCCode(code, (Ixbemex.CSYS*)pCSys.GetUnManagedInternal());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool AddSRIDCode(int code, mCoordSys pCSys)
        {
            return Module1.AddSRIDCode(code, (Ixbemex.CSYS*)pCSys.GetUnManagedInternal());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool AddCRSCode(int code, mCoordSys pCSys)
        {
            return Module1.AddCRSCode(code, (Ixbemex.CSYS*)pCSys.GetUnManagedInternal());
        }

        public mProjectionAlias()
        {
        }
    }
}
