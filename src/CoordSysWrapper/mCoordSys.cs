using System;
using Ixbemex;

using System.Runtime.InteropServices;

using TeltaTro.MetadataWrapper;
using TeltaTro.CoordSysWrapper;
using TeltaTro.AllTypeWrapper;
using TeltaTro.UtilityWrapper;
using TeltaTro.Geometry;

namespace TeltaTro.CoordSysWrapper
{
	///<summary>Wraps the Ixbemex Coordinate System data type and its uses.
	///</summary>
	internal partial class mCoordSys : System.IDisposable
	{
		/// <summary>
		/// Native coordinate system owned by this wrapper; it is set once by the private
		/// constructor and released through DestroyInternal when the wrapper is disposed.
		/// </summary>
		private unsafe Ixbemex.CSYS* m_pInternal;

		///<summary>
		/// class methods
		///</summary>
		public void Dispose()
		{
			// Dispose(true) releases the native pointer, and SuppressFinalize then keeps a
			// finalizer from running the release a second time.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void ReleaseInternal()
		{
			this.DestroyInternal();
		}

		///<summary>
		/// Retrieves the raw underlying CSYS pointer.
		/// </summary>
		public unsafe void* GetUnManagedInternal()
		{
			return this.m_pInternal;
		}
		// End of method GetUnManagedInternal

		/// <summary>
		/// Update internal representation by copying values from passed-in unmanaged pointer to class member
		/// </summary>
		public unsafe void SetUnManagedInternal(void* pInternal)
		{
			// Passing false makes the wrapper take a copy of the native data rather than adopt the
			// caller's pointer, so the caller keeps ownership of pInternal.
			this.SetUnManagedInternal(pInternal, false);
		}
		
		/// <summary>
		/// Default lower bound for long coordinates, a symmetric range of one billion either side
		/// of zero. These are mutable statics, so a change here affects every caller in the
		/// process.
		/// </summary>
		public static unsafe int CoordMin = -1000000000;
		public static unsafe int CoordMax = 1000000000;

		///<summary>
		/// This method initializes a CoordSys with defaults (long/lat)
		///</summary>
		public static unsafe mCoordSys InitCSYSAsDefaultLL()
		{
			// The native factory returns null on failure, and every Init method here reports that
			// failure by returning null rather than throwing.
			CSYS* pCsys = Module1.CreateDefaultLongLatCSYS();
			if (pCsys != null)
			{
				// Cast to our Wrapped version of CSys
				return new mCoordSys(pCsys);
			}			
			else
			{
				return null;
			}			
		}
		// End of method InitCSYSAsDefaultLL

		/// <summary>
		///Initializes a mCoordSys from another mCoordSys.
		/// </summary>
		public static unsafe mCoordSys InitCSYS(mCoordSys pCSys)
		{
			mCoordSys pmCoordSys = null;
			// pCSys is dereferenced without a null check, so passing a null wrapper throws
			// NullReferenceException before any native call.
			CSYS* pCsys = Module1.CopyCSYS(pCSys.m_pInternal);
			if (pCsys != null)
			{
				pmCoordSys = new mCoordSys(pCsys);
			}			
			// This keeps the source wrapper reachable until CopyCSYS has finished reading its
			// native pointer. Without it, a finalizer could free that pointer in the middle of the
			// copy.
			GC.KeepAlive(pCSys);

			return pmCoordSys;
		}
		// End of method InitCSYS

		///<summary>
		/// This method initializes a no-op coordinate system.
		///</summary>
		public static unsafe mCoordSys InitNoOpCSYS()
		{
			CSYS* pCsys = Module1.CreateNoOpCSYS();
			if (pCsys != null)
			{
				// Cast to our Wrapped version of CSys
				return new mCoordSys(pCsys);
			}
			else
			{
				return null;
			}
		}
		// End of method InitNoOpCSYS
		
		///<summary>
		/// This method retrieves coordinate system from image or grid
		///</summary>
		public static unsafe mCoordSys InitCSYSFromMetadata(mMetadata pMetadata)
		{
			// getInternal hands over a raw native pointer, so pMetadata must stay alive until the
			// call returns; the KeepAlive below guarantees that.
			CSYS* pCsys = Module1.CreateCSYSFromMetadata(pMetadata.getInternal());

			mCoordSys pmCoordSys = null;

			if (pCsys != null)
			{
				// Cast to our Wrapped version of CSys
				pmCoordSys = new mCoordSys(pCsys);
			}

			// This keeps the metadata wrapper reachable until the native call has finished with
			// its internal pointer.
			GC.KeepAlive(pMetadata);

			return pmCoordSys;
		}
		// End of method InitFromMetadata

		///<summary>
		/// This method returns a mCoordSys of the passed in code.
		///</summary>
		public static unsafe mCoordSys InitCSYSFromEPSGCode(int code, [MarshalAs(UnmanagedType.U1)]bool bUseBounds)
		{
			// bUseBounds is passed through unchanged; a code the native library does not recognise
			// yields null.
			CSYS* pIxbemexCSYS = Module1.CreateCSYSFromEPSGCode(code, bUseBounds);
			if (pIxbemexCSYS != null)
			{
				return new mCoordSys(pIxbemexCSYS);
			}			
			else
			{
				return null;
			}			
		}
		// End of method InitCSYSFromEPSGCode

		///<summary>
		/// This method returns a mCoordSys of the passed in SRID code.
		///</summary>
		public static unsafe mCoordSys InitCSYSFromSRIDCode(int code, [MarshalAs(UnmanagedType.U1)]bool bUseBounds)
		{
			CSYS* pIxbemexCSYS = Module1.CreateCSYSFromSRIDCode(code, bUseBounds);
			if (pIxbemexCSYS != null)
			{
				return new mCoordSys(pIxbemexCSYS);
			}			
			else
			{
				return null;
			}			
		}
		// End of method InitCSYSFromSRIDCode

		///<summary>
		/// This method returns a mCoordSys of the passed in CRS code.
		///</summary>
		public static unsafe mCoordSys InitCSYSFromCRSCode(int code, [MarshalAs(UnmanagedType.U1)]bool bUseBounds)
		{
			CSYS* pIxbemexCSYS = Module1.CreateCSYSFromCRSCode(code, bUseBounds);
			if (pIxbemexCSYS != null)
			{
				return new mCoordSys(pIxbemexCSYS);
			}			
			else
			{
				return null;
			}			
		}
		// End of method InitCSYSFromCRSCode
		
		///<summary>
		/// This method returns a mCoordSys from the passed-in user defined parameters.
		///</summary>
		public static unsafe mCoordSys InitCSYSFromUserDefinedParameters(mCoordSysType type, TeltaTro.Geometry.DistanceUnit Units, double OriginLongitude, 
			double OriginLatitude, double StandardParallel1, double StandardParallel2, double Azimuth, double ScaleFactor, 
			double FalseEasting, double FalseNorthing, double Range, double Bearing, TeltaTro.Geometry.DistanceUnit AffineUnits, [MarshalAs(UnmanagedType.U1)]bool bUseBounds)
		{
			// Each managed enum casts straight to its native twin, which shares its numbering. The two
			// 0L arguments are passed as fixed zeros and cannot be set by callers. Bearing comes
			// last in the native signature, after bUseBounds, although it sits earlier in this
			// method's parameter list.
			CSYS* pCsys = Module1.CreateCSYSFromParameters((CSYS_TYPE)type, 0L, (MIUNIT)Units, OriginLongitude, 
				OriginLatitude, StandardParallel1, StandardParallel2, Azimuth, ScaleFactor, FalseEasting, FalseNorthing, Range, 
				0L, 0L, (MIUNIT)AffineUnits, bUseBounds, Bearing);			

			if (pCsys != null)
			{
				// Cast to our Wrapped version of CSys
				return new mCoordSys(pCsys);
			}			
			else
			{
				return null;
			}			
		}
		// End of method InitCSYSFromUserDefinedParameters

		[return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(mCoordSys lhs, mCoordSys rhs)
        {
            // Defined as the negation of ==, so both operators always agree on whether two
            // instances are equal.
            return (lhs == rhs) == false;
        }


		///<Summary>Computes the limits of a coordinate system.</Summary>
		///<param name = "pPnt">A long coordinate that determines when precision fails.</param>
		///<param name = "pCoordInfo">The precision info for the coordinates.</param>
		///<param name = "pDistInfo">The precision info for the distances.</param>
		///<param name = "pAreaInfo">The precision info for the areas.</param>
		///<remarks> 
		///<para> Computes how close coordinates, distances and areas are allowed to be and sets
        /// coordpnt &lt; (-1000, -1000) to the limit.
		///  Sets them by default to (CoordMin, CoordMax) Usually you would set this to 
		/// (-MaxInt, -MaxInt).
		///</para>
		///</remarks>
		///<returns>None.</returns>
		public void ComputeCSYSPrecision(ref TeltaTro.Geometry.LPoint pPnt,  ref UnitInfo pCoordInfo,  ref UnitInfo pDistInfo,  ref UnitInfo pAreaInfo)
		{
			// Uses spherical distance calculation by default; call the overload that takes a
			// DistCalcType to choose another method.
			this.ComputeCSYSPrecision(ref pPnt, ref pCoordInfo, ref pDistInfo, ref pAreaInfo, DistCalcType.DIST_SPHERICAL);
		}

		///<Summary>Calculates the distance between two points.</Summary>
		///<summary>
		/// The distance of a segment between two points using the default 
		/// distance algorithm.
		///</summary>
		///<param name ="Pnt1">The first point.</param>
		///<param name ="Pnt2">The second point.</param>
		///<param name ="DistUnits">The distance units to use.</param>
		///<param name="bStraightLine">
		/// True if a straight line is to be used between the points,
		/// false if the distance is to follow the ellipsoid curvature.
		///</param>
		///<returns>The distance between the two points.</returns>
		public double SysDistance(ref TeltaTro.Geometry.LPoint pPnt1, ref TeltaTro.Geometry.LPoint pPnt2, TeltaTro.Geometry.DistanceUnit DistUnits, [MarshalAs(UnmanagedType.U1)]bool bStraightLine)
		{
			// The algorithm actually used is written into DistCalcOut but is thrown away here;
			// only the distance is returned.
			DistCalcType DistCalcOut = DistCalcType.DIST_SPHERICAL;
			// Always requests DIST_SPHERICAL, regardless of the coordinate system.
			return this.SysDistance(ref pPnt1, ref pPnt2, DistUnits, bStraightLine, DistCalcType.DIST_SPHERICAL, ref DistCalcOut);
		}

		///<Summary>Calculates the Distance between a location and a specified projection's system coordinates.</Summary>
		///<summary>
		/// The distance of a segment between two points using any of the 
		/// accepted distance algorithms.
		///</summary>
		///<param name ="Pnt1">The first point.</param>
		///<param name ="Pnt2">The second point.</param>
		///<param name ="DistUnits">The distance units to use.</param>
		///<param name="bStraightLine">
		/// True if a straight line is to be used between the points,
		/// false if the distance is to follow the ellipsoid curvature.
		///</param>
		///<param name ="DistCalcIn">The specified distance algorithm to use.</param>
		///<returns>The distance between the two points.</returns>
		public double SysDistance(ref TeltaTro.Geometry.LPoint pPnt1, ref TeltaTro.Geometry.LPoint pPnt2, TeltaTro.Geometry.DistanceUnit DistUnits, [MarshalAs(UnmanagedType.U1)]bool bStraightLine, DistCalcType DistCalcIn)
		{
			DistCalcType DistCalcOut = DistCalcType.DIST_SPHERICAL;
			// The algorithm the native side reports using is dropped; call the overload with a ref
			// DistCalcType to see it.
			return this.SysDistance(ref pPnt1, ref pPnt2, DistUnits, bStraightLine, DistCalcIn, ref DistCalcOut);
		}

		///<Summary>Calculates the Distance.</Summary>
		///<summary>
		///  Distance between two points.
		///  Note that the distances can be different measures of the distance.
		///  The distance unit must be unique and DIST_PLANE is the Distance 
		///  between system coordinate 1, 2  in the distance units.
		///</summary>
		///<param name ="Pnt1">The first point.</param>
		///<param name ="Pnt2">The second point.</param>
		///<param name ="DistUnits">The distance units to use.</param>
		///<param name="CoordUnits">
		/// The coordinate unit use in points.
		/// DEGREES for long/lat, projection otherwise.
		///</param>
		///<param name="bStraightLine">
		/// True if a straight line is to be used between the points,
		/// false if the distance is to follow the ellipsoid curvature.
		///</param>
		///<returns>The distance between the two points.</returns>
		public double Distance(ref TeltaTro.Geometry.DPoint pPnt1, ref TeltaTro.Geometry.DPoint pPnt2, TeltaTro.Geometry.DistanceUnit DistUnits, TeltaTro.Geometry.DistanceUnit CoordUnits, [MarshalAs(UnmanagedType.U1)]bool bStraightLine)
		{
			DistCalcType DistCalcOut = DistCalcType.DIST_SPHERICAL;
			// Always requests DIST_SPHERICAL, and the algorithm actually used is thrown away.
			return this.Distance(ref pPnt1, ref pPnt2, DistUnits, CoordUnits, bStraightLine, DistCalcType.DIST_SPHERICAL, ref DistCalcOut);
		}

		///<Summary>Calculates the Distance.</Summary>
		///<summary>
		///  Distance between two points.
		///  Note that the distances can be different measures of the distance.
		///  The distance unit must be unique and DIST_PLANE is the Distance 
		///  between system coordinate 1, 2  in the distance units.
		///</summary>
		///<param name ="Pnt1">The first point.</param>
		///<param name ="Pnt2">The second point.</param>
		///<param name ="DistUnits">The distance units to use.</param>
		///<param name="CoordUnits">
		/// The coordinate unit use in points.
		/// DEGREES for long/lat, projection otherwise.
		///</param>
		///<param name="bStraightLine">
		/// True if a straight line is to be used between the points,
		/// false if the distance is to follow the ellipsoid curvature.
		///</param>
		///<param name ="DistCalcIn">The algorithm to use.</param>
		///<returns>The distance between the two points.</returns>
		public double Distance(ref TeltaTro.Geometry.DPoint pPnt1, ref TeltaTro.Geometry.DPoint pPnt2, TeltaTro.Geometry.DistanceUnit DistUnits, TeltaTro.Geometry.DistanceUnit CoordUnits, [MarshalAs(UnmanagedType.U1)]bool bStraightLine, DistCalcType DistCalcIn)
		{
			DistCalcType DistCalcOut = DistCalcType.DIST_SPHERICAL;
			// Passes the caller's algorithm through but returns only the distance, dropping the
			// algorithm actually used.
			return this.Distance(ref pPnt1, ref pPnt2, DistUnits, CoordUnits, bStraightLine, DistCalcIn, ref DistCalcOut);
		}

		///<summary>Converts the number of system coordinate units in distance to 
        ///an integer in a horizontal and vertical direction.</summary>
		///<param name ="pSysPnt">The location to convert.</param>
		///<param name ="dWidth">The system width to convert. </param>
		///<param name ="pXWidth">The x width.</param>
		///<param name ="pYWidth">The y width in system units.</param>
		///<param name ="DistUnits">The distance units to use.</param>
		///<returns>True if successfull, false otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool DistToXYFromPnt(ref TeltaTro.Geometry.DPoint pSysPnt, double dWidth, ref double pXWidth, ref double pYWidth, TeltaTro.Geometry.DistanceUnit DistUnits)
		{
			// Always uses spherical distance calculation for this conversion.
			return this.DistToXYFromPnt(ref pSysPnt, dWidth, ref pXWidth, ref pYWidth, DistUnits, DistCalcType.DIST_SPHERICAL);
		}

		///<summary>Converts the number of system coordinate units in distance to an integer in a horizontal and 
		/// vertical direction.</summary>
		///<param name ="pSysPnt">The location to convert.</param>
		///<param name ="dWidth">The system width to convert. </param>
		///<param name ="pXWidth">The x width.</param>
		///<param name ="pYWidth">The y width in system units.</param>
		///<param name ="DistUnits">The distance units to use.</param>
		///<returns>True if successfull, false otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool DistToXYFromPnt(ref TeltaTro.Geometry.LPoint pSysPnt, double dWidth, ref int pXWidth, ref int pYWidth, TeltaTro.Geometry.DistanceUnit DistUnits)
		{
			// Same as the DPoint overload, but the results are written to integer widths.
			return this.DistToXYFromPnt(ref pSysPnt, dWidth, ref pXWidth, ref pYWidth, DistUnits, DistCalcType.DIST_SPHERICAL);
		}

		///<Summary>Tests whether a member of the MIELLIPSOID enum corresponds to a valid ellipsoid.</Summary>
		///<summary>
		///     Returns true iff the parameter represents a valid ellipsoid. 
		///     Tests the parameter is a member of the MIELLIPSOID enumeration.
		///</summary>
		///<param name="ellipsoid">Cardinal value of a member of the MIELLIPSOID enumeration.</param>
		///<remarks>
		/// This method is useful for testing whether a value received, say, from a file on disk represents
		/// a valid MIELLIPSOID value (i.e. is one of the members' cardinal values) or not. Since C# enums 
		/// cannot hold arbitrary integral values this approach is not possible in that managed world. It is 
		/// conceivable that what we see as an invalid ellipsoid value may be a legitimate value to a later
		/// version of the Ixbemex library.
		///</remarks>
		///<returns>True if parameter corresponds to a member of the MIELLIPSOID enum, else false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsValidEllipsoid(mEllipsoid ellipsoid)
		{
			return Module1.IsValidEllipsoid((MIELLIPSOID)ellipsoid);
		}

		///<Summary>Tests whether a member of the MIDATUM enum corresponds to a valid datum.</Summary>
		///<summary>
		///     Returns true iff the parameter represents a valid datum. 
		///     Tests the parameter is a member of the MIDATUM enumeration.
		///</summary>
		///<param name="datum">Cardinal value of a member of the MIDATUM enumeration.</param>
		///<remarks>
		/// This method is useful for testing whether a value received, say, from a file on disk represents
		/// a valid MIDATUM value (i.e. is one of the members' cardinal values) or not. Since C# enums 
		/// cannot hold arbitrary integral values this approach is not possible in that managed world. It is 
		/// conceivable that what we see as an invalid datum value may be a legitimate value to a later
		/// version of the Ixbemex library.
		///</remarks>
		///<returns>True if parameter corresponds to a member of the MIDATUM enum, else false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsValidDatum(mDatumID datum)
		{
			// The datum value is passed as a short rather than as the native enum type.
			return Module1.IsValidDatum((short)datum);
		}

		///<Summary>Returns the number of coordinate system parameters that parametrise a given projection.</Summary>
		///<summary>
		/// Counts the number of doubles required by MI_CSYS.
		///</summary>
		///<param name="type">The projection type.</param>
		///<returns>The number of doubles needed by CoordSys parameter list</returns>
		public static int CountCSYSDoubleParms(mCoordSysType type)
		{
			// Reports how many double parameters the given projection type expects, which a caller
			// needs in order to size a parameter list.
			return Module1.CountCSYSDoubleParms((CSYS_TYPE)type);
		}

		///<Summary>Tests value for membership of the mCoordSysType enum </Summary>
		///<summary>
		///     Returns true iff the parameter represents a valid mCoordSysType. 
		///     Tests the parameter is a member of the mCoordSysType enumeration.
		///     The wrapper's mCoordSysType enum corresponds to the Ixbemex CSYS_TYPE
		///     enum in terms of member numerical values.
		///</summary>
		///<param name="type">Cardinal value of a member of the mCoordSysType enumeration.</param>
		///<remarks>
		/// This method is useful for testing whether a value received, say, from a file on disk represents
		/// a valid mCoordSysType value (i.e. is one of the members' cardinal values) or not. Since C# enums 
		/// cannot hold arbitrary integral values this approach is not possible in that managed world. It is 
		/// conceivable that what we see as an invalid mCoordSysType value may be a legitimate value to a later
		/// version of the TeltaTro .Net product.
		///</remarks>
		///<returns>True if parameter corresponds to a member of the mCoordSysType enum, else false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsValidCSYSType(mCoordSysType type)
		{
			return Module1.IsValidCSYSType((CSYS_TYPE)type);
		}

		///<Summary>Tests value for membership of the DistanceUnit enum </Summary>
		///<summary>
		/// Notes
		/// ANY VALID UNIT CAN BE USED FOR DISTANCE MEASUREMENTS
		/// ANY VALID LINEAR UNITS CAN BE USED FOR COORDINATE DISTANCES
		///     Returns true iff the parameter represents a valid DistanceUnit. 
		///     Tests the parameter is a member of the MIUNIT enumeration.
		///     The DistanceUnit enum corresponds to the Ixbemex MIUNIT
		///     enum in terms of member numerical values.
		///</summary>
		///<param name="unit">Cardinal value of a member of the DistanceUnit enumeration.</param>
		///<remarks>
		/// This method is useful for testing whether a value received, say, from a file on disk represents
		/// a valid DistanceUnit value (i.e. is one of the members' cardinal values) or not. Since C# enums 
		/// cannot hold arbitrary integral values this approach is not possible in that managed world. It is 
		/// conceivable that what we see as an invalid DistanceUnit value may be a legitimate value to a later
		/// version of the TeltaTro .Net product.
		///</remarks>
		///<returns>True if parameter corresponds to a member of the DistanceUnit enum, else false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsValidDistanceUnit(TeltaTro.Geometry.DistanceUnit unit)
		{
			// Distance, area and paper units all go through the same native IsValidUnit check,
			// because they share MIUNIT's numbering.
			return Module1.IsValidUnit((MIUNIT)unit);
		}

		///<Summary>Tests value for membership of the AreaUnit enum </Summary>
		///<summary>
		/// Notes
		///     Returns true iff the parameter represents a valid AreaUnit. 
		///     Tests whether the parameter is a member of the MIUNIT enumeration.
		///     The AreaUnit enum corresponds to the Ixbemex MIUNIT
		///     enum in terms of member numerical values.
		///</summary>
		///<param name="unit">Cardinal value of a member of the AreaUnit enumeration.</param>
		///<remarks>
		/// This method is useful for testing whether a value received, say, from a file on disk represents
		/// a valid AreaUnit value (i.e. is one of the members' cardinal values) or not. Since C# enums 
		/// cannot hold arbitrary integral values this approach is not possible in that managed world. It is 
		/// conceivable that what we see as an invalid AreaUnit value may be a legitimate value to a later
		/// version of the TeltaTro .Net product.
		///</remarks>
		///<returns>True if parameter corresponds to a member of the AreaUnit enum, else false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsValidAreaUnit(TeltaTro.Geometry.AreaUnit unit)
		{
			return Module1.IsValidUnit((MIUNIT)unit);
		}

		///<Summary>Tests value for membership of the PaperUnit enum </Summary>
		///<summary>
		/// Notes
		/// 	ANY VALID UNIT MAY BE USED FOR PAPER UNIT
		///     Returns true iff the parameter represents a valid PaperUnit. 
		///     Tests the parameter is a member of the MIUNIT enumeration.
		///     The PaperUnit enum corresponds to the Ixbemex MIUNIT
		///     enum in terms of member numerical values.
		///</summary>
		///<param name="unit">Cardinal value of a member of the AreaUnit enumeration.</param>
		///<remarks>
		/// This method is useful for testing whether a value received, say, from a file on disk represents
		/// a valid PaperUnit value (i.e. is one of the members' cardinal values) or not. Since C# enums 
		/// cannot hold arbitrary integral values this approach is not possible in that managed world. It is 
		/// conceivable that what we see as an invalid PaperUnit value may be a legitimate value to a later
		/// version of the TeltaTro .Net product.
		///</remarks>
		///<returns>True if parameter corresponds to a member of the PaperUnit enum, else false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsValidPaperUnit(TeltaTro.Geometry.PaperUnit unit)
		{
			return Module1.IsValidUnit((MIUNIT)unit);
		}

		///<Summary>Tests whether a member of the DistanceUnit enum corresponds to a distance unit.</Summary>
		///<summary>
		///     Returns true iff the parameter represents a distance unit corresponds to a distance unit. 
		///     The DistanceUnit enum is a subset of Ixbemex MIUNIT. Those members of MIUNIT
		///     that correspond to pure distance units (but not area units) are the same as members of DistanceUnit 
		///     in terms of numerical value, therefore this method is distinct from IsValidDistanceUnit(...)
		///</summary>
		///<param name="unit">A member of the DistanceUnit enum.</param>
		///<returns>True if parameter corresponds to a member of the DistanceUnit enum, else false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsDistanceUnit(TeltaTro.Geometry.DistanceUnit unit)
		{
			// Unlike IsValidUnit, this also rejects units that are valid but are not pure distance
			// units, such as area units.
			return Module1.IsDistanceUnit((MIUNIT)unit);
		}

		///<Summary>Returns the counterpart AreaUnit value for the given distance unit.</Summary>
		///<param name="unit">The DistanceUnit cardinal value to get counterpart for.</param>
		///<returns> The counterpart valid AreaUnit cardinal on success, -1 on error.</returns>
		public static TeltaTro.Geometry.AreaUnit GetUnitSquareCounterpart(TeltaTro.Geometry.DistanceUnit unit)
		{
			// On error the result is -1 cast to AreaUnit, not a named member, so callers should
			// check it before using it as a real unit.
			return Module1.GetUnitSquareCounterpart((MIUNIT)unit);
		}

		///<Summary>Retrieves the keyword corresponding to a valid DistanceUnit member.</Summary>
		///<param name="unit">The DistanceUnit member to get the keyword for.</param>
		///<param name="pName">The string to return to the caller.</param>
		///<param name="sLen">The length of the buffer into which to place the value retrieved.</param>
		///<returns>TRUE if success, FALSE on failure.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool GetDistanceUnitKeyword(TeltaTro.Geometry.DistanceUnit unit, ref string pName, short sLen)
		{
			unsafe
			{
				// The buffer holds sLen characters plus one for the terminating null. For example,
				// sLen = 10 gives (10 + 1) * 2 = 22 bytes. A negative sLen produces a negative
				// product that wraps to a huge ulong when cast.
				char* pTemp = (char*)Module1.AllocateMemory((ulong)((sLen + 1) * sizeof(char)));
				bool bRet = Module1.GetUnitKeyword((MIUNIT)unit, pTemp, sLen);
				if (bRet)
				{
					// The string is read up to the first null, so the native call must terminate
					// the text within the buffer.
					pName = new string(pTemp);
				}
				// The buffer is freed on both success and failure. If anything above throws, it is
				// not freed.
				Module1.FreeMemory(pTemp);
				return bRet;
			}
		}

		///<Summary>Retrieves the abbreviation corresponding to a valid DistanceUnit member.</Summary>
		///<param name="unit">The DistanceUnit member to get the abbreviation for.</param>
		///<param name="pName">The string to return to the caller.</param>
		///<param name="sLen">The length of the buffer into which to place the value retrieved.</param>
		///<returns>TRUE if success, FALSE on failure.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool GetDistanceUnitAbbr(TeltaTro.Geometry.DistanceUnit unit, ref string pName, short sLen)
		{
			unsafe
			{
				// Same buffer rule: sLen + 1 characters, so the terminator always fits.
				char* pTemp = (char*)Module1.AllocateMemory((ulong)((sLen + 1) * sizeof(char)));
				bool bRet = Module1.GetUnitAbbr((MIUNIT)unit, pTemp, sLen);
				if (bRet)
				{
					pName = new string(pTemp);
				}
				// Freed whether or not the lookup succeeded; pName keeps its old value when the
				// lookup fails.
				Module1.FreeMemory(pTemp);
				return bRet;
			}
		}

		///<Summary>Retrieves the full name corresponding to a valid DistanceUnit member.</Summary>
		///<param name="unit">The DistanceUnit member to get the full name for.</param>
		///<param name="pName">The string to return to the caller.</param>
		///<param name="sLen">The length of the buffer into which to place the value retrieved.</param>
		///<returns>TRUE if success, FALSE on failure.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool GetDistanceUnitFullName(TeltaTro.Geometry.DistanceUnit unit, ref string pName, short sLen)
		{
			unsafe
			{
				// Same buffer rule: sLen + 1 characters, so the terminator always fits.
				char* pTemp = (char*)Module1.AllocateMemory((ulong)((sLen + 1) * sizeof(char)));
				bool bRet = Module1.GetUnitFullName((MIUNIT)unit, pTemp, sLen);
				if (bRet)
				{
					pName = new string(pTemp);
				}
				Module1.FreeMemory(pTemp);
				return bRet;
			}
		}

		///<Summary>Retrieves the keyword corresponding to a valid AreaUnit member.</Summary>
		///<param name="unit">The AreaUnit member to get the keyword for.</param>
		///<param name="pName">The string to return to the caller.</param>
		///<param name="sLen">The length of the buffer into which to place the value retrieved.</param>
		///<returns>TRUE if success, FALSE on failure.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool GetAreaUnitKeyword(TeltaTro.Geometry.AreaUnit unit, ref string pName, short sLen)
		{
			unsafe
			{
				char* pTemp = (char*)Module1.AllocateMemory((ulong)((sLen + 1) * sizeof(char)));
				// Area units are looked up through the same MIUNIT keyword table as distance
				// units.
				bool bRet = Module1.GetUnitKeyword((MIUNIT)unit, pTemp, sLen);
				if (bRet)
				{
					pName = new string(pTemp);
				}
				Module1.FreeMemory(pTemp);
				return bRet;
			}
		}

		///<Summary>Retrieves the abbreviation corresponding to a valid AreaUnit member.</Summary>
		///<param name="unit">The AreaUnit member to get the abbreviation for.</param>
		///<param name="pName">The string to return to the caller.</param>
		///<param name="sLen">The length of the buffer into which to place the value retrieved.</param>
		///<returns>TRUE if success, FALSE on failure.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool GetAreaUnitAbbr(TeltaTro.Geometry.AreaUnit unit, ref string pName, short sLen)
		{
			unsafe
			{
				char* pTemp = (char*)Module1.AllocateMemory((ulong)((sLen + 1) * sizeof(char)));
				// Area units share the MIUNIT abbreviation lookup.
				bool bRet = Module1.GetUnitAbbr((MIUNIT)unit, pTemp, sLen);
				if (bRet)
				{
					pName = new string(pTemp);
				}
				Module1.FreeMemory(pTemp);
				return bRet;
			}
		}

		///<Summary>Retrieves the full name corresponding to a valid AreaUnit member.</Summary>
		///<param name="unit">The AreaUnit member to get the full name for.</param>
		///<param name="pName">The string to return to the caller.</param>
		///<param name="sLen">The length of the buffer into which to place the value retrieved.</param>
		///<returns>TRUE if success, FALSE on failure.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool GetAreaUnitFullName(TeltaTro.Geometry.AreaUnit unit, ref string pName, short sLen)
		{
			unsafe
			{
				char* pTemp = (char*)Module1.AllocateMemory((ulong)((sLen + 1) * sizeof(char)));
				// Area units share the MIUNIT full-name lookup.
				bool bRet = Module1.GetUnitFullName((MIUNIT)unit, pTemp, sLen);
				if (bRet)
				{
					pName = new string(pTemp);
				}
				Module1.FreeMemory(pTemp);
				return bRet;
			}
		}

		///<Summary>Retrieves the keyword corresponding to a valid PaperUnit member.</Summary>
		///<param name="unit">The PaperUnit member to get the keyword for.</param>
		///<param name="pName">The string to return to the caller.</param>
		///<param name="sLen">The length of the buffer into which to place the value retrieved.</param>
		///<returns>TRUE if success, FALSE on failure.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool GetPaperUnitKeyword(TeltaTro.Geometry.PaperUnit unit, ref string pName, short sLen)
		{
			unsafe
			{
				char* pTemp = (char*)Module1.AllocateMemory((ulong)((sLen + 1) * sizeof(char)));
				// Paper units share the MIUNIT keyword lookup.
				bool bRet = Module1.GetUnitKeyword((MIUNIT)unit, pTemp, sLen);
				if (bRet)
				{
					pName = new string(pTemp);
				}
				Module1.FreeMemory(pTemp);
				return bRet;
			}
		}

		///<Summary>Retrieves the abbreviation corresponding to a valid PaperUnit member.</Summary>
		///<param name="unit">The PaperUnit member to get the abbreviation for.</param>
		///<param name="pName">The string to return to the caller.</param>
		///<param name="sLen">The length of the buffer into which to place the value retrieved.</param>
		///<returns>TRUE if success, FALSE on failure.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool GetPaperUnitAbbr(TeltaTro.Geometry.PaperUnit unit, ref string pName, short sLen)
		{
			unsafe
			{
				char* pTemp = (char*)Module1.AllocateMemory((ulong)((sLen + 1) * sizeof(char)));
				// Paper units share the MIUNIT abbreviation lookup.
				bool bRet = Module1.GetUnitAbbr((MIUNIT)unit, pTemp, sLen);
				if (bRet)
				{
					pName = new string(pTemp);
				}
				Module1.FreeMemory(pTemp);
				return bRet;
			}
		}

		///<Summary>Retrieves the full name corresponding to a valid PaperUnit member.</Summary>
		///<param name="unit">The PaperUnit member to get the full name for.</param>
		///<param name="pName">The string to return to the caller.</param>
		///<param name="sLen">The length of the buffer into which to place the value retrieved.</param>
		///<returns>TRUE if success, FALSE on failure.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool GetPaperUnitFullName(TeltaTro.Geometry.PaperUnit unit, ref string pName, short sLen)
		{
			unsafe
			{
				char* pTemp = (char*)Module1.AllocateMemory((ulong)((sLen + 1) * sizeof(char)));
				// Paper units share the MIUNIT full-name lookup.
				bool bRet = Module1.GetUnitFullName((MIUNIT)unit, pTemp, sLen);
				if (bRet)
				{
					pName = new string(pTemp);
				}
				Module1.FreeMemory(pTemp);
				return bRet;
			}
		}

		///<Summary>Reports whether a given projection type incorporates a latitude of origin parameter.</Summary>
		///<param name="type">The projection type to use.</param>
		///<returns>TRUE if the projection type has the parameter, FALSE otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CSYSTypeHasOriginLatitude(mCoordSysType type)
		{
			// This is a per-projection-type query; it tells a caller whether OriginLatitude
			// matters when building from user-defined parameters.
			return Module1.CSYSTypeHasOriginLatitude((CSYS_TYPE)type);
		}

		///<Summary>Reports whether a given projection type incorporates a longitude of origin parameter.</Summary>
		///<param name="type">The projection type to use.</param>
		///<returns>TRUE if the projection type has the parameter, FALSE otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CSYSTypeHasOriginLongitude(mCoordSysType type)
		{
			return Module1.CSYSTypeHasOriginLongitude((CSYS_TYPE)type);
		}

		///<Summary>Reports whether a given projection type incorporates a first standard parallel parameter.</Summary>
		///<param name="type">The projection type to use.</param>
		///<returns>TRUE if the projection type has the parameter, FALSE otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CSYSTypeHasStandardParallelOne(mCoordSysType type)
		{
			return Module1.CSYSTypeHasStandardParallelOne((CSYS_TYPE)type);
		}

		///<Summary>Reports whether a given projection type incorporates a second standard parallel parameter.</Summary>
		///<param name="type">The projection type to use.</param>
		///<returns>TRUE if the projection type has the parameter, FALSE otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CSYSTypeHasStandardParallelTwo(mCoordSysType type)
		{
			return Module1.CSYSTypeHasStandardParallelTwo((CSYS_TYPE)type);
		}

		///<Summary>Reports whether a given projection type incorporates an Azimuth parameter.</Summary>
		///<param name="type">The projection type to use.</param>
		///<returns>TRUE if the projection type has the parameter, FALSE otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CSYSTypeHasAzimuth(mCoordSysType type)
		{
			return Module1.CSYSTypeHasAzimuth((CSYS_TYPE)type);
		}

		///<Summary>Reports whether a given projection type incorporates a Scale Factor parameter.</Summary>
		///<param name="type">The projection type to use.</param>
		///<returns>TRUE if the projection type has the parameter, FALSE otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CSYSTypeHasScaleFactor(mCoordSysType type)
		{
			return Module1.CSYSTypeHasScaleFactor((CSYS_TYPE)type);
		}

		///<Summary>Reports whether a given projection type incorporates a FalseEasting parameter.</Summary>
		///<param name="type">The projection type to use.</param>
		///<returns>TRUE if the projection type has the parameter, FALSE otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CSYSTypeHasFalseEasting(mCoordSysType type)
		{
			return Module1.CSYSTypeHasFalseEasting((CSYS_TYPE)type);
		}

		///<Summary>Reports whether a given projection type incorporates a FalseNorthing parameter.</Summary>
		///<param name="type">The projection type to use.</param>
		///<returns>TRUE if the projection type has the parameter, FALSE otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CSYSTypeHasFalseNorthing(mCoordSysType type)
		{
			return Module1.CSYSTypeHasFalseNorthing((CSYS_TYPE)type);
		}

		///<Summary>Reports whether a given projection type incorporates a Range parameter.</Summary>
		///<param name="type">The projection type to use.</param>
		///<returns>TRUE if the projection type has the parameter, FALSE otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CSYSTypeHasRange(mCoordSysType type)
		{
			return Module1.CSYSTypeHasRange((CSYS_TYPE)type);
		}

		///<Summary>Reports whether a given projection type incorporates a Bearing parameter.</Summary>
		///<param name="type">The projection type to use.</param>
		///<returns>TRUE if the projection type has the parameter, FALSE otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CSYSTypeHasBearing(mCoordSysType type)
		{
			return Module1.CSYSTypeHasBearing((CSYS_TYPE)type);
		}

		/// <summary>
		/// Private Construct that needs a constructed Ixbemex CoordSys.
		/// </summary>		
		private unsafe mCoordSys(CSYS* pInternal)
		{
			// The wrapper adopts pInternal without copying it and becomes responsible for
			// releasing it, so the same native pointer must not be wrapped twice.
			m_pInternal = pInternal;
		}

		/// <summary>
		/// This attribute lets the method catch corrupted-state exceptions that the native release
		/// might raise.
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches release the native pointer: the release happens whether the call comes
            // from Dispose or from finalization.
            if (disposing)
            {
                this.DestroyInternal();
            }
            else
            {
                this.DestroyInternal();
            }
        }
	}//end mCoordSysclass
}//end namespace
