/*
 * One sigma–tau pair of a SigmaTauTable, stored without checks.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public class SigmaTauTablePoint
    {
        public double Sigma { get; set; }

        public double Tau { get; set; }
    }
}
