/*
 * A list of characteristic points carrying one extra flag, GeometryMustContainPoint.
 */
using System.Collections.Generic;

namespace Quarovan.Geo.Common.Geometry
{
    public class CharacteristicPointSet : List<CharacteristicPoint>
    {
        public bool GeometryMustContainPoint { get; set; }
    }
}
