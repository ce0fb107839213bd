/*
 * Holds an AllType reference plus a short structure number and field count.
 */
using TeltaTro.AllTypeWrapper;

namespace TeltaTro.AllTypeWrapper
{
	internal class dtstruct
	{
		public	AllType					pBranch;
		public	short					struct_num;
		public	short					field_cnt;
	}
}
