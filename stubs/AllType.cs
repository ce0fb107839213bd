// Engine stand-in: the AllType variant keeps its kind and its text (a logical as "T" or "F") in a
// managed state object behind one GCHandle slot; numbers are read from the text when asked for.
// A data key is a plain value.
using System;
using System.Globalization;
using TeltaTro.AllTypeWrapper;

namespace Ixbemex
{
	internal struct AllType
	{
		private IntPtr m_state;
	}

	internal sealed class AllTypeState
	{
		public ALLTYPE_TYPE Type;
		public string Text = "";
	}

	internal struct MIDataKey
	{
		public long Value;
	}

	internal static unsafe partial class NativeMethods
	{
		private const string AllTypeModule = "{9FA72FD3-7008-11D2-BB9D-0060089F5A53}";
		private const int ErrAllTypeNoConvert = 1;

		public static AllType* CreateAllType()
		{
			return EngineHeap.NewHandle<AllType>(new AllTypeState());
		}

		public static void DestroyAllType(AllType* p)
		{
			EngineHeap.DeleteHandle(p);
		}

		public static bool ResetAllTypeText(AllType* p, string text, bool bTrim)
		{
			AllTypeState s = EngineHeap.State<AllTypeState>(p);
			s.Type = ALLTYPE_TYPE.ALLTYPE_CHAR;
			s.Text = bTrim ? text.Trim() : text;
			return true;
		}

		public static bool ResetAllTypeLogical(AllType* p, bool b)
		{
			AllTypeState s = EngineHeap.State<AllTypeState>(p);
			s.Type = ALLTYPE_TYPE.ALLTYPE_LOGICAL;
			s.Text = b ? "T" : "F";
			return true;
		}

		private static CultureInfo AllTypeCulture(bool bUI)
		{
			return bUI ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
		}

		private static bool AllTypeNoConvert(AllTypeState s, string to)
		{
			Module1.RecordError(AllTypeModule, ErrAllTypeNoConvert, s.Text, to);
			return false;
		}

		public static string AllTypeToString(AllType* p, int prec, bool bUIFormat)
		{
			AllTypeState s = EngineHeap.State<AllTypeState>(p);
			double d;
			if (s.Type == ALLTYPE_TYPE.ALLTYPE_CHAR && prec >= 0 && double.TryParse(s.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				return d.ToString("F" + prec, AllTypeCulture(bUIFormat));
			}
			return s.Text;
		}

		public static bool AllTypeToBool(AllType* p, ref bool b)
		{
			AllTypeState s = EngineHeap.State<AllTypeState>(p);
			string t = s.Text.Trim().ToUpperInvariant();
			if (t != "T" && t != "F")
			{
				return AllTypeNoConvert(s, "Logical");
			}
			b = t == "T";
			return true;
		}

		public static bool AllTypeToDouble(AllType* p, ref double d, bool bFromUI, bool bLogicalAsNumber)
		{
			AllTypeState s = EngineHeap.State<AllTypeState>(p);
			double v;
			if (s.Type == ALLTYPE_TYPE.ALLTYPE_LOGICAL && bLogicalAsNumber)
			{
				v = s.Text == "T" ? 1 : 0;
			}
			else if (s.Type != ALLTYPE_TYPE.ALLTYPE_CHAR || !double.TryParse(s.Text, NumberStyles.Float | NumberStyles.AllowThousands, AllTypeCulture(bFromUI), out v))
			{
				return AllTypeNoConvert(s, "Float");
			}
			d = v;
			return true;
		}

		/// <summary>
		/// Reads the text as a number rounded half away from zero; it must fit between min and max.
		/// </summary>
		public static bool AllTypeToInteger(AllType* p, ref long l, bool bFmtCtl, long min, long max)
		{
			AllTypeState s = EngineHeap.State<AllTypeState>(p);
			decimal v;
			if (s.Type != ALLTYPE_TYPE.ALLTYPE_CHAR || !decimal.TryParse(s.Text, NumberStyles.Float | NumberStyles.AllowThousands, AllTypeCulture(bFmtCtl), out v)
				|| (v = Math.Round(v, MidpointRounding.AwayFromZero)) < min || v > max)
			{
				return AllTypeNoConvert(s, "Integer");
			}
			l = (long)v;
			return true;
		}

		/// <summary>
		/// The stand-in's values hold text or a logical, never an object, so none converts.
		/// </summary>
		public static GeoObject* AllTypeToGeoObject(AllType* p, CSYS* pCsys)
		{
			AllTypeNoConvert(EngineHeap.State<AllTypeState>(p), "Object");
			return null;
		}

		/// <summary>
		/// Values of the same kind compare by their text, character by character.
		/// </summary>
		public static ALLTYPE_CMP CompareAllType(AllType* p1, AllType* p2)
		{
			AllTypeState s1 = EngineHeap.State<AllTypeState>(p1);
			AllTypeState s2 = EngineHeap.State<AllTypeState>(p2);
			if (s1.Type != s2.Type)
			{
				return ALLTYPE_CMP.ALLTYPE_CMP_INCOMPATIBLE;
			}
			return (ALLTYPE_CMP)Math.Sign(string.CompareOrdinal(s1.Text, s2.Text));
		}

		public static MIDataKey* CopyDataKey(MIDataKey* p)
		{
			return EngineHeap.New(*p);
		}

		public static void DestroyDataKey(MIDataKey* p)
		{
			EngineHeap.Delete(p);
		}
	}
}
