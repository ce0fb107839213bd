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
		/// Copy-constructs the colour at A_0 from A_1 in native code.
		/// </summary>
		public static unsafe void CopyFrom(cColor* A_0, cColor* A_1)
		{
			NWrapper.NativeColor___ctor_2(A_0, A_1);
		}

		public static unsafe void Destroy(cColor* A_0)
		{
			NWrapper.NativeColor___dtor_8(A_0);
		}
	}
}
