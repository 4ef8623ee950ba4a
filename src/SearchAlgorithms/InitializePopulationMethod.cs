/*
 * Chooses whether the genetic algorithm's first population is random or balanced.
 */
namespace Quarovan.SearchAlgorithms
{
    public enum InitializePopulationMethod
    {
        Random,
        Balanced
    }
}
