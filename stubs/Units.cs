// Engine stand-in: the engine's unit numbering and its unit table (names and sizes), kept plain.
namespace Ixbemex
{
	internal enum MIUNIT : short
	{
		MIUNIT_NONE = -1,
		MIUNIT_MILE = 0,
		MIUNIT_KILOMETER = 1,
		MIUNIT_INCH = 2,
		MIUNIT_FOOT = 3,
		MIUNIT_YARD = 4,
		MIUNIT_MILLIMETER = 5,
		MIUNIT_CENTIMETER = 6,
		MIUNIT_METER = 7,
		MIUNIT_SURVEY_FOOT = 8,
		MIUNIT_NAUTICAL_MILE = 9,
		MIUNIT_TWIP = 10,
		MIUNIT_POINT = 11,
		MIUNIT_PICA = 12,
		MIUNIT_DEGREE = 13,
		MIUNIT_SQ_MILE = 20,
		MIUNIT_SQ_KILOMETER = 21,
		MIUNIT_SQ_INCH = 22,
		MIUNIT_SQ_FOOT = 23,
		MIUNIT_SQ_YARD = 24,
		MIUNIT_SQ_MILLIMETER = 25,
		MIUNIT_SQ_CENTIMETER = 26,
		MIUNIT_SQ_METER = 27,
		MIUNIT_SQ_SURVEY_FOOT = 28,
		MIUNIT_SQ_NAUTICAL_MILE = 29,
		MIUNIT_ACRE = 30,
		MIUNIT_HECTARE = 31,
	}

	/// <summary>
	/// One row of the unit table: its names, its size in metres (square metres for an area
	/// unit; 0 for degrees, which have no fixed length) and its square counterpart.
	/// </summary>
	internal sealed class UnitRow
	{
		public readonly string Keyword;
		public readonly string Abbr;
		public readonly string FullName;
		public readonly double Size;
		public readonly bool IsArea;
		public readonly MIUNIT Square;

		public UnitRow(string keyword, string abbr, string fullName, double size, bool isArea, MIUNIT square)
		{
			Keyword = keyword;
			Abbr = abbr;
			FullName = fullName;
			Size = size;
			IsArea = isArea;
			Square = square;
		}
	}

	internal static class UnitTable
	{
		private const double Inch = 0.0254;

		private static readonly System.Collections.Generic.Dictionary<MIUNIT, UnitRow> s_rows = new System.Collections.Generic.Dictionary<MIUNIT, UnitRow>
		{
			{ MIUNIT.MIUNIT_MILE, new UnitRow("mi", "mi", "miles", 1609.344, false, MIUNIT.MIUNIT_SQ_MILE) },
			{ MIUNIT.MIUNIT_KILOMETER, new UnitRow("km", "km", "kilometers", 1000.0, false, MIUNIT.MIUNIT_SQ_KILOMETER) },
			{ MIUNIT.MIUNIT_INCH, new UnitRow("in", "in", "inches", Inch, false, MIUNIT.MIUNIT_SQ_INCH) },
			{ MIUNIT.MIUNIT_FOOT, new UnitRow("ft", "ft", "feet", 0.3048, false, MIUNIT.MIUNIT_SQ_FOOT) },
			{ MIUNIT.MIUNIT_YARD, new UnitRow("yd", "yd", "yards", 0.9144, false, MIUNIT.MIUNIT_SQ_YARD) },
			{ MIUNIT.MIUNIT_MILLIMETER, new UnitRow("mm", "mm", "millimeters", 0.001, false, MIUNIT.MIUNIT_SQ_MILLIMETER) },
			{ MIUNIT.MIUNIT_CENTIMETER, new UnitRow("cm", "cm", "centimeters", 0.01, false, MIUNIT.MIUNIT_SQ_CENTIMETER) },
			{ MIUNIT.MIUNIT_METER, new UnitRow("m", "m", "meters", 1.0, false, MIUNIT.MIUNIT_SQ_METER) },
			{ MIUNIT.MIUNIT_SURVEY_FOOT, new UnitRow("survey ft", "survey ft", "survey feet", 1200.0 / 3937.0, false, MIUNIT.MIUNIT_SQ_SURVEY_FOOT) },
			{ MIUNIT.MIUNIT_NAUTICAL_MILE, new UnitRow("nmi", "nmi", "nautical miles", 1852.0, false, MIUNIT.MIUNIT_SQ_NAUTICAL_MILE) },
			{ MIUNIT.MIUNIT_TWIP, new UnitRow("twip", "twip", "twips", Inch / 1440.0, false, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_POINT, new UnitRow("pt", "pt", "points", Inch / 72.0, false, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_PICA, new UnitRow("pica", "pica", "picas", Inch / 6.0, false, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_DEGREE, new UnitRow("degree", "deg", "degrees", 0.0, false, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_SQ_MILE, new UnitRow("sq mi", "sq mi", "square miles", 1609.344 * 1609.344, true, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_SQ_KILOMETER, new UnitRow("sq km", "sq km", "square kilometers", 1.0e6, true, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_SQ_INCH, new UnitRow("sq in", "sq in", "square inches", Inch * Inch, true, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_SQ_FOOT, new UnitRow("sq ft", "sq ft", "square feet", 0.3048 * 0.3048, true, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_SQ_YARD, new UnitRow("sq yd", "sq yd", "square yards", 0.9144 * 0.9144, true, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_SQ_MILLIMETER, new UnitRow("sq mm", "sq mm", "square millimeters", 1.0e-6, true, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_SQ_CENTIMETER, new UnitRow("sq cm", "sq cm", "square centimeters", 1.0e-4, true, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_SQ_METER, new UnitRow("sq m", "sq m", "square meters", 1.0, true, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_SQ_SURVEY_FOOT, new UnitRow("sq survey ft", "sq survey ft", "square survey feet", (1200.0 / 3937.0) * (1200.0 / 3937.0), true, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_SQ_NAUTICAL_MILE, new UnitRow("sq nmi", "sq nmi", "square nautical miles", 1852.0 * 1852.0, true, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_ACRE, new UnitRow("acre", "acre", "acres", 4046.8564224, true, MIUNIT.MIUNIT_NONE) },
			{ MIUNIT.MIUNIT_HECTARE, new UnitRow("hectare", "ha", "hectares", 1.0e4, true, MIUNIT.MIUNIT_NONE) },
		};

		/// <summary>
		/// The row of a unit, or null for a value outside the table.
		/// </summary>
		public static UnitRow Find(MIUNIT unit)
		{
			UnitRow row;
			return s_rows.TryGetValue(unit, out row) ? row : null;
		}
	}
}
