/*
 * Ties a named GeometrySurface to a Soil, with an aquifer flag and an interpolation model; both
 * references start null.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public class SoilLayer2D
    {
        public string Name { get; set; }

        public bool IsAquifer { get; set; }

        public WaterpressureInterpolationModel WaterpressureInterpolationModel { get; set; }

        public GeometrySurface GeometrySurface { get; set; }

        public Soil Soil { get; set; }
    }
}
