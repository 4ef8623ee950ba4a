/*
 * Lists the slip plane search algorithms. A follow-up Levenberg-Marquardt step is a separate model
 * flag, not a value here.
 */
namespace Quarovan.SearchAlgorithms
{
    public enum SearchAlgorithm
    {
        Bishop,
        Random,
        Clonalg,
        Fellenius,
        UpliftVan,
        GeneticAlgorithm,
        BeeSwarm,
        LevenbergMarquardt
    }
}
