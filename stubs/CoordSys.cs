// Engine stand-in: coordinate systems, kept as plain structs of their definition, the code
// tables that name them, and transforms between two of them.
using System;
using System.Collections.Concurrent;
using System.Numerics;

namespace Ixbemex
{
	internal enum CSYS_TYPE : short
	{
		CSYS_NOOP = 0,
		CSYS_LONGLAT = 1,
		CSYS_MERCATOR = 2,
		CSYS_TRANSVERSE_MERCATOR = 3,
		CSYS_LAMBERT_CONFORMAL_CONIC = 4,
		CSYS_ALBERS_EQUAL_AREA = 5,
		CSYS_OBLIQUE_MERCATOR = 6,
		CSYS_AZIMUTHAL_EQUIDISTANT = 7,
		CSYS_ROTATED_TRANSVERSE_MERCATOR = 8,
	}

	internal enum MIDATUM : short
	{
		DATUM_WGS84 = 0,
		DATUM_NAD27 = 1,
		DATUM_NAD83 = 2,
		DATUM_ED50 = 3,
		DATUM_OSGB36 = 4,
	}

	internal enum MIELLIPSOID : byte
	{
		ELLIPSOID_WGS84 = 0,
		ELLIPSOID_GRS80 = 1,
		ELLIPSOID_CLARKE1866 = 2,
		ELLIPSOID_INTERNATIONAL1924 = 3,
		ELLIPSOID_AIRY1830 = 4,
		ELLIPSOID_SPHERE = 5,
	}

	/// <summary>
	/// A coordinate system's definition. Parms holds the projection parameters in the order of
	/// CreateCSYSFromParameters (origin longitude, origin latitude, standard parallels one and
	/// two, azimuth, scale factor, false easting, false northing, range, bearing); bit i of the
	/// type's parameter list (Module1.CSYSParms) says whether Parms[i] is taken, and those not
	/// taken stay 0.
	/// </summary>
	internal unsafe struct CSYS
	{
		public const int ParmCount = 10;

		public CSYS_TYPE Type;
		public MIDATUM Datum;
		public MIUNIT Unit;
		public bool UseBounds;
		public fixed double Parms[ParmCount];

		/// <summary>
		/// Integer system units (LPoint) per coordinate unit: a millionth of a degree for long/lat,
		/// a hundredth of the system's unit otherwise.
		/// </summary>
		public double SysPerUnit
		{
			get { return Type == CSYS_TYPE.CSYS_LONGLAT ? 1.0e6 : 100.0; }
		}
	}

	/// <summary>
	/// A transform keeps copies of the two systems it joins.
	/// </summary>
	internal struct CXFORM
	{
		public CSYS From;
		public CSYS To;
	}

	/// <summary>
	/// Grid reference converters keep a copy of their source system.
	/// </summary>
	internal struct CSysMilGrid
	{
		public CSYS Src;
	}

	internal struct CSysUSNGrid
	{
		public CSYS Src;
	}

	internal static unsafe partial class Module1
	{
		/// <summary>
		/// The coordinate system module's GUID in CoreEngineException's table.
		/// </summary>
		internal const string CoordSysGuid = "{FE9E8630-7034-11D2-BB9D-0060089F5A53}";

		private const int ParmLon = 1, ParmLat = 2, ParmSp1 = 4, ParmSp2 = 8, ParmAzi = 16, ParmScale = 32, ParmFE = 64, ParmFN = 128, ParmRange = 256, ParmBearing = 512;

		/// <summary>
		/// Codes registered by AddPOSCCode (EPSG), AddSRIDCode and AddCRSCode, in that order.
		/// </summary>
		private static readonly ConcurrentDictionary<int, CSYS>[] s_codes = { new ConcurrentDictionary<int, CSYS>(), new ConcurrentDictionary<int, CSYS>(), new ConcurrentDictionary<int, CSYS>() };
		private static readonly string[] s_codeKinds = { "EPSG", "SRID", "CRS" };

