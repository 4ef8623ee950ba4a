using Quarovan.Geo.Common.Geometry;

namespace Quarovan.SoilStress.Data
{
    public class FixedSoilStress
    {
        public Soil Soil { get; set; }

        public bool TopBottom { get; set; }

        public StressValue CenterStressValue { get; set; }

        /// <summary>
        /// Creates a stress for the soil with one center value; TopBottom stays false.
        /// </summary>
        public FixedSoilStress(Soil soil, StressValueType stressValueType, double pop)
        {
            Soil = soil;
            CenterStressValue = new StressValue
            {
                StressValueType = stressValueType,
                POP = pop
            };
        }
    }
}
