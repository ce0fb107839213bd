/*
 * Wraps a native GeoObject pointer together with a flag that says whether this wrapper owns it.
 * The constructors shown either adopt a pointer or build a new native object, which the wrapper
 * then owns. The static factories forward to those constructors. Each set, node and adjacency
 * operation passes the raw pointers and the coordinate system's native pointer to a NativeMethods
 * call, then wraps the returned object as owned. GC.KeepAlive after each native call keeps the
 * managed inputs, and so their native objects, from being finalized while that call is running.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using TeltaTro.Geometry;
using TeltaTro.CoordSysWrapper;

namespace TeltaTro.GeoObjectWrapper
{
    internal partial class mGeoObject : ICloneable, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// The native object. Raw copies of it are handed out by GetUnManagedInternal and the
        /// private getter.
        /// </summary>
        private unsafe Ixbemex.GeoObject* m_pObj;
        /// <summary>
        /// Decides whether this wrapper is responsible for the native object. Constructors that
        /// create a native object set it to true.
        /// </summary>
        private bool m_bOwnsInternal;
        #endregion

        #region Constructors
        // Internal only Constructor
        unsafe internal mGeoObject(Ixbemex.GeoObject* pObj, [MarshalAs(UnmanagedType.U1)] bool bOwns)
        {
            m_bOwnsInternal = bOwns;
            m_pObj = pObj;
        }

        /// <summary>
        /// Stores the object that CreateGeoObject builds from pObj rather than pObj itself, and
        /// owns it.
        /// </summary>
        unsafe private mGeoObject(Ixbemex.GeoObject* pObj)
        {

            m_bOwnsInternal = true;
            m_pObj = NativeMethods.CreateGeoObject(pObj);
        }

        //copy constructors
        unsafe public mGeoObject(mGeoObject obj)
        {
            m_bOwnsInternal = true;
            m_pObj = NativeMethods.CreateGeoObject(obj.m_pObj);

            GC.KeepAlive(obj);
        }

        // Constructor
        unsafe public mGeoObject(eObjectType ot)
        {

            m_bOwnsInternal = true;
            m_pObj = NativeMethods.CreateGeoObject((Ixbemex.OBJECT_TYPE)ot);
        }

        // Constructor
        unsafe public mGeoObject()
        {

            m_bOwnsInternal = true;
            // A region is the default type.
            m_pObj = NativeMethods.CreateGeoObject((Ixbemex.OBJECT_TYPE)eObjectType.Region);
        }
        #endregion                

        #region Destructor and Dispose Methods

        private void FinalDispose()
        {
            ReleaseUnmanaged();
        }
        #endregion

        #region Conversion Methods in and out

        /// <summary>
        /// Returns the stored pointer without copying it. Ownership stays with this wrapper, so
        /// callers must keep it reachable while they use the pointer.
        /// </summary>
        unsafe public void* GetUnManagedInternal()
        {
            return m_pObj;
        }


        /// <summary>
        /// Forwards with bOwns fixed to false, so the wrapper does not take ownership of pObj.
        /// </summary>
        unsafe public void SetUnManagedInternal(void* pObj)
        {
            SetUnManagedGeoObjectInternal((Ixbemex.GeoObject*)pObj, false);
        }


        unsafe public void SetUnManagedInternal(void* pObj, [MarshalAs(UnmanagedType.U1)] bool bOwns)
        {
            SetUnManagedGeoObjectInternal((Ixbemex.GeoObject*)pObj, bOwns);
        }
        #endregion

        #region Clone Methods

        /// <summary>
        /// Goes through the copy constructor, so the clone owns its own native object.
        /// </summary>
        public virtual object Clone()
        {
            return new mGeoObject(this);
        }
        #endregion

        #region Statics to create a new GeoObject

        public static mGeoObject Create(eObjectType type, LRect MIRect, int OvalWidth, int OvalHeight)
        {
            return new mGeoObject(type, MIRect, OvalWidth, OvalHeight);
        }

        public static mGeoObject Create(eObjectType ot)
        {
            return new mGeoObject(ot);
        }

        public static mGeoObject Create(mGeoObject obj)
        {
            return new mGeoObject(obj);
        }

        public static mGeoObject Create()
        {
            return new mGeoObject();
        }

        /// <summary>
        /// Passes the rectangle and both angles to a constructor overload.
        /// </summary>
        public static mGeoObject CreateArc(LRect Rect, short beginAngle, short endAngle)
        {
            return new mGeoObject(Rect, beginAngle, endAngle);
        }
        
        /// <summary>
        /// Supplies null for both extra arguments of the four-argument overload.
        /// </summary>
        public static mGeoObject CreateObjWithData(eObjectType ot, LPoint[] Nodes)
        {
            return CreateObjWithData(ot, Nodes, null, null);
        }

        /// <summary>
        /// Passes null for the two arguments between pCoordSys and numNodes. numNodes is forwarded
        /// unchanged.
        /// </summary>
        public static mGeoObject CreateObjWithData(eObjectType ot, DPoint[] Nodes, mCoordSys pCoordSys, Int32 numNodes)
        {
            return CreateObjWithData(ot, Nodes, pCoordSys, null, null, numNodes);
        }

        /// <summary>
        /// The native call builds a new object from pObj using bRetRegion and sSegments. The result
        /// is wrapped as owned, so the caller must dispose it.
        /// </summary>
        unsafe public static mGeoObject CreateNodeObject(mGeoObject pObj, [MarshalAs(UnmanagedType.U1)] bool bRetRegion, Int32 sSegments)
        {
            Ixbemex.GeoObject* localObj = NativeMethods.CreateGeoObject(pObj.m_pObj, bRetRegion, sSegments);

            GC.KeepAlive(pObj);
            return new mGeoObject(localObj, true);
        }

        #endregion
       

        #region Set operations (Overlap, Intersect, Erase, Difference, SymmetricDifference, OverlayNodes, IntersectNodes)

        /// <summary>
        /// Like the other set operations below, it sends both native objects, the coordinate
        /// system's native pointer and a fixed 100 as the last argument, and returns an owned
        /// wrapper for whatever comes back.
        /// </summary>
        unsafe public static mGeoObject OverlapObjects(mGeoObject pObj1, mGeoObject pObj2, mCoordSys pCoordSys)
        {
            Ixbemex.GeoObject* pRetVal = NativeMethods.OverlapObjects(pObj1.m_pObj, pObj2.m_pObj, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), 100);
            GC.KeepAlive(pObj1);
            GC.KeepAlive(pObj2);
            GC.KeepAlive(pCoordSys);
            return new mGeoObject(pRetVal, true);
        }

        unsafe public static mGeoObject IntersectObjects(mGeoObject pObj1, mGeoObject pObj2, mCoordSys pCoordSys)
        {
            Ixbemex.GeoObject* pRetVal = NativeMethods.IntersectObjects(pObj1.m_pObj, pObj2.m_pObj, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), 100);
            GC.KeepAlive(pObj1);
            GC.KeepAlive(pObj2);
            GC.KeepAlive(pCoordSys);
            return new mGeoObject(pRetVal, true);
        }

        /// <summary>
        /// pTarget goes first and pCutter second. For erase and difference the order changes the
        /// result, so the two must not be swapped.
        /// </summary>
        unsafe public static mGeoObject EraseObject(mGeoObject pTarget, mGeoObject pCutter, mCoordSys pCoordSys)
        {
            Ixbemex.GeoObject* pRetVal = NativeMethods.EraseObject(pTarget.m_pObj, pCutter.m_pObj, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), 100);
            GC.KeepAlive(pTarget);
            GC.KeepAlive(pCutter);
            GC.KeepAlive(pCoordSys);
            return new mGeoObject(pRetVal, true);
        }

        unsafe public static mGeoObject DifferenceObjects(mGeoObject pTarget, mGeoObject pCutter, mCoordSys pCoordSys)
        {
            Ixbemex.GeoObject* pRetVal = NativeMethods.DifferenceObjects(pTarget.m_pObj, pCutter.m_pObj, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), 100);
            GC.KeepAlive(pTarget);
            GC.KeepAlive(pCutter);
            GC.KeepAlive(pCoordSys);
            return new mGeoObject(pRetVal, true);
        }

        unsafe public static mGeoObject SymmetricDifference(mGeoObject pTarget, mGeoObject pCutter, mCoordSys pCoordSys)
        {
            Ixbemex.GeoObject* pRetVal = NativeMethods.SymmetricDifference(pTarget.m_pObj, pCutter.m_pObj, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), 100);
            GC.KeepAlive(pTarget);
            GC.KeepAlive(pCutter);
            GC.KeepAlive(pCoordSys);
            return new mGeoObject(pRetVal, true);
        }

        unsafe public static mGeoObject OverlayNodes(mGeoObject pTarget, mGeoObject pCutter, mCoordSys pCoordSys)
        {
            Ixbemex.GeoObject* pRetVal = NativeMethods.OverlayNodes(pTarget.m_pObj, pCutter.m_pObj, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), 100);
            GC.KeepAlive(pTarget);
            GC.KeepAlive(pCutter);
            GC.KeepAlive(pCoordSys);
            return new mGeoObject(pRetVal, true);
        }

        /// <summary>
        /// inclParm is passed through untouched, placed before the fixed 100.
        /// </summary>
        unsafe public static mGeoObject IntersectNodes(mGeoObject pObj1, mGeoObject pObj2, mCoordSys pCoordSys, Int32 inclParm)
        {
            Ixbemex.GeoObject* pRetVal = NativeMethods.IntersectNodes(pObj1.m_pObj, pObj2.m_pObj, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), inclParm, 100);
            GC.KeepAlive(pObj1);
            GC.KeepAlive(pObj2);
            GC.KeepAlive(pCoordSys);
            return new mGeoObject(pRetVal, true);
        }

        /// <summary>
        /// Unlike IntersectObjects, a null native result here produces null instead of a wrapper,
        /// so callers have to check for it.
        /// </summary>
        unsafe public static mGeoObject IntersectNodes2(mGeoObject pObj1, mGeoObject pObj2, mCoordSys pCoordSys, Int32 inclParm)
        {
            Ixbemex.GeoObject* pRetVal = NativeMethods.IntersectNodes2(pObj1.m_pObj, pObj2.m_pObj, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), inclParm, 100);

            if (pRetVal == null)
            {
                return null;
            }

            GC.KeepAlive(pObj1);
            GC.KeepAlive(pObj2);
            GC.KeepAlive(pCoordSys);
            return new mGeoObject(pRetVal, true);
        }

        /// <summary>
        /// Works on a single object. As with IntersectNodes2, a null native result becomes null.
        /// </summary>
        unsafe public static mGeoObject SelfIntersectNodes(mGeoObject pObject, mCoordSys pCoordSys)
        {

            Ixbemex.GeoObject* pRetVal = NativeMethods.SelfIntersectNodes(pObject.m_pObj, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), 100);

            if (pRetVal == null)
            {
                return null;
            }
            GC.KeepAlive(pObject);
            GC.KeepAlive(pCoordSys);
            return new mGeoObject(pRetVal, true);
        }

        unsafe public static mGeoObject AdjacentObjects(mGeoObject pObj1, mGeoObject pObj2, mCoordSys pCoordSys)
        {
            Ixbemex.GeoObject* pRetVal = NativeMethods.AdjacentObjects(pObj1.m_pObj, pObj2.m_pObj, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), 100);
            GC.KeepAlive(pObj1);
            GC.KeepAlive(pObj2);
            GC.KeepAlive(pCoordSys);
            return new mGeoObject(pRetVal, true);
        }

        unsafe public static mGeoObject CombineObjects(mGeoObject pObj1, mGeoObject pObj2, mCoordSys pCoordSys)
        {
            Ixbemex.GeoObject* pRetVal = NativeMethods.CombineObjects(pObj1.m_pObj, pObj2.m_pObj, (Ixbemex.CSYS*)pCoordSys.GetUnManagedInternal(), 100);
            GC.KeepAlive(pObj1);
            GC.KeepAlive(pObj2);
            GC.KeepAlive(pCoordSys);
            return new mGeoObject(pRetVal, true);
        }
        #endregion

        # region Bounds check operations

        /// <summary>
        /// Only the native bounds of the two objects are compared. The returned bool comes straight
        /// from the native call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public static bool ObjBoundsIntersect(mGeoObject pObj1, mGeoObject pObj2)
        {
            bool boolRetVal = NativeMethods.ObjBoundsIntersect(pObj1.m_pObj, pObj2.m_pObj);
            GC.KeepAlive(pObj1);
            GC.KeepAlive(pObj2);
            return boolRetVal;
        }

        /// <summary>
        /// Argument order matters: this tests pObj1's bounds against pObj2's.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public static bool ObjBoundsWithinObjBounds(mGeoObject pObj1, mGeoObject pObj2)
        {
            bool boolRetVal = NativeMethods.ObjBoundsWithinObjBounds(pObj1.m_pObj, pObj2.m_pObj);
            GC.KeepAlive(pObj1);
            GC.KeepAlive(pObj2);
            return boolRetVal;
        }

        #endregion

        # region operators

        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise the result is whatever Equals
        /// reports for lhs against rhs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(mGeoObject lhs, mGeoObject rhs)
        {
            if (ReferenceEquals(lhs, null) && ReferenceEquals(rhs, null))
            {
                return true;
            }
            else if (!ReferenceEquals(lhs, null) && !ReferenceEquals(rhs, null))
            {
                bool retVal = lhs.Equals(rhs);
               
                GC.KeepAlive(lhs);
                GC.KeepAlive(rhs);
                return retVal;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Defined as the negation of ==, so the two operators can never disagree.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(mGeoObject lhs, mGeoObject rhs)
        {
            return !(lhs == rhs);
        }
        # endregion

        # region methods

        /// <summary>
        /// Seeds the by-ref calculation type with DIST_SPHERICAL before calling the full overload.
        /// Whatever that overload writes back into it is discarded.
        /// </summary>
        public DPoint PointAtDistance(Int32 PolyIndex, mCoordSys pCoordSys, double Distance,
            DistanceUnit Units, DistCalcType InputDistType)
        {
            DistCalcType CalcDistType = DistCalcType.DIST_SPHERICAL;

            return PointAtDistance(PolyIndex, pCoordSys, Distance, Units, InputDistType, ref CalcDistType);
        }

        /// <summary>
        /// Passes null for the two arguments that sit between numNewNodes and bFinish.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool InsertNodes(Int32 PolyInd, Int32 NodeInd, LPoint[] pNewNode, Int32 numNewNodes, [MarshalAs(UnmanagedType.U1)] bool bFinish)
        {
            return InsertNodes(PolyInd, NodeInd, pNewNode, numNewNodes,
                                null, null, bFinish);
        }


        #region Methods for Polys and Holes

        /// <summary>
        /// Supplies null as the third argument of the full InsertPoly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool InsertPoly(mGeoObject pGeoObject, Int32 PolyInd)
        {
            return InsertPoly(pGeoObject, PolyInd, null);
        }

        /// <summary>
        /// Supplies null as the third argument, the same way as InsertPoly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool InsertPolyAndHoles(mGeoObject pGeoObject, Int32 PolyInd)
        {
            return InsertPolyAndHoles(pGeoObject, PolyInd, null);
        }

        #endregion
        # endregion

        # region private methods

        /// <summary>
        /// Gives the typed pointer for use inside this class, where GetUnManagedInternal would need
        /// a cast.
        /// </summary>
        unsafe private Ixbemex.GeoObject* GetUnManagedGeoObjectInternal()
        {
            return this.m_pObj;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// The disposing flag is ignored, so the explicit path and the finalizer path release the
        /// same way.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            ReleaseUnmanaged();
        }

#pragma warning disable 1591
        /// <summary>
        /// Suppresses finalization after the release so ReleaseUnmanaged is not run again by the
        /// finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
#pragma warning restore 1591

        #endregion
    }
}
