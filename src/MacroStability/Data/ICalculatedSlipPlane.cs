/*
 * Empty marker interface that lets different calculated slip plane classes share one type.
 */
namespace Quarovan.MacroStability.Data
{
    public interface ICalculatedSlipPlane
    {

    }
}
