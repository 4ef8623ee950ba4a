/*
 * Holds ShearStress points in a get-only list that starts empty and keeps insertion order.
 */
using System.Collections.Generic;

namespace Quarovan.MacroStability.Data
{
    public class ShearStressCurve
    {
        public List<ShearStress> ShearStresses { get; } = new List<ShearStress>();
    }
}
