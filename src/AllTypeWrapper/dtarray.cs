/*
 * Plain data holder pairing a short array size with an ALLTYPE_TYPE value.
 */
using TeltaTro.AllTypeWrapper;

namespace TeltaTro.AllTypeWrapper
{	internal class dtarray
	{
		public   short							array_size;
		public   ALLTYPE_TYPE					array_type;
	}
}//end namespace TeltaTro.AllTypeWrapper
