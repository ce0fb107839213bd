namespace TeltaTro.Geometry
{
	// The three unit enums share the engine's MIUNIT numbering, so a value casts straight to it.

	internal enum DistanceUnit : short
	{
		Mile = 0,
		Kilometer = 1,
		Inch = 2,
		Foot = 3,
		Yard = 4,
		Millimeter = 5,
		Centimeter = 6,
		Meter = 7,
		SurveyFoot = 8,
		NauticalMile = 9,
		Twip = 10,
		Point = 11,
		Pica = 12,
		Degree = 13,
	}

	internal enum AreaUnit : short
	{
		SquareMile = 20,
		SquareKilometer = 21,
		SquareInch = 22,
		SquareFoot = 23,
		SquareYard = 24,
		SquareMillimeter = 25,
		SquareCentimeter = 26,
		SquareMeter = 27,
		SquareSurveyFoot = 28,
		SquareNauticalMile = 29,
		Acre = 30,
		Hectare = 31,
	}

	internal enum PaperUnit : short
	{
		Inch = 2,
		Millimeter = 5,
		Centimeter = 6,
		Twip = 10,
		Point = 11,
		Pica = 12,
	}
}
