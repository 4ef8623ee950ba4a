using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quarovan.Geo.Common.Geometry;
using Quarovan.Geo.Common.WaterMesh;
using Quarovan.MacroStability.Data;
using Quarovan.MacroStability.Io.XmlInput;
using Quarovan.MacroStability.Kernel;
using Quarovan.MacroStability.Preprocessing;
using Quarovan.SearchAlgorithms;
using Quarovan.SoilStress.Data;
using Serilog;
using StressValueType = Quarovan.Geo.Common.Geometry.StressValueType;

namespace Quarovan.MacroStability.XmlConversion
{
    /// <summary>
    /// Class for filling the macro stability domain model from an XML input file.
    /// </summary>
    public static class FillDomainFromXmlInput
    {
        /// <summary>
        /// Tolerance used by TransferConsolidationMatrix when comparing a consolidation value with
        /// maxConsolidationPercentage; a value within 0.001 of 100 counts as exactly 100 and is not
        /// stored.
        /// </summary>
        private const double consolidationAccuracy = 0.001;
        /// <summary>
        /// Consolidation percentage that TransferConsolidationMatrix leaves out of the matrix; only
        /// values that differ from it by more than consolidationAccuracy are set.
        /// </summary>
        private const int maxConsolidationPercentage = 100;
        /// <summary>
        /// Logger created by the most recent CreateKernelModel call, kept static so the next call
        /// can dispose it before building a new one; it is also assigned to the global Log.Logger,
        /// so every Log call in this class writes to it.
        /// </summary>
        private static Serilog.Core.Logger fileLogger;

