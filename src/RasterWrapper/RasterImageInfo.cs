/*
 * Wraps native raster image info. The base class holds a raster pointer plus two ownership flags,
 * and mGridImageInfo and mWMSImageInfo each add their own pointer and flags. Each subclass
 * overrides GetInternal to return its own pointer and overrides Dispose(bool) to release its own
 * state first, with base.Dispose in a finally block. mWMSImageInfo.Create builds a native WMS
 * definition holding a GCHandle, attaches the WMS client, and creates the native info from it with
 * the raster style's image styles and the image engine.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using TeltaTro.Geometry;
using System.Drawing;
using TeltaTro.Wms;
using TeltaTro.StylesWrapper;
namespace TeltaTro.RasterWrapper
{
    internal partial class mRasterImageInfo : IDisposable
    {
        #region Member Variables


        /// <summary>
        /// The subclasses do not return this pointer from GetInternal. They return their own.
        /// </summary>
        protected unsafe Ixbemex.RasterImageInfo* m_pRasterInternal;
        /// <summary>
        /// Ownership of the raster info itself, set only by the constructor.
        /// </summary>
        protected  bool m_bOwnRasterInternal;
        /// <summary>
        /// A separate ownership flag for the engine, independent of m_bOwnRasterInternal.
        /// </summary>
        protected  bool m_bOwnRasterEngine;

        #endregion

        #region Constructors
        /// <summary>
        /// Stores the pointer and both ownership flags exactly as given.
        /// </summary>
        unsafe public mRasterImageInfo(Ixbemex.RasterImageInfo* pInternal, [MarshalAs(UnmanagedType.U1)] bool bOwnInternal, [MarshalAs(UnmanagedType.U1)] bool bOwnEngine)
        {
            m_bOwnRasterInternal = bOwnInternal;
            m_pRasterInternal = pInternal;
            m_bOwnRasterEngine = bOwnEngine;
        }
        #endregion

        #region Destructor and Dispose Methods

        private void FinalDispose()
        {
            ReleaseUnmanaged();

        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// The disposing flag is ignored here. Subclasses branch on it but reach this method in
        /// both cases.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected  virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            ReleaseUnmanaged();
        }
        #endregion

        #region Conversion Methods in and out

        /// <summary>
        /// Virtual, so a caller holding the base type gets the subclass's own pointer, not
        /// m_pRasterInternal.
        /// </summary>
        unsafe public virtual void* GetInternal()
        {
            return m_pRasterInternal;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    internal partial class mGridImageInfo : mRasterImageInfo
    {

        #region Member Variables

        /// <summary>
        /// The grid-specific native pointer that GetInternal returns for this class.
        /// </summary>
        unsafe private Ixbemex.GridImageInfo* m_pGridInternal;
        private bool m_bOwnGridInternal;
        private bool m_bOwnGridEngine;
        #endregion

        #region Destructor and Dispose Methods

        private void FinalDispose()
        {
            ReleaseUnmanaged();
        }


        #region IDisposable Members

        /// <summary>
        /// Both branches release this class's state before the base. The finally block makes sure
        /// the base release still runs if the first step throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    FinalDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    ReleaseUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion

        #endregion Destructor
        #region Conversion Methods in and out

        /// <summary>
        /// Hides the base raster pointer from callers, who get the grid pointer instead.
        /// </summary>
        unsafe public override void* GetInternal()
        {
            return m_pGridInternal;
        }

        #endregion
        #region Methods For Null-Color

        /// <summary>
        /// Always reports true, whatever the native state is.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetNullIsTransparent()
        {
            GC.KeepAlive(this);
            return true;
        }

        /// <summary>
        /// The three-argument FromArgb gives an opaque color with red 255, green 255 and blue 254.
        /// </summary>
        unsafe public Color GetNullColor()
        {
            Color nullColor = Color.FromArgb(255, 255, 254);

            GC.KeepAlive(this);
            return nullColor;
        }

        #endregion
    }
    #region WMSImageInfo
    internal partial class mWMSImageInfo : mRasterImageInfo
    {


        #region FromWms factory
        /// <summary>
        /// Returns null when the native info cannot be created. In that case the definition block
        /// and its handle are freed here.
        /// </summary>
        unsafe public static mWMSImageInfo Create(WmsClient pWmsClient, mRasterStyle pRasterStyle)
        {
            // Stays false only if an exception leaves the try block before either branch finishes,
            // for example from GCHandle.Alloc. The finally block then deletes the block.
            bool constructed = false;
            // Allocates an 8-byte block with the native new. The try block stores a GCHandle in
            // its first pointer-sized slot.
            Ixbemex.WMSMapDefinition* pWMSDef = (Ixbemex.WMSMapDefinition*)NativeMethods.@new(8ul);
            try
            {
                // Only a non-null block gets a handle written into it.
                if (pWMSDef != null)
                {
                    *(IntPtr*)pWMSDef = (IntPtr)GCHandle.Alloc(null);
                    constructed = true;
                }
                else
                {
                    // A failed allocation still counts as constructed, so the finally block never
                    // tries to delete a null block.
                    pWMSDef = null;
                    constructed = true;
                }
            }
            finally
            {
                if (!constructed)
                {
                    NativeMethods.delete(pWMSDef, 8ul);
                }
            }
            // Passes the definition as its MapDefinition base. It can be null here when the
            // allocation failed.
            NativeMethods.SetWmsClient(((Ixbemex.MapDefinition*)pWMSDef), pWmsClient);
            // The raster style must return a valid image-styles pointer. The engine comes from
            // GetImageEngine.
            Ixbemex.WMSImageInfo* localWMSInfo = NativeMethods.CreateWMSImageInfo(pWMSDef, (Ixbemex.ImageStyles*)(pRasterStyle.GetUnManagedImageStylesInternal()), NativeMethods.GetImageEngine());

            mWMSImageInfo retVal = null;
            if (localWMSInfo != null)
            {
                // Both ownership flags are true, so the new wrapper is responsible for both the
                // info and the engine.
                retVal = new mWMSImageInfo(localWMSInfo, true, true);
            }
            else if (pWMSDef != null)
            {
                // No info took the definition, so it and its handle are freed here.
                GCHandle.FromIntPtr(*(IntPtr*)pWMSDef).Free();
                NativeMethods.delete(pWMSDef, 8ul);
            }

            // Keeps the client and the style reachable until the native calls that used them are
            // finished.
            GC.KeepAlive(pWmsClient);
            GC.KeepAlive(pRasterStyle);
            return retVal;
        }
        #endregion

        #region Destructor and Dispose Methods

        private void FinalDispose()
        {
            ReleaseUnmanaged();
        }
        #region IDisposable Members

        /// <summary>
        /// Follows the same pattern as the grid class. This class's state is released first, and
        /// base.Dispose always runs afterwards.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    FinalDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    ReleaseUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion
        #endregion
        #region Conversion Methods in and out

        /// <summary>
        /// Returns the WMS pointer in place of the base raster pointer.
        /// </summary>
        unsafe public override void* GetInternal()
        {
            return m_pWMSInternal;
        }

        #endregion

        #region Member Variables
        /// <summary>
        /// The native WMS info that GetInternal returns for this class.
        /// </summary>
        unsafe private Ixbemex.WMSImageInfo* m_pWMSInternal;
        private bool m_bOwnWMSInternal;
        private bool m_bOwnWMSEngine;
        #endregion
    }
    #endregion
}
