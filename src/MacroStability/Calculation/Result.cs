/*
 * Holds the same outcome names as CalculationResult, except NoResult and ERROR, as a separate enum
 * type.
 */
namespace Quarovan.MacroStability.Calculation
{
    public enum Result
    {
        NoResult,
        ERROR,
        CalculationImpossible,
        Instable,
        Stable,
        UserStop,
        WithoutWater,
        WaternetCreationFailed,
        InvalidInputData
    }
}