		/// <summary>
		/// The parameter list of a projection type as bits, or -1 (with an error) for an invalid type.
		/// </summary>
		internal static int CSYSParms(CSYS_TYPE type)
		{
			switch (type)
			{
				case CSYS_TYPE.CSYS_NOOP:
				case CSYS_TYPE.CSYS_LONGLAT: return 0;
				case CSYS_TYPE.CSYS_MERCATOR: return ParmLon | ParmFE | ParmFN;
				case CSYS_TYPE.CSYS_TRANSVERSE_MERCATOR: return ParmLon | ParmLat | ParmScale | ParmFE | ParmFN;
				case CSYS_TYPE.CSYS_LAMBERT_CONFORMAL_CONIC:
				case CSYS_TYPE.CSYS_ALBERS_EQUAL_AREA: return ParmLon | ParmLat | ParmSp1 | ParmSp2 | ParmFE | ParmFN;
				case CSYS_TYPE.CSYS_OBLIQUE_MERCATOR: return ParmLon | ParmLat | ParmAzi | ParmScale | ParmFE | ParmFN;
				case CSYS_TYPE.CSYS_AZIMUTHAL_EQUIDISTANT: return ParmLon | ParmLat | ParmRange | ParmFE | ParmFN;
				case CSYS_TYPE.CSYS_ROTATED_TRANSVERSE_MERCATOR: return ParmLon | ParmLat | ParmScale | ParmFE | ParmFN | ParmBearing;
			}
			RecordError(CoordSysGuid, 2, ((short)type).ToString());
			return -1;
		}

		private static bool CSYSTypeHas(CSYS_TYPE type, int parm)
		{
			int parms = CSYSParms(type);
			return parms > 0 && (parms & parm) != 0;
		}

		public static bool CSYSTypeHasOriginLongitude(CSYS_TYPE type) { return CSYSTypeHas(type, ParmLon); }
		public static bool CSYSTypeHasOriginLatitude(CSYS_TYPE type) { return CSYSTypeHas(type, ParmLat); }
		public static bool CSYSTypeHasStandardParallelOne(CSYS_TYPE type) { return CSYSTypeHas(type, ParmSp1); }
		public static bool CSYSTypeHasStandardParallelTwo(CSYS_TYPE type) { return CSYSTypeHas(type, ParmSp2); }
		public static bool CSYSTypeHasAzimuth(CSYS_TYPE type) { return CSYSTypeHas(type, ParmAzi); }
		public static bool CSYSTypeHasScaleFactor(CSYS_TYPE type) { return CSYSTypeHas(type, ParmScale); }
		public static bool CSYSTypeHasFalseEasting(CSYS_TYPE type) { return CSYSTypeHas(type, ParmFE); }
		public static bool CSYSTypeHasFalseNorthing(CSYS_TYPE type) { return CSYSTypeHas(type, ParmFN); }
		public static bool CSYSTypeHasRange(CSYS_TYPE type) { return CSYSTypeHas(type, ParmRange); }
		public static bool CSYSTypeHasBearing(CSYS_TYPE type) { return CSYSTypeHas(type, ParmBearing); }

		/// <summary>
		/// How many doubles the type's parameter list holds; -1 for an invalid type.
		/// </summary>
		public static int CountCSYSDoubleParms(CSYS_TYPE type)
		{
			int parms = CSYSParms(type);
			return parms < 0 ? -1 : BitOperations.PopCount((uint)parms);
		}

		public static bool IsValidCSYSType(CSYS_TYPE type) { return Enum.IsDefined(type); }
		public static bool IsValidDatum(short datum) { return Enum.IsDefined((MIDATUM)datum); }
		public static bool IsValidEllipsoid(MIELLIPSOID ellipsoid) { return Enum.IsDefined(ellipsoid); }

