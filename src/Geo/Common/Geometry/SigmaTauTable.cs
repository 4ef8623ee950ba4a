/*
 * A get-only list of SigmaTauTablePoint entries for a soil.
 */
using System.Collections.Generic;

namespace Quarovan.Geo.Common.Geometry
{
    public class SigmaTauTable
    {
        public List<SigmaTauTablePoint> SigmaTauTablePoints { get; } = new List<SigmaTauTablePoint>();
    }
}
