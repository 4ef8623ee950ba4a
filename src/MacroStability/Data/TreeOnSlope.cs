/*
 * Describes a tree on a slope by name, X and Z position, root zone width, wind force and angle of
 * distribution.
 */
namespace Quarovan.MacroStability.Data
{
    public class TreeOnSlope
    {
        public string Name { get; set; }

        public double X { get; set; }

        public double Z { get; set; }

        public double WidthOfRootZone { get; set; }

        public double WindForce { get; set; }

        public double AngleOfDistribution { get; set; }
    }
}
