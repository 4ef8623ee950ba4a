/*
 * Input for one nail: position, spacing, length, diameters, strength and stiffness limits,
 * direction, and switches for facing, lateral stress and shear stress.
 */
namespace Quarovan.MacroStability.Data
{
    public class Nail
    {
        public int Key { get; set; }

        public string Name { get; set; }

        public double X { get; set; }

        public double Z { get; set; }

        public double HorizontalSpacing { get; set; }

        public double Length { get; set; }

        public double DiameterNail { get; set; }

        public double DiameterGrout { get; set; }

        public double CriticalAngle { get; set; }

        public double MaxPullForce { get; set; }

        public double PlasticMoment { get; set; }

        public double BendingStiffness { get; set; }

        public double Direction { get; set; }

        public bool UseFacing { get; set; }

        public bool UseLateralStress { get; set; }

        public bool UseShearStress { get; set; }

        /// <summary>
        /// Each nail gets its own empty curves, so points added to one nail's curve never appear on
        /// another's; the setters still allow replacing them or setting them to null.
        /// </summary>
        public ShearStressCurve LateralStressCurve { get; set; } = new ShearStressCurve();

        public ShearStressCurve ShearStressCurve { get; set; } = new ShearStressCurve();
    }
}
