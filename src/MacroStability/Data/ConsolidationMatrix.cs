/*
 * Keeps degrees of consolidation between pairs of objects in a list, with at most one entry per
 * ordered pair.
 */
using System.Collections.Generic;

namespace Quarovan.MacroStability.Data
{
    public class ConsolidationMatrix
    {
        private readonly List<ConsolidationValue> consolidationValues = new List<ConsolidationValue>();

        public IEnumerable<ConsolidationValue> ConsolidationValues
        {
            // Returns the live list, so adding a new pair while enumerating makes the list's
            // enumerator throw.
            get { return consolidationValues; }
        }

        /// <summary>
        /// Sets the degree of consolidation of one object by another, replacing an earlier value
        /// for the same pair.
        /// </summary>
        public void SetConsolidation(object consolidator, object consolidated, double value)
        {
            // Pairs match by reference and in order: (a, b) and (b, a) are separate entries, and
            // setting (a, b) to 0.5 and then 0.8 leaves one entry holding 0.8.
            var existing = consolidationValues.Find(v => ReferenceEquals(v.Consolidator, consolidator) &&
                                                         ReferenceEquals(v.Consolidated, consolidated));
            if (existing != null)
            {
                existing.Value = value;
                return;
            }

            consolidationValues.Add(new ConsolidationValue
            {
                Consolidator = consolidator,
                Consolidated = consolidated,
                Value = value
            });
        }
    }
}
