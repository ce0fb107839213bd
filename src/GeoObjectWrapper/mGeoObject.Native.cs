using System;
using System.Runtime.InteropServices;
using TeltaTro.Geometry;
using TeltaTro.CoordSysWrapper;

namespace TeltaTro.GeoObjectWrapper
{
    internal partial class mGeoObject
    {
        // Constructor: a rectangle, rounded rectangle (OvalWidth and OvalHeight give its corner
        // oval) or ellipse in MIRect.
        unsafe public mGeoObject(eObjectType type, LRect MIRect, int OvalWidth, int OvalHeight)
        {
            m_bOwnsInternal = true;
            m_pObj = NativeMethods.CreateGeoObject((Ixbemex.OBJECT_TYPE)type, MIRect, OvalWidth, OvalHeight);
        }

        // Constructor: an arc of the ellipse in Rect, angles in degrees.
        unsafe public mGeoObject(LRect Rect, short beginAngle, short endAngle)
        {
            m_bOwnsInternal = true;
            m_pObj = NativeMethods.CreateArc(Rect, beginAngle, endAngle);
        }

        /// <summary>
        /// Nodes in system coordinates; ZValues and MValues may be null.
        /// </summary>
        unsafe public static mGeoObject CreateObjWithData(eObjectType ot, LPoint[] Nodes, double[] ZValues, double[] MValues)
        {
            fixed (LPoint* pNodes = Nodes)
            fixed (double* pZ = ZValues, pM = MValues)
            {
                return new mGeoObject(NativeMethods.CreateObjWithData((Ixbemex.OBJECT_TYPE)ot, pNodes, Nodes.Length, pZ, pM), true);
            }
        }

        /// <summary>
        /// Nodes in the coordinates of pCoordSys, which places them in its system.
        /// </summary>
        unsafe public static mGeoObject CreateObjWithData(eObjectType ot, DPoint[] Nodes, mCoordSys pCoordSys, double[] ZValues, double[] MValues, Int32 numNodes)
        {
            Ixbemex.GeoObject* pObj;
            fixed (DPoint* pNodes = Nodes)
            fixed (double* pZ = ZValues, pM = MValues)
            {
                pObj = NativeMethods.CreateObjWithData((Ixbemex.OBJECT_TYPE)ot, pNodes, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), numNodes, pZ, pM);
            }
            GC.KeepAlive(pCoordSys);
            return new mGeoObject(pObj, true);
        }

        /// <summary>
        /// The point Distance along poly PolyIndex, in the coordinates of pCoordSys, which
        /// measures each segment; CalcDistType receives the calculation it used. An engine error
        /// is left pending when the poly is not that long.
        /// </summary>
        unsafe public DPoint PointAtDistance(Int32 PolyIndex, mCoordSys pCoordSys, double Distance,
            DistanceUnit Units, DistCalcType InputDistType, ref DistCalcType CalcDistType)
        {
            DPoint pnt = new DPoint();
            fixed (DistCalcType* pCalcOut = &CalcDistType)
            {
                NativeMethods.PointAtDistance(m_pObj, PolyIndex, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), Distance, (Ixbemex.MIUNIT)Units, InputDistType, pCalcOut, &pnt);
            }
            GC.KeepAlive(pCoordSys);
            GC.KeepAlive(this);
            return pnt;
        }

        /// <summary>
        /// Inserts the nodes (system coordinates) at NodeInd of poly PolyInd; PolyInd one past
        /// the last poly starts a new one. ZValues and MValues may be null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool InsertNodes(Int32 PolyInd, Int32 NodeInd, LPoint[] pNewNode, Int32 numNewNodes, double[] ZValues, double[] MValues, [MarshalAs(UnmanagedType.U1)] bool bFinish)
        {
            bool bRet;
            fixed (LPoint* pNodes = pNewNode)
            fixed (double* pZ = ZValues, pM = MValues)
            {
                bRet = NativeMethods.InsertNodes(m_pObj, PolyInd, NodeInd, pNodes, numNewNodes, pZ, pM, bFinish);
            }
            GC.KeepAlive(this);
            return bRet;
        }

        /// <summary>
        /// Appends poly PolyInd of pGeoObject; pNewPolyInd, when given, receives its index here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool InsertPoly(mGeoObject pGeoObject, Int32 PolyInd, Int32[] pNewPolyInd)
        {
            bool bRet;
            fixed (int* pNew = pNewPolyInd)
            {
                bRet = NativeMethods.InsertPoly(m_pObj, pGeoObject.m_pObj, PolyInd, pNew);
            }
            GC.KeepAlive(this);
            GC.KeepAlive(pGeoObject);
            return bRet;
        }

        /// <summary>
        /// As InsertPoly, followed by the polys of pGeoObject that lie inside it (its holes).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool InsertPolyAndHoles(mGeoObject pGeoObject, Int32 PolyInd, Int32[] pNewPolyInd)
        {
            bool bRet;
            fixed (int* pNew = pNewPolyInd)
            {
                bRet = NativeMethods.InsertPolyAndHoles(m_pObj, pGeoObject.m_pObj, PolyInd, pNew);
            }
            GC.KeepAlive(this);
            GC.KeepAlive(pGeoObject);
            return bRet;
        }

        /// <summary>
        /// Frees the native object when this wrapper owns it; safe to run twice.
        /// </summary>
        unsafe private void ReleaseUnmanaged()
        {
            if (m_bOwnsInternal && m_pObj != null)
            {
                NativeMethods.DestroyGeoObject(m_pObj);
            }
            m_pObj = null;
        }

        /// <summary>
        /// Holds pObj from now on, freeing the object held before unless it is pObj itself.
        /// </summary>
        unsafe internal void SetUnManagedGeoObjectInternal(Ixbemex.GeoObject* pObj, [MarshalAs(UnmanagedType.U1)] bool bOwns)
        {
            if (pObj != m_pObj)
            {
                ReleaseUnmanaged();
            }
            m_pObj = pObj;
            m_bOwnsInternal = bOwns;
        }
    }
}
