/*
 * Converts enum values back and forth between the domain model, the XML input schema, the XML
 * output schema and the waternet creator output schema. Each method builds a new dictionary on
 * every call and reads it with the indexer, so a value without a row throws KeyNotFoundException;
 * nothing is cached or shared between calls. Methods come in pairs whose tables invert each other,
 * so a mapped value survives a domain to XML to domain round trip. Two pairs do more than a table
 * lookup: the search algorithm pair also carries a Levenberg-Marquardt flag, and the log message
 * pair accepts only three domain types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.MacroStability.Calculation;
using Quarovan.MacroStability.Data;
using Quarovan.MacroStability.Io.XmlInput;
using Quarovan.MacroStability.Preprocessing;
using Quarovan.SearchAlgorithms;
using Quarovan.WaternetCreator.Creator;
using Quarovan.Geo.Common.Geometry;
using Quarovan.Geo.Common.Standard;
using CharacteristicPointType = Quarovan.MacroStability.Io.XmlInput.CharacteristicPointType;
using YieldStressLinePriority = Quarovan.MacroStability.Io.XmlInput.YieldStressLinePriority;
using StressValueType = Quarovan.MacroStability.Io.XmlInput.StressValueType;
using MessageType = Quarovan.MacroStability.Io.XmlOutput.MessageType;
using WaternetCreatorMessageType = Quarovan.MacroStability.Io.XmlWaternetCreatorOutput.MessageType;
using SoilType = Quarovan.Geo.Common.Standard.SoilType;

namespace Quarovan.MacroStability.XmlConversion
{
    /// <summary>
    /// Helper class for converting between domain types and xml input and output types
    /// </summary>
    public static class ConversionHelper
    {
        #region input
        /// <summary>
        /// Maps the domain shear strength model to the XML input enum. SuCohesiveLevee is written
        /// as su, and the other three keep their names apart from casing.
        /// ConvertToDomainType(ShearStrengthModelType) holds the same four pairs reversed, so a
        /// model written here reads back unchanged.
        /// </summary>
        public static ShearStrengthModelType ConvertToInputType(ShearStrengthModel shearStrengthModel)
        {
            var convertModelTypes = new Dictionary<ShearStrengthModel, ShearStrengthModelType>
            {
                { ShearStrengthModel.CPhi, ShearStrengthModelType.cphi },
                { ShearStrengthModel.CSuOffset, ShearStrengthModelType.cSuOffset },
                { ShearStrengthModel.SuCohesiveLevee, ShearStrengthModelType.su },
                { ShearStrengthModel.SHANSEP, ShearStrengthModelType.sHANSEP }
            };

            // Indexer lookup: a domain member added without a row here throws
            // KeyNotFoundException. A new member needs rows in this table and in the three sibling
            // shear strength tables to round-trip through both XML schemas.
            return convertModelTypes[shearStrengthModel];
        }

        /// <summary>
        /// Inverse of the input mapping above. For example, su reads back as SuCohesiveLevee and
        /// cphi as CPhi.
        /// </summary>
        public static ShearStrengthModel ConvertToDomainType(ShearStrengthModelType shearStrengthModel)
        {
            var convertModelTypes = new Dictionary<ShearStrengthModelType, ShearStrengthModel>
            {
                { ShearStrengthModelType.cphi, ShearStrengthModel.CPhi },
                { ShearStrengthModelType.cSuOffset, ShearStrengthModel.CSuOffset },
                { ShearStrengthModelType.su, ShearStrengthModel.SuCohesiveLevee },
                { ShearStrengthModelType.sHANSEP, ShearStrengthModel.SHANSEP }
            };

            // Throws KeyNotFoundException for any XML input member outside the four rows.
            return convertModelTypes[shearStrengthModel];
        }

        /// <summary>
        /// Uses the same four pairs as the input mapping, but targets the XML output enum, which is
        /// a distinct type from the input enum even though its member names match, so it has its
        /// own table.
        /// </summary>
        public static Quarovan.MacroStability.Io.XmlOutput.ShearStrengthModelType ConvertToOutputType(ShearStrengthModel shearStrengthModel)
        {
            var convertModelTypes = new Dictionary<ShearStrengthModel, Quarovan.MacroStability.Io.XmlOutput.ShearStrengthModelType>
            {
                { ShearStrengthModel.CPhi, Quarovan.MacroStability.Io.XmlOutput.ShearStrengthModelType.cphi },
                { ShearStrengthModel.CSuOffset, Quarovan.MacroStability.Io.XmlOutput.ShearStrengthModelType.cSuOffset },
                { ShearStrengthModel.SuCohesiveLevee, Quarovan.MacroStability.Io.XmlOutput.ShearStrengthModelType.su },
                { ShearStrengthModel.SHANSEP, Quarovan.MacroStability.Io.XmlOutput.ShearStrengthModelType.sHANSEP }
            };

            return convertModelTypes[shearStrengthModel];
        }

        /// <summary>
        /// Reverse of ConvertToOutputType for shear strength models, used when reading an output
        /// document back into domain values. Example: sHANSEP gives SHANSEP.
        /// </summary>
        public static ShearStrengthModel ConvertOutputToDomainType(Quarovan.MacroStability.Io.XmlOutput.ShearStrengthModelType shearStrengthModel)
        {
            var convertModelTypes = new Dictionary<Quarovan.MacroStability.Io.XmlOutput.ShearStrengthModelType, ShearStrengthModel>
            {
                { Quarovan.MacroStability.Io.XmlOutput.ShearStrengthModelType.cphi, ShearStrengthModel.CPhi },
                { Quarovan.MacroStability.Io.XmlOutput.ShearStrengthModelType.cSuOffset, ShearStrengthModel.CSuOffset },
                { Quarovan.MacroStability.Io.XmlOutput.ShearStrengthModelType.su, ShearStrengthModel.SuCohesiveLevee },
                { Quarovan.MacroStability.Io.XmlOutput.ShearStrengthModelType.sHANSEP, ShearStrengthModel.SHANSEP }
            };

            return convertModelTypes[shearStrengthModel];
        }

        /// <summary>
        /// Folds a domain search algorithm and a finalize flag into a single XML input value. The
        /// base table is read first. When the flag is set, the result is then swapped for the
        /// variant that ends with a Levenberg-Marquardt step. Example: (Bishop, true) gives bishop
        /// from the table, and the switch turns that into bishopBruteForce.
        /// </summary>
        public static SearchAlgorithmType ConvertToInputType(SearchAlgorithm searchAlgorithm, bool finalizeWithLevenbergMarquardt)
        {
            // Eight rows, one per domain algorithm handled here. Random is written as monteCarlo
            // and LevenbergMarquardt as LevenbergMarquardtAlgorithm; the rest keep their names.
            var convertSearchAlgorithmTypes = new Dictionary<SearchAlgorithm, SearchAlgorithmType>
            {
                { SearchAlgorithm.Random, SearchAlgorithmType.monteCarlo },
                { SearchAlgorithm.Clonalg, SearchAlgorithmType.clonalg },
                { SearchAlgorithm.Bishop, SearchAlgorithmType.bishop },
                { SearchAlgorithm.Fellenius, SearchAlgorithmType.fellenius },
                { SearchAlgorithm.UpliftVan, SearchAlgorithmType.upliftVan },
                { SearchAlgorithm.GeneticAlgorithm, SearchAlgorithmType.GeneticAlgorithm },
                { SearchAlgorithm.BeeSwarm, SearchAlgorithmType.BeeSwarm },
                { SearchAlgorithm.LevenbergMarquardt, SearchAlgorithmType.LevenbergMarquardtAlgorithm }
            };

            // The lookup runs before the flag is checked, so an unmapped algorithm throws
            // KeyNotFoundException whatever the flag's value.
            var searchAlgorithmType = convertSearchAlgorithmTypes[searchAlgorithm]; 

            // Only Bishop, Clonalg, Fellenius, GeneticAlgorithm and BeeSwarm have a variant that
            // ends with a Levenberg-Marquardt step. For Random, UpliftVan and LevenbergMarquardt
            // the flag is ignored, so reading the result back with ConvertToDomainType gives
            // finalizeWithLevenbergMarquardt = false.
            if (finalizeWithLevenbergMarquardt)
            {
                // The switch tests the XML value from the table, not the domain value, so each
                // case names a plain XML type. Any type without a case leaves the switch
                // unchanged.
                switch (searchAlgorithmType)
                {
                    case SearchAlgorithmType.bishop:
                        searchAlgorithmType = SearchAlgorithmType.bishopBruteForce;
                        break;
                    case SearchAlgorithmType.clonalg:
                        searchAlgorithmType = SearchAlgorithmType.clonalgLM;
                        break;
                    case SearchAlgorithmType.fellenius:
                        searchAlgorithmType = SearchAlgorithmType.felleniusBruteForce;
                        break;
                    case SearchAlgorithmType.GeneticAlgorithm:
                        searchAlgorithmType = SearchAlgorithmType.GeneticAlgorithmFollowedByLevenbergMarquardtAlgorithm;
                        break;
                    case SearchAlgorithmType.BeeSwarm:
                        searchAlgorithmType = SearchAlgorithmType.BeeSwarmFollowedByLevenbergMarquardtAlgorithm;
                        break;
                }
            }

            return searchAlgorithmType;
        }

        /// <summary>
        /// Splits one XML search algorithm value into a domain algorithm and a finalize flag. The
        /// table has thirteen rows because each Levenberg-Marquardt variant maps to the same domain
        /// value as its plain form. For example, felleniusBruteForce and fellenius both give
        /// Fellenius, and only the out flag tells them apart.
        /// </summary>
        public static SearchAlgorithm ConvertToDomainType(SearchAlgorithmType searchAlgorithmType, out bool finalizeWithLevenbergMarquardt)
        {
            var convertSearchAlgorithmTypes = new Dictionary<SearchAlgorithmType, SearchAlgorithm>
            {
                { SearchAlgorithmType.monteCarlo, SearchAlgorithm.Random },
                { SearchAlgorithmType.bishopBruteForce, SearchAlgorithm.Bishop },
                { SearchAlgorithmType.clonalg, SearchAlgorithm.Clonalg },
                { SearchAlgorithmType.clonalgLM, SearchAlgorithm.Clonalg },
                { SearchAlgorithmType.bishop, SearchAlgorithm.Bishop },
                { SearchAlgorithmType.fellenius, SearchAlgorithm.Fellenius },
                { SearchAlgorithmType.felleniusBruteForce, SearchAlgorithm.Fellenius },
                { SearchAlgorithmType.upliftVan, SearchAlgorithm.UpliftVan },
                { SearchAlgorithmType.GeneticAlgorithm, SearchAlgorithm.GeneticAlgorithm },
                { SearchAlgorithmType.GeneticAlgorithmFollowedByLevenbergMarquardtAlgorithm, SearchAlgorithm.GeneticAlgorithm },
                { SearchAlgorithmType.BeeSwarm, SearchAlgorithm.BeeSwarm },
                { SearchAlgorithmType.BeeSwarmFollowedByLevenbergMarquardtAlgorithm, SearchAlgorithm.BeeSwarm },
                { SearchAlgorithmType.LevenbergMarquardtAlgorithm, SearchAlgorithm.LevenbergMarquardt }
            };

            // The flag is taken from the input type alone. bishopBruteForce, clonalgLM,
            // felleniusBruteForce and the two FollowedByLevenbergMarquardtAlgorithm types set it
            // to true, and every other type sets it to false. This
            // reverses ConvertToInputType, so Clonalg with the flag set becomes clonalgLM and
            // reads back as Clonalg with the flag true.
            switch (searchAlgorithmType)
            {
                case SearchAlgorithmType.bishopBruteForce:
                case SearchAlgorithmType.clonalgLM:
                case SearchAlgorithmType.felleniusBruteForce:
                case SearchAlgorithmType.GeneticAlgorithmFollowedByLevenbergMarquardtAlgorithm:
                case SearchAlgorithmType.BeeSwarmFollowedByLevenbergMarquardtAlgorithm:
                    finalizeWithLevenbergMarquardt = true;
                    break;
                default:
                    finalizeWithLevenbergMarquardt = false;
                    break;
            }

            // The out flag is set by the switch before this lookup. A value that has no row among
            // the thirteen still throws KeyNotFoundException here, after the flag has been
            // assigned.
            return convertSearchAlgorithmTypes[searchAlgorithmType];
        }

        /// <summary>
        /// Two-value mapping between the domain and XML population initialization methods. Balanced
        /// and Random map to members with the same names.
        /// </summary>
        public static InitializePopulationMethodType ConvertToInputType(InitializePopulationMethod initializePopulationMethod)
        {
            var convertInitializePopulationMethodType = new Dictionary<InitializePopulationMethod, InitializePopulationMethodType>
            {
                { InitializePopulationMethod.Balanced, InitializePopulationMethodType.Balanced },
                { InitializePopulationMethod.Random, InitializePopulationMethodType.Random }
            };

            // Any other member of the domain enum throws KeyNotFoundException.
            return convertInitializePopulationMethodType[initializePopulationMethod];
        }

        /// <summary>
        /// Reverse of the population method mapping. Its rows are listed in a different order,
        /// which does not change the lookup.
        /// </summary>
        public static InitializePopulationMethod ConvertToDomainType(InitializePopulationMethodType initializePopulationMethodType)
        {
            var convertInitializePopulationMethodType = new Dictionary<InitializePopulationMethodType, InitializePopulationMethod>
            {
                { InitializePopulationMethodType.Random, InitializePopulationMethod.Random },
                { InitializePopulationMethodType.Balanced, InitializePopulationMethod.Balanced }
            };

            return convertInitializePopulationMethodType[initializePopulationMethodType];
        }

        /// <summary>
        /// Maps the domain model option to the XML input enum. BishopUplift becomes BishopUpliftVan
        /// and SpencerVanDerMeij becomes SpencerDerMeij; the other five options keep their names.
        /// </summary>
        public static StabilityModelOption ConvertToInputType(ModelOptions modelOption)
        {
            var convertModelOptions = new Dictionary<ModelOptions, StabilityModelOption>
            {
                { ModelOptions.Bishop, StabilityModelOption.Bishop },
                { ModelOptions.BishopUplift, StabilityModelOption.BishopUpliftVan },
                { ModelOptions.UpliftVan, StabilityModelOption.UpliftVan },
                { ModelOptions.Spencer, StabilityModelOption.Spencer },
                { ModelOptions.Fellenius, StabilityModelOption.Fellenius },
                { ModelOptions.SpencerVanDerMeij, StabilityModelOption.SpencerDerMeij },
                { ModelOptions.UpliftVanAtSlipLineEnds, StabilityModelOption.UpliftVanAtSlipLineEnds }
            };

            // Seven rows. A model option outside them throws KeyNotFoundException.
            return convertModelOptions[modelOption];
        }

        /// <summary>
        /// Reverse of the model option mapping. Its seven rows match the forward table pair for
        /// pair, so SpencerDerMeij reads back as SpencerVanDerMeij and BishopUpliftVan as
        /// BishopUplift.
        /// </summary>
        public static ModelOptions ConvertToDomainType(StabilityModelOption stabilityModelOption)
        {
            var convertModelOptions = new Dictionary<StabilityModelOption, ModelOptions>
            {
                { StabilityModelOption.Bishop, ModelOptions.Bishop },
                { StabilityModelOption.BishopUpliftVan, ModelOptions.BishopUplift },
                { StabilityModelOption.UpliftVan, ModelOptions.UpliftVan },
                { StabilityModelOption.Spencer, ModelOptions.Spencer },
                { StabilityModelOption.SpencerDerMeij, ModelOptions.SpencerVanDerMeij },
                { StabilityModelOption.Fellenius, ModelOptions.Fellenius },
                { StabilityModelOption.UpliftVanAtSlipLineEnds, ModelOptions.UpliftVanAtSlipLineEnds }
            };

            return convertModelOptions[stabilityModelOption];
        }

        /// <summary>
        /// Uses the same seven pairs as the input mapping, aimed at the XML output model option
        /// enum, which is a separate type and needs its own table.
        /// </summary>
        public static Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption ConvertToOutputType(ModelOptions modelOption)
        {
            var convertModelOptions = new Dictionary<ModelOptions, Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption>
            {
                { ModelOptions.Bishop, Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.Bishop },
                { ModelOptions.BishopUplift, Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.BishopUpliftVan },
                { ModelOptions.UpliftVan, Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.UpliftVan },
                { ModelOptions.Spencer, Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.Spencer },
                { ModelOptions.Fellenius, Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.Fellenius },
                { ModelOptions.SpencerVanDerMeij, Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.SpencerDerMeij },
                { ModelOptions.UpliftVanAtSlipLineEnds, Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.UpliftVanAtSlipLineEnds }
            };

            return convertModelOptions[modelOption];
        }

        /// <summary>
        /// Reverse of ConvertToOutputType for model options. It is used when reading results back
        /// into domain values.
        /// </summary>
        public static ModelOptions ConvertOutputToDomainType(Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption stabilityModelOption)
        {
            var convertModelOptions = new Dictionary<Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption, ModelOptions>
            {
                { Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.Bishop, ModelOptions.Bishop },
                { Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.BishopUpliftVan, ModelOptions.BishopUplift },
                { Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.UpliftVan, ModelOptions.UpliftVan },
                { Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.Spencer, ModelOptions.Spencer },
                { Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.SpencerDerMeij, ModelOptions.SpencerVanDerMeij },
                { Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.Fellenius, ModelOptions.Fellenius },
                { Quarovan.MacroStability.Io.XmlOutput.StabilityModelOption.UpliftVanAtSlipLineEnds, ModelOptions.UpliftVanAtSlipLineEnds }
            };

            // Throws KeyNotFoundException for any output option without a row.
            return convertModelOptions[stabilityModelOption];
        }

        /// <summary>
        /// Soil type mapping with three renamed members: UserDefined is written as User,
        /// HeadSpecifiedZone as WaterHead and ExcavatedToeBerm as Excavation. Silt, FillSand, Clay,
        /// Peat and Fill keep their names.
        /// </summary>
        public static SoilClassificationType ConvertToInputType(SoilType soilType)
        {
            var convertSoilTypes = new Dictionary<SoilType, SoilClassificationType>
            {
                { SoilType.Silt, SoilClassificationType.Silt },
                { SoilType.UserDefined, SoilClassificationType.User },
                { SoilType.HeadSpecifiedZone, SoilClassificationType.WaterHead },
                { SoilType.FillSand, SoilClassificationType.FillSand },
                { SoilType.Clay, SoilClassificationType.Clay },
                { SoilType.ExcavatedToeBerm, SoilClassificationType.Excavation },
                { SoilType.Peat, SoilClassificationType.Peat },
                { SoilType.Fill, SoilClassificationType.Fill }
            };

            // Eight rows. A domain soil type outside them throws KeyNotFoundException.
            return convertSoilTypes[soilType];
        }

        /// <summary>
        /// Inverse soil mapping over the same eight pairs. For example, WaterHead reads back as
        /// HeadSpecifiedZone and Excavation as ExcavatedToeBerm.
        /// </summary>
        public static SoilType ConvertToDomainType(SoilClassificationType soilType)
        {
            var convertSoilTypes = new Dictionary<SoilClassificationType, SoilType>
            {
                { SoilClassificationType.Silt, SoilType.Silt },
                { SoilClassificationType.User, SoilType.UserDefined },
                { SoilClassificationType.WaterHead, SoilType.HeadSpecifiedZone },
                { SoilClassificationType.FillSand, SoilType.FillSand },
                { SoilClassificationType.Clay, SoilType.Clay },
                { SoilClassificationType.Excavation, SoilType.ExcavatedToeBerm },
                { SoilClassificationType.Peat, SoilType.Peat },
                { SoilClassificationType.Fill, SoilType.Fill }
            };

            return convertSoilTypes[soilType];
        }

        /// <summary>
        /// Stress value type exists as a geometry enum and an XML input enum with the same member
        /// names. The bare name refers to the XML type through the alias at the top, so the
        /// geometry enum is fully qualified. None has its own row and converts like any other
        /// member.
        /// </summary>
        public static StressValueType ConvertToInputType(Geo.Common.Geometry.StressValueType domainStressValueType)
        {
            var convertStressValueType = new Dictionary<Geo.Common.Geometry.StressValueType, StressValueType>
            {
                { Geo.Common.Geometry.StressValueType.YieldStress, StressValueType.YieldStress },
                { Geo.Common.Geometry.StressValueType.MinimumShearStrength, StressValueType.MinimumShearStrength },
                { Geo.Common.Geometry.StressValueType.TotalStress, StressValueType.TotalStress },
                { Geo.Common.Geometry.StressValueType.PreIterationTotalStress, StressValueType.PreIterationTotalStress },
                { Geo.Common.Geometry.StressValueType.None, StressValueType.None }
            };

            // Five rows. Other geometry members throw KeyNotFoundException.
            return convertStressValueType[domainStressValueType];
        }

        /// <summary>
        /// Reverse of the stress value mapping over the same five members, None included.
        /// </summary>
        public static Geo.Common.Geometry.StressValueType ConvertToDomainType(StressValueType inputStressValueType)
        {
            var convertStressValueType = new Dictionary<StressValueType, Geo.Common.Geometry.StressValueType>
            {
                { StressValueType.YieldStress, Geo.Common.Geometry.StressValueType.YieldStress },
                { StressValueType.MinimumShearStrength, Geo.Common.Geometry.StressValueType.MinimumShearStrength },
                { StressValueType.TotalStress, Geo.Common.Geometry.StressValueType.TotalStress },
                { StressValueType.PreIterationTotalStress, Geo.Common.Geometry.StressValueType.PreIterationTotalStress },
                { StressValueType.None, Geo.Common.Geometry.StressValueType.None }
            };

            return convertStressValueType[inputStressValueType];
        }

        /// <summary>
        /// Three-member mapping for yield stress line priority. As with stress values, the bare
        /// name is the XML alias and the geometry enum is qualified.
        /// </summary>
        public static YieldStressLinePriority ConvertToInputType(Geo.Common.Geometry.YieldStressLinePriority domainYieldStressLinePriority)
        {
            var convertYieldStressLinePriority = new Dictionary<Geo.Common.Geometry.YieldStressLinePriority, YieldStressLinePriority>
            {
                { Geo.Common.Geometry.YieldStressLinePriority.TopAboveYieldStress, YieldStressLinePriority.TopAboveYieldStress },
                { Geo.Common.Geometry.YieldStressLinePriority.LinesShouldNotIntersect, YieldStressLinePriority.LinesShouldNotIntersect },
                { Geo.Common.Geometry.YieldStressLinePriority.MinimumShearStrengthAboveYieldStress, YieldStressLinePriority.MinimumShearStrengthAboveYieldStress }
            };

            // Any priority outside the three rows throws KeyNotFoundException.
            return convertYieldStressLinePriority[domainYieldStressLinePriority];
        }

        /// <summary>
        /// Reverse of the yield stress line priority mapping. Each member maps to the one with the
        /// same name.
        /// </summary>
        public static Geo.Common.Geometry.YieldStressLinePriority ConvertToDomainType(YieldStressLinePriority inputYieldStressLinePriority)
        {
            var convertYieldStressLinePriority = new Dictionary<YieldStressLinePriority, Geo.Common.Geometry.YieldStressLinePriority>
            {
                { YieldStressLinePriority.TopAboveYieldStress, Geo.Common.Geometry.YieldStressLinePriority.TopAboveYieldStress },
                { YieldStressLinePriority.LinesShouldNotIntersect, Geo.Common.Geometry.YieldStressLinePriority.LinesShouldNotIntersect },
                { YieldStressLinePriority.MinimumShearStrengthAboveYieldStress, Geo.Common.Geometry.YieldStressLinePriority.MinimumShearStrengthAboveYieldStress }
            };

            return convertYieldStressLinePriority[inputYieldStressLinePriority];
        }

        /// <summary>
        /// Linear and Hyperbolic are the only rows, so any other member of the domain interpolation
        /// enum throws KeyNotFoundException here. The domain enum is spelled Waterpressure with a
        /// lowercase p, unlike the XML type.
        /// </summary>
        public static WaterPressureInterpolationModelType ConvertToInputType(WaterpressureInterpolationModel waterPressureInterpolationModel)
        {
            var convertWaterPressureInterpolationModelTypes = new Dictionary<WaterpressureInterpolationModel, WaterPressureInterpolationModelType>
            {
                { WaterpressureInterpolationModel.Linear, WaterPressureInterpolationModelType.Linear },
                { WaterpressureInterpolationModel.Hyperbolic, WaterPressureInterpolationModelType.Hyperbolic }
            };

            return convertWaterPressureInterpolationModelTypes[waterPressureInterpolationModel];
        }

        /// <summary>
        /// Reverse of the interpolation model mapping over the same two members.
        /// </summary>
        public static WaterpressureInterpolationModel ConvertToDomainType(WaterPressureInterpolationModelType waterPressureInterpolationModelType)
        {
            var convertWaterPressureInterpolationModelTypes = new Dictionary<WaterPressureInterpolationModelType, WaterpressureInterpolationModel>
            {
                { WaterPressureInterpolationModelType.Linear, WaterpressureInterpolationModel.Linear },
                { WaterPressureInterpolationModelType.Hyperbolic, WaterpressureInterpolationModel.Hyperbolic }
            };

            return convertWaterPressureInterpolationModelTypes[waterPressureInterpolationModelType];
        }

        /// <summary>
        /// Grid orientation to XML orientation. Vertical and Horizontal map to members with the
        /// same names.
        /// </summary>
        public static OrientationType ConvertToInputType(GridOrientation domainOrientation)
        {
            var convertOrientationTypes = new Dictionary<GridOrientation, OrientationType>
            {
                { GridOrientation.Vertical, OrientationType.Vertical },
                { GridOrientation.Horizontal, OrientationType.Horizontal }
            };

            return convertOrientationTypes[domainOrientation];
        }

        /// <summary>
        /// Reverse of the orientation mapping.
        /// </summary>
        public static GridOrientation ConvertToDomainType(OrientationType inputOrientation)
        {
            var convertOrientationTypes = new Dictionary<OrientationType, GridOrientation>
            {
                { OrientationType.Vertical, GridOrientation.Vertical },
                { OrientationType.Horizontal, GridOrientation.Horizontal }
            };

            return convertOrientationTypes[inputOrientation];
        }

        /// <summary>
        /// Maps slip plane position to the nested XML search-area enum, whose members are
        /// camelCase. For example, BelowSurfaceLine becomes belowSurfaceLine.
        /// </summary>
        public static SearchAreaConditionsTypeSlipPlanePosition ConvertToInputType(SlipPlanePosition domainSlipPlanePosition)
        {
            var convertSlipPlanePositions = new Dictionary<SlipPlanePosition, SearchAreaConditionsTypeSlipPlanePosition>
            {
                { SlipPlanePosition.BelowSurfaceLine, SearchAreaConditionsTypeSlipPlanePosition.belowSurfaceLine },
                { SlipPlanePosition.UserDefined, SearchAreaConditionsTypeSlipPlanePosition.userDefined }
            };

            // Only the two positions above have rows; any other member throws
            // KeyNotFoundException.
            return convertSlipPlanePositions[domainSlipPlanePosition];
        }

        /// <summary>
        /// Reverse of the slip plane mapping. userDefined reads back as UserDefined.
        /// </summary>
        public static SlipPlanePosition ConvertToDomainType(SearchAreaConditionsTypeSlipPlanePosition inputSlipPlanePosition)
        {
            var convertSlipPlanePositions = new Dictionary<SearchAreaConditionsTypeSlipPlanePosition, SlipPlanePosition>
            {
                { SearchAreaConditionsTypeSlipPlanePosition.belowSurfaceLine, SlipPlanePosition.BelowSurfaceLine },
                { SearchAreaConditionsTypeSlipPlanePosition.userDefined, SlipPlanePosition.UserDefined }
            };

            return convertSlipPlanePositions[inputSlipPlanePosition];
        }

        /// <summary>
        /// Characteristic points: seventeen rows with matching names. Nine rows are the grid
        /// positions Bottom, Middle and Top combined with Left, Middle and Right, and eight are
        /// further named points. The geometry enum is qualified because the alias at the top binds
        /// CharacteristicPointType to the XML type.
        /// </summary>
        public static CharacteristicPointType ConvertToInputType(Geo.Common.Geometry.CharacteristicPointType domainCharacteristicPoint)
        {
            var convertCharacteristicPoints = new Dictionary<Geo.Common.Geometry.CharacteristicPointType, CharacteristicPointType>
            {
                { Geo.Common.Geometry.CharacteristicPointType.BottomLeft, CharacteristicPointType.BottomLeft },
                { Geo.Common.Geometry.CharacteristicPointType.BottomMiddle, CharacteristicPointType.BottomMiddle },
                { Geo.Common.Geometry.CharacteristicPointType.BottomRight, CharacteristicPointType.BottomRight },
                { Geo.Common.Geometry.CharacteristicPointType.MiddleLeft, CharacteristicPointType.MiddleLeft },
                { Geo.Common.Geometry.CharacteristicPointType.MiddleMiddle, CharacteristicPointType.MiddleMiddle },
                { Geo.Common.Geometry.CharacteristicPointType.MiddleRight, CharacteristicPointType.MiddleRight },
                { Geo.Common.Geometry.CharacteristicPointType.TopLeft, CharacteristicPointType.TopLeft },
                { Geo.Common.Geometry.CharacteristicPointType.TopMiddle, CharacteristicPointType.TopMiddle },
                { Geo.Common.Geometry.CharacteristicPointType.TopRight, CharacteristicPointType.TopRight },
                { Geo.Common.Geometry.CharacteristicPointType.EndDikeTopAtPolder, CharacteristicPointType.EndDikeTopAtPolder },
                { Geo.Common.Geometry.CharacteristicPointType.EndDikeTopAtRiver, CharacteristicPointType.EndDikeTopAtRiver },
                { Geo.Common.Geometry.CharacteristicPointType.RiverShoulderTopInside, CharacteristicPointType.RiverShoulderTopInside },
                { Geo.Common.Geometry.CharacteristicPointType.RiverShoulderBaseInside, CharacteristicPointType.RiverShoulderBaseInside },
                { Geo.Common.Geometry.CharacteristicPointType.HinterlandBaseOutside, CharacteristicPointType.HinterlandBaseOutside },
                { Geo.Common.Geometry.CharacteristicPointType.FootShoulderBaseInside, CharacteristicPointType.FootShoulderBaseInside },
                { Geo.Common.Geometry.CharacteristicPointType.FootShoulderTopInside, CharacteristicPointType.FootShoulderTopInside },
                { Geo.Common.Geometry.CharacteristicPointType.FootShoulderBaseOutside, CharacteristicPointType.FootShoulderBaseOutside },
            };

            // A geometry point type without one of the seventeen rows throws KeyNotFoundException.
            return convertCharacteristicPoints[domainCharacteristicPoint];
        }

        /// <summary>
        /// Reverse of the characteristic point mapping, with the same seventeen rows in the same
        /// order, so a point written by ConvertToInputType reads back unchanged.
        /// </summary>
        public static Geo.Common.Geometry.CharacteristicPointType ConvertToDomainType(CharacteristicPointType inputCharacteristicPoint)
        {
            var convertCharacteristicPoints = new Dictionary<CharacteristicPointType, Geo.Common.Geometry.CharacteristicPointType>
            {
                { CharacteristicPointType.BottomLeft, Geo.Common.Geometry.CharacteristicPointType.BottomLeft },
                { CharacteristicPointType.BottomMiddle, Geo.Common.Geometry.CharacteristicPointType.BottomMiddle },
                { CharacteristicPointType.BottomRight, Geo.Common.Geometry.CharacteristicPointType.BottomRight },
                { CharacteristicPointType.MiddleLeft, Geo.Common.Geometry.CharacteristicPointType.MiddleLeft },
                { CharacteristicPointType.MiddleMiddle, Geo.Common.Geometry.CharacteristicPointType.MiddleMiddle },
                { CharacteristicPointType.MiddleRight, Geo.Common.Geometry.CharacteristicPointType.MiddleRight },
                { CharacteristicPointType.TopLeft, Geo.Common.Geometry.CharacteristicPointType.TopLeft },
                { CharacteristicPointType.TopMiddle, Geo.Common.Geometry.CharacteristicPointType.TopMiddle },
                { CharacteristicPointType.TopRight, Geo.Common.Geometry.CharacteristicPointType.TopRight },
                { CharacteristicPointType.EndDikeTopAtPolder, Geo.Common.Geometry.CharacteristicPointType.EndDikeTopAtPolder },
                { CharacteristicPointType.EndDikeTopAtRiver, Geo.Common.Geometry.CharacteristicPointType.EndDikeTopAtRiver },
                { CharacteristicPointType.RiverShoulderTopInside, Geo.Common.Geometry.CharacteristicPointType.RiverShoulderTopInside },
                { CharacteristicPointType.RiverShoulderBaseInside, Geo.Common.Geometry.CharacteristicPointType.RiverShoulderBaseInside },
                { CharacteristicPointType.HinterlandBaseOutside, Geo.Common.Geometry.CharacteristicPointType.HinterlandBaseOutside },
                { CharacteristicPointType.FootShoulderBaseInside, Geo.Common.Geometry.CharacteristicPointType.FootShoulderBaseInside },
                { CharacteristicPointType.FootShoulderTopInside, Geo.Common.Geometry.CharacteristicPointType.FootShoulderTopInside },
                { CharacteristicPointType.FootShoulderBaseOutside, Geo.Common.Geometry.CharacteristicPointType.FootShoulderBaseOutside },
            };

            // XML point types without a row throw KeyNotFoundException.
            return convertCharacteristicPoints[inputCharacteristicPoint];
        }

        /// <summary>
        /// Four dike soil scenarios map to XML members with the same names.
        /// </summary>
        public static DikeSoilScenarioType ConvertToInputType(DikeSoilScenario domainDikeSoilScenario)
        {
            var convertDikeSoilScenarios = new Dictionary<DikeSoilScenario, DikeSoilScenarioType>
            {
                { DikeSoilScenario.StabilityInward, DikeSoilScenarioType.StabilityInward },
                { DikeSoilScenario.SurvivalLowViscosityFluidPlLines, DikeSoilScenarioType.SurvivalLowViscosityFluidPlLines },
                { DikeSoilScenario.Piping, DikeSoilScenarioType.Piping },
                { DikeSoilScenario.Stability, DikeSoilScenarioType.Stability }
            };

            // Any other scenario throws KeyNotFoundException.
            return convertDikeSoilScenarios[domainDikeSoilScenario];
        }

        /// <summary>
        /// Reverse of the scenario mapping. Piping is listed before
        /// SurvivalLowViscosityFluidPlLines, unlike the forward table, which does not change the
        /// lookup.
        /// </summary>
        public static DikeSoilScenario ConvertToDomainType(DikeSoilScenarioType inputDikeSoilScenario)
        {
            var convertDikeSoilScenarios = new Dictionary<DikeSoilScenarioType, DikeSoilScenario>
            {
                { DikeSoilScenarioType.StabilityInward, DikeSoilScenario.StabilityInward },
                { DikeSoilScenarioType.Piping, DikeSoilScenario.Piping },
                { DikeSoilScenarioType.SurvivalLowViscosityFluidPlLines, DikeSoilScenario.SurvivalLowViscosityFluidPlLines },
                { DikeSoilScenarioType.Stability, DikeSoilScenario.Stability }
            };

            return convertDikeSoilScenarios[inputDikeSoilScenario];
        }

        /// <summary>
        /// Water definition options: three members map to XML members with the same names.
        /// </summary>
        public static WaterDefinitionType ConvertToInputType(WaterDefinitionOptions waterDefinition)
        {
            var convertWaterDefinitions = new Dictionary<WaterDefinitionOptions, WaterDefinitionType>
            {
                { WaterDefinitionOptions.UsePiezometricLevels, WaterDefinitionType.UsePiezometricLevels },
                { WaterDefinitionOptions.UseCanals, WaterDefinitionType.UseCanals },
                { WaterDefinitionOptions.UseWaternet, WaterDefinitionType.UseWaternet }
            };

            // A domain option outside these three throws KeyNotFoundException.
            return convertWaterDefinitions[waterDefinition];
        }

        /// <summary>
        /// Reverse of the water definition mapping over the same three members.
        /// </summary>
        public static WaterDefinitionOptions ConvertToDomainType(WaterDefinitionType waterDefinitionType)
        {
            var convertWaterDefinitions = new Dictionary<WaterDefinitionType, WaterDefinitionOptions>
            {
                { WaterDefinitionType.UsePiezometricLevels, WaterDefinitionOptions.UsePiezometricLevels },
                { WaterDefinitionType.UseCanals, WaterDefinitionOptions.UseCanals },
                { WaterDefinitionType.UseWaternet, WaterDefinitionOptions.UseWaternet }
            };

            return convertWaterDefinitions[waterDefinitionType];
        }
        #endregion

        #region output
        /// <summary>
        /// Maps the domain calculation result to the XML output result. None is written as NoResult
        /// and Error as ERROR; the other seven results keep their names.
        /// </summary>
        public static Result ConvertToOutputType(CalculationResult calculationResult)
        {
            var convertResults = new Dictionary<CalculationResult, Result>
            {
                { CalculationResult.None, Result.NoResult },
                { CalculationResult.Error, Result.ERROR },
                { CalculationResult.CalculationImpossible, Result.CalculationImpossible },
                { CalculationResult.Instable, Result.Instable },
                { CalculationResult.Stable, Result.Stable },
                { CalculationResult.UserStop, Result.UserStop },
                { CalculationResult.WithoutWater, Result.WithoutWater },
                { CalculationResult.WaternetCreationFailed, Result.WaternetCreationFailed },
                { CalculationResult.InvalidInputData, Result.InvalidInputData }
            };

            // Nine rows. A result outside them throws KeyNotFoundException.
            return convertResults[calculationResult];
        }

        /// <summary>
        /// Reverse of the result mapping over the same nine pairs. A result written with
        /// ConvertToOutputType reads back as the original value, for example NoResult as None.
        /// </summary>
        public static CalculationResult ConvertToDomainType(Result result)
        {
            var convertResults = new Dictionary<Result, CalculationResult>
            {
                { Result.NoResult, CalculationResult.None },
                { Result.ERROR, CalculationResult.Error },
                { Result.CalculationImpossible, CalculationResult.CalculationImpossible },
                { Result.Instable, CalculationResult.Instable },
                { Result.Stable, CalculationResult.Stable },
                { Result.UserStop, CalculationResult.UserStop },
                { Result.WithoutWater, CalculationResult.WithoutWater },
                { Result.WaternetCreationFailed, CalculationResult.WaternetCreationFailed },
                { Result.InvalidInputData, CalculationResult.InvalidInputData }
            };
            return convertResults[result];
        }

        /// <summary>
        /// Converts a domain log message type to the calculation output message type. The
        /// supported-set check decides which types are accepted, and the table gives the output
        /// value only for types that pass it.
        /// </summary>
        public static MessageType ConvertToOutputType(LogMessageType logMessageType)
        {
            var convertMessageTypes = new Dictionary<LogMessageType, MessageType>
            {
                { LogMessageType.Fatal, MessageType.Error },
                { LogMessageType.Message, MessageType.Debug },
                { LogMessageType.Warning, MessageType.Error },
                { LogMessageType.Unknown, MessageType.Error },
                { LogMessageType.Error, MessageType.Info }
            };

            // Only Error, Fatal and Message are accepted.
            var supportedLogMessageTypes = new HashSet<LogMessageType>
            {
                LogMessageType.Error,
                LogMessageType.Fatal,
                LogMessageType.Message
            };
            // Membership is tested before the lookup. Any log type outside the set raises
            // ArgumentException naming that type, instead of being converted or raising
            // KeyNotFoundException.
            if (!supportedLogMessageTypes.Contains(logMessageType))
            {
                throw new ArgumentException($"'{logMessageType}' is not a supported log message type.");
            }

            // After the check, Fatal gives Error, Message gives Debug and Error gives Info.
            // ConvertOutputToDomainType maps each of these three back to the type it came from.
            return convertMessageTypes[logMessageType];
        }

        /// <summary>
        /// Inverse of ConvertToOutputType(LogMessageType) for the three accepted log types: Error
        /// reads back as Fatal, Debug as Message and Info as Error. Any other output message type
        /// throws KeyNotFoundException.
        /// </summary>
        public static LogMessageType ConvertOutputToDomainType(MessageType messageType)
        {
            var convertMessageTypes = new Dictionary<MessageType, LogMessageType>
            {
                { MessageType.Error, LogMessageType.Fatal },
                { MessageType.Debug, LogMessageType.Message },
                { MessageType.Info, LogMessageType.Error }
            };

            return convertMessageTypes[messageType];
        }

        /// <summary>
        /// Uses the same check and the same pairs as ConvertToOutputType(LogMessageType), but
        /// produces the waternet creator output message enum, a type separate from the calculation
        /// output enum. Keeping the two in step means the sets and tables in both methods must
        /// change together.
        /// </summary>
        public static WaternetCreatorMessageType ConvertToWaternetCreatorOutputType(LogMessageType domainMessageType)
        {
            var convertMessageTypes = new Dictionary<LogMessageType, WaternetCreatorMessageType>
            {
                { LogMessageType.Fatal, WaternetCreatorMessageType.Error },
                { LogMessageType.Message, WaternetCreatorMessageType.Debug },
                { LogMessageType.Warning, WaternetCreatorMessageType.Error },
                { LogMessageType.Unknown, WaternetCreatorMessageType.Error },
                { LogMessageType.Error, WaternetCreatorMessageType.Info }
            };

            // Same three accepted types as the calculation output conversion.
            var supportedLogMessageTypes = new HashSet<LogMessageType>
            {
                LogMessageType.Error,
                LogMessageType.Fatal,
                LogMessageType.Message
            };
            // Checked before the lookup, so an unlisted type raises ArgumentException with its
            // name in the message.
            if (!supportedLogMessageTypes.Contains(domainMessageType))
            {
                throw new ArgumentException($"'{domainMessageType}' is not a supported log message type.");
            }

            // Fatal gives Error, Message gives Debug and Error gives Info, as in the calculation
            // output mapping.
            return convertMessageTypes[domainMessageType];
        }

        /// <summary>
        /// Reverse of ConvertToWaternetCreatorOutputType. For example, Info reads back as Error,
        /// Debug as Message and Error as Fatal, so the three accepted log types round-trip.
        /// </summary>
        public static LogMessageType ConvertWaternetCreatorOutputToDomainType(WaternetCreatorMessageType messageType)
        {
            var convertMessageTypes = new Dictionary<WaternetCreatorMessageType, LogMessageType>
            {
                { WaternetCreatorMessageType.Error, LogMessageType.Fatal },
                { WaternetCreatorMessageType.Debug, LogMessageType.Message },
                { WaternetCreatorMessageType.Info, LogMessageType.Error }
            };

            // A waternet creator message type outside the three rows throws KeyNotFoundException.
            return convertMessageTypes[messageType];
        }
        #endregion
    }
}
