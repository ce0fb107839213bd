using System;
using System.Runtime.InteropServices;
using TeltaTro.CoordSysWrapper;
using TeltaTro.GeoObjectWrapper;

namespace TeltaTro.AllTypeWrapper
{
    internal partial class AllType
    {
        /// <summary>
        /// Frees the native value when this wrapper owns it; safe to run twice.
        /// </summary>
        unsafe private void ReleaseUnmanaged()
        {
            if (m_bOwnsInternal && m_pAllType != null)
            {
                NativeMethods.DestroyAllType(m_pAllType);
            }
            m_pAllType = null;
        }

        /// <summary>
        /// Releases the current value as owned, then attaches pAlt, owning it only when bOwns is true.
        /// </summary>
        unsafe public void SetUnManagedInternal(void* pAlt, [MarshalAs(UnmanagedType.U1)] bool bOwns)
        {
            ReleaseUnmanaged();
            m_pAllType = (Ixbemex.AllType*)pAlt;
            m_bOwnsInternal = bOwns;
        }

        /// <summary>
        /// Holds pChar as text; bTrim drops its surrounding blanks first.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool ResetAllType(string pChar, [MarshalAs(UnmanagedType.U1)] bool bTrim)
        {
            return NativeMethods.ResetAllTypeText(m_pAllType, pChar, bTrim);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool ResetAllType([MarshalAs(UnmanagedType.U1)] bool b)
        {
            return NativeMethods.ResetAllTypeLogical(m_pAllType, b);
        }

        /// <summary>
        /// A number is written with prec decimals (as stored for a negative prec), in the user's
        /// format when bUIFormat is true.
        /// </summary>
        unsafe public string AllTypeToString(ALLTYPE_PRECISION prec, [MarshalAs(UnmanagedType.U1)] bool bUIFormat)
        {
            return NativeMethods.AllTypeToString(m_pAllType, (int)prec, bUIFormat);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool AllTypeToBool(ref bool b)
        {
            return NativeMethods.AllTypeToBool(m_pAllType, ref b);
        }

        /// <summary>
        /// formatFromUI reads the text in the user's format; bLogicalAsNumber lets a logical give 1 or 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool AllTypeToDouble(ref double pDouble, [MarshalAs(UnmanagedType.U1)] bool formatFromUI, [MarshalAs(UnmanagedType.U1)] bool bLogicalAsNumber)
        {
            return NativeMethods.AllTypeToDouble(m_pAllType, ref pDouble, formatFromUI, bLogicalAsNumber);
        }

        /// <summary>
        /// Fills ppObj when the value holds an object, put into csys when one is given.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool AllTypeToGeoObject(mGeoObject ppObj, mCoordSys csys)
        {
            Ixbemex.GeoObject* pObj = NativeMethods.AllTypeToGeoObject(m_pAllType, (Ixbemex.CSYS*)(csys == null ? null : csys.GetUnManagedInternal()));
            GC.KeepAlive(csys);
            if (pObj == null)
            {
                return false;
            }
            ppObj.SetUnManagedGeoObjectInternal(pObj, true);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool AllTypeToInt32(ref int pLong, [MarshalAs(UnmanagedType.U1)] bool bFmtCtl)
        {
            long l = 0;
            if (!NativeMethods.AllTypeToInteger(m_pAllType, ref l, bFmtCtl, int.MinValue, int.MaxValue))
            {
                return false;
            }
            pLong = (int)l;
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool AllTypeToInt64(ref long pInt64, [MarshalAs(UnmanagedType.U1)] bool bFmtCtl)
        {
            return NativeMethods.AllTypeToInteger(m_pAllType, ref pInt64, bFmtCtl, long.MinValue, long.MaxValue);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool AllTypeToInt16(ref short pShort, [MarshalAs(UnmanagedType.U1)] bool bFmtCtl)
        {
            long l = 0;
            if (!NativeMethods.AllTypeToInteger(m_pAllType, ref l, bFmtCtl, short.MinValue, short.MaxValue))
            {
                return false;
            }
            pShort = (short)l;
            return true;
        }

        unsafe public ALLTYPE_CMP Compare(AllType other)
        {
            ALLTYPE_CMP cmp = NativeMethods.CompareAllType(m_pAllType, other.m_pAllType);
            GC.KeepAlive(other);
            return cmp;
        }
    }
}
