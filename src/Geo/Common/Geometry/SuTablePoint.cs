/*
 * One effective-stress and Su pair of an SuTableCurve.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public class SuTablePoint
    {
        public double EffectiveStress { get; set; }

        public double Su { get; set; }
    }
}
