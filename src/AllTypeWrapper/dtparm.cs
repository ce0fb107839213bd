/*
 * Plain data holder carrying a single short index and no behaviour.
 */
namespace TeltaTro.AllTypeWrapper
{
	internal class dtparm
	{
		public short index;
	}

}