		/// <summary>
		/// A definition holding the parameters (in Parms order) that the type takes.
		/// </summary>
		private static CSYS MakeCSYS(CSYS_TYPE type, MIDATUM datum, MIUNIT unit, bool bUseBounds, params double[] parms)
		{
			int taken = CSYSParms(type);
			CSYS cs = new CSYS { Type = type, Datum = datum, Unit = unit, UseBounds = bUseBounds };
			for (int i = 0; i < parms.Length; i++)
			{
				if ((taken & (1 << i)) != 0)
				{
					cs.Parms[i] = parms[i];
				}
			}
			return cs;
		}

		public static CSYS* CreateDefaultLongLatCSYS()
		{
			return EngineHeap.New(MakeCSYS(CSYS_TYPE.CSYS_LONGLAT, MIDATUM.DATUM_WGS84, MIUNIT.MIUNIT_DEGREE, false));
		}

		/// <summary>
		/// A system that leaves coordinates as they are; it has no unit.
		/// </summary>
		public static CSYS* CreateNoOpCSYS()
		{
			return EngineHeap.New(MakeCSYS(CSYS_TYPE.CSYS_NOOP, MIDATUM.DATUM_WGS84, MIUNIT.MIUNIT_NONE, false));
		}

		public static CSYS* CopyCSYS(CSYS* pCsys)
		{
			return EngineHeap.New(*pCsys);
		}

		public static void DestroyCSYS(CSYS* pCsys)
		{
			EngineHeap.Delete(pCsys);
		}

