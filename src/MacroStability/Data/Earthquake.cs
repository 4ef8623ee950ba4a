/*
 * Three earthquake factors as plain doubles, all 0 until set.
 */
namespace Quarovan.MacroStability.Data
{
    public class Earthquake
    {
        public double FreeWaterFactor { get; set; }

        public double HorizontalQuakeFactor { get; set; }

        public double VerticalQuakeFactor { get; set; }
    }
}
