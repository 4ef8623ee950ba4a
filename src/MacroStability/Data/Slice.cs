/*
 * A calculated slice in the domain model, held by SlidingCurve.Slices. It stores corners as
 * separate X and Z doubles and has no optional flags, so every value defaults to 0 and an unset
 * value cannot be told from a real zero.
 */
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.MacroStability.Data
{
    public class Slice
    {
        public string Name { get; set; }

        /// <summary>
        /// The four corners as X/Z pairs; nothing here orders them or derives Width or ArcLength
        /// from them.
        /// </summary>
        public double BottomLeftX { get; set; }

        public double BottomLeftZ { get; set; }

        public double BottomRightX { get; set; }

        public double BottomRightZ { get; set; }

        public double TopLeftX { get; set; }

        public double TopLeftZ { get; set; }

        public double TopRightX { get; set; }

        public double TopRightZ { get; set; }

        public double Width { get; set; }

        public double ArcLength { get; set; }

        public double TopAngle { get; set; }

        public double BottomAngle { get; set; }

        /// <summary>
        /// Strength values come in Input and Output pairs, each a separate property with nothing
        /// tying the two together.
        /// </summary>
        public double CohesionInput { get; set; }

        public double CohesionOutput { get; set; }

        public double PhiInput { get; set; }

        public double PhiOutput { get; set; }

        public double SuInput { get; set; }

        public double SuOutput { get; set; }

        public double PGrens { get; set; }

        public double OCR { get; set; }

        public double POP { get; set; }

        public double DegreeofConsolidationPorePressure { get; set; }

        public double PorePressureDueToDegreeOfConsolidationLoad { get; set; }

        public double DilatancyInput { get; set; }

        public double ExternalLoad { get; set; }

        public double HydrostaticPorePressure { get; set; }

        public double LeftForce { get; set; }

        public double LeftForceAngle { get; set; }

        public double LeftForceY { get; set; }

        public double RightForce { get; set; }

        public double RightForceAngle { get; set; }

        public double RightForceY { get; set; }

        public double LoadStress { get; set; }

        public double NormalStress { get; set; }

        public double PoreOnSurface { get; set; }

        public double HPoreOnSurface { get; set; }

        public double VPoreOnSurface { get; set; }

        public double PiezometricPorePressure { get; set; }

        public double EffectiveStress { get; set; }

        public double ExcessPorePressure { get; set; }

        public double ShearStressInput { get; set; }

        public double ShearStressOutput { get; set; }

        public double SoilStress { get; set; }

        public double TotalPorePressure { get; set; }

        public double TotalStress { get; set; }

        public double Weight { get; set; }

        /// <summary>
        /// The earthquake stresses are plain doubles too, so left unset they stay 0 rather than
        /// being absent.
        /// </summary>
        public double HorizontalSoilQuakeStress { get; set; }

        public double VerticalSoilQuakeStress { get; set; }

        public double WaterQuakeStress { get; set; }

        public double StrengthIncreaseExponent { get; set; }

        public double UpliftFactor { get; set; }

        public double UpliftReductionFactor { get; set; }

        public double RatioCuPc { get; set; }

        public double ResultantAngle { get; set; }

        public double ResultantMoment { get; set; }

        public double ResultantForce { get; set; }

        /// <summary>
        /// Uses the domain ShearStrengthModel type, not the ShearStrengthModelType enum of the XML
        /// output.
        /// </summary>
        public ShearStrengthModel ShearStrengthModel { get; set; }
    }
}
