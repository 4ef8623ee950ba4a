/*
 * Tuning values for the bee swarm search: delta, beta, differential weight and crossover, the
 * population, generation and elite counts, a stop after that many non-improving generations, and a
 * seed.
 */
namespace Quarovan.SearchAlgorithms
{
    public class BeeswarmOptions
    {
        public double Delta { get; set; }

        public double Beta { get; set; }

        public double DifferentialWeight { get; set; }

        public double CrossOver { get; set; }

        public int PopulationCount { get; set; }

        public int GenerationCount { get; set; }

        public int EliteCount { get; set; }

        public int StopAfterNonImprovingGenerations { get; set; }

        public int Seed { get; set; }
    }
}
