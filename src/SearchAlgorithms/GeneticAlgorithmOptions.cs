/*
 * Tuning values for the genetic algorithm search. These are fractions for double-point, scatter
 * and single-point crossover and for creep, inverse and jump mutation, plus the creep reduction
 * and mutation rate. It also holds elite, generation and population counts, a seed, and how the
 * first population is initialized.
 */
namespace Quarovan.SearchAlgorithms
{
    public class GeneticAlgorithmOptions
    {
        public double CrossOverDoublePointFraction { get; set; }

        public double CrossOverScatterFraction { get; set; }

        public double CrossOverSinglePointFraction { get; set; }

        public double MutationCreepFraction { get; set; }

        public double MutationCreepReduction { get; set; }

        public double MutationInverseFraction { get; set; }

        public double MutationJumpFraction { get; set; }

        public double MutationRate { get; set; }

        public int EliteCount { get; set; }

        public int GenerationCount { get; set; }

        public int PopulationCount { get; set; }

        public int Seed { get; set; }

        public InitializePopulationMethod InitializePopulationMethod { get; set; }
    }
}
