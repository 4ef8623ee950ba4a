/*
 * Ordered BondStress entries in a get-only list that cannot be reassigned.
 */
using System.Collections.Generic;

namespace Quarovan.Geo.Common.Geometry
{
    public class BondStressCurve
    {
        public List<BondStress> BondStresses { get; } = new List<BondStress>();
    }
}
