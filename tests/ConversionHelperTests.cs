/*
 * Checks that ConversionHelper maps each domain enum to its XML input or output enum and back
 * again. A generic table check walks every value in both directions, compares names ignoring case,
 * and allows named renames and one domain value with no XML counterpart. Further tests cover
 * search algorithms with their Levenberg-Marquardt flag, log message types across both output
 * converters, and validation result types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geo.Common.Standard;
using Quarovan.MacroStability.Calculation;
using Quarovan.MacroStability.Data;
using Quarovan.MacroStability.Preprocessing;
using Quarovan.SearchAlgorithms;
using Quarovan.WaternetCreator.Creator;
using Xunit;
using G = Quarovan.Geo.Common.Geometry;
using X = Quarovan.MacroStability.Io.XmlInput;
using XO = Quarovan.MacroStability.Io.XmlOutput;

namespace Quarovan.MacroStability.XmlConversion.Tests
{
    public class ConversionHelperTests
    {
        /// <summary>
        /// renames is a comma-separated list of Domain=Xml pairs; for example "SuCohesiveLevee=su"
        /// expects SuCohesiveLevee to write as su. missing names the one domain value with no XML
        /// counterpart, and writing it must throw KeyNotFoundException.
        /// </summary>
        private static void AssertTable<TDomain, TXml>(Func<TDomain, TXml> toXml, Func<TXml, TDomain> toDomain,
            string renames = "", TDomain? missing = null) where TDomain : struct, Enum where TXml : struct, Enum
        {
            // Splitting "A=B,C=D" gives [A,B] and [C,D], stored as A to B and C to D. The default
            // empty string yields no entries, because empty parts are dropped.
            var renamed = renames.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(r => r.Split('=')).ToDictionary(r => r[0], r => r[1]);
            foreach (var value in Enum.GetValues<TDomain>())
            {
                // When missing is null no value equals it, so every value goes through the name
                // check.
                if (value.Equals(missing))
                {
                    Assert.Throws<KeyNotFoundException>(() => toXml(value));
                    continue;
                }
                // A value without a rename must keep its name apart from case, so bishop and
                // Bishop both pass. Reading the XML value back must then give the starting value.
                Assert.Equal(renamed.GetValueOrDefault(value.ToString(), value.ToString()), toXml(value).ToString(), ignoreCase: true);
                Assert.Equal(value, toDomain(toXml(value)));
            }
            // The reverse pass proves every XML value has a domain value that writes back to it.
            // If an XML value read as the missing domain value, the write here would throw.
            foreach (var value in Enum.GetValues<TXml>())
            {
                Assert.Equal(value, toXml(toDomain(value)));
            }
        }

        [Fact]
        public void TablesMapByNameBothWays()
        {
            AssertTable<G.ShearStrengthModel, X.ShearStrengthModelType>(ConversionHelper.ConvertToInputType, ConversionHelper.ConvertToDomainType, "SuCohesiveLevee=su");
            AssertTable<G.ShearStrengthModel, XO.ShearStrengthModelType>(ConversionHelper.ConvertToOutputType, ConversionHelper.ConvertOutputToDomainType, "SuCohesiveLevee=su");
            AssertTable<InitializePopulationMethod, X.InitializePopulationMethodType>(ConversionHelper.ConvertToInputType, ConversionHelper.ConvertToDomainType);
            const string modelRenames = "BishopUplift=BishopUpliftVan,SpencerVanDerMeij=SpencerDerMeij";
            AssertTable<ModelOptions, X.StabilityModelOption>(ConversionHelper.ConvertToInputType, ConversionHelper.ConvertToDomainType, modelRenames);
            AssertTable<ModelOptions, XO.StabilityModelOption>(ConversionHelper.ConvertToOutputType, ConversionHelper.ConvertOutputToDomainType, modelRenames);
            AssertTable<SoilType, X.SoilClassificationType>(ConversionHelper.ConvertToInputType, ConversionHelper.ConvertToDomainType,
                "UserDefined=User,HeadSpecifiedZone=WaterHead,ExcavatedToeBerm=Excavation");
            // Constant and Automatic have no XML counterpart, so writing either must throw.
            AssertTable<G.StressValueType, X.StressValueType>(ConversionHelper.ConvertToInputType, ConversionHelper.ConvertToDomainType, missing: G.StressValueType.Constant);
            AssertTable<G.YieldStressLinePriority, X.YieldStressLinePriority>(ConversionHelper.ConvertToInputType, ConversionHelper.ConvertToDomainType);
            AssertTable<G.WaterpressureInterpolationModel, X.WaterPressureInterpolationModelType>(ConversionHelper.ConvertToInputType, ConversionHelper.ConvertToDomainType,
                missing: G.WaterpressureInterpolationModel.Automatic);
            AssertTable<GridOrientation, X.OrientationType>(ConversionHelper.ConvertToInputType, ConversionHelper.ConvertToDomainType);
            AssertTable<SlipPlanePosition, X.SearchAreaConditionsTypeSlipPlanePosition>(ConversionHelper.ConvertToInputType, ConversionHelper.ConvertToDomainType);
            AssertTable<G.CharacteristicPointType, X.CharacteristicPointType>(ConversionHelper.ConvertToInputType, ConversionHelper.ConvertToDomainType);
            AssertTable<DikeSoilScenario, X.DikeSoilScenarioType>(ConversionHelper.ConvertToInputType, ConversionHelper.ConvertToDomainType);
            AssertTable<WaterDefinitionOptions, X.WaterDefinitionType>(ConversionHelper.ConvertToInputType, ConversionHelper.ConvertToDomainType);
            AssertTable<CalculationResult, Result>(ConversionHelper.ConvertToOutputType, ConversionHelper.ConvertToDomainType, "None=NoResult");
        }

        /// <summary>
        /// Each row gives the algorithm, the finalize flag, the expected XML type and the flag read
        /// back. The flag picks the combined type: Bishop gives bishop without it and
        /// bishopBruteForce with it. LevenbergMarquardt ignores the flag and reads back false.
        /// </summary>
        [Theory]
        [InlineData(SearchAlgorithm.Bishop, false, X.SearchAlgorithmType.bishop, false)]
        [InlineData(SearchAlgorithm.Bishop, true, X.SearchAlgorithmType.bishopBruteForce, true)]
        [InlineData(SearchAlgorithm.Clonalg, true, X.SearchAlgorithmType.clonalgLM, true)]
        [InlineData(SearchAlgorithm.Fellenius, true, X.SearchAlgorithmType.felleniusBruteForce, true)]
        [InlineData(SearchAlgorithm.GeneticAlgorithm, true, X.SearchAlgorithmType.GeneticAlgorithmFollowedByLevenbergMarquardtAlgorithm, true)]
        [InlineData(SearchAlgorithm.BeeSwarm, true, X.SearchAlgorithmType.BeeSwarmFollowedByLevenbergMarquardtAlgorithm, true)]
        [InlineData(SearchAlgorithm.LevenbergMarquardt, true, X.SearchAlgorithmType.LevenbergMarquardtAlgorithm, false)]
        public void SearchAlgorithmsConvertWithTheLevenbergMarquardtFlag(SearchAlgorithm algorithm, bool finalize, X.SearchAlgorithmType type, bool flagBack)
        {
            Assert.Equal(type, ConversionHelper.ConvertToInputType(algorithm, finalize));
            Assert.Equal(algorithm, ConversionHelper.ConvertToDomainType(type, out var flag));
            Assert.Equal(flagBack, flag);
        }

        [Fact]
        public void EverySearchAlgorithmTypeReadsBackToItself()
        {
            // Every XML search type must survive a read then a write that passes back the flag the
            // read set.
            foreach (var type in Enum.GetValues<X.SearchAlgorithmType>())
            {
                var algorithm = ConversionHelper.ConvertToDomainType(type, out var flag);
                Assert.Equal(type, ConversionHelper.ConvertToInputType(algorithm, flag));
            }
        }

        /// <summary>
        /// Names differ between the sides: Error writes as Info, Fatal as Error and Message as
        /// Debug. The waternet creator's output enum must use the same names, which the string
        /// comparison checks.
        /// </summary>
        [Theory]
        [InlineData(LogMessageType.Error, XO.MessageType.Info)]
        [InlineData(LogMessageType.Fatal, XO.MessageType.Error)]
        [InlineData(LogMessageType.Message, XO.MessageType.Debug)]
        public void LogMessageTypesRoundTripThroughBothOutputs(LogMessageType domain, XO.MessageType xml)
        {
            Assert.Equal(xml, ConversionHelper.ConvertToOutputType(domain));
            Assert.Equal(domain, ConversionHelper.ConvertOutputToDomainType(xml));
            var creatorType = ConversionHelper.ConvertToWaternetCreatorOutputType(domain);
            Assert.Equal(xml.ToString(), creatorType.ToString());
            Assert.Equal(domain, ConversionHelper.ConvertWaternetCreatorOutputToDomainType(creatorType));
        }

        [Fact]
        public void WaternetCreatorOutputRefusesWarning()
        {
            // Warning has no counterpart in the waternet creator's output, and the converter
            // reports it as ArgumentException.
            Assert.Throws<ArgumentException>(() => ConversionHelper.ConvertToWaternetCreatorOutputType(LogMessageType.Warning));
        }

        [Fact]
        public void ValidationTypesConvertWithNoneAndUndefinedSharingOneValue()
        {
            // ValidationResultType has four values; the first two both become None, so this
            // mapping can't be read back uniquely.
            Assert.Equal(new[] { "None", "None", "Warning", "Error" },
                Enum.GetValues<ValidationResultType>().Select(t => ConversionValidationHelper.ConvertToValidationOutputType(t).ToString()));
        }
    }
}
