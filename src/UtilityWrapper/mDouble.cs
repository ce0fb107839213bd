using Ixbemex;



namespace TeltaTro.UtilityWrapper
{
  ///<summary>This class contains routines to compare,convert, and round doubles.</summary>
	internal sealed class mDouble
	{

    ///<summary>This enum defines the precision to consider when comparing double values.</summary>
    public enum Precision
    {
        /// <summary>
        /// Digits1 starts at 0, so each member's value is its digit count minus one. The value is
        /// cast straight to SIGNIFICANTDIGITS, so the numbering must stay aligned with that native
        /// enum.
        /// </summary>
        Digits1 = 0,
        Digits2,
        Digits3,
        Digits4,
        Digits5,
        Digits6,
        Digits7,
        Digits8,
        Digits9,
        Digits10,
        Digits11,
        Digits12,
        Digits13,
        Digits14,
        Digits15
    }
    private mDouble(){}


    ///<summary>Compares two doubles to the specified precision.</summary>
    ///<param name="d1">First double to compare.</param>
    ///<param name="d2">Second double to compare.</param>
    ///<param name="p">Precision to consider when comparing double values.</param>
    ///<returns>-1 if d1 is less than d2, 0 if d1 equals d2, 1 if d1 is greater than d2.</returns>
    public static int Compare(double d1,double d2,Precision p)
    {
        int retval;
        // Equality is decided to the requested number of significant digits, so two values that
        // are close but different can compare as 0.
        bool bRet = Ixbemex.Module1.DoublesEqual(d1,d2,(Ixbemex.SIGNIFICANTDIGITS)p);
        // The ordering below is only consulted when the values are not equal. NaN is not greater
        // than anything, so a NaN input that is not treated as equal yields -1.
        if(false != bRet)
          retval = 0;
        else if(d1 > d2)
          retval = 1;
        else
          retval = -1;
        return retval;
    }


    ///<summary>Rounds a value to the nearest multiple of another value.</summary>
    ///<param name="dValue">Value to round.</param>
    ///<param name="dRoundTo">Multiple to round to.</param>
    ///<returns>The double rounded to the nearest multiple of the round to value.</returns>
    public static double RoundNearest(double dValue,double dRoundTo)
    {
          // Rounds dValue to the nearest multiple of dRoundTo; what happens with a zero dRoundTo
          // is left to the native routine.
          return Ixbemex.Module1.RoundNearest(dValue,dRoundTo);
    }

  }//end class mDouble

}//end namespace
