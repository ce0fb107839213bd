namespace TeltaTro.StylesWrapper
{
	/// <summary>
	/// A symbol wrapper of any kind (vector, font or custom); hands out its native cSymbol.
	/// </summary>
	internal interface ISymbol
	{
		unsafe void* GetUnManagedcSymbolInternal();
	}
}
