/*
 * A get-only list of SuTablePoint entries, effective stress against Su.
 */
using System.Collections.Generic;

namespace Quarovan.Geo.Common.Geometry
{
    public class SuTableCurve
    {
        public List<SuTablePoint> SuTablePoints { get; } = new List<SuTablePoint>();
    }
}
