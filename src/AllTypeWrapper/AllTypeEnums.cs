namespace TeltaTro.AllTypeWrapper
{
    /// <summary>
    /// The kinds of value an AllType holds; a fresh value holds none.
    /// </summary>
    internal enum ALLTYPE_TYPE
    {
        ALLTYPE_NONE = 0,
        ALLTYPE_CHAR,
        ALLTYPE_LOGICAL,
    }

    /// <summary>
    /// Outcome of AllType.Compare; values of different kinds do not compare.
    /// </summary>
    internal enum ALLTYPE_CMP
    {
        ALLTYPE_CMP_LESS = -1,
        ALLTYPE_CMP_EQUAL = 0,
        ALLTYPE_CMP_GREATER = 1,
        ALLTYPE_CMP_INCOMPATIBLE = 2,
    }
}
