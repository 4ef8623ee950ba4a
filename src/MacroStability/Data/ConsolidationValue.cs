/*
 * One ConsolidationMatrix entry: an untyped object pair and the value between them.
 */
namespace Quarovan.MacroStability.Data
{
    public class ConsolidationValue
    {
        public object Consolidator { get; set; }

        public object Consolidated { get; set; }

        public double Value { get; set; }
    }
}
