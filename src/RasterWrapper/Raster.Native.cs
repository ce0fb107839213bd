/*
 * Releases the native objects behind the raster wrappers: image info, grid and WMS image info,
 * hillshade writing and image registration. For image info, each release first releases the image
 * engine when the engine flag is set, then destroys the info when the wrapper owns it, and then
 * clears the pointer, so a repeat call finds null and does nothing. The grid and WMS wrappers
 * share one native pointer with their mRasterImageInfo base, and each keeps its own ownership
 * flags for it. mImageRegistrationInfo.SetInternal relies on Cleanup to free an owned pointer
 * before a new one is attached.
 */
using System.Runtime.InteropServices;

namespace TeltaTro.RasterWrapper
{
    internal partial class mRasterImageInfo
    {
        unsafe private void ReleaseUnmanaged()
        {
            if (m_pRasterInternal != null)
            {
                // The engine is released before the info is destroyed, while the pointer still
                // refers to a live object.
                if (m_bOwnRasterEngine)
                {
                    NativeMethods.ReleaseImageEngine(m_pRasterInternal);
                }
                if (m_bOwnRasterInternal)
                {
                    NativeMethods.DestroyRasterImageInfo(m_pRasterInternal);
                }
                m_pRasterInternal = null;
            }
        }
    }

    internal partial class mGridImageInfo
    {
        /// <summary>
        /// Passes the same pointer and flags to the base as a RasterImageInfo and keeps its own
        /// typed copies. The grid flags decide what the grid release frees.
        /// </summary>
        unsafe public mGridImageInfo(Ixbemex.GridImageInfo* pInternal, [MarshalAs(UnmanagedType.U1)] bool bOwnInternal, [MarshalAs(UnmanagedType.U1)] bool bOwnEngine)
            : base((Ixbemex.RasterImageInfo*)pInternal, bOwnInternal, bOwnEngine)
        {
            m_pGridInternal = pInternal;
            m_bOwnGridInternal = bOwnInternal;
            m_bOwnGridEngine = bOwnEngine;
        }

        /// <summary>
        /// Also clears the base pointer, which is the same object, so the base frees nothing twice.
        /// </summary>
        unsafe private void ReleaseUnmanaged()
        {
            if (m_pGridInternal != null)
            {
                if (m_bOwnGridEngine)
                {
                    NativeMethods.ReleaseImageEngine((Ixbemex.RasterImageInfo*)m_pGridInternal);
                }
                if (m_bOwnGridInternal)
                {
                    NativeMethods.DestroyGridImageInfo(m_pGridInternal);
                }
                m_pGridInternal = null;
                m_pRasterInternal = null;
            }
        }
    }

    internal partial class mWMSImageInfo
    {
        /// <summary>
        /// As with the grid wrapper, the base gets the same pointer and flags, and the WMS copies
        /// drive the WMS release.
        /// </summary>
        unsafe public mWMSImageInfo(Ixbemex.WMSImageInfo* pInternal, [MarshalAs(UnmanagedType.U1)] bool bOwnInternal, [MarshalAs(UnmanagedType.U1)] bool bOwnEngine)
            : base((Ixbemex.RasterImageInfo*)pInternal, bOwnInternal, bOwnEngine)
        {
            m_pWMSInternal = pInternal;
            m_bOwnWMSInternal = bOwnInternal;
            m_bOwnWMSEngine = bOwnEngine;
        }

        /// <summary>
        /// Also clears the base pointer, which is the same object, so the base frees nothing twice.
        /// </summary>
        unsafe private void ReleaseUnmanaged()
        {
            if (m_pWMSInternal != null)
            {
                if (m_bOwnWMSEngine)
                {
                    NativeMethods.ReleaseImageEngine((Ixbemex.RasterImageInfo*)m_pWMSInternal);
                }
                if (m_bOwnWMSInternal)
                {
                    NativeMethods.DestroyWMSImageInfo(m_pWMSInternal);
                }
                m_pWMSInternal = null;
                m_pRasterInternal = null;
            }
        }
    }

    internal partial class mHillshadeWrite
    {
        unsafe private void Cleanup()
        {
            if (m_pInternal != null)
            {
                if (m_bOwnGridEngine)
                {
                    NativeMethods.ReleaseGridEngine(m_pInternal);
                }
                if (m_bOwnInternal)
                {
                    NativeMethods.DestroyHillshadeWrite(m_pInternal);
                }
                m_pInternal = null;
            }
        }
    }

    internal partial class mImageRegistrationInfo
    {
        /// <summary>
        /// Only the ownership flag decides whether the destroy call runs. The pointer is cleared
        /// either way.
        /// </summary>
        unsafe private void Cleanup()
        {
            if (m_bOwnInternal)
            {
                NativeMethods.DestroyImageRegistrationInfo(m_pInternal);
            }
            m_pInternal = null;
        }

        /// <summary>
        /// Releases what the wrapper owned before taking the new pointer.
        /// </summary>
        unsafe public void SetInternal(void* pInt, [MarshalAs(UnmanagedType.U1)] bool bOwnInternal)
        {
            Cleanup();
            m_pInternal = (Ixbemex.ImageRegistrationInfo*)pInt;
            m_bOwnInternal = bOwnInternal;
        }
    }
}
