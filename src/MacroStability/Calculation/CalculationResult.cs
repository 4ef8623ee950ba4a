/*
 * Lists the outcomes a calculation can report, from no result through stable or instable to
 * specific failures.
 */
namespace Quarovan.MacroStability.Calculation
{
    public enum CalculationResult
    {
        None,
        Error,
        CalculationImpossible,
        Instable,
        Stable,
        UserStop,
        WithoutWater,
        WaternetCreationFailed,
        InvalidInputData
    }
}
