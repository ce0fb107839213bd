/*
 * Frees the native objects behind the style and symbol wrappers and compares symbols. Pens,
 * brushes, fonts, area styles, text styles and the three symbol kinds delete their native object
 * only when m_bDelete is set. The all-style, grid style, raster style and tool settings have no
 * such flag and delete whatever they hold. Every release clears the pointer afterwards. The
 * vector, font and effect symbol operators treat two nulls as equal and exactly one null as
 * unequal; otherwise the native comparison decides.
 */
using System;
using Ixbemex;

namespace TeltaTro.StylesWrapper
{
	// Each ReleaseNative frees the native object only when the wrapper owns it and forgets the
	// pointer either way, so a second call does nothing.

	internal partial class PenHandle
	{
		unsafe private void ReleaseNative()
		{
			if (m_bDelete)
				NWrapper.NativePen__delete(m_pInternal);
			m_pInternal = null;
		}
	}

	internal partial class mBrush
	{
		unsafe private void ReleaseNative()
		{
			if (m_bDelete)
				NWrapper.NativeBrush__delete(m_pInternal);
			m_pInternal = null;
		}
	}

	internal partial class mFont
	{
		unsafe private void ReleaseNative()
		{
			if (m_bDelete)
				NWrapper.NativeFont__delete(m_pInternal);
			m_pInternal = null;
		}
	}

	internal partial class mAreaStyle
	{
		unsafe private void ReleaseNative()
		{
			if (m_bDelete)
				NWrapper.NativeAreaStyle__delete(m_pInternal);
			m_pInternal = null;
		}
	}

	internal partial class mTextStyle
	{
		unsafe private void ReleaseNative()
		{
			if (m_bDelete)
				NWrapper.NativeTextStyle__delete(m_pInternal);
			m_pInternal = null;
		}
	}

	internal partial class mAllStyle
	{
		unsafe private void ReleaseNative()
		{
			// The all-style has no m_bDelete flag, so its native object is deleted on every
			// release, as are the grid and raster styles below.
			NWrapper.NativeAllStyle__delete(m_pInternal);
			m_pInternal = null;
		}
	}

	internal partial class mGridStyle
	{
		unsafe private void ReleaseNative()
		{
			NWrapper.NativeGridStyles__delete(m_pInternal);
			m_pInternal = null;
		}
	}

	internal partial class mRasterStyle
	{
		unsafe private void ReleaseNative()
		{
			NWrapper.NativeImageStyles__delete(m_pInternal);
			m_pInternal = null;
		}
	}

	internal partial class mVectorSymbol
	{
		unsafe private void ReleaseNative()
		{
			if (m_bDelete)
				NWrapper.NativeVectorSymbol__delete(m_pInternal);
			m_pInternal = null;
		}

		unsafe public static bool operator ==(mVectorSymbol lhs, mVectorSymbol rhs)
		{
			// The static object.Equals tests for null without calling this operator again; writing
			// lhs == null here would recurse without end.
			if (object.Equals(lhs, null) && object.Equals(rhs, null))
				return true;
			if (!object.Equals(lhs, null) && !object.Equals(rhs, null))
			{
				bool bResult = NWrapper.NativeVectorSymbol__opequ(lhs.m_pInternal, rhs.m_pInternal);
				// GC.KeepAlive keeps both wrappers reachable until the native comparison has
				// returned, so neither can be collected while its pointer is in use.
				GC.KeepAlive(lhs);
				GC.KeepAlive(rhs);
				return bResult;
			}
			return false;
		}
	}

	internal partial class mFontSymbol
	{
		unsafe private void ReleaseNative()
		{
			if (m_bDelete)
				NWrapper.NativeFontSymbol__delete(m_pInternal);
			m_pInternal = null;
		}

		/// <summary>
		/// This operator follows the same rules as the vector-symbol operator: two nulls are equal,
		/// exactly one null is unequal, and otherwise the native font-symbol comparison decides.
		/// </summary>
		unsafe public static bool operator ==(mFontSymbol lhs, mFontSymbol rhs)
		{
			if (object.Equals(lhs, null) && object.Equals(rhs, null))
				return true;
			if (!object.Equals(lhs, null) && !object.Equals(rhs, null))
			{
				bool bResult = NWrapper.NativeFontSymbol__opequ(lhs.m_pInternal, rhs.m_pInternal);
				GC.KeepAlive(lhs);
				GC.KeepAlive(rhs);
				return bResult;
			}
			return false;
		}
	}

	internal partial class mEffSymbol
	{
		unsafe private void ReleaseNative()
		{
			if (m_bDelete)
				NWrapper.NativeEffSymbol__delete(m_pInternal);
			m_pInternal = null;
		}

		/// <summary>
		/// This operator follows the same null rules as the other symbol operators, with the native
		/// effect-symbol comparison deciding when both are present.
		/// </summary>
		unsafe public static bool operator ==(mEffSymbol lhs, mEffSymbol rhs)
		{
			if (object.Equals(lhs, null) && object.Equals(rhs, null))
				return true;
			if (!object.Equals(lhs, null) && !object.Equals(rhs, null))
			{
				bool bResult = NWrapper.NativeEffSymbol__opequ(lhs.m_pInternal, rhs.m_pInternal);
				GC.KeepAlive(lhs);
				GC.KeepAlive(rhs);
				return bResult;
			}
			return false;
		}
	}

	internal partial class mToolSettings
	{
		/// <summary>
		/// The settings always own their native object.
		/// </summary>
		unsafe private void Cleanup()
		{
			Module1.DeleteManagedToolSettings(m_pInternal);
			m_pInternal = null;
		}
	}
}