        /// <summary>
        /// Method for creating a KernelModel from the xml input.
        /// </summary>
        /// <param name="fullInputModel">An instance of <see cref="FullInputModelType"/> containing the xml input</param>
        public static KernelModel CreateKernelModel(FullInputModelType fullInputModel)
        {
            // The global Serilog logger is replaced on every call, so any logger configured by the
            // host before this call is overwritten. The path is relative to the current working
            // directory. A new file starts each day, and up to 10000 daily files are kept before
            // the oldest is deleted. The file logger of the previous call is closed first.
            fileLogger?.Dispose();
            // Each entry carries the managed thread id, which the output template prints, so lines
            // written by several threads into the same daily file can be told apart.
            Log.Logger = fileLogger = new LoggerConfiguration()
                         .Enrich.WithThreadId()
                         .WriteTo.File("logs\\mac-log.txt", outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [ThreadId: {ThreadId}] [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                                       rollingInterval: RollingInterval.Day, retainedFileCountLimit: 10000)
                         .CreateLogger();

            Log.Information("CreateKernelModel() method started.");
            // A fresh key dictionary per call, so keys from one XML input never resolve to objects
            // created for another input.
            var keyDictionary = new Dictionary<int, object>();
            KernelModel kernelModel;
            try
            {
                kernelModel = CreateKernelModel(fullInputModel, keyDictionary);
            }
            catch (Exception e)
            {
                // Only the exception message is logged; the bare throw rethrows the original
                // exception with its stack trace intact, so the caller still sees the failure and
                // no model is returned.
                Log.Error("CreateKernelModel() failed: {ErrorMessage}", e.Message);
                throw;
            }

            Log.Information("CreateKernelModel() method ended.");

            return kernelModel;
        }

        /// <summary>
        /// Overload that does the actual conversion with a caller-supplied key dictionary, which
        /// should be empty or hold only keys meant to be shared. Any key already present makes the
        /// Transfer methods reuse that object instead of creating one, and TransferSoils skips such
        /// soils entirely. After the call the dictionary maps every registered XML key to its
        /// domain object.
        /// </summary>
        public static KernelModel CreateKernelModel(FullInputModelType fullInputModel, Dictionary<int, object> keyDictionary)
        {
            // The StabilityModel is built from the preprocessing AutoSearchArea flag before the
            // null check below, so PreprocessingInput and its SearchAreaConditions must be present
            // even when the input has no stability model.
            var kernelModel = new KernelModel
            {
                StabilityModel = new StabilityModel(fullInputModel.PreprocessingInput.SearchAreaConditions.AutoSearchArea)
            };

            // Without a stability model in the input, the kernel model is returned with only the
            // StabilityModel created above and its defaults; no soils, stages or preprocessing
            // data are transferred.
            if (fullInputModel.StabilityModel != null)
            {
                // The converted option is stored on the domain model, while TransferSlipPlanes
                // below switches on the input value itself.
                kernelModel.StabilityModel.ModelOption = ConversionHelper.ConvertToDomainType(fullInputModel.StabilityModel.ModelOption);

                Log.Information("Calling TransferVersionInfo().");
                TransferVersionInfo(fullInputModel.VersionInfo, kernelModel.ModelVersionInfo);

                Log.Information("Calling TransferSoils().");
                // Soils go first because soil layers and fixed soil stresses in the construction
                // stages look soils up by key in keyDictionary; a stage that names a soil key not
                // defined here fails and aborts the conversion.
                TransferSoils(fullInputModel.StabilityModel.Soils, kernelModel.StabilityModel.Soils, keyDictionary);

                Log.Information("Calling TransferSearchAlgorithm().");
                // Besides the main algorithm, this decides whether Levenberg-Marquardt options are
                // filled for finalizing another search.
                TransferSearchAlgorithm(fullInputModel, kernelModel.StabilityModel);

                // Creates the slip circle, Uplift-Van grids or Spencer planes for the model
                // option; this must stay before TransferPreprocessingModel, which asks the
                // stability model for its tangent line.
                TransferSlipPlanes(fullInputModel.StabilityModel, kernelModel.StabilityModel);

                // Only the optional settings whose Specified flag is set overwrite the
                // StabilityModel defaults.
                TransferStabilityModelProperties(fullInputModel.StabilityModel, kernelModel.StabilityModel);
                
                // Stages are converted in input order and share keyDictionary, so a point, curve,
                // loop, surface, soil layer, head line, uniform load or earthquake whose key
                // appeared in an earlier stage is the same instance in the later stage.
                TransferConstructionStages(fullInputModel.StabilityModel.ConstructionStages, kernelModel.StabilityModel.ConstructionStages, keyDictionary);
                // Runs last so the tangent line it updates already exists on the stability model.
                TransferPreprocessingModel(fullInputModel.PreprocessingInput, kernelModel);
            }

            return kernelModel;
        }

        /// <summary>
        /// Fills the preprocessing part of the kernel model, consisting of the search area
        /// settings, the tangent line bounds and the stages used to build surface lines and
        /// waternets. A null preprocessing input leaves the preprocessing model untouched.
        /// </summary>
        private static void TransferPreprocessingModel(PreprocessingInputType preprocessingInput, KernelModel kernelModel)
        {
            if (preprocessingInput != null)
            {
                var inputSearchAreaConditions = preprocessingInput.SearchAreaConditions;
                var searchAreaConditions = kernelModel.PreprocessingModel.SearchAreaConditions;

                // May be null; TransferSearchAreaConditions then skips the tangent line settings.
                var slipCircleTangentLine = kernelModel.StabilityModel.GetTangentLine();
                TransferSearchAreaConditions(inputSearchAreaConditions, searchAreaConditions, slipCircleTangentLine);

                TransferPreConstructionStages(preprocessingInput.PreConstructionStages, kernelModel.PreprocessingModel.PreProcessingConstructionStages);
            }
        }

        /// <summary>
        /// Rebuilds the preprocessing stage list from scratch, one domain stage per input stage and
        /// in the same order. Each stage gets a surface line built from its characteristic points
        /// and exactly one waternet location. The input array must not be null.
        /// </summary>
        private static void TransferPreConstructionStages(PreConstructionStageType[] inputPreConstructionStages, IList<PreprocessingConstructionStage> preprocessingConstructionStages)
        {
            preprocessingConstructionStages.Clear();
            int inputPreConstructionStageCount = inputPreConstructionStages.Length;
            for (int preConstrIndex = 0; preConstrIndex < inputPreConstructionStageCount; preConstrIndex++)
            {
                var inputPreConstructionStage = inputPreConstructionStages[preConstrIndex];
                // GeometryMustContainPoint is set on the still empty set before
                // TransferSurfaceLine adds anything; TransferSurfaceLine puts each point into the
                // geometry before registering it as a characteristic point.
                preprocessingConstructionStages.Add(new PreprocessingConstructionStage
                {
                    SurfaceLine = new SurfaceLine2
                    {
                        CharacteristicPoints = new CharacteristicPointSet
                        {
                            GeometryMustContainPoint = true
                        }
                    }
                });

                // The stage just added is fetched back from the list, so the following steps fill
                // the instance that the list holds.
                var preprocessingConstructionStage = preprocessingConstructionStages[preprocessingConstructionStages.Count - 1];
                var inputSurfaceLine = inputPreConstructionStage.Surfaceline;
                var domainSurfaceLine = preprocessingConstructionStage.SurfaceLine;
                TransferSurfaceLine(inputSurfaceLine, domainSurfaceLine);

                // Default location: a stage without a waternet request still receives one
                // location, flagged CreateWaternet = false and with no water levels copied.
                var domainWaternetModelInput = new MacroStabilityWaternetModelInput {CreateWaternet = false};
                if (inputPreConstructionStage.CreateWaternet)
                {
                    var inputWaternetInput = inputPreConstructionStage.WaternetInput;
                    // Locations are cleared only when a waternet is requested, so the location
                    // added below is then the only one.
                    preprocessingConstructionStage.Locations.Clear();
                    TransferWaternetInput(inputWaternetInput, domainWaternetModelInput);
                    // The flag is set only after all waternet values have been copied.
                    domainWaternetModelInput.CreateWaternet = true;
                }

                preprocessingConstructionStage.Locations.Add(domainWaternetModelInput);
            }
        }

        /// <summary>
        /// Copies the water levels, drainage position, phreatic line offsets, heads and leakage
        /// lengths of one waternet request one to one onto the domain location. Only the unit
        /// weight of water is optional; it keeps its domain default unless UnitWeightWaterSpecified
        /// is true.
        /// </summary>
        private static void TransferWaternetInput(WaternetInputType waternetInput, MacroStabilityWaternetModelInput location)
        {
            location.DikeSoilScenario = ConversionHelper.ConvertToDomainType(waternetInput.DikeSoilScenario);
            location.WaterLevelRiver = waternetInput.WaterLevelRiver;
            location.WaterLevelRiverAverage = waternetInput.WaterLevelRiverAverage;
            location.WaterLevelRiverLow = waternetInput.WaterLevelRiverLow;
            location.WaterLevelPolder = waternetInput.WaterLevelPolder;
            location.DrainageConstructionPresent = waternetInput.DrainageConstructionPresent;
            location.XCoordMiddleDrainageConstruction = waternetInput.XCoordMiddleDrainageConstruction;
            location.ZCoordMiddleDrainageConstruction = waternetInput.ZCoordMiddleDrainageConstruction;
            location.MinimumLevelPhreaticLineAtDikeTopRiver = waternetInput.MinimumLevelPhreaticLineAtDikeTopRiver;
            location.MinimumLevelPhreaticLineAtDikeTopPolder = waternetInput.MinimumLevelPhreaticLineAtDikeTopPolder;
            location.UseDefaultOffsets = waternetInput.UseDefaultOffsets;
            location.PlLineOffsetBelowPointBRingtoetsWti2017 = waternetInput.PlLineOffsetBelowPointBRingtoetsWti2017;
            location.PlLineOffsetBelowDikeTopAtPolder = waternetInput.PlLineOffsetBelowDikeTopAtPolder;
            location.PlLineOffsetBelowShoulderBaseInside = waternetInput.PlLineOffsetBelowShoulderBaseInside;
            location.PlLineOffsetBelowDikeToeAtPolder = waternetInput.PlLineOffsetBelowDikeToeAtPolder;
            location.HeadInPlLine2Inwards = waternetInput.HeadInPLLine2Inwards;
            location.HeadInPlLine2Outwards = waternetInput.HeadInPLLine2Outwards;
            location.HeadInPlLine3 = waternetInput.HeadInPLLine3;
            location.HeadInPlLine4 = waternetInput.HeadInPLLine4;
            location.AdjustPl3And4ForUplift = waternetInput.AdjustPl3And4ForUplift;
            location.PenetrationLength = waternetInput.PenetrationLength;
            location.LeakageLengthOutwardsPl3 = waternetInput.LeakageLengthOutwardsPl3;
            location.LeakageLengthInwardsPl3 = waternetInput.LeakageLengthInwardsPl3;
            location.LeakageLengthOutwardsPl4 = waternetInput.LeakageLengthOutwardsPl4;
            location.LeakageLengthInwardsPl4 = waternetInput.LeakageLengthInwardsPl4;
            // The Specified flag tells whether the optional value was given at all; without this
            // check an absent element would overwrite the domain value with the type default.
            if (waternetInput.UnitWeightWaterSpecified)
            {
                location.UnitWeightWater = waternetInput.UnitWeightWater;
            }
        }

        /// <summary>
        /// Adds each characteristic point of the input as a new geometry point and registers that
        /// same instance as a characteristic point of the converted type, in input order. Two
        /// characteristic points at one location therefore become two separate geometry points.
        /// </summary>
        private static void TransferSurfaceLine(SurfaceLineType inputSurfaceLine, SurfaceLine2 domainSurfaceLine)
        {
            int inputCharPointCount = inputSurfaceLine.CharacteristicPoints.Length;
            for (int cpIndex = 0; cpIndex < inputCharPointCount; cpIndex++)
            {
                var inputCharPoint = inputSurfaceLine.CharacteristicPoints[cpIndex];

                var newPoint = new GeometryPoint
                {
                    X = inputCharPoint.GeometryPoint.X,
                    Z = inputCharPoint.GeometryPoint.Z
                };
                // The point goes into the geometry first and is then passed as the characteristic
                // point, so both collections refer to one object.
                domainSurfaceLine.Geometry.Points.Add(newPoint);
                domainSurfaceLine.AddCharacteristicPoint(newPoint, ConversionHelper.ConvertToDomainType(inputCharPoint.CharacteristicPointType));
            }

            // Calculation points are synced once, after all points have been added, rather than
            // per point.
            domainSurfaceLine.Geometry.SyncCalcPoints();
        }

        /// <summary>
        /// Copies only the optional search area settings whose Specified flag is set; everything
        /// else keeps its current value in the domain model. Tangent line bounds go to the tangent
        /// line object passed in, and are ignored when there is none or when the whole input is
        /// null.
        /// </summary>
        private static void TransferSearchAreaConditions(SearchAreaConditionsType inputSearchAreaConditions, SearchAreaConditions searchAreaConditions, SlipCircleTangentLine slipCircleTangentLine)
        {
            if (inputSearchAreaConditions != null)
            {
                if (inputSearchAreaConditions.AutoSearchAreaSpecified)
                {
                    searchAreaConditions.AutoSearchArea = inputSearchAreaConditions.AutoSearchArea;
                }

                if (inputSearchAreaConditions.AutoTangentLinesSpecified)
                {
                    searchAreaConditions.AutoTangentLines = inputSearchAreaConditions.AutoTangentLines;
                }

                if (inputSearchAreaConditions.OnlyAbovePleistoceenSpecified)
                {
                    searchAreaConditions.OnlyAbovePleistoceen = inputSearchAreaConditions.OnlyAbovePleistoceen;
                }

                if (inputSearchAreaConditions.MaxSpacingBetweenBoundariesSpecified)
                {
                    searchAreaConditions.MaxSpacingBetweenBoundaries = inputSearchAreaConditions.MaxSpacingBetweenBoundaries;
                }

                if (inputSearchAreaConditions.SlipPlanePositionSpecified)
                {
                    searchAreaConditions.SlipPlanePosition = ConversionHelper.ConvertToDomainType(inputSearchAreaConditions.SlipPlanePosition);
                }

                if (inputSearchAreaConditions.AutomaticForbiddenZonesSpecified)
                {
                    searchAreaConditions.AutomaticForbiddenZones = inputSearchAreaConditions.AutomaticForbiddenZones;
                }

                if (inputSearchAreaConditions.AutoGeneticAlgorithmOptionsSpecified)
                {
                    searchAreaConditions.AutoGeneticAlgorithmOptions = inputSearchAreaConditions.AutoGeneticAlgorithmOptions;
                }

                if (inputSearchAreaConditions.AutoLevenbergMarquardtOptionsSpecified)
                {
                    searchAreaConditions.AutoLevenbergMarquardtOptions = inputSearchAreaConditions.AutoLevenbergMarquardtOptions;
                }

                // Tangent line settings are written into the existing tangent line object of the
                // stability model; with no tangent line the three values are dropped without
                // notice.
                if (slipCircleTangentLine != null)
                {
                    if (inputSearchAreaConditions.TangentLineZTopSpecified)
                    {
                        slipCircleTangentLine.TangentLineZTop = inputSearchAreaConditions.TangentLineZTop;
                    }

                    if (inputSearchAreaConditions.TangentLineZBottomSpecified)
                    {
                        slipCircleTangentLine.TangentLineZBottom = inputSearchAreaConditions.TangentLineZBottom;
                    }

                    if (inputSearchAreaConditions.TangentLineNumberSpecified)
                    {
                        slipCircleTangentLine.TangentLineNumber = inputSearchAreaConditions.TangentLineNumber;
                    }
                }
            }
        }

        /// <summary>
        /// Records two kinds of version data: what the input file says produced it (the AsRead
        /// fields), and the name and version of the assembly running this code, read via
        /// reflection.
        /// </summary>
        private static void TransferVersionInfo(VersionInfoType inputVersionInfo, VersionInfo domainVersionInfo)
        {
            domainVersionInfo.FileVersionAsRead = inputVersionInfo.FileVersion;
            // GetExecutingAssembly returns the assembly that contains this class, not the calling
            // application.
            domainVersionInfo.AssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            domainVersionInfo.AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            domainVersionInfo.AssemblyNameAsRead = inputVersionInfo.AssemblyName;
            domainVersionInfo.AssemblyVersionAsRead = inputVersionInfo.AssemblyVersion;
        }

        /// <summary>
        /// Sets the grid orientation unconditionally and each optional numeric or boolean stability
        /// setting only when its Specified flag is set, so missing elements leave the
        /// StabilityModel defaults.
        /// </summary>
        private static void TransferStabilityModelProperties(StabilityInputType inputStabilityModel, StabilityModel stabilityModel)
        {
            stabilityModel.GridOrientation = ConversionHelper.ConvertToDomainType(inputStabilityModel.Orientation);
            if (inputStabilityModel.MoveGridSpecified)
            {
                stabilityModel.MoveGrid = inputStabilityModel.MoveGrid;
            }

            if (inputStabilityModel.MaximumSliceWidthSpecified)
            {
                stabilityModel.MaximumSliceWidth = inputStabilityModel.MaximumSliceWidth;
            }

            if (inputStabilityModel.MaxAllowedAngleBetweenSlicesSpecified)
            {
                stabilityModel.MaxAllowedAngleBetweenSlices = inputStabilityModel.MaxAllowedAngleBetweenSlices;
            }

            if (inputStabilityModel.RequiredForcePointsInSlicesSpecified)
            {
                stabilityModel.RequiredForcePointsInSlices = inputStabilityModel.RequiredForcePointsInSlices;
            }

            if (inputStabilityModel.TraversalGridPointsSpecified)
            {
                stabilityModel.TraversalGridPoints = inputStabilityModel.TraversalGridPoints;
            }

            if (inputStabilityModel.TraversalRefinementsSpecified)
            {
                stabilityModel.TraversalRefinements = inputStabilityModel.TraversalRefinements;
            }

            if (inputStabilityModel.MaxGridMovesSpecified)
            {
                stabilityModel.MaxGridMoves = inputStabilityModel.MaxGridMoves;
            }

            if (inputStabilityModel.MoveGridSpecified)
            {
                stabilityModel.MoveTangentLines = inputStabilityModel.MoveGrid;
            }

            if (inputStabilityModel.NumberOfRefinementsGridSpecified)
            {
                stabilityModel.NumberOfRefinementsGrid = inputStabilityModel.NumberOfRefinementsGrid;
            }

            if (inputStabilityModel.NumberOfRefinementsTangentLinesSpecified)
            {
                stabilityModel.NumberOfRefinementsTangentLines = inputStabilityModel.NumberOfRefinementsTangentLines;
            }
        }

        /// <summary>
        /// Replaces the domain stage list with one fully converted ConstructionStage per input
        /// stage, in input order; the input array must not be null. Each stage is filled completely
        /// by TransferConstructionStage before it is appended.
        /// </summary>
        private static void TransferConstructionStages(ConstructionStageInputType[] inputConstructionStages, IList<ConstructionStage> constructionStages, Dictionary<int, object> keyDictionary)
        {
            constructionStages.Clear();
            int numberOfConstructionStages = inputConstructionStages.Length;
            for (int index = 0; index < numberOfConstructionStages; index++)
            {
                var inputConstructionStage = inputConstructionStages[index];

                var constructionStage = new ConstructionStage();
                TransferConstructionStage(inputConstructionStage, constructionStage, keyDictionary);

                constructionStages.Add(constructionStage);
            }
        }

        /// <summary>
        /// Fills one construction stage in an order set by key dependencies. The soil profile
        /// registers points, curves, loops, surfaces and soil layers, and the yield stress field,
        /// waternet and water mesh register their own points and lines. Fixed soil stresses need
        /// soils, and the consolidation matrix, which looks up both partners by key, comes last so
        /// every keyed object of this and earlier stages exists.
        /// </summary>
        private static void TransferConstructionStage(ConstructionStageInputType inputConstructionStage,
            ConstructionStage constructionStage, Dictionary<int, object> keyDictionary)
        {
            TransferSoilProfile(inputConstructionStage, constructionStage, keyDictionary);
            TransferEarthquake(inputConstructionStage, constructionStage, keyDictionary);
            TransferLineLoads(inputConstructionStage, constructionStage);
            TransferUniformLoads(inputConstructionStage, constructionStage, keyDictionary);
            TransferTreesOnSlope(inputConstructionStage, constructionStage);
            TransferForbiddenLines(inputConstructionStage, constructionStage);
            TransferGeotextiles(inputConstructionStage, constructionStage);
            TransferNails(inputConstructionStage, constructionStage);
            TransferYieldStressField(inputConstructionStage, constructionStage, keyDictionary);
            TransferPreConsolidationStresses(inputConstructionStage, constructionStage);

            constructionStage.WaterDefinition = ConversionHelper.ConvertToDomainType(inputConstructionStage.WaterDefinition);

            var inputWaternet = inputConstructionStage.Waternet;
            // The waternet is created through an out parameter and only then set on
            // GeotechnicsData; a null input waternet leaves CurrentWaternet null.
            TransferWaternet(inputWaternet, out var waternet, keyDictionary);
            constructionStage.GeotechnicsData.CurrentWaternet = waternet;

            var inputWaterMesh = inputConstructionStage.WaterMesh;
            // Same pattern for the water mesh: WaterMeshModel becomes null when the stage has no
            // mesh.
            TransferWaterMesh(inputWaterMesh, out var waterMeshModel, keyDictionary);
            constructionStage.WaterMeshModel = waterMeshModel;

            TransferMultiplicationFactorsCPhiForUplift(inputConstructionStage, constructionStage);

            TransferFixedSoilStresses(inputConstructionStage, constructionStage, keyDictionary);
            // Must stay after all other transfers, because consolidation partners are resolved
            // through keyDictionary.
            TransferConsolidationMatrix(inputConstructionStage, constructionStage, keyDictionary);
        }

        /// <summary>
        /// Builds a water mesh from nodes, triangles and a phreatic line, or sets it to null when
        /// the stage has none. Nodes are keyed so that elements, and later the consolidation
        /// matrix, can refer to them.
        /// </summary>
        private static void TransferWaterMesh(WaterMeshType inputWaterMesh, out WaterMeshModel waterMeshModel, Dictionary<int, object> keyDictionary)
        {
            waterMeshModel = null;
            if (inputWaterMesh != null)
            {
                waterMeshModel = new WaterMeshModel
                {
                    MeshPoints = new List<WaterMeshPoint>(),
                    MeshElements = new List<WaterMeshElement>(),
                    MeshPhreaticLine = new HeadLine()
                };
                if (inputWaterMesh.UnitWeightWaterSpecified)
                {
                    waterMeshModel.UnitWeightWater = inputWaterMesh.UnitWeightWater;
                }

                var meshPointCount = inputWaterMesh.MeshPoints.Length;
                for (int i = 0; i < meshPointCount; i++)
                {
                    var inputMeshPoint = inputWaterMesh.MeshPoints[i];
                    int key = inputMeshPoint.Key;
                    var meshPoint = new WaterMeshPoint
                    {
                        X = inputMeshPoint.X,
                        Z = inputMeshPoint.Z,
                        TotalPorePressure = inputMeshPoint.TotalPorePressure
                    };
                    // Plain assignment without a ContainsKey check: a mesh point key that already
                    // exists replaces the earlier entry, so later lookups of that key get the
                    // newest mesh point.
                    keyDictionary[key] = meshPoint;
                    waterMeshModel.MeshPoints.Add(meshPoint);
                }

                var meshElementCount = inputWaterMesh.MeshElements.Length;
                for (int i = 0; i < meshElementCount; i++)
                {
                    var inputMeshElement = inputWaterMesh.MeshElements[i];

                    // Each element resolves its three corner nodes by key, so every node must be
                    // listed in MeshPoints of this or an earlier stage; a key that maps to another
                    // object type makes the cast throw an InvalidCastException.
                    var meshElement = new WaterMeshElement
                    {
                        Node1 = (WaterMeshPoint) keyDictionary[inputMeshElement.Node1Index],
                        Node2 = (WaterMeshPoint) keyDictionary[inputMeshElement.Node2Index],
                        Node3 = (WaterMeshPoint) keyDictionary[inputMeshElement.Node3Index]
                    };

                    waterMeshModel.MeshElements.Add(meshElement);
                }

                // The phreatic line element itself must be present, but its point array may be
                // null, which is treated as zero points.
                int pointCount = inputWaterMesh.PhreaticLine.Points?.Length ?? 0;
                for (int i = 0; i < pointCount; i++)
                {
                    var inputPoint = inputWaterMesh.PhreaticLine.Points[i];

                    var newPoint = new GeometryPoint
                    {
                        X = inputPoint.X,
                        Z = inputPoint.Z
                    };

                    waterMeshModel.MeshPhreaticLine.Points.Add(newPoint);
                }

                // SyncCalcPoints is skipped for an empty line, so a mesh without phreatic points
                // leaves MeshPhreaticLine empty and unsynced.
                if (pointCount > 0)
                {
                    waterMeshModel.MeshPhreaticLine.SyncCalcPoints();
                }
            }
        }

        /// <summary>
        /// Appends one constant fixed stress per input entry to the stage's soil stresses, using
        /// the POP value as the constant and resolving the soil by key; a null array adds nothing,
        /// and the list is not cleared first.
        /// </summary>
        private static void TransferFixedSoilStresses(ConstructionStageInputType inputConstructionStage,
            ConstructionStage constructionStage, Dictionary<int, object> keyDictionary)
        {
            if (inputConstructionStage.FixedSoilStresses == null)
            {
                return;
            }

            int fixedSoilStressCount = inputConstructionStage.FixedSoilStresses.Length;
            for (int i = 0; i < fixedSoilStressCount; i++)
            {
                var fixedSoilStress = inputConstructionStage.FixedSoilStresses[i];
                // Example: an entry with Soil = 12 and POP = 25 adds a FixedSoilStress for the
                // Soil object registered under key 12, with type Constant and value 25.
                var soilStress = new FixedSoilStress((Soil) keyDictionary[fixedSoilStress.Soil],
                    StressValueType.Constant, fixedSoilStress.POP);
                constructionStage.SoilStresses.Add(soilStress);
            }
        }

        /// <summary>
        /// Rebuilds the preconsolidation stress points of a stage from their X, Z and stress value.
        /// Unlike most optional collections in this class, the input array is read without a null
        /// check, so it must be present, even if empty.
        /// </summary>
        private static void TransferPreConsolidationStresses(ConstructionStageInputType inputConstructionStage, ConstructionStage constructionStage)
        {
            constructionStage.PreconsolidationStresses.Clear();
            int preconsolidationStressCount = inputConstructionStage.PreconsolidationStresses.Length;
            for (int stressIndex = 0; stressIndex < preconsolidationStressCount; stressIndex++)
            {
                var inputPreconsolidationStress = inputConstructionStage.PreconsolidationStresses[stressIndex];
                constructionStage.PreconsolidationStresses.Add(new PreConsolidationStress
                {
                    X = inputPreconsolidationStress.Point.X,
                    Z = inputPreconsolidationStress.Point.Z,
                    StressValue = inputPreconsolidationStress.StressValue
                });
            }
        }

        /// <summary>
        /// Stores consolidation percentages between pairs of keyed objects in the stage's matrix.
        /// Values equal to 100 within consolidationAccuracy are not stored, and a null or empty
        /// array leaves the matrix as it is.
        /// </summary>
        private static void TransferConsolidationMatrix(ConstructionStageInputType inputConstructionStage, ConstructionStage constructionStage, Dictionary<int, object> keyDictionary)
        {
            if (inputConstructionStage.ConsolidationValues != null &&
                inputConstructionStage.ConsolidationValues.Length > 0)
            {
                var consolidationMatrix = constructionStage.ConsolidationMatrix;
                var consolidationValueCount = inputConstructionStage.ConsolidationValues.Length;
                for (int i = 0; i < consolidationValueCount; i++)
                {
                    var inputConsolidationValue = inputConstructionStage.ConsolidationValues[i];
                    // Example: 100.0005 differs from 100 by 0.0005, which is not more than 0.001,
                    // so it is skipped; 99.5 differs by 0.5 and is set. Only the pairs that are
                    // not fully consolidated end up in the matrix.
                    if (Math.Abs(inputConsolidationValue.Value - maxConsolidationPercentage) >
                        consolidationAccuracy)
                    {
                        // Consolidator and consolidated are passed as plain objects, so any keyed
                        // object type may take part; a key that was never registered throws
                        // KeyNotFoundException and aborts the whole conversion.
                        consolidationMatrix.SetConsolidation(
                            keyDictionary[inputConsolidationValue.Consolidator],
                            keyDictionary[inputConsolidationValue.Consolidated],
                            inputConsolidationValue.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Appends one uplift factor with its C-Phi multiplication factor per input entry; the list
        /// is not cleared first, and a null array adds nothing.
        /// </summary>
        private static void TransferMultiplicationFactorsCPhiForUplift(ConstructionStageInputType inputConstructionStage, ConstructionStage constructionStage)
        {
            if (inputConstructionStage.MultiplicationFactorsCPhiForUplift != null)
            {
                var multiplicationFactorsCPhiForUpliftCount =
                    inputConstructionStage.MultiplicationFactorsCPhiForUplift.Length;
                for (int i = 0; i < multiplicationFactorsCPhiForUpliftCount; i++)
                {
                    var factor = inputConstructionStage.MultiplicationFactorsCPhiForUplift[i];

                    constructionStage.MultiplicationFactorsCPhiForUpliftList.Add(new MultiplicationFactorOnCPhiForUplift
                    {
                        UpliftFactor = factor.UpliftFactor,
                        MultiplicationFactor = factor.MultiplicationFactor
                    });
                }
            }
        }

        /// <summary>
        /// Builds a waternet from an optional phreatic line, head lines and waternet lines, or sets
        /// it to null when the input has none. Head lines are shared across stages through their
        /// keys, and each waternet line may point to a head line by key.
        /// </summary>
        private static void TransferWaternet(WaternetType inputWaternet, out Waternet waternet, Dictionary<int, object> keyDictionary)
        {
            waternet = null;
            if (inputWaternet != null)
            {
                waternet = new Waternet
                {
                    Name = inputWaternet.Name
                };
                if (inputWaternet.UnitWeightWaterSpecified)
                {
                    waternet.UnitWeightWater = inputWaternet.UnitWeightWater;
                }

                if (inputWaternet.PhreaticLine != null)
                {
                    waternet.PhreaticLine = new HeadLine();
                    CopyWaternetLineToGeometryPointString(inputWaternet.PhreaticLine.WaternetLine, waternet.PhreaticLine);
                    // The phreatic line is always created anew and then written into the
                    // dictionary, overwriting any earlier mapping for its key; waternet lines
                    // below can name it as their associated head line.
                    keyDictionary[inputWaternet.PhreaticLine.Key] = waternet.PhreaticLine;
                }

                if (inputWaternet.HeadLines != null)
                {
                    var headLinesCount = inputWaternet.HeadLines.Length;
                    for (int i = 0; i < headLinesCount; i++)
                    {
                        var inputHeadLine = inputWaternet.HeadLines[i];
                        int key = inputHeadLine.Key;

                        // A head line key seen before, in this or an earlier stage, reuses that
                        // instance, so every stage that lists the key refers to the same head line
                        // object.
                        if (!keyDictionary.ContainsKey(key))
                        {
                            var headLine = new HeadLine();
                            CopyWaternetLineToGeometryPointString(inputHeadLine.WaternetLine, headLine);

                            keyDictionary[key] = headLine;
                            waternet.HeadLineList.Add(headLine);
                        }
                        else
                        {
                            waternet.HeadLineList.Add((HeadLine) keyDictionary[key]);
                        }
                    }
                }

                if (inputWaternet.WaternetLines != null)
                {
                    var waternetLineCount = inputWaternet.WaternetLines.Length;
                    for (int i = 0; i < waternetLineCount; i++)
                    {
                        var inputWaternetLine = inputWaternet.WaternetLines[i];

                        var waternetLine = new WaternetLine();
                        CopyWaternetLineToGeometryPointString(inputWaternetLine, waternetLine);
                        // The associated head line is optional; when given, it must be a key
                        // registered earlier as a phreatic line or head line, which is why head
                        // lines are processed before waternet lines.
                        if (inputWaternetLine.AssociatedHeadLineSpecified)
                        {
                            waternetLine.HeadLine = (GeometryPointString) keyDictionary[inputWaternetLine.AssociatedHeadLine];
                        }

                        waternet.WaternetLineList.Add(waternetLine);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the name and the X/Z coordinates of a waternet line into any point string, such
        /// as a head line or waternet line, appending to the points it already has and syncing
        /// calculation points once at the end. The input point array must not be null.
        /// </summary>
        private static void CopyWaternetLineToGeometryPointString(WaternetLineType inputWaternetLine, GeometryPointString geometryPointString)
        {
            geometryPointString.Name = inputWaternetLine.Name;
            int numberOfPoints = inputWaternetLine.Points.Length;
            for (int pointIndex = 0; pointIndex < numberOfPoints; pointIndex++)
            {
                var pt = inputWaternetLine.Points[pointIndex];

                geometryPointString.Points.Add(new GeometryPoint
                {
                    X = pt.X,
                    Z = pt.Z
                });
            }

            geometryPointString.SyncCalcPoints();
        }

        /// <summary>
        /// Creates a 2D soil profile only when the input profile has both geometry and soil
        /// surfaces; otherwise the stage keeps its default profile. The geometry is built bottom
        /// up, from points to curves to loops to surfaces, each level looking up the previous one
        /// by key, and the soil layers then pair a surface with a soil.
        /// </summary>
        private static void TransferSoilProfile(ConstructionStageInputType inputConstructionStage, ConstructionStage constructionStage, Dictionary<int, object> keyDictionary)
        {
            if (inputConstructionStage.SoilProfile?.Geometry != null &&
                inputConstructionStage.SoilProfile.SoilSurfaces != null)
            {
                constructionStage.SoilProfile = new SoilProfile2D();
                var geometry = inputConstructionStage.SoilProfile.Geometry;
                // Must come first; it also sets the geometry's left, right and bottom bounds.
                TransferGeometryPoints(constructionStage, geometry, keyDictionary);
                TransferGeometryCurves(constructionStage, geometry, keyDictionary);
                TransferGeometryLoops(constructionStage, geometry, keyDictionary);
                TransferGeometrySurfaces(constructionStage, geometry, keyDictionary);

                int soilSurfaceCount = inputConstructionStage.SoilProfile.SoilSurfaces.Length;
                for (int i = 0; i < soilSurfaceCount; i++)
                {
                    var soilSurface = inputConstructionStage.SoilProfile.SoilSurfaces[i];
                    int key = soilSurface.Key;
                    // A soil layer key already registered reuses that layer object, so the same
                    // layer can appear in several stages.
                    if (!keyDictionary.ContainsKey(key))
                    {
                        // The surface and the soil are looked up by key; both must be registered
                        // already, the surface by TransferGeometrySurfaces above and the soil by
                        // TransferSoils.
                        var soilLayer = new SoilLayer2D
                        {
                            Name = soilSurface.Name,
                            IsAquifer = soilSurface.IsAquifer,
                            WaterpressureInterpolationModel =
                                ConversionHelper.ConvertToDomainType(soilSurface.WaterPressureInterpolationModel),
                            GeometrySurface = (GeometrySurface) keyDictionary[soilSurface.GeometrySurface],
                            Soil = (Soil) keyDictionary[soilSurface.Soil]
                        };
                        keyDictionary[key] = soilLayer;
                        constructionStage.SoilProfile.Surfaces.Add(soilLayer);
                    }
                    else
                    {
                        constructionStage.SoilProfile.Surfaces.Add((SoilLayer2D) keyDictionary[key]);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one geometry surface per input entry, resolving its outer loop and each inner loop
        /// by key, while reused keys add the existing surface. Loops must already be registered by
        /// TransferGeometryLoops, and InnerLoops must be an array, possibly empty.
        /// </summary>
        private static void TransferGeometrySurfaces(ConstructionStage constructionStage, GeometryType geometry, Dictionary<int, object> keyDictionary)
        {
            var surfaceCount = geometry.GeometrySurfaces.Length;
            for (int i = 0; i < surfaceCount; i++)
            {
                var inputGeometrySurface = geometry.GeometrySurfaces[i];
                int key = inputGeometrySurface.Key;
                if (!keyDictionary.ContainsKey(key))
                {
                    var geometrySurface = new GeometrySurface
                    {
                        OuterLoop = (GeometryLoop) keyDictionary[inputGeometrySurface.OuterLoop]
                    };

                    int innerLoopCount = inputGeometrySurface.InnerLoops.Length;
                    for (int j = 0; j < innerLoopCount; j++)
                    {
                        var innerLoop = inputGeometrySurface.InnerLoops[j];
                        geometrySurface.InnerLoops.Add((GeometryLoop) keyDictionary[innerLoop.Loop]);
                    }

                    keyDictionary[key] = geometrySurface;
                    constructionStage.SoilProfile.Geometry.Surfaces.Add(geometrySurface);
                }
                else
                {
                    constructionStage.SoilProfile.Geometry.Surfaces.Add((GeometrySurface) keyDictionary[key]);
                }
            }
        }
        /// <summary>
        /// Builds loops from curve keys. A curve key missing from the dictionary is skipped instead
        /// of failing, which covers the zero-length curves that TransferGeometryCurves leaves out,
        /// so a loop may hold fewer curves than its input lists.
        /// </summary>
        private static void TransferGeometryLoops(ConstructionStage constructionStage, GeometryType geometry, Dictionary<int, object> keyDictionary)
        {
            int loopCount = geometry.Loops.Length;
            for (int i = 0; i < loopCount; i++)
            {
                var loop = geometry.Loops[i];

                int key = loop.Key;
                if (!keyDictionary.ContainsKey(key))
                {
                    var geometryLoop = new GeometryLoop();
                    int curveCount = loop.Curves.Length;
                    for (int j = 0; j < curveCount; j++)
                    {
                        var curve = loop.Curves[j];
                        // Example: a loop listing curves 5, 6 and 7, where curve 6 runs from point
                        // 3 to point 3, gets only curves 5 and 7, because curve 6 was never
                        // registered.
                        if (keyDictionary.ContainsKey(curve.Curve))
                        {
                            geometryLoop.CurveList.Add((GeometryCurve) keyDictionary[curve.Curve]);
                        }
                    }

                    keyDictionary[key] = geometryLoop;
                    constructionStage.SoilProfile.Geometry.Loops.Add(geometryLoop);
                }
                else
                {
                    constructionStage.SoilProfile.Geometry.Loops.Add((GeometryLoop) keyDictionary[key]);
                }
            }
        }

        /// <summary>
        /// Turns each input curve into a GeometryCurve between two registered points, and registers
        /// it under its key unless that key already exists.
        /// </summary>
        private static void TransferGeometryCurves(ConstructionStage constructionStage, GeometryType geometry,
            Dictionary<int, object> keyDictionary)
        {
            var curveCount = geometry.Curves.Length;
            for (int i = 0; i < curveCount; i++)
            {
                var curve = geometry.Curves[i];

                // HeadPoint and EndPoint are point keys here; equal keys mean a curve of zero
                // length, which is dropped and never registered, so TransferGeometryLoops skips
                // any reference to it.
                if (curve.HeadPoint.Equals(curve.EndPoint))
                {
                    continue;
                }

                var key = curve.Key;
                if (!keyDictionary.ContainsKey(key))
                {
                    var soilGeometryCurve = new GeometryCurve
                    {
                        HeadPoint = (Point2D) keyDictionary[curve.HeadPoint],
                        EndPoint = (Point2D) keyDictionary[curve.EndPoint]
                    };

                    keyDictionary[key] = soilGeometryCurve;
                    constructionStage.SoilProfile.Geometry.Curves.Add(soilGeometryCurve);
                }
                else
                {
                    constructionStage.SoilProfile.Geometry.Curves.Add((GeometryCurve) keyDictionary[key]);
                }
            }
        }

        /// <summary>
        /// Registers each geometry point by key and records the profile's bounds while doing so.
        /// The running minimum and maximum start at the extreme double values, so they are only
        /// written back when at least one point exists.
        /// </summary>
        private static void TransferGeometryPoints(ConstructionStage constructionStage, GeometryType geometry,
            Dictionary<int, object> keyDictionary)
        {
            var xMinimum = double.MaxValue;
            var xMaximum = double.MinValue;
            var zMinimum = double.MaxValue;

            var pointCount = geometry.Points.Length;
            for (int i = 0; i < pointCount; i++)
            {
                var point = geometry.Points[i];

                // The bounds include points whose key was already registered, because they are
                // measured before the key check.
                xMinimum = Math.Min(xMinimum, point.X);
                xMaximum = Math.Max(xMaximum, point.X);
                zMinimum = Math.Min(zMinimum, point.Z);

                int key = point.Key;
                if (!keyDictionary.ContainsKey(key))
                {
                    var soilGeometryPoint = new Point2D
                    {
                        X = point.X,
                        Z = point.Z
                    };

                    constructionStage.SoilProfile.Geometry.Points.Add(soilGeometryPoint);
                    keyDictionary[key] = soilGeometryPoint;
                }
                else
                {
                    constructionStage.SoilProfile.Geometry.Points.Add((Point2D) keyDictionary[key]);
                }
            }

            // Example: points at (0, 2), (10, -5) and (25, 1) give Left 0, Right 25 and Bottom -5;
            // with no points the bounds keep their defaults instead of taking double.MaxValue and
            // double.MinValue.
            if (pointCount > 0)
            {
                constructionStage.SoilProfile.Geometry.Left = xMinimum;
                constructionStage.SoilProfile.Geometry.Right = xMaximum;
                constructionStage.SoilProfile.Geometry.Bottom = zMinimum;
            }
        }

        /// <summary>
        /// Sets the stage's earthquake factors from the input, reusing the earthquake object of an
        /// earlier stage with the same key; without an earthquake in the input the stage keeps its
        /// default.
        /// </summary>
        private static void TransferEarthquake(ConstructionStageInputType inputConstructionStage, ConstructionStage constructionStage, Dictionary<int, object> keyDictionary)
        {
            if (inputConstructionStage.Earthquake != null)
            {
                var key = inputConstructionStage.Earthquake.Key;
                if (!keyDictionary.ContainsKey(key))
                {
                    constructionStage.Earthquake = new Earthquake
                    {
                        FreeWaterFactor = inputConstructionStage.Earthquake.FreeWaterFactor,
                        HorizontalQuakeFactor = inputConstructionStage.Earthquake.HorizontalFactor,
                        VerticalQuakeFactor = inputConstructionStage.Earthquake.VerticalFactor
                    };
                    keyDictionary[key] = constructionStage.Earthquake;
                }
                else
                {
                    constructionStage.Earthquake = (Earthquake) keyDictionary[key];
                }
            }
        }

        /// <summary>
        /// Replaces the line loads of a stage when the input array is present, so an empty array
        /// clears them, while a null array leaves the existing loads. Line loads are not keyed, so
        /// each stage gets its own objects.
        /// </summary>
        private static void TransferLineLoads(ConstructionStageInputType inputConstructionStage, ConstructionStage constructionStage)
        {
            if (inputConstructionStage.LineLoads != null)
            {
                constructionStage.LineLoads.Clear();
                var lineLoadCount = inputConstructionStage.LineLoads.Length;
                for (int i = 0; i < lineLoadCount; i++)
                {
                    var inputLineLoad = inputConstructionStage.LineLoads[i];

                    var lineLoad = new LineLoad
                    {
                        Name = inputLineLoad.Name,
                        XCentre = inputLineLoad.XCentre,
                        ZCentre = inputLineLoad.YCentre,
                        Force = inputLineLoad.Force,
                        DirectionAngle = inputLineLoad.DirectionAngle,
                        DistributionAngle = inputLineLoad.DistributionAngle
                    };
                    constructionStage.LineLoads.Add(lineLoad);
                }
            }
        }

        /// <summary>
        /// Replaces the uniform loads of a stage when the input array is present. Loads are keyed,
        /// so a uniform load whose key appeared in an earlier stage is the same object in both
        /// stages, even if the later stage lists other values for it.
        /// </summary>
        private static void TransferUniformLoads(ConstructionStageInputType inputConstructionStage, ConstructionStage constructionStage, Dictionary<int, object> keyDictionary)
        {
            if (inputConstructionStage.UniformLoads != null)
            {
                constructionStage.UniformLoads.Clear();

                var uniformLoadCount = inputConstructionStage.UniformLoads.Length;
                for (int i = 0; i < uniformLoadCount; i++)
                {
                    var uniformLoad = inputConstructionStage.UniformLoads[i];

                    var key = uniformLoad.Key;
                    if (!keyDictionary.ContainsKey(key))
                    {
                        var mStabUniformLoad = new UniformLoad
                        {
                            Name = uniformLoad.Name,
                            XStart = uniformLoad.XStart,
                            XEnd = uniformLoad.XEnd,
                            Pressure = uniformLoad.Pressure,
                            DistributionAngle = uniformLoad.DistributionAngle
                        };
                        keyDictionary[key] = mStabUniformLoad;
                        constructionStage.UniformLoads.Add(mStabUniformLoad);
                    }
                    else
                    {
                        constructionStage.UniformLoads.Add((UniformLoad) keyDictionary[key]);
                    }
                }
            }
        }

        /// <summary>
        /// Trees on the slope are replaced when the input array is present and left alone when it
        /// is null; each tree is a new, unkeyed object.
        /// </summary>
        private static void TransferTreesOnSlope(ConstructionStageInputType inputConstructionStage, ConstructionStage constructionStage)
        {
            if (inputConstructionStage.TreesOnSlope != null)
            {
                constructionStage.TreeOnSlopes.Clear();
                var treesOnSlopeCount = inputConstructionStage.TreesOnSlope.Length;
                for (int i = 0; i < treesOnSlopeCount; i++)
                {
                    var treeOnSlope = inputConstructionStage.TreesOnSlope[i];

                    var tree = new TreeOnSlope
                    {
                        Name = treeOnSlope.Name,
                        X = treeOnSlope.X,
                        Z = treeOnSlope.Z,
                        WidthOfRootZone = treeOnSlope.WidthOfRootZone,
                        WindForce = treeOnSlope.WindForce,
                        AngleOfDistribution = treeOnSlope.AngleOfDistribution
                    };
                    constructionStage.TreeOnSlopes.Add(tree);
                }
            }
        }

        /// <summary>
        /// Forbidden lines are rebuilt with new begin and end points per line, the input start
        /// point becoming BeginPoint; a null array leaves the existing lines.
        /// </summary>
        private static void TransferForbiddenLines(ConstructionStageInputType inputConstructionStage, ConstructionStage constructionStage)
        {
            if (inputConstructionStage.ForbiddenLines != null)
            {
                constructionStage.ForbiddenLines.Clear();
                var forbiddenLineCount = inputConstructionStage.ForbiddenLines.Length;
                for (int i = 0; i < forbiddenLineCount; i++)
                {
                    var inputForbiddenLine = inputConstructionStage.ForbiddenLines[i];

                    var forbiddenLine = new ForbiddenLine();
                    forbiddenLine.BeginPoint = new Point2D
                    {
                        X = inputForbiddenLine.StartPoint.X,
                        Z = inputForbiddenLine.StartPoint.Z
                    };
                    forbiddenLine.EndPoint = new Point2D
                    {
                        X = inputForbiddenLine.EndPoint.X,
                        Z = inputForbiddenLine.EndPoint.Z
                    };

                    constructionStage.ForbiddenLines.Add(forbiddenLine);
                }
            }
        }

        /// <summary>
        /// Geotextiles follow the same replace-if-present rule; their begin and end points are
        /// copied into new Point2D objects and are not shared with the soil geometry.
        /// </summary>
        private static void TransferGeotextiles(ConstructionStageInputType inputConstructionStage,
            ConstructionStage constructionStage)
        {
            if (inputConstructionStage.Geotextiles != null)
            {
                constructionStage.Geotextiles.Clear();
                var geotextileCount = inputConstructionStage.Geotextiles.Length;
                for (int i = 0; i < geotextileCount; i++)
                {
                    var inputGeotextile = inputConstructionStage.Geotextiles[i];

                    var domainGeotextile = new Geotextile
                    {
                        BeginPoint = new Point2D { X = inputGeotextile.BeginPoint.X, Z = inputGeotextile.BeginPoint.Z },
                        EndPoint = new Point2D { X = inputGeotextile.EndPoint.X, Z = inputGeotextile.EndPoint.Z },
                        LengthOfReductionZone = inputGeotextile.LengthOfReductionZone,
                        EffectiveTensileStrength = inputGeotextile.EffectiveTensileStrength
                    };

                    constructionStage.Geotextiles.Add(domainGeotextile);
                }
            }
        }

        /// <summary>
        /// Replaces the nails of a stage when the input lists them. Each nail keeps its input key
        /// as a property but is not put in keyDictionary, so nails cannot be consolidation partners
        /// or be shared across stages.
        /// </summary>
        private static void TransferNails(ConstructionStageInputType inputConstructionStage, ConstructionStage constructionStage)
        {
            if (inputConstructionStage.Nails != null)
            {
                constructionStage.Nails.Clear();
                var nailCount = inputConstructionStage.Nails.Length;
                for (int i = 0; i < nailCount; i++)
                {
                    var inputNail = inputConstructionStage.Nails[i];

                    var nail = new Nail
                    {
                        Key = inputNail.Key,
                        Name = inputNail.Name,
                        X = inputNail.X,
                        Z = inputNail.Z,
                        HorizontalSpacing = inputNail.HorizontalSpacing,
                        Length = inputNail.Length,
                        DiameterNail = inputNail.DiameterNail,
                        DiameterGrout = inputNail.DiameterGrout,
                        CriticalAngle = inputNail.CriticalAngle,
                        MaxPullForce = inputNail.MaxPullForce,
                        PlasticMoment = inputNail.PlasticMoment,
                        BendingStiffness = inputNail.BendingStiffness,
                        UseFacing = inputNail.UseFacing,
                        UseLateralStress = inputNail.UseLateralStress,
                        UseShearStress = inputNail.UseShearStress,
                        Direction = inputNail.Direction
                    };

                    // Both stress curves are appended to the curve objects of the new nail; an
                    // absent input curve leaves that curve at the Nail default.
                    TransferLateralStressCurve(inputNail, nail);
                    TransferShearStressCurve(inputNail, nail);

                    constructionStage.Nails.Add(nail);
                }
            }
        }


        /// <summary>
        /// Copies the shear stress curve of a nail point by point, storing the input average stress
        /// as Sigma at its distance; the ShearStresses array must not be null when the curve is
        /// present.
        /// </summary>
        private static void TransferShearStressCurve(ConstructionStageInputTypeNail inputNail, Nail nail)
        {
            if (inputNail.ShearStressCurve != null)
            {
                var shearStressCount = inputNail.ShearStressCurve.ShearStresses.Length;
                for (int i = 0; i < shearStressCount; i++)
                {
                    var inputShearStress = inputNail.ShearStressCurve.ShearStresses[i];

                    nail.ShearStressCurve.ShearStresses.Add(new ShearStress
                    {
                        Sigma = inputShearStress.AverageStress,
                        Distance = inputShearStress.Distance
                    });
                }
            }
        }

        /// <summary>
        /// The lateral stress curve uses the same ShearStress point type and the same AverageStress
        /// to Sigma mapping as the shear stress curve.
        /// </summary>
        private static void TransferLateralStressCurve(ConstructionStageInputTypeNail inputNail, Nail nail)
        {
            if (inputNail.LateralStressCurve != null)
            {
                var shearStressCount = inputNail.LateralStressCurve.ShearStresses.Length;
                for (int i = 0; i < shearStressCount; i++)
                {
                    var inputShearStress = inputNail.LateralStressCurve.ShearStresses[i];

                    nail.LateralStressCurve.ShearStresses.Add(new ShearStress
                    {
                        Sigma = inputShearStress.AverageStress,
                        Distance = inputShearStress.Distance
                    });
                }
            }
        }

        /// <summary>
        /// Fills the yield stress field of a stage: first the interpolation type, then one line per
        /// input with its geometry points and its stress points. Stress points are keyed so
        /// consolidation values can refer to them.
        /// </summary>
        private static void TransferYieldStressField(ConstructionStageInputType inputConstructionStage, ConstructionStage constructionStage, Dictionary<int, object> keyDictionary)
        {
            if (inputConstructionStage.YieldStressField != null)
            {
                // Set before any stress point is created, because SetValue below receives this
                // type together with each point's value.
                constructionStage.YieldStressField.InterpolationType =
                    ConversionHelper.ConvertToDomainType(inputConstructionStage.YieldStressField.InterpolationType);
                var yieldStressLineCount = inputConstructionStage.YieldStressField.YieldStressLines.Length;
                for (int i = 0; i < yieldStressLineCount; i++)
                {
                    var yieldStressLine = inputConstructionStage.YieldStressField.YieldStressLines[i];

                    var line = new YieldStressLine
                    {
                        Priority = ConversionHelper.ConvertToDomainType(yieldStressLine.Priority)
                    };
                    var linePointsCount = yieldStressLine.LinePoints.Length;
                    for (int j = 0; j < linePointsCount; j++)
                    {
                        var point = yieldStressLine.LinePoints[j];
                        line.Points.Add(new GeometryPoint
                        {
                            X = point.X,
                            Z = point.Z
                        });
                    }

                    var stressPointsCount = yieldStressLine.StressPoints.Length;
                    for (int j = 0; j < stressPointsCount; j++)
                    {
                        var stressPoint = yieldStressLine.StressPoints[j];

                        var yieldStressPoint = new YieldStressPoint
                        {
                            X = stressPoint.X,
                            Z = stressPoint.Z,
                            AboveLine = stressPoint.AboveLine,
                            BelowLine = stressPoint.BelowLine
                        };

                        line.StressPoints.Add(yieldStressPoint);
                        // The point is read back from the list after adding it, and its value is
                        // set through SetValue rather than in the initializer, passing the field's
                        // interpolation type along with the input value.
                        var createdPoint = line.StressPoints[line.StressPoints.Count - 1];
                        createdPoint.SetValue(constructionStage.YieldStressField.InterpolationType,
                            stressPoint.Value);

                        // Plain assignment: a repeated stress point key replaces the earlier entry
                        // in the dictionary.
                        keyDictionary[stressPoint.Key] = yieldStressPoint;
                    }
                    // Calculation points are synced only after the line's geometry points and
                    // stress points are complete.
                    line.SyncCalcPoints();

                    constructionStage.YieldStressField.YieldStressLines.Add(line);
                }
            }
        }

        /// <summary>
        /// Creates the slip plane definition that matches the model option: a slip circle for
        /// Bishop and BishopUpliftVan, left and right grids with tangent lines for UpliftVan, and
        /// lower and upper planes for Spencer. Any other option throws, which aborts the whole
        /// conversion; constraints are transferred for every supported option.
        /// </summary>
        private static void TransferSlipPlanes(StabilityInputType stabilityInputModel, StabilityModel stabilityModel)
        {
            switch (stabilityInputModel.ModelOption)
            {
                case StabilityModelOption.Bishop:
                // BishopUpliftVan shares the Bishop branch and reads the Bishop circle input.
                case StabilityModelOption.BishopUpliftVan:
                    stabilityModel.SlipCircle = new SlipCircle();
                    TransferBishopCalculationCircle(stabilityInputModel.BishopCalculationCircle, stabilityModel.SlipCircle);
                    break;
                case StabilityModelOption.UpliftVan:
                    stabilityModel.SlipPlaneUpliftVan = new SlipPlaneUpliftVan();
                    TransferUpliftVanCalculationGrid(stabilityInputModel.UpliftVanCalculationGrid, stabilityModel.SlipPlaneUpliftVan);
                    break;
                case StabilityModelOption.Spencer:
                    TransferSpencerSlipPlanes(stabilityInputModel.SpencerSlipPlanes, stabilityModel.SpencerSlipPlanes);
                    break;
                default:
                    throw new ArgumentException($"Model '{stabilityInputModel.ModelOption}' is not supported");
            }

            TransferSlipPlaneConstraints(stabilityInputModel, stabilityModel);
        }

        /// <summary>
        /// Copies the slip plane limits when given; input entry bounds map to the XLeft limits and
        /// exit bounds to the XRight limits.
        /// </summary>
        private static void TransferSlipPlaneConstraints(StabilityInputType stabilityInputModel, StabilityModel stabilityModel)
        {
            if (stabilityInputModel.SlipPlaneConstraints != null)
            {
                stabilityModel.SlipPlaneConstraints = new SlipPlaneConstraints
                {
                    SlipPlaneMinLength = stabilityInputModel.SlipPlaneConstraints.SlipPlaneMinLength,
                    SlipPlaneMinDepth = stabilityInputModel.SlipPlaneConstraints.SlipPlaneMinDepth,
                    XLeftMin = stabilityInputModel.SlipPlaneConstraints.XEntryMin,
                    XLeftMax = stabilityInputModel.SlipPlaneConstraints.XEntryMax,
                    XRightMin = stabilityInputModel.SlipPlaneConstraints.XExitMin,
                    XRightMax = stabilityInputModel.SlipPlaneConstraints.XExitMax
                };
            }
        }

        /// <summary>
        /// Fills up to two Spencer slip planes, the lower at index 0 and the upper at index 1. The
        /// list is cleared only when a lower plane is given, and each plane's calculation points
        /// are synced after its points are added.
        /// </summary>
        private static void TransferSpencerSlipPlanes(SpencerSlipPlanesType inputSpencerSlipPlanes, IList<SpencerSlipPlane> domainSpencerSlipPlanes)
        {
            if (inputSpencerSlipPlanes.LowerSlipPlane != null)
            {
                domainSpencerSlipPlanes.Clear();
                domainSpencerSlipPlanes.Add(new SpencerSlipPlane());
                int lowerPointCount = inputSpencerSlipPlanes.LowerSlipPlane.Length;
                for (int i = 0; i < lowerPointCount; i++)
                {
                    var lowerPoint = inputSpencerSlipPlanes.LowerSlipPlane[i];
                    domainSpencerSlipPlanes[0].Points.Add(new GeometryPoint
                    {
                        X = lowerPoint.X,
                        Z = lowerPoint.Z
                    });
                }

                domainSpencerSlipPlanes[0].SyncCalcPoints();

            }

            if (inputSpencerSlipPlanes.UpperSlipPlane != null)
            {
                domainSpencerSlipPlanes.Add(new SpencerSlipPlane());
                int upperPointCount = inputSpencerSlipPlanes.UpperSlipPlane.Length;
                for (int i = 0; i < upperPointCount; i++)
                {
                    var upperPoint = inputSpencerSlipPlanes.UpperSlipPlane[i];
                    domainSpencerSlipPlanes[1].Points.Add(new GeometryPoint
                    {
                        X = upperPoint.X,
                        Z = upperPoint.Z
                    });
                }


                domainSpencerSlipPlanes[1].SyncCalcPoints();
            }
        }

        /// <summary>
        /// Builds the Uplift-Van search grids and tangent lines. Each grid is created only when
        /// present in the input, while the tangent line object is always replaced and gets one
        /// boundary height per input value, in input order; TangentLines must not be null.
        /// </summary>
        private static void TransferUpliftVanCalculationGrid(UpliftVanCalculationGridType upliftVanCalculationGrid, SlipPlaneUpliftVan slipPlaneUpliftVan)
        {
            if (upliftVanCalculationGrid.LeftGrid != null)
            {
                slipPlaneUpliftVan.SlipPlaneLeftGrid = new SlipCircleGrid
                {
                    GridXLeft = upliftVanCalculationGrid.LeftGrid.GridXLeft,
                    GridXRight = upliftVanCalculationGrid.LeftGrid.GridXRight,
                    GridZTop = upliftVanCalculationGrid.LeftGrid.GridZTop,
                    GridZBottom = upliftVanCalculationGrid.LeftGrid.GridZBottom,
                    GridXNumber = upliftVanCalculationGrid.LeftGrid.GridXNumber,
                    GridZNumber = upliftVanCalculationGrid.LeftGrid.GridZNumber
                };
            }

            if (upliftVanCalculationGrid.RightGrid != null)
            {
                slipPlaneUpliftVan.SlipPlaneRightGrid = new SlipCircleGrid
                {
                    GridXLeft = upliftVanCalculationGrid.RightGrid.GridXLeft,
                    GridXRight = upliftVanCalculationGrid.RightGrid.GridXRight,
                    GridZTop = upliftVanCalculationGrid.RightGrid.GridZTop,
                    GridZBottom = upliftVanCalculationGrid.RightGrid.GridZBottom,
                    GridXNumber = upliftVanCalculationGrid.RightGrid.GridXNumber,
                    GridZNumber = upliftVanCalculationGrid.RightGrid.GridZNumber
                };
            }

            slipPlaneUpliftVan.SlipCircleTangentLine = new SlipCircleTangentLine();
            var tangentLineCount = upliftVanCalculationGrid.TangentLines.Length;
            for (int i = 0; i < tangentLineCount; i++)
            {
                var tangentLine = upliftVanCalculationGrid.TangentLines[i];

                slipPlaneUpliftVan.SlipCircleTangentLine.BoundaryHeights.Add(new TangentLine {Height = tangentLine});
            }
        }

        /// <summary>
        /// Copies the Bishop circle settings: a fixed point only when UseFixedPoint is true, a grid
        /// when one is given, and a new tangent line with one boundary height per input value.
        /// </summary>
        private static void TransferBishopCalculationCircle(BishopCalculationCircle bishopCalculationCircle, SlipCircle slipCircle)
        {
            slipCircle.UseFixedPoint = bishopCalculationCircle.UseFixedPoint;
            // Without UseFixedPoint, the FixedPointX and FixedPointZ inputs are ignored and
            // FixedPoint keeps its default.
            if (bishopCalculationCircle.UseFixedPoint)
            {
                slipCircle.FixedPoint = new SlipCircleFixedPoint
                {
                    XFixed = bishopCalculationCircle.FixedPointX,
                    ZFixed = bishopCalculationCircle.FixedPointZ
                };
            }

            if (bishopCalculationCircle.Grid != null)
            {
                slipCircle.SlipCircleGrid = new SlipCircleGrid
                {
                    GridXLeft = bishopCalculationCircle.Grid.GridXLeft,
                    GridXRight = bishopCalculationCircle.Grid.GridXRight,
                    GridZTop = bishopCalculationCircle.Grid.GridZTop,
                    GridZBottom = bishopCalculationCircle.Grid.GridZBottom,
                    GridXNumber = bishopCalculationCircle.Grid.GridXNumber,
                    GridZNumber = bishopCalculationCircle.Grid.GridZNumber
                };
            }

            slipCircle.SlipCircleTangentLine = new SlipCircleTangentLine();
            int tangentLineCount = bishopCalculationCircle.TangentLines.Length;
            for (int i = 0; i < tangentLineCount; i++)
            {
                var tangentLine = bishopCalculationCircle.TangentLines[i];
                slipCircle.SlipCircleTangentLine.BoundaryHeights.Add(new TangentLine { Height = tangentLine });
            }
        }

        /// <summary>
        /// Converts the search algorithm, which also reports through an out value whether
        /// Levenberg-Marquardt should finalize the search, and creates the options object for the
        /// chosen algorithm. Algorithms outside the three cases get no options object here.
        /// </summary>
        private static void TransferSearchAlgorithm(FullInputModelType fullInputModel, StabilityModel stabilityModel)
        {
            stabilityModel.SearchAlgorithm = ConversionHelper.ConvertToDomainType(fullInputModel.StabilityModel.SearchAlgorithm, out bool finalizeWithLevenbergMarquardt);
            stabilityModel.FinalizeWithLevenbergMarquardt = finalizeWithLevenbergMarquardt;

            switch (stabilityModel.SearchAlgorithm)
            {
                case SearchAlgorithm.GeneticAlgorithm:
                    stabilityModel.GeneticAlgorithmOptions = new GeneticAlgorithmOptions();
                    TransferGeneticAlgorithm(fullInputModel.StabilityModel.GeneticAlgorithmOptions, stabilityModel.GeneticAlgorithmOptions);
                    break;
                case SearchAlgorithm.BeeSwarm:
                    stabilityModel.BeeswarmOptions = new BeeswarmOptions();
                    TransferBeeSwarmAlgorithm(fullInputModel.StabilityModel.BeeswarmAlgorithmOptions, stabilityModel.BeeswarmOptions);
                    break;
                case SearchAlgorithm.LevenbergMarquardt:
                    stabilityModel.LevenbergMarquardtOptions = new LevenbergMarquardtOptions();
                    TransferLevenbergMarquardtAlgorithm(fullInputModel.StabilityModel.LevenbergMarquardtOptions, stabilityModel.LevenbergMarquardtOptions);
                    break;
            }

            // Runs after the switch, so with LevenbergMarquardt chosen and finalizing requested,
            // the options are created and copied a second time from the same input, replacing the
            // first object.
            if (finalizeWithLevenbergMarquardt)
            {
                stabilityModel.LevenbergMarquardtOptions = new LevenbergMarquardtOptions();
                TransferLevenbergMarquardtAlgorithm(fullInputModel.StabilityModel.LevenbergMarquardtOptions, stabilityModel.LevenbergMarquardtOptions);
            }
        }

        /// <summary>
        /// Copies the five Levenberg-Marquardt settings; a null input leaves the new options object
        /// at its defaults.
        /// </summary>
        private static void TransferLevenbergMarquardtAlgorithm(LevenbergMarquardtOptionsType levenbergMarquardtOptionsType, LevenbergMarquardtOptions levenbergMarquardtOptions)
        {
            if (levenbergMarquardtOptionsType != null)
            {
                levenbergMarquardtOptions.DriftGrant = levenbergMarquardtOptionsType.DriftGrant;
                levenbergMarquardtOptions.IterationCount = levenbergMarquardtOptionsType.IterationCount;
                levenbergMarquardtOptions.ParameterCount = levenbergMarquardtOptionsType.ParameterCount;
                levenbergMarquardtOptions.Shift = levenbergMarquardtOptionsType.Shift;
                levenbergMarquardtOptions.VariableCount = levenbergMarquardtOptionsType.VariableCount;
            }
        }
        /// <summary>
        /// Copies the bee swarm settings, mapping MaximumNonImprovingGenerations to
        /// StopAfterNonImprovingGenerations; the input must not be null.
        /// </summary>
        private static void TransferBeeSwarmAlgorithm(BeeSwarmAlgorithmOptionsType beeSwarmAlgorithmOptionsType, BeeswarmOptions beeSwarmOptions)
        {
            beeSwarmOptions.Delta = beeSwarmAlgorithmOptionsType.Delta;
            beeSwarmOptions.Beta = beeSwarmAlgorithmOptionsType.Beta;
            beeSwarmOptions.DifferentialWeight = beeSwarmAlgorithmOptionsType.DifferentialWeight;
            beeSwarmOptions.CrossOver = beeSwarmAlgorithmOptionsType.CrossOver;
            beeSwarmOptions.PopulationCount = beeSwarmAlgorithmOptionsType.PopulationCount;
            beeSwarmOptions.GenerationCount = beeSwarmAlgorithmOptionsType.GenerationCount;
            beeSwarmOptions.EliteCount = beeSwarmAlgorithmOptionsType.EliteCount;
            beeSwarmOptions.StopAfterNonImprovingGenerations = beeSwarmAlgorithmOptionsType.MaximumNonImprovingGenerations;
            beeSwarmOptions.Seed = beeSwarmAlgorithmOptionsType.Seed;
        }

        /// <summary>
        /// Copies the genetic algorithm settings, including the seed and the converted population
        /// initialization method; the input must not be null.
        /// </summary>
        private static void TransferGeneticAlgorithm(GeneticAlgorithmOptionsType geneticAlgorithmOptionsType, GeneticAlgorithmOptions geneticAlgorithmOptions)
        {
            geneticAlgorithmOptions.CrossOverDoublePointFraction = geneticAlgorithmOptionsType.CrossOverDoublePointFraction;
            geneticAlgorithmOptions.CrossOverScatterFraction = geneticAlgorithmOptionsType.CrossOverScatterFraction;
            geneticAlgorithmOptions.CrossOverSinglePointFraction = geneticAlgorithmOptionsType.CrossOverSinglePointFraction;
            geneticAlgorithmOptions.EliteCount = geneticAlgorithmOptionsType.EliteCount;
            geneticAlgorithmOptions.GenerationCount = geneticAlgorithmOptionsType.GenerationCount;
            geneticAlgorithmOptions.MutationCreepFraction = geneticAlgorithmOptionsType.MutationCreepFraction;
            geneticAlgorithmOptions.MutationCreepReduction = geneticAlgorithmOptionsType.MutationCreepReduction;
            geneticAlgorithmOptions.MutationInverseFraction = geneticAlgorithmOptionsType.MutationInverseFraction;
            geneticAlgorithmOptions.MutationJumpFraction = geneticAlgorithmOptionsType.MutationJumpFraction;
            geneticAlgorithmOptions.MutationRate = geneticAlgorithmOptionsType.MutationRate;
            geneticAlgorithmOptions.PopulationCount = geneticAlgorithmOptionsType.PopulationCount;
            geneticAlgorithmOptions.Seed = geneticAlgorithmOptionsType.Seed;
            geneticAlgorithmOptions.InitializePopulationMethod = ConversionHelper.ConvertToDomainType(geneticAlgorithmOptionsType.InitializePopulationMethod);
        }
        /// <summary>
        /// Creates one Soil per new key, registers it and appends it to the list. A soil whose key
        /// is already in the dictionary is skipped: it is neither replaced nor added to the list
        /// again.
        /// </summary>
        private static void TransferSoils(SoilType[] inputSoils, IList<Soil> soils, Dictionary<int, object> keyDictionary)
        {
            int numberOfSoils = inputSoils.Length;
            for (int soilIndex = 0; soilIndex < numberOfSoils; soilIndex++)
            {
                var inputSoil = inputSoils[soilIndex];
                int key = inputSoil.Key;
                if (!keyDictionary.ContainsKey(key))
                {
                    // Each new soil is logged by name, followed by one log line before each table
                    // transfer.
                    Log.Information("In TransferSoils creating new soil " + inputSoil.Name + ".");
                    var soil = new Soil
                    {
                        Name = inputSoil.Name,
                        AbovePhreaticLevel = inputSoil.AbovePhreaticLevel,
                        BelowPhreaticLevel = inputSoil.BelowPhreaticLevel,
                        Dilatancy = inputSoil.Dilatancy,
                        Cohesion = inputSoil.Cohesion,
                        FrictionAngle = inputSoil.FrictionAngle,
                        RatioCuPc = inputSoil.RatioCuPc,
                        StrengthIncreaseExponent = inputSoil.StrengthIncreaseExponent,
                        RheologicalCoefficient = inputSoil.RheologicalCoefficient,
                        RRatio = inputSoil.RRatio,
                        ShearStrengthAbovePhreaticLevelModel =
                            ConversionHelper.ConvertToDomainType(inputSoil.ShearStrengthAbovePhreaticLevelModel),
                        ShearStrengthBelowPhreaticLevelModel =
                            ConversionHelper.ConvertToDomainType(inputSoil.ShearStrengthBelowPhreaticLevelModel),
                        UseSoilType = inputSoil.UseSoilClassification,
                        SoilType = ConversionHelper.ConvertToDomainType(inputSoil.SoilClassification)
                    };

                    Log.Information("In TransferSoils Calling TransferBondStressCurve().");
                    TransferBondStressCurve(inputSoil, soil);

                    Log.Information("In TransferSoils Calling TransferSuTable().");
                    TransferSuTable(inputSoil, soil);

                    Log.Information("In TransferSoils Calling TransferSigmaTauTable().");
                    TransferSigmaTauTable(inputSoil, soil);

                    // The soil is registered only after its tables are filled, so a failure in a
                    // table transfer leaves the key unregistered.
                    keyDictionary[key] = soil;
                    soils.Add(soil);
                }
            }
        }

        /// <summary>
        /// Clears and refills the sigma-tau table from sigma and tau pairs; a null input table
        /// leaves it empty.
        /// </summary>
        private static void TransferSigmaTauTable(SoilType inputSoil, Soil soil)
        {
            soil.SigmaTauTable.SigmaTauTablePoints.Clear();
            if (inputSoil.SigmaTauTable != null)
            {
                int numberOfSigmaTauPoints = inputSoil.SigmaTauTable.Length;
                for (int pointIndex = 0; pointIndex < numberOfSigmaTauPoints; pointIndex++)
                {
                    var inputPoint = inputSoil.SigmaTauTable[pointIndex];
                    soil.SigmaTauTable.SigmaTauTablePoints.Add(new SigmaTauTablePoint
                    {
                        Sigma = inputPoint.Sigma,
                        Tau = inputPoint.Tau
                    });
                }
            }
        }

        /// <summary>
        /// Same pattern for the Su table: cleared first, then one point per entry holding effective
        /// stress and Su.
        /// </summary>
        private static void TransferSuTable(SoilType inputSoil, Soil soil)
        {
            soil.SuTableCurve.SuTablePoints.Clear();
            if (inputSoil.SuTable != null)
            {
                int numberOfSuTablePoints = inputSoil.SuTable.Length;
                for (int pointIndex = 0; pointIndex < numberOfSuTablePoints; pointIndex++)
                {
                    var inputPoint = inputSoil.SuTable[pointIndex];
                    soil.SuTableCurve.SuTablePoints.Add(new SuTablePoint
                    {
                        EffectiveStress = inputPoint.EffectiveStress,
                        Su = inputPoint.Su
                    });
                }
            }
        }

        /// <summary>
        /// Bond stresses are cleared and refilled with sigma and tau pairs; without input the curve
        /// stays empty.
        /// </summary>
        private static void TransferBondStressCurve(SoilType inputSoil, Soil soil)
        {
            soil.BondStressCurve.BondStresses.Clear();
            if (inputSoil.BondStressCurve != null)
            {
                int numberOfBondStresses = inputSoil.BondStressCurve.Length;
                for (int pointIndex = 0; pointIndex < numberOfBondStresses; pointIndex++)
                {
                    var inputPoint = inputSoil.BondStressCurve[pointIndex];
                    soil.BondStressCurve.BondStresses.Add(new BondStress
                    {
                        Sigma = inputPoint.Sigma,
                        Tau = inputPoint.Tau
                    });
                }
            }
        }
    }
}
