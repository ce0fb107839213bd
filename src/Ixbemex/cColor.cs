using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixbemex
{
	/// <summary>
	/// The four-byte sequential layout must match the native colour object so pointers can pass
	/// straight to native calls.
	/// </summary>
	[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct cColor
	{
		private int m_value;

		/// <summary>
		/// Copy-constructs the colour at pColor from pSource in native code.
		/// </summary>
		public static unsafe void CopyFrom(cColor* pColor, cColor* pSource)
		{
			NWrapper.NativeColor___ctor_2(pColor, pSource);
		}

		public static unsafe void Destroy(cColor* pColor)
		{
			NWrapper.NativeColor___dtor_8(pColor);
		}
	}
}
