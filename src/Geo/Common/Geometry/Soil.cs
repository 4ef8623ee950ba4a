/*
 * Holds one soil's parameters as plain settable values; nothing here checks ranges or ties fields
 * together. The three table objects start as empty instances, so a new Soil has no null table
 * unless one is assigned.
 */
using Quarovan.Geo.Common.Standard;

namespace Quarovan.Geo.Common.Geometry
{
    public class Soil
    {
        public string Name { get; set; }

        public double AbovePhreaticLevel { get; set; }

        public double BelowPhreaticLevel { get; set; }

        public double Dilatancy { get; set; }

        public double Cohesion { get; set; }

        public double FrictionAngle { get; set; }

        public double RatioCuPc { get; set; }

        public double StrengthIncreaseExponent { get; set; }

        public double RheologicalCoefficient { get; set; }

        public double RRatio { get; set; }

        /// <summary>
        /// Unset models read as CPhi, the first ShearStrengthModel member.
        /// </summary>
        public ShearStrengthModel ShearStrengthAbovePhreaticLevelModel { get; set; }

        public ShearStrengthModel ShearStrengthBelowPhreaticLevelModel { get; set; }

        public bool UseSoilType { get; set; }

        public SoilType SoilType { get; set; }

        public BondStressCurve BondStressCurve { get; set; } = new BondStressCurve();

        public SuTableCurve SuTableCurve { get; set; } = new SuTableCurve();

        public SigmaTauTable SigmaTauTable { get; set; } = new SigmaTauTable();
    }
}
