/*
 * Holds one sigma–tau pair, the entry type of BondStressCurve.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public class BondStress
    {
        public double Sigma { get; set; }

        public double Tau { get; set; }
    }
}