		/// <summary>
		/// Two systems are equal when their definitions are.
		/// </summary>
		public static bool EqualCSYS(CSYS* p1, CSYS* p2)
		{
			if (p1->Type != p2->Type || p1->Datum != p2->Datum || p1->Unit != p2->Unit || p1->UseBounds != p2->UseBounds)
			{
				return false;
			}
			for (int i = 0; i < CSYS.ParmCount; i++)
			{
				if (p1->Parms[i] != p2->Parms[i])
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The stand-in keeps no explicit bounds or affine transform: bounds and affine must be 0
		/// (affineUnits then has nothing to measure). Parameters the type does not take are dropped.
		/// </summary>
		public static CSYS* CreateCSYSFromParameters(CSYS_TYPE type, long datum, MIUNIT units, double originLongitude, double originLatitude,
			double standardParallel1, double standardParallel2, double azimuth, double scaleFactor, double falseEasting, double falseNorthing,
			double range, long bounds, long affine, MIUNIT affineUnits, bool bUseBounds, double bearing)
		{
			if (CSYSParms(type) < 0)
			{
				return null;
			}
			if (!IsValidDatum((short)datum) || bounds != 0 || affine != 0)
			{
				RecordError(CoordSysGuid, 3, datum.ToString());
				return null;
			}
			return EngineHeap.New(MakeCSYS(type, (MIDATUM)datum, units, bUseBounds, originLongitude, originLatitude, standardParallel1,
				standardParallel2, azimuth, scaleFactor, falseEasting, falseNorthing, range, bearing));
		}

		/// <summary>
		/// The EPSG codes the stand-in knows: long/lat on WGS 84, NAD 83 and NAD 27, spherical
		/// web Mercator and the UTM zones on WGS 84 (326zz north, 327zz south).
		/// </summary>
		private static bool EpsgCSYS(int code, out CSYS cs)
		{
			int zone = code % 100;
			switch (code)
			{
				case 4326: cs = MakeCSYS(CSYS_TYPE.CSYS_LONGLAT, MIDATUM.DATUM_WGS84, MIUNIT.MIUNIT_DEGREE, false); return true;
				case 4269: cs = MakeCSYS(CSYS_TYPE.CSYS_LONGLAT, MIDATUM.DATUM_NAD83, MIUNIT.MIUNIT_DEGREE, false); return true;
				case 4267: cs = MakeCSYS(CSYS_TYPE.CSYS_LONGLAT, MIDATUM.DATUM_NAD27, MIUNIT.MIUNIT_DEGREE, false); return true;
				case 3857: cs = MakeCSYS(CSYS_TYPE.CSYS_MERCATOR, MIDATUM.DATUM_WGS84, MIUNIT.MIUNIT_METER, false); return true;
			}
			if ((code / 100 == 326 || code / 100 == 327) && zone >= 1 && zone <= 60)
			{
				cs = MakeCSYS(CSYS_TYPE.CSYS_TRANSVERSE_MERCATOR, MIDATUM.DATUM_WGS84, MIUNIT.MIUNIT_METER, false,
					6 * zone - 183, 0, 0, 0, 0, 0.9996, 500000, code / 100 == 327 ? 10000000 : 0);
				return true;
			}
			cs = default(CSYS);
			return false;
		}

		/// <summary>
		/// The system registered for a code of the given kind (EPSG codes fall back on the stand-in's
		/// own table); null, with an error, for an unknown code.
		/// </summary>
		private static CSYS* CreateCSYSFromCode(int kind, int code, bool bUseBounds)
		{
			CSYS cs;
			if (!s_codes[kind].TryGetValue(code, out cs) && !(kind == 0 && EpsgCSYS(code, out cs)))
			{
				RecordError(CoordSysGuid, 1, s_codeKinds[kind], code.ToString());
				return null;
			}
			cs.UseBounds = bUseBounds;
			return EngineHeap.New(cs);
		}

		public static CSYS* CreateCSYSFromEPSGCode(int code, bool bUseBounds) { return CreateCSYSFromCode(0, code, bUseBounds); }
		public static CSYS* CreateCSYSFromSRIDCode(int code, bool bUseBounds) { return CreateCSYSFromCode(1, code, bUseBounds); }
		public static CSYS* CreateCSYSFromCRSCode(int code, bool bUseBounds) { return CreateCSYSFromCode(2, code, bUseBounds); }

		public static bool AddPOSCCode(int code, CSYS* pCsys) { s_codes[0][code] = *pCsys; return true; }
		public static bool AddSRIDCode(int code, CSYS* pCsys) { s_codes[1][code] = *pCsys; return true; }
		public static bool AddCRSCode(int code, CSYS* pCsys) { s_codes[2][code] = *pCsys; return true; }

		/// <summary>
		/// The system that the metadata names under MetadataState.CoordSysKey as "EPSG:code".
		/// </summary>
		public static CSYS* CreateCSYSFromMetadata(Metadata* pMetadata)
		{
			MetadataState state = EngineHeap.State<MetadataState>(pMetadata);
			string name;
			int code;
			if (state == null || !state.Items.TryGetValue(MetadataState.CoordSysKey, out name)
				|| !name.StartsWith("EPSG:", StringComparison.OrdinalIgnoreCase) || !int.TryParse(name.Substring(5), out code))
			{
				RecordError(CoordSysGuid, 5);
				return null;
			}
			return CreateCSYSFromEPSGCode(code, false);
		}

		/// <summary>
		/// The stand-in's transforms take no options; callers pass null.
		/// </summary>
		public static CXFORM* CreateCXFORM(CSYS* pFrom, CSYS* pTo, void* pOptions)
		{
			return EngineHeap.New(new CXFORM { From = *pFrom, To = *pTo });
		}

		public static CXFORM* CreateNoOpCXFORM(void* pOptions)
		{
			CSYS* pNoOp = CreateNoOpCSYS();
			CXFORM* pXForm = CreateCXFORM(pNoOp, pNoOp, pOptions);
			DestroyCSYS(pNoOp);
			return pXForm;
		}

		public static void DestroyCXFORM(CXFORM* pXForm)
		{
			EngineHeap.Delete(pXForm);
		}

		public static void DestroyCSysMilGrid(CSysMilGrid* pGrid)
		{
			EngineHeap.Delete(pGrid);
		}

		public static void DestroyCSysUSNGrid(CSysUSNGrid* pGrid)
		{
			EngineHeap.Delete(pGrid);
		}
	}
}
