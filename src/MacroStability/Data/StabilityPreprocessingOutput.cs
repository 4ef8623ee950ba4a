/*
 * Carries what preprocessing produced: an entry X range, a Waternet, the Bishop circle, the
 * Uplift-Van plane and Spencer slip planes. The Spencer list starts empty and can't be reassigned.
 */
using System.Collections.Generic;
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.MacroStability.Data
{
    public class StabilityPreprocessingOutput
    {
        public double XEntryMin { get; set; }

        public double XEntryMax { get; set; }

        public Waternet Waternet { get; set; }

        public SlipCircle BishopCalculationCircle { get; set; }

        public SlipPlaneUpliftVan SlipPlaneUpliftVan { get; set; }

        public List<SpencerSlipPlane> SpencerSlipPlanes { get; } = new List<SpencerSlipPlane>();
    }
}
