/*
 * Declares mGeopackageDataProvider, an internal class that has no members.
 */
namespace TeltaTro.DataAccessWrapper
{
	internal class mGeopackageDataProvider
	{
	}
}
