/*
 * Describes tangent lines by a top and bottom Z with a count, and by a list of explicit heights
 * that starts empty and can't be reassigned.
 */
using System.Collections.Generic;

namespace Quarovan.MacroStability.Data
{
    public class SlipCircleTangentLine
    {
        public double TangentLineZTop { get; set; }

        public double TangentLineZBottom { get; set; }

        public int TangentLineNumber { get; set; }

        public List<TangentLine> BoundaryHeights { get; } = new List<TangentLine>();
    }
}
