using System;
using System.Runtime.InteropServices;
using Ixbemex;
using TeltaTro.Geometry;

namespace TeltaTro.CoordSysWrapper
{
	internal partial class mCoordSys
	{
		/// <summary>
		/// Frees the native system, which this wrapper always owns; safe to run twice.
		/// </summary>
		private unsafe void DestroyInternal()
		{
			Module1.DestroyCSYS(m_pInternal);
			m_pInternal = null;
		}

		/// <summary>
		/// Takes a copy of pInternal (bAdopt false, the caller keeps it) or adopts it (bAdopt true,
		/// this wrapper frees it); the system held before is freed.
		/// </summary>
		public unsafe void SetUnManagedInternal(void* pInternal, [MarshalAs(UnmanagedType.U1)] bool bAdopt)
		{
			CSYS* pCsys = bAdopt ? (CSYS*)pInternal : Module1.CopyCSYS((CSYS*)pInternal);
			if (pCsys != m_pInternal)
			{
				this.DestroyInternal();
			}
			m_pInternal = pCsys;
		}

		/// <summary>
		/// Equal when both are null, or when the engine finds both definitions equal.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool operator ==(mCoordSys lhs, mCoordSys rhs)
		{
			if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
			{
				return ReferenceEquals(lhs, rhs);
			}
			bool bRet = Module1.EqualCSYS(lhs.m_pInternal, rhs.m_pInternal);
			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);
			return bRet;
		}

		/// <summary>
		/// A point below (-1000, -1000) stands for the limit and is set to (CoordMin, CoordMax)
		/// before the precision there is computed.
		/// </summary>
		public unsafe void ComputeCSYSPrecision(ref LPoint pPnt, ref UnitInfo pCoordInfo, ref UnitInfo pDistInfo, ref UnitInfo pAreaInfo, DistCalcType DistCalc)
		{
			if (pPnt.x < -1000 && pPnt.y < -1000)
			{
				pPnt = new LPoint(CoordMin, CoordMax);
			}
			fixed (LPoint* pP = &pPnt)
			fixed (UnitInfo* pCoord = &pCoordInfo, pDist = &pDistInfo, pArea = &pAreaInfo)
			{
				Module1.ComputeCSYSPrecision(m_pInternal, pP, pCoord, pDist, pArea, DistCalc);
			}
			GC.KeepAlive(this);
		}

		public unsafe double SysDistance(ref LPoint pPnt1, ref LPoint pPnt2, DistanceUnit DistUnits, [MarshalAs(UnmanagedType.U1)] bool bStraightLine, DistCalcType DistCalcIn, ref DistCalcType DistCalcOut)
		{
			double dDist;
			fixed (LPoint* p1 = &pPnt1, p2 = &pPnt2)
			fixed (DistCalcType* pOut = &DistCalcOut)
			{
				dDist = Module1.SysDistance(m_pInternal, p1, p2, (MIUNIT)DistUnits, bStraightLine, DistCalcIn, pOut);
			}
			GC.KeepAlive(this);
			return dDist;
		}

		public unsafe double Distance(ref DPoint pPnt1, ref DPoint pPnt2, DistanceUnit DistUnits, DistanceUnit CoordUnits, [MarshalAs(UnmanagedType.U1)] bool bStraightLine, DistCalcType DistCalcIn, ref DistCalcType DistCalcOut)
		{
			double dDist;
			fixed (DPoint* p1 = &pPnt1, p2 = &pPnt2)
			fixed (DistCalcType* pOut = &DistCalcOut)
			{
				dDist = Module1.Distance(m_pInternal, p1, p2, (MIUNIT)DistUnits, (MIUNIT)CoordUnits, bStraightLine, DistCalcIn, pOut);
			}
			GC.KeepAlive(this);
			return dDist;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool DistToXYFromPnt(ref DPoint pSysPnt, double dWidth, ref double pXWidth, ref double pYWidth, DistanceUnit DistUnits, DistCalcType DistCalc)
		{
			bool bRet;
			fixed (DPoint* pPnt = &pSysPnt)
			fixed (double* pX = &pXWidth, pY = &pYWidth)
			{
				bRet = Module1.DistToXYFromPnt(m_pInternal, pPnt, dWidth, pX, pY, (MIUNIT)DistUnits, DistCalc);
			}
			GC.KeepAlive(this);
			return bRet;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool DistToXYFromPnt(ref LPoint pSysPnt, double dWidth, ref int pXWidth, ref int pYWidth, DistanceUnit DistUnits, DistCalcType DistCalc)
		{
			bool bRet;
			fixed (LPoint* pPnt = &pSysPnt)
			fixed (int* pX = &pXWidth, pY = &pYWidth)
			{
				bRet = Module1.DistToXYFromPnt(m_pInternal, pPnt, dWidth, pX, pY, (MIUNIT)DistUnits, DistCalc);
			}
			GC.KeepAlive(this);
			return bRet;
		}
	}
}
