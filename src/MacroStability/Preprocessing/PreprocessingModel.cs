/*
 * Holds the search area conditions and the preprocessing construction stages. Both exist from
 * construction and can be changed but not replaced.
 */
using System.Collections.Generic;

namespace Quarovan.MacroStability.Preprocessing
{
    public class PreprocessingModel
    {
        public SearchAreaConditions SearchAreaConditions { get; } = new SearchAreaConditions();

        public IList<PreprocessingConstructionStage> PreProcessingConstructionStages { get; } = new List<PreprocessingConstructionStage>();
    }
}
