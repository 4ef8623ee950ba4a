/*
 * Stores the result of a two-circle sliding curve and computes nothing. It holds centres and radii
 * for an active and a passive circle, and a tangent line value. It also holds nail and geotextile
 * moments, resisting and driving moments per side, and active, passive and horizontal forces, with
 * a second set suffixed 0.
 */
using System.Collections.Generic;
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.MacroStability.Data
{
    public class SlidingDualCircle : SlidingCurve
    {
        public Point2D ActiveCircle { get; set; }

        public Point2D PassiveCircle { get; set; }

        public double ActiveRadius { get; set; }

        public double PassiveRadius { get; set; }

        public double TangentLine { get; set; }

        public double NailMoment { get; set; }

        public double GeotextileMoment { get; set; }

        public double ResistingMomentPassive { get; set; }

        public double ResistingMomentActive { get; set; }

        public double DrivingMomentPassive { get; set; }

        public double DrivingMomentActive { get; set; }

        public double PassiveForce { get; set; }

        public double ActiveForce { get; set; }

        public double HorizontalForce { get; set; }

        public double PassiveForce0 { get; set; }

        public double ActiveForce0 { get; set; }

        public double HorizontalForce0 { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns a list.
        /// </summary>
        public List<NailOutput> Nails { get; set; }
    }
}
