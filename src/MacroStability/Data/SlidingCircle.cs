/*
 * A circular result curve: centre, radius, and the driving, resisting and component moments, plus
 * per-nail results, on top of the safety factor and slices from SlidingCurve.
 */
using System.Collections.Generic;

namespace Quarovan.MacroStability.Data
{
    public class SlidingCircle : SlidingCurve
    {
        public double CircleCenterX { get; set; }

        public double CircleCenterY { get; set; }

        public double Radius { get; set; }

        public double DrivingMoment { get; set; }

        public double ResistingMoment { get; set; }

        public double LoadMoment { get; set; }

        public double EarthquakeMoment { get; set; }

        public double HorizontalEarthquakeMoment { get; set; }

        public double VerticalEarthquakeMoment { get; set; }

        public double FreeWaterEarthquakeMoment { get; set; }

        public double ResistingMomentUniterated { get; set; }

        public double SoilMoment { get; set; }

        public double WaterMoment { get; set; }

        public double NailMoment { get; set; }

        public double GeotextileMoment { get; set; }

        /// <summary>
        /// Unlike the inherited Slices, this list has a setter and no initial value, so it is null
        /// until assigned.
        /// </summary>
        public List<NailOutput> Nails { get; set; }
    }
}
