/*
 * Wraps a single native AllType value behind a pointer and an ownership flag. An instance either
 * adopts an existing native value, owned or not, or creates its own. The conversion and reset
 * helpers here only forward to fuller overloads with fixed default arguments. Equality asks the
 * native Compare. op_Assign repoints one wrapper at another's value without taking ownership.
 * Dispose and FinalDispose both end in ReleaseUnmanaged, and Dispose also stops the finalizer from
 * running that release a second time.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using TeltaTro.Geometry;
using TeltaTro.CoordSysWrapper;
using TeltaTro.GeoObjectWrapper;

namespace TeltaTro.AllTypeWrapper
{
    internal partial class AllType : IDisposable
    {
        /// <summary>
        /// The numbered members equal their own digit, 0 through 16. The two negative members are
        /// separate modes: AllTypeToStringUIFormat passes PREC_DEFAULT.
        /// </summary>
        public enum ALLTYPE_PRECISION
        {
            PREC_STORED_DECIMAL = -2,
            PREC_DEFAULT = -1,
            PREC_0 = 0,
            PREC_1 = 1,
            PREC_2 = 2,
            PREC_3 = 3,
            PREC_4 = 4,
            PREC_5 = 5,
            PREC_6 = 6,
            PREC_7 = 7,
            PREC_8 = 8,
            PREC_9 = 9,
            PREC_10 = 10,
            PREC_11 = 11,
            PREC_12 = 12,
            PREC_13 = 13,
            PREC_14 = 14,
            PREC_15 = 15,
            PREC_16 = 16,

        }

        /// <summary>
        /// Adopts pAlt as it is. bOwns becomes the ownership flag, so passing false leaves the
        /// caller responsible for keeping the native value alive as long as this wrapper.
        /// </summary>
        unsafe public AllType(void* pAlt, [MarshalAs(UnmanagedType.U1)] bool bOwns)
        {
            m_bOwnsInternal = bOwns;
            m_pAllType = (Ixbemex.AllType*)pAlt;
        }


        /// <summary>
        /// Always owns the value it creates, so this wrapper's release path is the one that frees
        /// it.
        /// </summary>
        unsafe public AllType()
        {
            m_bOwnsInternal = true;
            m_pAllType = NativeMethods.CreateAllType();
        }


        #region Destructor and Dispose Methods

        /// <summary>
        /// Runs the same release as Dispose(bool), so a wrapper that is never disposed and one that
        /// is disposed end up the same way.
        /// </summary>
        private void FinalDispose()
        {
            ReleaseUnmanaged();
        }

        #endregion

        /// <summary>
        /// Hands out the stored pointer without copying it. Callers must keep this wrapper
        /// reachable while they use the pointer.
        /// </summary>
        unsafe public void* GetUnManagedInternal()
        {
            return m_pAllType;
        }


        /// <summary>
        /// Forwards to the two-argument overload with false fixed as its second argument.
        /// </summary>
        unsafe public void SetUnManagedInternal(void* pAlt)
        {
            SetUnManagedInternal(pAlt, false);
        }

        private void ResetAllType(ALLTYPE_TYPE type)
        {
        }

        /// <summary>
        /// Uses the string overload with its flag fixed to false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ResetAllType(string pChar)
        {
            return ResetAllType(pChar, false);
        }


        /// <summary>
        /// Passes b straight to the bool overload of ResetAllType and returns its result unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ResetAllTypeBoolean([MarshalAs(UnmanagedType.U1)] bool b)
        {
            return ResetAllType(b);
        }

        #region Methods by Type to get the Data

        /// <summary>
        /// Uses default precision with the second flag set to true. That true flag is the only
        /// difference from a plain AllTypeToString call at PREC_DEFAULT.
        /// </summary>
        public string AllTypeToStringUIFormat()
        {
            return AllTypeToString(ALLTYPE_PRECISION.PREC_DEFAULT, true);
        }

        /// <summary>
        /// Writes through ref b by way of AllTypeToBool and returns that call's result as it is.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool AllTypeToBoolean(
            ref bool
            b)
        {
            return AllTypeToBool(ref b);
        }

        /// <summary>
        /// Both trailing flags are false here. The overload below only sets the first of them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool AllTypeToDouble(ref double pDouble)
        {
            return AllTypeToDouble(ref pDouble, false, false);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool AllTypeToDouble(ref double pDouble, [MarshalAs(UnmanagedType.U1)] bool formatFromUI)
        {
            return AllTypeToDouble(ref pDouble, formatFromUI, false);
        }

        /// <summary>
        /// Forwards ppObj together with a null second argument to the two-argument overload.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool AllTypeToGeoObject(ref mGeoObject ppObj)
        {
            return AllTypeToGeoObject(ppObj, null);
        }

        /// <summary>
        /// The FmtCtl variants here all pass true as the trailing flag of the typed conversion.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool AllTypeToInt32FmtCtl(
            ref int pLong)
        {
            return AllTypeToInt32(ref pLong, true);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool AllTypeToInt64FmtCtl(
            ref long pInt64)
        {
            return AllTypeToInt64(ref pInt64, true);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool AllTypeToInt16FmtCtl(
            ref short pShort)
        {
            return AllTypeToInt16(ref pShort, true);
        }

        /// <summary>
        /// For double, the FmtCtl form means formatFromUI is true and the third flag stays false.
        /// This matches AllTypeToDouble(ref d, true).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool AllTypeToDoubleFmtCtl(
            ref double pDouble)
        {
            return AllTypeToDouble(ref pDouble, true, false);
        }

        #endregion

        #region Operators
        /// <summary>
        /// Two null references are equal and exactly one null is unequal. Only when both sides are
        /// present is the native Compare consulted, and they count as equal only for
        /// ALLTYPE_CMP_EQUAL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(AllType lhs, AllType rhs)
        {
            if (ReferenceEquals(lhs, null) && ReferenceEquals(rhs, null))
            {
                return true;
            }
            else if (!ReferenceEquals(lhs, null) && !ReferenceEquals(rhs, null))
            {
                bool retVal = lhs.Compare(rhs) == ALLTYPE_CMP.ALLTYPE_CMP_EQUAL;

                // Keeps lhs reachable until Compare has returned, so a finalizer cannot release
                // its native value while Compare is still using it.
                GC.KeepAlive(lhs);
                return retVal;
            }
            else return false;
        }

        /// <summary>
        /// The exact mirror of ==. Any Compare result other than ALLTYPE_CMP_EQUAL, including any
        /// ordering result, counts as not equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(AllType lhs, AllType rhs)
        {
            if (ReferenceEquals(lhs, null) && ReferenceEquals(rhs, null))
            {
                return false;
            }
            else if (!ReferenceEquals(lhs, null) && !ReferenceEquals(rhs, null))
            {
                bool retVal = (lhs.Compare(rhs) != ALLTYPE_CMP.ALLTYPE_CMP_EQUAL);

                GC.KeepAlive(lhs);
                return retVal;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Makes lhs share rhs's native value without owning it; rhs must outlive lhs, and lhs's
        /// previous value is freed first when lhs owns it. Assigning the value lhs already holds
        /// changes nothing.
        /// </summary>
        unsafe public static void op_Assign(AllType lhs, AllType rhs)
        {
            // This guard is needed. Without it, assigning a wrapper's own owned value to itself
            // would release that value and then keep the freed pointer.
            if (lhs.m_pAllType != rhs.m_pAllType)
            {
                lhs.ReleaseUnmanaged();
                lhs.m_pAllType = rhs.m_pAllType;
                // From now on lhs never frees the shared value. rhs stays its only owner.
                lhs.m_bOwnsInternal = false;
            }

            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// The disposing flag is ignored, because both the explicit path and the finalizer path
        /// only need to release the native value.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            ReleaseUnmanaged();
        }

#pragma warning disable 1591
        /// <summary>
        /// SuppressFinalize comes after the release so the finalizer does not repeat it.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
#pragma warning restore 1591

        #endregion

        #region Private Member Variables

        /// <summary>
        /// The native value. It is released only through ReleaseUnmanaged, and op_Assign may point
        /// it at a value owned by another wrapper.
        /// </summary>
        private unsafe Ixbemex.AllType* m_pAllType;
        /// <summary>
        /// True only when this wrapper created or was given responsibility for m_pAllType.
        /// op_Assign clears it.
        /// </summary>
        private bool m_bOwnsInternal;
        #endregion
    }
}
