/*
 * Four possible results of locating a point against a region, Error among them.
 */
namespace EvdaRen.CommonFunc
{
    public enum PointOnRegionType
    {
        Inside,
        On,
        Outside,
        Error
    }
}
