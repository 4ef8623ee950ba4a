/*
 * Order differs from XML WaterPressureInterpolationModelType, where Hyperbolic is 0, so numeric
 * values don't match.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public enum WaterpressureInterpolationModel
    {
        Linear,
        Hyperbolic,
        Automatic
    }
}
