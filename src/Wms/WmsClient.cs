namespace TeltaTro.Wms
{
    /// <summary>
    /// The client of a WMS server that a WMS map definition holds.
    /// </summary>
    internal class WmsClient
    {
    }
}
