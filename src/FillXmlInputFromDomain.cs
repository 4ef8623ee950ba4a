/*
 * Converts an in-memory stability kernel model into the generated XML input object tree by
 * building new ...Type objects and copying values into them field by field. CreateStabilityInput
 * drives the conversion in a fixed order: preprocessing input, model option and version info,
 * soils, search algorithm, slip planes, construction stages, then grid and slice settings. One
 * keyDictionary is passed through every step and gives domain objects integer keys, so later
 * elements (curves, loops, surfaces, soil surfaces, mesh elements, waternet lines, fixed stresses)
 * refer to earlier ones by number. That is why soils come before construction stages and why
 * geometry points come before curves. Optional domain parts that are null usually stay null in the
 * output, and many values get their matching ...Specified flag set to true so they are written.
 */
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

namespace Quarovan.MacroStability.XmlConversion
{
    /// <summary>
    /// Helper class to transfer data from a domain object to a FullXmlInput object.
    /// </summary>
    public static class FillXmlInputFromDomain
    {
        /// <summary>
        /// Fills the Stability input from the given domain model.
        /// </summary>
        /// <param name="kernelModel">The kernel model.</param>
        public static FullInputModelType CreateStabilityInput(KernelModel kernelModel)
        {
            // Starts with an empty key dictionary, so numbering begins fresh and the caller never
            // sees the object-to-key mapping. Use the other overload to share or inspect the keys.
            return CreateStabilityInput(kernelModel, new Dictionary<object, int>());
        }

        /// <summary>
        /// Fills the Stability input from the given domain model.
        /// </summary>
        /// <param name="kernelModel">The kernel model.</param>
        /// <param name="keyDictionary">The key dictionary that maintains the relation between objects and their corresponding key numbers</param>
        /// <exception cref="NotSupportedException">Thrown when project was imported with the deprecated UsePop attribute</exception>
        /// <returns><see cref="FullInputModelType"/></returns>
        public static FullInputModelType CreateStabilityInput(KernelModel kernelModel, Dictionary<object, int> keyDictionary)
        {
            // Checked before anything is built, so an unsupported project fails without producing
            // a partly filled result. The caller's key dictionary is also left untouched in that
            // case.
            if (kernelModel.StabilityModel.IsImportedWithUsePopInSoilParameter)
            {
                throw new NotSupportedException(
                    "The project was imported with UsePop defined in the soil parameters and therefore cannot be serialized to XML");
            }
            // The preprocessing block is created here because TransferPreprocessingModel fills an
            // existing object rather than returning one.
            var inputModel = new FullInputModelType
                             {
                                 PreprocessingInput = new PreprocessingInputType()
                             };
            // Preprocessing does not touch keyDictionary, so it does not matter for key numbering
            // that it runs first.
            TransferPreprocessingModel(kernelModel, inputModel.PreprocessingInput);

            inputModel.StabilityModel = new StabilityInputType
            {
                ModelOption = ConversionHelper.ConvertToInputType(kernelModel.StabilityModel.ModelOption)
            };

            // Needs inputModel.StabilityModel to exist only through its parent; it writes
            // VersionInfo on the full model, so it could run anywhere after inputModel is created.
            TransferVersionInfo(inputModel);

            // The array is sized from the domain list and filled slot by slot. If the list is
            // empty, Soils is a zero-length array rather than null.
            inputModel.StabilityModel.Soils = new SoilType[kernelModel.StabilityModel.Soils.Count];
            // Soils must be keyed before construction stages are converted, because soil surfaces
            // and fixed soil stresses look up keyDictionary[soil] without adding it. Moving this
            // call later would make those lookups throw KeyNotFoundException.
            TransferSoils(kernelModel.StabilityModel.Soils, inputModel.StabilityModel.Soils, keyDictionary);

            // Which option blocks get filled depends on the converted search algorithm. See
            // TransferSearchAlgorithm for the cases that leave all of them null.
            TransferSearchAlgorithm(kernelModel.StabilityModel, inputModel.StabilityModel);

            // Throws ArgumentException for any model option other than Bishop, BishopUplift,
            // UpliftVan or Spencer. Because soils are already keyed by then, a caller-supplied
            // dictionary can be left partly filled when that happens.
            TransferSlipPlanes(kernelModel.StabilityModel, inputModel.StabilityModel);

            // As with soils, the array length equals the domain stage count, and each slot is
            // assigned in order, so stage i in the output matches stage i in the domain model.
            inputModel.StabilityModel.ConstructionStages = new ConstructionStageInputType[kernelModel.StabilityModel.ConstructionStages.Count];
            // Stages are converted one after another with the same dictionary. Objects shared
            // between stages, such as a soil or a head line, therefore keep one key across the
            // whole document.
            TransferConstructionStages(kernelModel.StabilityModel.ConstructionStages, inputModel.StabilityModel.ConstructionStages,keyDictionary);

            // Grid movement, slice and refinement settings are copied last. They do not depend on
            // keys or on the other blocks.
            TransferStabilityModelProperties(kernelModel.StabilityModel, inputModel.StabilityModel);

            return inputModel;
        }

        private static void TransferPreprocessingModel(KernelModel kernelModel, PreprocessingInputType preprocessingInput)
        {
            SlipCircleTangentLine slipCircleTangentLine;
            // The tangent line used for the search area depends on the model. UpliftVan reads it
            // from the Uplift-Van slip plane, the two Bishop variants read it from the slip
            // circle, and every other option falls to null.
            switch ( kernelModel.StabilityModel.ModelOption )
            {
                case ModelOptions.UpliftVan:
                    slipCircleTangentLine = kernelModel.StabilityModel.SlipPlaneUpliftVan.SlipCircleTangentLine;
                    break;
                case ModelOptions.Bishop:
                case ModelOptions.BishopUplift:
                    slipCircleTangentLine = kernelModel.StabilityModel.SlipCircle.SlipCircleTangentLine;
                    break;
                default:
                    // With null, TransferSearchAreaConditions skips the tangent-line fields, so
                    // their Specified flags stay false and they are not written.
                    slipCircleTangentLine = null;
                    break;
            }
            
            // Search area conditions are always emitted, even when there is no tangent line; only
            // the tangent-line part is optional.
            preprocessingInput.SearchAreaConditions = new SearchAreaConditionsType();
            TransferSearchAreaConditions(kernelModel.PreprocessingModel.SearchAreaConditions, slipCircleTangentLine, preprocessingInput.SearchAreaConditions);
            // One output stage is created per preprocessing stage, in the same order. This count
            // is independent of the stability construction stages.
            preprocessingInput.PreConstructionStages = new PreConstructionStageType[kernelModel.PreprocessingModel.PreProcessingConstructionStages.Count];
            TransferPreConstructionStages(kernelModel.PreprocessingModel.PreProcessingConstructionStages, preprocessingInput.PreConstructionStages);
        }

        private static void TransferPreConstructionStages(IList<PreprocessingConstructionStage> preConstructionStages, PreConstructionStageType[] inputPreConstructionStages)
        {
            // Each output stage always gets a surface line made of the characteristic points of
            // the domain stage, whatever the waternet settings.
            for (int index = 0; index < preConstructionStages.Count; index++)
            {
                inputPreConstructionStages[index] = new PreConstructionStageType
                                           {
                                               Surfaceline = new SurfaceLineType()
                                           };
                SurfaceLineType inputSurfaceLine = inputPreConstructionStages[index].Surfaceline;
                SurfaceLine2 surfaceLine = preConstructionStages[index].SurfaceLine;
                TransferSurfaceLine(surfaceLine, inputSurfaceLine);

                // False is written first, so a stage without locations, or whose first location
                // does not ask for a waternet, ends up with CreateWaternet false and no
                // WaternetInput.
                inputPreConstructionStages[index].CreateWaternet = false;
                if (preConstructionStages[index].Locations.Count > 0)
                {
                    // Only the first location of a stage is read. Any further locations in the
                    // list are not converted.
                    MacroStabilityWaternetModelInput location = preConstructionStages[index].Locations[0];
                    if (location.CreateWaternet)
                    {
                        // The waternet input is built completely before it is attached, and
                        // CreateWaternet is switched to true only together with it, so the two
                        // never disagree.
                        var waternetInput = new WaternetInputType();
                        TransferWaternetInput(location, waternetInput);

                        inputPreConstructionStages[index].WaternetInput = waternetInput;
                        inputPreConstructionStages[index].CreateWaternet = true;
                    }
                }
            }
        }

        private static void TransferWaternetInput(MacroStabilityWaternetModelInput location,
            WaternetInputType waternetInput)
        {
            // The scenario enum is converted through ConversionHelper, while every other value
            // below is copied as is, with only small name changes such as Pl to PL in the head
            // properties.
            waternetInput.DikeSoilScenario =
                ConversionHelper.ConvertToInputType(location.DikeSoilScenario);
            waternetInput.WaterLevelRiver = location.WaterLevelRiver;
            waternetInput.WaterLevelRiverAverage = location.WaterLevelRiverAverage;
            waternetInput.WaterLevelRiverLow = location.WaterLevelRiverLow;
            waternetInput.WaterLevelPolder = location.WaterLevelPolder;
            waternetInput.DrainageConstructionPresent = location.DrainageConstructionPresent;
            waternetInput.XCoordMiddleDrainageConstruction = location.XCoordMiddleDrainageConstruction;
            waternetInput.ZCoordMiddleDrainageConstruction = location.ZCoordMiddleDrainageConstruction;
            waternetInput.MinimumLevelPhreaticLineAtDikeTopRiver = location.MinimumLevelPhreaticLineAtDikeTopRiver;
            waternetInput.MinimumLevelPhreaticLineAtDikeTopPolder = location.MinimumLevelPhreaticLineAtDikeTopPolder;
            waternetInput.UseDefaultOffsets = location.UseDefaultOffsets;
            waternetInput.PlLineOffsetBelowPointBRingtoetsWti2017 = location.PlLineOffsetBelowPointBRingtoetsWti2017;
            waternetInput.PlLineOffsetBelowDikeTopAtPolder = location.PlLineOffsetBelowDikeTopAtPolder;
            waternetInput.PlLineOffsetBelowShoulderBaseInside = location.PlLineOffsetBelowShoulderBaseInside;
            waternetInput.PlLineOffsetBelowDikeToeAtPolder = location.PlLineOffsetBelowDikeToeAtPolder;
            waternetInput.HeadInPLLine2Outwards = location.HeadInPlLine2Outwards;
            waternetInput.HeadInPLLine2Inwards = location.HeadInPlLine2Inwards;
            waternetInput.HeadInPLLine3 = location.HeadInPlLine3;
            waternetInput.HeadInPLLine4 = location.HeadInPlLine4;
            waternetInput.AdjustPl3And4ForUplift = location.AdjustPl3And4ForUplift;
            waternetInput.PenetrationLength = location.PenetrationLength;
            waternetInput.LeakageLengthOutwardsPl3 = location.LeakageLengthOutwardsPl3;
            waternetInput.LeakageLengthInwardsPl3 = location.LeakageLengthInwardsPl3;
            waternetInput.LeakageLengthOutwardsPl4 = location.LeakageLengthOutwardsPl4;
            waternetInput.LeakageLengthInwardsPl4 = location.LeakageLengthInwardsPl4;
            // UnitWeightWater is the only value here that gets an explicit Specified flag. It is
            // set to true unconditionally, so the unit weight is always emitted, even when it is
            // zero.
            waternetInput.UnitWeightWaterSpecified = true;
            waternetInput.UnitWeightWater = location.UnitWeightWater;
        }

        private static void TransferSurfaceLine(SurfaceLine2 surfaceLine, SurfaceLineType inputSurfaceLine)
        {
            // Only characteristic points are transferred: each becomes a typed point with X and Z.
            // The array keeps the domain order, and an empty list gives a zero-length array.
            inputSurfaceLine.CharacteristicPoints = new SurfaceLineTypeCharacteristicPoint[surfaceLine.CharacteristicPoints.Count];
            for (int k = 0; k < surfaceLine.CharacteristicPoints.Count; k++)
            {
                CharacteristicPoint characteristicPoint = surfaceLine.CharacteristicPoints[k];
                inputSurfaceLine.CharacteristicPoints[k] = new SurfaceLineTypeCharacteristicPoint
                                                      {
                                                          CharacteristicPointType = ConversionHelper.ConvertToInputType(characteristicPoint.CharacteristicPointType),
                                                          GeometryPoint = new Point2DType
                                                                          {
                                                                              X = characteristicPoint.X,
                                                                              Z = characteristicPoint.Z
                                                                          }
                                                      };
            }
        }

        private static void TransferSearchAreaConditions(SearchAreaConditions searchAreaConditions, SlipCircleTangentLine slipCircleTangentLine, SearchAreaConditionsType inputSearchAreaConditions)
        {
            // Every general search-area flag and spacing is copied with its Specified flag set to
            // true, so all of them are written regardless of their values, including false and
            // zero.
            inputSearchAreaConditions.AutoSearchArea = searchAreaConditions.AutoSearchArea;
            inputSearchAreaConditions.AutoSearchAreaSpecified = true;
            inputSearchAreaConditions.AutoTangentLines = searchAreaConditions.AutoTangentLines;
            inputSearchAreaConditions.AutoTangentLinesSpecified = true;
            inputSearchAreaConditions.OnlyAbovePleistoceen = searchAreaConditions.OnlyAbovePleistoceen;
            inputSearchAreaConditions.OnlyAbovePleistoceenSpecified = true;
            inputSearchAreaConditions.MaxSpacingBetweenBoundaries = searchAreaConditions.MaxSpacingBetweenBoundaries;
            inputSearchAreaConditions.MaxSpacingBetweenBoundariesSpecified = true;
            inputSearchAreaConditions.SlipPlanePosition = ConversionHelper.ConvertToInputType(searchAreaConditions.SlipPlanePosition);
            inputSearchAreaConditions.SlipPlanePositionSpecified = true;
            inputSearchAreaConditions.AutomaticForbiddenZones = searchAreaConditions.AutomaticForbiddenZones;
            inputSearchAreaConditions.AutomaticForbiddenZonesSpecified = true;
            inputSearchAreaConditions.AutoGeneticAlgorithmOptions = searchAreaConditions.AutoGeneticAlgorithmOptions;
            inputSearchAreaConditions.AutoGeneticAlgorithmOptionsSpecified = true;
            inputSearchAreaConditions.AutoLevenbergMarquardtOptions = searchAreaConditions.AutoLevenbergMarquardtOptions;
            inputSearchAreaConditions.AutoLevenbergMarquardtOptionsSpecified = true;

            // The tangent top, bottom and count are only written when a tangent line was selected
            // for UpliftVan or Bishop. Otherwise their Specified flags keep their default.
            if (slipCircleTangentLine != null)
            {
                inputSearchAreaConditions.TangentLineZTop = slipCircleTangentLine.TangentLineZTop;
                inputSearchAreaConditions.TangentLineZTopSpecified = true;
                inputSearchAreaConditions.TangentLineZBottom = slipCircleTangentLine.TangentLineZBottom;
                inputSearchAreaConditions.TangentLineZBottomSpecified = true;
                inputSearchAreaConditions.TangentLineNumberSpecified = true;
                inputSearchAreaConditions.TangentLineNumber = slipCircleTangentLine.TangentLineNumber;
            }
        }

        private static void TransferVersionInfo(FullInputModelType fullInputModel)
        {
            // FileVersion is a fixed number. The assembly name and version come from the assembly
            // that holds this converter at run time, so the output records which build produced
            // it.
            fullInputModel.VersionInfo = new VersionInfoType
                                    {
                                        FileVersion = 100,
                                        AssemblyName = Assembly.GetExecutingAssembly().GetName().Name,
                                        AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                                    };
        }

        private static void TransferStabilityModelProperties(StabilityModel domainStabilityModel, StabilityInputType stabilityModel)
        {
            // Orientation is converted from the grid orientation enum. Every other value below is
            // copied directly, with its Specified flag forced to true so it is always emitted.
            stabilityModel.Orientation = ConversionHelper.ConvertToInputType(domainStabilityModel.GridOrientation);
            stabilityModel.MoveGrid = domainStabilityModel.MoveGrid;
            stabilityModel.MoveGridSpecified = true;
            stabilityModel.MaximumSliceWidth = domainStabilityModel.MaximumSliceWidth;
            stabilityModel.MaximumSliceWidthSpecified = true;
            stabilityModel.MaxAllowedAngleBetweenSlices = domainStabilityModel.MaxAllowedAngleBetweenSlices;
            stabilityModel.MaxAllowedAngleBetweenSlicesSpecified = true;
            stabilityModel.RequiredForcePointsInSlices = domainStabilityModel.RequiredForcePointsInSlices;
            stabilityModel.RequiredForcePointsInSlicesSpecified = true;
            stabilityModel.TraversalGridPoints = domainStabilityModel.TraversalGridPoints;
            stabilityModel.TraversalGridPointsSpecified = true;
            stabilityModel.TraversalRefinements = domainStabilityModel.TraversalRefinements;
            stabilityModel.TraversalRefinementsSpecified = true;
            stabilityModel.MaxGridMoves = domainStabilityModel.MaxGridMoves;
            stabilityModel.MaxGridMovesSpecified = true;
            stabilityModel.NumberOfRefinementsTangentLines = domainStabilityModel.NumberOfRefinementsTangentLines;
            stabilityModel.NumberOfRefinementsTangentLinesSpecified = true;
            stabilityModel.NumberOfRefinementsGrid = domainStabilityModel.NumberOfRefinementsGrid;
            stabilityModel.NumberOfRefinementsGridSpecified = true;
        }

        private static void TransferConstructionStages(IList<ConstructionStage> domainConstructionStages, ConstructionStageInputType[] constructionStages, Dictionary<object, int> keyDictionary)
        {
            // The caller has already sized the array to the domain count. Each slot gets a fresh
            // object that TransferConstructionStage fills in place.
            for (int i = 0; i < domainConstructionStages.Count; i++)
            {
                constructionStages[i] = new ConstructionStageInputType();
                TransferConstructionStage(domainConstructionStages[i], constructionStages[i], keyDictionary);
            }
        }

        private static void TransferConstructionStage(ConstructionStage domainConstructionStage, ConstructionStageInputType constructionStage, Dictionary<object, int> keyDictionary)
        {
            // Runs first in the stage because it registers geometry points, curves, loops,
            // surfaces and soil surfaces. Later steps in this stage may refer to these keys.
            TransferSoilProfile(domainConstructionStage, constructionStage,keyDictionary);

            // The earthquake object gets its own key here when present. A missing earthquake
            // leaves the output Earthquake null.
            TransferEarthquake(domainConstructionStage, constructionStage,keyDictionary);

            // Line loads, tree, forbidden line, geotextile and nail conversions do not use
            // keyDictionary. Uniform loads and yield stress points do register keys.
            TransferLineLoads(domainConstructionStage, constructionStage);

            TransferUniformLoads(domainConstructionStage, constructionStage,keyDictionary);

            TransferTreeOnSlopes(domainConstructionStage, constructionStage);

            TransferForbiddenLines(domainConstructionStage, constructionStage);

            TransferGeotextiles(domainConstructionStage, constructionStage);

            TransferNails(domainConstructionStage, constructionStage);

            // Yield stress points are keyed, and each value is computed for the field's
            // interpolation type at conversion time rather than stored.
            TransferYieldStressLines(domainConstructionStage, constructionStage,keyDictionary);

            TransferPreconsolidationStresses(domainConstructionStage, constructionStage);

            // WaterDefinition is always converted, even when neither a waternet nor a water mesh
            // is present.
            constructionStage.WaterDefinition = ConversionHelper.ConvertToInputType(domainConstructionStage.WaterDefinition);

            // The current waternet of the geotechnics data is the one exported. A null waternet
            // gives a null Waternet in the output.
            Waternet waternet = domainConstructionStage.GeotechnicsData.CurrentWaternet;
            TransferWaternet(waternet, out WaternetType inputWaternet,keyDictionary);
            constructionStage.Waternet = inputWaternet;

            WaterMeshModel waterMeshModel = domainConstructionStage.WaterMeshModel;
            // A null water mesh model gives a null WaterMesh. Otherwise its points are keyed
            // before its elements refer to them.
            TransferWaterMesh(waterMeshModel, out WaterMeshType inputMesh,keyDictionary);
            constructionStage.WaterMesh = inputMesh;

            // Left null when the stage has no multiplication factors, rather than set to an empty
            // array.
            TransferMultiplicationFactorsCPhiForUplift(domainConstructionStage, constructionStage);

            // Runs after TransferSoils has keyed every soil of the model. A stress whose soil was
            // not in that list would make the lookup throw.
            TransferFixedSoilStresses(domainConstructionStage, constructionStage, keyDictionary);

            // Placed last so that consolidator and consolidated objects have had a chance to be
            // keyed by the earlier steps of this and previous stages. The lookups there do not add
            // keys.
            TransferConsolidationMatrix(domainConstructionStage, constructionStage, keyDictionary);
        }

        private static void TransferWaterMesh(WaterMeshModel waterMeshModel, out WaterMeshType waterMesh, Dictionary<object, int> keyDictionary)
        {
            // The out parameter must be assigned on every path, so it starts as null for the case
            // without a mesh model.
            waterMesh = null;
            if (waterMeshModel != null)
            {
                waterMesh = new WaterMeshType
                {
                    UnitWeightWaterSpecified = true, 
                    UnitWeightWater = waterMeshModel.UnitWeightWater, 
                    MeshPoints = new MeshPointType[waterMeshModel.MeshPoints.Count]
                };

                // A manual index is used because MeshPoints is walked with foreach. The array
                // length was taken from its Count, so each point gets exactly one slot.
                int pointIndex = 0;
                foreach (var point in waterMeshModel.MeshPoints)
                {
                    var meshPoint = new MeshPointType
                    {
                        X = point.X, Z = point.Z, TotalPorePressure = point.TotalPorePressure
                    };

                    // Each mesh point is registered before the key is read back. The element loop
                    // below depends on every node already having a key.
                    XmlConversionHelper.AddKey(keyDictionary, point);
                    meshPoint.Key = keyDictionary[point];

                    waterMesh.MeshPoints[pointIndex] = meshPoint;
                    pointIndex++;
                }

                // Elements are converted only after all points, because each element stores the
                // keys of its three nodes and not the nodes themselves.
                waterMesh.MeshElements = new MeshElementType[waterMeshModel.MeshElements.Count];
                int elementIndex = 0;
                foreach (var meshElement in waterMeshModel.MeshElements)
                {
                    // Node1, Node2 and Node3 must be points that were keyed, normally from
                    // MeshPoints above; any node without a key makes the indexer throw
                    // KeyNotFoundException.
                    var element = new MeshElementType
                    {
                        Node1Index = keyDictionary[meshElement.Node1], 
                        Node2Index = keyDictionary[meshElement.Node2], 
                        Node3Index = keyDictionary[meshElement.Node3]
                    };
                    waterMesh.MeshElements[elementIndex] = element;
                    elementIndex++;
                }

                // The phreatic line is always created and copied when a mesh model exists. Its
                // points are not keyed, because nothing refers to them by number.
                waterMesh.PhreaticLine = new WaternetLineType
                {
                    Points = new Point2DType[waterMeshModel.MeshPhreaticLine.Points.Count]
                };

                int phreaticLinePointIndex = 0;
                foreach (var point in waterMeshModel.MeshPhreaticLine.Points)
                {
                    var inputPoint = new Point2DType() { X = point.X, Z = point.Z };
                    waterMesh.PhreaticLine.Points[phreaticLinePointIndex] = inputPoint;
                    phreaticLinePointIndex++;
                }
            }
        }

        private static void TransferFixedSoilStresses(ConstructionStage domainConstructionStage,
            ConstructionStageInputType constructionStage,
            Dictionary<object, int> keyDictionary)
        {
            // A null stress list leaves FixedSoilStresses unset, while a non-null list always
            // yields an array, possibly of length zero.
            if (domainConstructionStage.SoilStresses == null)
            {
                return;
            }

            var fixedStressList = new List<FixedSoilStressType>();
            foreach (var soilStress in domainConstructionStage.SoilStresses)
            {
                // Only stresses with TopBottom false are exported, each as its soil key plus the
                // POP of its center stress value. For example, three stresses with TopBottom
                // false, true, false give two entries, in the original order.
                if (!soilStress.TopBottom)
                {
                    fixedStressList.Add(new FixedSoilStressType
                    {
                        Soil = keyDictionary[soilStress.Soil],
                        POP = soilStress.CenterStressValue.POP
                    });
                }
            }

            // A list is used because the number of kept stresses is not known until the filter has
            // run.
            constructionStage.FixedSoilStresses = fixedStressList.ToArray();
        }

        private static void TransferPreconsolidationStresses(ConstructionStage domainConstructionStage,
            ConstructionStageInputType constructionStage)
        {
            // A null list leaves PreconsolidationStresses null, while an empty list gives a
            // zero-length array.
            if (domainConstructionStage.PreconsolidationStresses != null)
            {
                constructionStage.PreconsolidationStresses = new PreconsolidationStressType[domainConstructionStage.PreconsolidationStresses.Count];
                int stressIndex = 0;
                foreach (PreConsolidationStress domainStress in domainConstructionStage.PreconsolidationStresses)
                {
                    constructionStage.PreconsolidationStresses[stressIndex] = new PreconsolidationStressType
                    {
                        Point = new Point2DType
                        {
                            X = domainStress.X,
                            Z = domainStress.Z
                        },
                        StressValue = domainStress.StressValue
                    };
                    stressIndex++;
                }
            }
        }

        private static void TransferConsolidationMatrix(ConstructionStage domainConstructionStage,
            ConstructionStageInputType constructionStage, Dictionary<object, int> keyDictionary)
        {
            // The matrix may be absent; in that case, and when it holds no values,
            // ConsolidationValues is left null rather than an empty array.
            var consolidationMatrix = domainConstructionStage.ConsolidationMatrix;

            // Any() is checked first so that an empty sequence returns early before the array is
            // sized.
            if (consolidationMatrix == null || !consolidationMatrix.ConsolidationValues.Any())
            {
                return;
            }

            // ConsolidationValues is enumerated once for Count() and again in the loop below, so
            // the two passes must see the same sequence for every slot to be filled.
            constructionStage.ConsolidationValues =
                new ConsolidationValuesTypeConsolidationValue[consolidationMatrix.ConsolidationValues.Count()];

            int valueIndex = 0;
            foreach (var value in consolidationMatrix.ConsolidationValues)
            {
                constructionStage.ConsolidationValues[valueIndex] =
                    new ConsolidationValuesTypeConsolidationValue()
                    {
                        Consolidator = keyDictionary[value.Consolidator],
                        Consolidated = keyDictionary[value.Consolidated],
                        Value = value.Value
                    };

                valueIndex++;
            }
        }

        private static void TransferMultiplicationFactorsCPhiForUplift(ConstructionStage domainConstructionStage, ConstructionStageInputType constructionStage)
        {
            // The list is read by index. Each output entry pairs an uplift factor with its
            // multiplication factor in the same position as the domain list.
            if (domainConstructionStage.MultiplicationFactorsCPhiForUpliftList.Count > 0)
            {
                constructionStage.MultiplicationFactorsCPhiForUplift = new MultiplicationFactorsCPhiForUpliftTypeMultiplicationFactorCPhiForUplift[domainConstructionStage.MultiplicationFactorsCPhiForUpliftList.Count];

                for (int i = 0; i < domainConstructionStage.MultiplicationFactorsCPhiForUpliftList.Count; i++)
                {
                    constructionStage.MultiplicationFactorsCPhiForUplift[i] = new MultiplicationFactorsCPhiForUpliftTypeMultiplicationFactorCPhiForUplift()
                    {
                        UpliftFactor = domainConstructionStage.MultiplicationFactorsCPhiForUpliftList[i].UpliftFactor,
                        MultiplicationFactor =
                            domainConstructionStage.MultiplicationFactorsCPhiForUpliftList[i].MultiplicationFactor
                    };
                }
            }
        }

        private static void TransferWaternet(Waternet waternet, out WaternetType inputWaternet, Dictionary<object, int> keyDictionary)
        {
            // Assigned up front because an out parameter must be set on every path, including the
            // null waternet case.
            inputWaternet = null;

            if (waternet != null)
            {
                inputWaternet = new WaternetType
                                {
                                    Name = waternet.Name,
                                    UnitWeightWaterSpecified = true,
                                    UnitWeightWater = waternet.UnitWeightWater
                                };

                // A phreatic line is written only when it exists and has at least one point. It is
                // keyed like a head line, so waternet lines can refer to it.
                if (waternet.PhreaticLine != null && waternet.PhreaticLine.Count > 0)
                {

                    inputWaternet.PhreaticLine = new HeadLineType
                                                 {
                                                     WaternetLine = new WaternetLineType()
                                                 };

                    CopyGeometryPointStringToWaternetLine(waternet.PhreaticLine, inputWaternet.PhreaticLine.WaternetLine);

                    // The phreatic line object itself becomes the dictionary entry, and the stored
                    // number is written as the key of the phreatic head line.
                    XmlConversionHelper.AddKey(keyDictionary, waternet.PhreaticLine);
                    inputWaternet.PhreaticLine.Key = keyDictionary[waternet.PhreaticLine];
                }

                // Starts as an empty array instead of null, so the later Array.Resize for head
                // lines found only through waternet lines has something to grow, and the output
                // always has a HeadLines array.
                inputWaternet.HeadLines = new HeadLineType[0];

                // Head lines from the list are transferred and keyed before any waternet line is
                // processed, so references to them below resolve without adding new entries.
                if (waternet.HeadLineList != null && waternet.HeadLineList.Count > 0)
                {

                    inputWaternet.HeadLines = new HeadLineType[waternet.HeadLineList.Count];

                    for (int i = 0; i < waternet.HeadLineList.Count; i++)
                    {
                        HeadLine headLine = waternet.HeadLineList[i];
                        var headLineType = new HeadLineType();
                        TransferHeadLine(keyDictionary, headLine, headLineType);

                        inputWaternet.HeadLines[i] = headLineType;
                    }
                }
                // Waternet lines are written only when the list is non-empty. Otherwise
                // WaternetLines stays null.
                if (waternet.WaternetLineList != null && waternet.WaternetLineList.Count > 0)
                {

                    inputWaternet.WaternetLines = new WaternetTypeWaternetLine[waternet.WaternetLineList.Count];

                    for (int i = 0; i < waternet.WaternetLineList.Count; i++)
                    {

                        inputWaternet.WaternetLines[i] = new WaternetTypeWaternetLine();

                        CopyGeometryPointStringToWaternetLine(waternet.WaternetLineList[i],
                            inputWaternet.WaternetLines[i]);

                        // A waternet line without a head line keeps AssociatedHeadLineSpecified
                        // false, so no reference is written for it.
                        if (waternet.WaternetLineList[i].HeadLine != null)
                        {
                            inputWaternet.WaternetLines[i].AssociatedHeadLineSpecified = true;
                            GeometryPointString geometryHeadLine = waternet.WaternetLineList[i].HeadLine;
                            // A head line that has no key yet (one that is neither in HeadLineList
                            // nor the phreatic line, nor keyed earlier) is converted and appended
                            // here. A line that already has a key is only referenced, never
                            // duplicated.
                            if (!keyDictionary.ContainsKey(geometryHeadLine))
                            {
                                var headLineType = new HeadLineType();
                                TransferHeadLine(keyDictionary, geometryHeadLine, headLineType);

                                // Appends one element. Example: with two head lines already
                                // written, size becomes 3, the array grows, and the new head line
                                // goes into index 2.
                                int size = inputWaternet.HeadLines.Length + 1;
                                var headLines = inputWaternet.HeadLines;
                                Array.Resize(ref headLines, size);
                                headLines[size - 1] = headLineType;
                                inputWaternet.HeadLines = headLines;
                            }
                            // By now the head line is certainly keyed, either from the head line
                            // list, the phreatic line, an earlier stage or the branch above, so
                            // this lookup resolves to its number.
                            inputWaternet.WaternetLines[i].AssociatedHeadLine = keyDictionary[geometryHeadLine];
                        }
                    }

                }
            }
        }

        private static void TransferHeadLine(Dictionary<object, int> keyDictionary, GeometryPointString domainHeadLine, HeadLineType inputHeadLine)
        {
            // The key is added before the points are copied. Adding it first or last does not
            // change the result, since the copy does not use the dictionary.
            XmlConversionHelper.AddKey(keyDictionary, domainHeadLine);

            inputHeadLine.WaternetLine = new WaternetLineType();

            CopyGeometryPointStringToWaternetLine(domainHeadLine, inputHeadLine.WaternetLine);

            // The head line's key is read back from the dictionary, so a head line met again later
            // gets the same number.
            inputHeadLine.Key = keyDictionary[domainHeadLine];
        }

        private static void CopyGeometryPointStringToWaternetLine(GeometryPointString geometryPointString,
            WaternetLineType inputWaternetLine)
        {
            inputWaternetLine.Name = geometryPointString.Name;

            // Points are copied in index order, with X and Z only. An empty point string gives a
            // zero-length Points array.
            inputWaternetLine.Points =
                new Point2DType[geometryPointString.Count];
            for (int k = 0; k < geometryPointString.Count; k++)
            {
                inputWaternetLine.Points[k] = new Point2DType
                                              {
                                                  X = geometryPointString.Points[k].X,
                                                  Z = geometryPointString.Points[k].Z
                                              };
            }
        }

        private static void TransferSoilProfile(ConstructionStage domainConstructionStage, ConstructionStageInputType constructionStage, Dictionary<object, int> keyDictionary)
        {
            // The soil profile is skipped entirely when any of these parts is missing or the stage
            // geometry has three points or fewer, in which case SoilProfile stays null. Example: a
            // geometry with exactly 3 points returns here, while one with 4 proceeds.
            if (domainConstructionStage.SoilProfile == null
                || domainConstructionStage.GeometryData == null
                || domainConstructionStage.GeometryData.Points == null
                || domainConstructionStage.GeometryData.Points.Count <= 3
                || domainConstructionStage.SoilProfile.Surfaces == null)
            {
                return;
            }

            constructionStage.SoilProfile = new SoilProfileType
            {
                Geometry = new GeometryType()
            };
            // The geometry written out is the one held by the soil profile, not the stage's
            // GeometryData that the guard above inspects.
            GeometryData geometry = domainConstructionStage.SoilProfile.Geometry;

            // The order is required: curves look up point keys, loops look up curve keys and
            // surfaces look up loop keys, and none of those lookups add entries.
            TransferGeometryPoints(constructionStage, geometry, keyDictionary);
            TransferGeometryCurves(constructionStage, geometry, keyDictionary);
            TransferGeometryLoops(constructionStage, geometry, keyDictionary);
            TransferGeometrySurfaces(constructionStage, geometry, keyDictionary);

            IList<SoilLayer2D> soilLayers = domainConstructionStage.SoilProfile.Surfaces;
            constructionStage.SoilProfile.SoilSurfaces = new SoilSurfaceType[soilLayers.Count];
            int soilSurfaceIndex = 0;
            foreach (SoilLayer2D surface in soilLayers)
            {
                XmlConversionHelper.AddKey(keyDictionary, surface);
                // Each soil layer gets its own key and refers to its geometry surface and soil by
                // key, so both must already be registered by the surface pass and by
                // TransferSoils. The interpolation model is always converted, but it is marked as
                // specified only when it is Automatic or Linear.
                constructionStage.SoilProfile.SoilSurfaces[soilSurfaceIndex] = new SoilSurfaceType()
                {
                    Name = surface.Name,
                    Key = keyDictionary[surface],
                    GeometrySurface = keyDictionary[surface.GeometrySurface],
                    Soil = keyDictionary[surface.Soil],
                    IsAquifer = surface.IsAquifer,
                    WaterPressureInterpolationModelSpecified =
                        surface.WaterpressureInterpolationModel == WaterpressureInterpolationModel.Automatic ||
                        surface.WaterpressureInterpolationModel == WaterpressureInterpolationModel.Linear,
                    WaterPressureInterpolationModel = ConversionHelper.ConvertToInputType(surface.WaterpressureInterpolationModel)
                };

                soilSurfaceIndex++;
            }
        }

        private static void TransferGeometrySurfaces(ConstructionStageInputType constructionStage, GeometryData geometry, Dictionary<object, int> keyDictionary)
        {
            // Surfaces refer to loops only by key: the outer loop and every inner loop must be
            // among the loops keyed in TransferGeometryLoops.
            constructionStage.SoilProfile.Geometry.GeometrySurfaces = new GeometrySurfaceType[geometry.Surfaces.Count];
            int geometrySurfaceIndex = 0;
            foreach (GeometrySurface surface in geometry.Surfaces)
            {
                XmlConversionHelper.AddKey(keyDictionary, surface);
                constructionStage.SoilProfile.Geometry.GeometrySurfaces[geometrySurfaceIndex] = new GeometrySurfaceType()
                                   {
                                       Key = keyDictionary[surface],
                                       OuterLoop = keyDictionary[surface.OuterLoop],
                                       InnerLoops = new GeometrySurfaceTypeInnerLoop[surface.InnerLoops.Count]
                                   };
                // The inner loops keep their domain order. A surface without inner loops gets a
                // zero-length InnerLoops array.
                int innerLoopIndex = 0;
                foreach (GeometryLoop innerLoop in surface.InnerLoops)
                {
                    constructionStage.SoilProfile.Geometry.GeometrySurfaces[geometrySurfaceIndex].InnerLoops[innerLoopIndex] = new GeometrySurfaceTypeInnerLoop()
                    {
                        Loop = keyDictionary[innerLoop]
                    };

                    innerLoopIndex++;
                }
                geometrySurfaceIndex++;
            }
        }

        private static void TransferGeometryLoops(ConstructionStageInputType constructionStage, GeometryData geometry, Dictionary<object, int> keyDictionary)
        {
            // Each loop is keyed and lists its curves by key, in the loop's own curve order. The
            // curves were keyed by TransferGeometryCurves just before.
            constructionStage.SoilProfile.Geometry.Loops = new LoopType[geometry.Loops.Count];
            int loopIndex = 0;
            foreach (GeometryLoop loop in geometry.Loops)
            {
                XmlConversionHelper.AddKey(keyDictionary, loop);
                constructionStage.SoilProfile.Geometry.Loops[loopIndex] = new LoopType
                {
                    Key = keyDictionary[loop],
                    Curves = new LoopTypeCurve[loop.CurveList.Count]
                };
                int curveIndex = 0;
                // A curve in a loop that is not in geometry.Curves has no key, and this lookup
                // would throw KeyNotFoundException.
                foreach (GeometryCurve curve in loop.CurveList)
                {
                    constructionStage.SoilProfile.Geometry.Loops[loopIndex].Curves[curveIndex] = new LoopTypeCurve()
                    {
                        Curve = keyDictionary[curve]
                    };
                    curveIndex++;
                }

                loopIndex++;
            }
        }

        private static void TransferGeometryCurves(ConstructionStageInputType constructionStage, GeometryData geometry, Dictionary<object, int> keyDictionary)
        {
            // Each curve is keyed and stores its head point and end point as point keys. This
            // relies on TransferGeometryPoints having run first on the same geometry.
            constructionStage.SoilProfile.Geometry.Curves = new CurveType[geometry.Curves.Count];
            int curveIndex = 0;
            foreach (GeometryCurve curve in geometry.Curves)
            {
                XmlConversionHelper.AddKey(keyDictionary, curve);
                constructionStage.SoilProfile.Geometry.Curves[curveIndex] = new CurveType
                {
                    Key = keyDictionary[curve],
                    HeadPoint = keyDictionary[curve.HeadPoint],
                    EndPoint = keyDictionary[curve.EndPoint]
                };

                curveIndex++;
            }
        }

        private static void TransferGeometryPoints(ConstructionStageInputType constructionStage, GeometryData geometry, Dictionary<object, int> keyDictionary)
        {
            // Points are keyed in list order. When the dictionary has fresh numbering, the key
            // order follows this order.
            constructionStage.SoilProfile.Geometry.Points = new PointType[geometry.Points.Count];

            int i = 0;
            foreach (Point2D point in geometry.Points)
            {
                XmlConversionHelper.AddKey(keyDictionary, point);
                constructionStage.SoilProfile.Geometry.Points[i] = new PointType()
                {
                    Key = keyDictionary[point],
                    X = point.X,
                    Z = point.Z
                };
                i++;
            }

            // The bounds come from the geometry's own extreme point values. No top bound is
            // written.
            constructionStage.SoilProfile.Geometry.Left = geometry.MinGeometryPointsX;
            constructionStage.SoilProfile.Geometry.Right = geometry.MaxGeometryPointsX;
            constructionStage.SoilProfile.Geometry.Bottom = geometry.MinGeometryPointsZ;
        }

        private static void TransferYieldStressLines(ConstructionStage domainConstructionStage, ConstructionStageInputType constructionStage, Dictionary<object, int> keyDictionary)
        {
            if (domainConstructionStage.YieldStressField != null)
            {
                // A null yield stress field leaves the output field null. Otherwise the
                // interpolation type is converted once and reused below to evaluate every stress
                // point.
                constructionStage.YieldStressField = new YieldStressField
                                                     {
                                                         InterpolationType = ConversionHelper.ConvertToInputType(domainConstructionStage.YieldStressField.InterpolationType)
                                                     };
                YieldStressField yieldStressField = constructionStage.YieldStressField;
                yieldStressField.YieldStressLines = new YieldStressLineType[domainConstructionStage.YieldStressField.YieldStressLines.Count];
                // Each line carries its geometry points (not keyed) and its stress points (keyed),
                // plus a converted priority.
                for (int j = 0; j < domainConstructionStage.YieldStressField.YieldStressLines.Count; j++)
                {
                    YieldStressLine yieldStressLine = domainConstructionStage.YieldStressField.YieldStressLines[j];
                    yieldStressField.YieldStressLines[j] = new YieldStressLineType
                    {
                        LinePoints = new Point2DType[yieldStressLine.Points.Count],
                        StressPoints = new YieldStressPointType[yieldStressLine.StressPoints.Count],
                        Priority = ConversionHelper.ConvertToInputType(yieldStressLine.Priority)
                    };

                    for (int k = 0; k < yieldStressLine.Points.Count; k++)
                    {
                        yieldStressField.YieldStressLines[j].LinePoints[k] = new Point2DType
                        {
                            X = yieldStressLine.Points[k].X,
                            Z = yieldStressLine.Points[k].Z
                        };
                    }

                    // Stress points are keyed one by one. Their Value is computed by GetValue for
                    // the field's interpolation type, so the same point could yield a different
                    // value under another type.
                    for (int k = 0; k < yieldStressLine.StressPoints.Count; k++)
                    {
                        YieldStressPoint stressPoint = yieldStressLine.StressPoints[k];
                        // Registering a point adds a dictionary entry, so a stress point shared by
                        // two lines keeps one key.
                        XmlConversionHelper.AddKey(keyDictionary, stressPoint);
                        yieldStressField.YieldStressLines[j].StressPoints[k]
                            = new YieldStressPointType
                            {
                                Key = keyDictionary[stressPoint],
                                X = stressPoint.X,
                                Z = stressPoint.Z,
                                AboveLine = stressPoint.AboveLine,
                                BelowLine = stressPoint.BelowLine,
                                Value = stressPoint.GetValue(domainConstructionStage.YieldStressField.InterpolationType)
                            };
                    }
                }
            }
        }

        private static void TransferNails(ConstructionStage domainConstructionStage, ConstructionStageInputType constructionStage)
        {
            if (domainConstructionStage.Nails != null)
            {
                // Nails keep their own Key property rather than a number from keyDictionary, so
                // nail keys are not registered in the shared numbering.
                constructionStage.Nails = new ConstructionStageInputTypeNail[domainConstructionStage.Nails.Count];
                for (int j = 0; j < domainConstructionStage.Nails.Count; j++)
                {
                    Nail nail = domainConstructionStage.Nails[j];
                    // Both stress curves are always created empty, so the output curves are never
                    // null even when the domain nail has no curve or the curve has no entries.
                    var inputNail = new ConstructionStageInputTypeNail
                    {
                        Key = nail.Key,
                        Name = nail.Name,
                        X = nail.X,
                        Z = nail.Z,
                        HorizontalSpacing = nail.HorizontalSpacing,
                        Length = nail.Length,
                        DiameterNail = nail.DiameterNail,
                        DiameterGrout = nail.DiameterGrout,
                        CriticalAngle = nail.CriticalAngle,
                        MaxPullForce = nail.MaxPullForce,
                        PlasticMoment = nail.PlasticMoment,
                        BendingStiffness = nail.BendingStiffness,
                        UseFacing = nail.UseFacing,
                        UseLateralStress = nail.UseLateralStress,
                        UseShearStress = nail.UseShearStress,
                        Direction = nail.Direction,
                        LateralStressCurve = new ShearStressCurveType(),
                        ShearStressCurve = new ShearStressCurveType()
                    };

                    // These two calls fill the empty curves only when the domain curve has at
                    // least one entry. Otherwise ShearStresses stays unset.
                    TransferLateralStresses(nail, inputNail);
                    TransferShearStresses(nail, inputNail);

                    constructionStage.Nails[j] = inputNail;
                }
            }
        }

        private static void TransferShearStresses(Nail domainNail, ConstructionStageInputTypeNail nail)
        {
            // The null-conditional chain yields null when the curve or its list is missing, and a
            // null-to-int comparison is false, so the block is skipped for null, missing and empty
            // lists alike.
            if (domainNail.ShearStressCurve?.ShearStresses?.Count > 0)
            {
                nail.ShearStressCurve.ShearStresses = new ShearStressType[domainNail.ShearStressCurve.ShearStresses.Count];
                for (int shearStressIndex = 0; shearStressIndex < domainNail.ShearStressCurve.ShearStresses.Count; shearStressIndex++)
                {
                    nail.ShearStressCurve.ShearStresses[shearStressIndex] = new ShearStressType()
                        {
                            AverageStress = domainNail.ShearStressCurve.ShearStresses[shearStressIndex].Sigma,
                            Distance = domainNail.ShearStressCurve.ShearStresses[shearStressIndex].Distance
                        };
                }
            }
        }

        private static void TransferLateralStresses(Nail domainNail, ConstructionStageInputTypeNail nail)
        {
            // The lateral curve reuses the shear stress types: Sigma becomes AverageStress and
            // Distance is copied, exactly as in TransferShearStresses.
            if (domainNail.LateralStressCurve?.ShearStresses?.Count > 0)
            {
                nail.LateralStressCurve.ShearStresses = new ShearStressType[domainNail.LateralStressCurve.ShearStresses.Count];
                for (int latStressIndex = 0; latStressIndex < domainNail.LateralStressCurve.ShearStresses.Count; latStressIndex++)
                {
                    nail.LateralStressCurve.ShearStresses[latStressIndex] = new ShearStressType()
                        {
                            AverageStress = domainNail.LateralStressCurve.ShearStresses[latStressIndex].Sigma,
                            Distance = domainNail.LateralStressCurve.ShearStresses[latStressIndex].Distance
                        };
                }
            }
        }

        private static void TransferGeotextiles(ConstructionStage domainConstructionStage, ConstructionStageInputType constructionStage)
        {
            if (domainConstructionStage.Geotextiles != null)
            {
                // Each geotextile becomes begin and end points plus reduction-zone length and
                // tensile strength. A null list leaves Geotextiles null.
                constructionStage.Geotextiles = new GeotextileType[domainConstructionStage.Geotextiles.Count];
                for (int j = 0; j < domainConstructionStage.Geotextiles.Count; j++)
                {
                    var geotextile = new GeotextileType
                    {
                        BeginPoint = new Point2DType
                        {
                            X = domainConstructionStage.Geotextiles[j].BeginPoint.X,
                            Z = domainConstructionStage.Geotextiles[j].BeginPoint.Z
                        },
                        EndPoint = new Point2DType
                        {
                            X = domainConstructionStage.Geotextiles[j].EndPoint.X,
                            Z = domainConstructionStage.Geotextiles[j].EndPoint.Z
                        },
                        LengthOfReductionZone = domainConstructionStage.Geotextiles[j].LengthOfReductionZone,
                        EffectiveTensileStrength = domainConstructionStage.Geotextiles[j].EffectiveTensileStrength
                    };
                    constructionStage.Geotextiles[j] = geotextile;
                }
            }
        }

        private static void TransferForbiddenLines(ConstructionStage domainConstructionStage, ConstructionStageInputType constructionStage)
        {
            if (domainConstructionStage.ForbiddenLines != null)
            {
                // Domain BeginPoint is written as StartPoint. Only the two end points are copied.
                constructionStage.ForbiddenLines = new ForbiddenLinesTypeForbiddenLine[domainConstructionStage.ForbiddenLines.Count];
                for (int j = 0; j < domainConstructionStage.ForbiddenLines.Count; j++)
                {
                    var forbiddenLine = new ForbiddenLinesTypeForbiddenLine
                    {
                        StartPoint = new Point2DType
                        {
                            X = domainConstructionStage.ForbiddenLines[j].BeginPoint.X,
                            Z = domainConstructionStage.ForbiddenLines[j].BeginPoint.Z
                        },
                        EndPoint = new Point2DType
                        {
                            X = domainConstructionStage.ForbiddenLines[j].EndPoint.X,
                            Z = domainConstructionStage.ForbiddenLines[j].EndPoint.Z
                        }
                    };
                    constructionStage.ForbiddenLines[j] = forbiddenLine;
                }
            }
        }

        private static void TransferTreeOnSlopes(ConstructionStage domainConstructionStage, ConstructionStageInputType constructionStage)
        {
            if (domainConstructionStage.TreeOnSlopes != null)
            {
                // The output property is TreesOnSlope, filled in the same order as the domain
                // TreeOnSlopes list. A null list leaves it null.
                constructionStage.TreesOnSlope = new TreeOnSlopeType[domainConstructionStage.TreeOnSlopes.Count];
                for (int j = 0; j < domainConstructionStage.TreeOnSlopes.Count; j++)
                {
                    var treeOnSlope = new TreeOnSlopeType
                                       {
                                           Name = domainConstructionStage.TreeOnSlopes[j].Name,
                                           X = domainConstructionStage.TreeOnSlopes[j].X,
                                           Z = domainConstructionStage.TreeOnSlopes[j].Z,
                                           WidthOfRootZone = domainConstructionStage.TreeOnSlopes[j].WidthOfRootZone,
                                           WindForce = domainConstructionStage.TreeOnSlopes[j].WindForce,
                                           AngleOfDistribution = domainConstructionStage.TreeOnSlopes[j].AngleOfDistribution
                                       };
                    constructionStage.TreesOnSlope[j] = treeOnSlope;
                }
            }
        }

        private static void TransferUniformLoads(ConstructionStage domainConstructionStage, ConstructionStageInputType constructionStage, Dictionary<object, int> keyDictionary)
        {
            if (domainConstructionStage.UniformLoads != null)
            {
                // Uniform loads are keyed, unlike line loads, so other elements can refer to them
                // by number.
                constructionStage.UniformLoads = new UniformLoadType[domainConstructionStage.UniformLoads.Count];
                for (int j = 0; j < domainConstructionStage.UniformLoads.Count; j++)
                {
                    // The domain load object is the dictionary entry, and the key is read back on
                    // the next line.
                    XmlConversionHelper.AddKey(keyDictionary, domainConstructionStage.UniformLoads[j]);
                    var uniformLoad = new UniformLoadType
                                      {
                                          Key = keyDictionary[domainConstructionStage.UniformLoads[j]],
                                          Name = domainConstructionStage.UniformLoads[j].Name,
                                          XStart = domainConstructionStage.UniformLoads[j].XStart,
                                          XEnd = domainConstructionStage.UniformLoads[j].XEnd,
                                          Pressure = domainConstructionStage.UniformLoads[j].Pressure,
                                          DistributionAngle = domainConstructionStage.UniformLoads[j].DistributionAngle
                                      };
                    constructionStage.UniformLoads[j] = uniformLoad;
                }
            }
        }

        private static void TransferLineLoads(ConstructionStage domainConstructionStage, ConstructionStageInputType constructionStage)
        {
            if (domainConstructionStage.LineLoads != null)
            {
                // Line loads get no keys. A null list leaves LineLoads null.
                constructionStage.LineLoads = new LineLoadType[domainConstructionStage.LineLoads.Count];
                for (int j = 0; j < domainConstructionStage.LineLoads.Count; j++)
                {
                    // The domain ZCentre is written to the output YCentre field; both force angles
                    // are copied unchanged.
                    var lineLoad = new LineLoadType
                                   {
                                       Name = domainConstructionStage.LineLoads[j].Name,
                                       XCentre = domainConstructionStage.LineLoads[j].XCentre,
                                       YCentre = domainConstructionStage.LineLoads[j].ZCentre,
                                       Force = domainConstructionStage.LineLoads[j].Force,
                                       DirectionAngle = domainConstructionStage.LineLoads[j].DirectionAngle,
                                       DistributionAngle = domainConstructionStage.LineLoads[j].DistributionAngle
                                   };
                    constructionStage.LineLoads[j] = lineLoad;
                }
            }
        }

        private static void TransferEarthquake(ConstructionStage domainConstructionStage, ConstructionStageInputType constructionStage, Dictionary<object, int> keyDictionary)
        {
            if (domainConstructionStage.Earthquake != null)
            {
                // The earthquake object is registered so that it has a key. If the same earthquake
                // object appears in several stages, all of them share one key.
                XmlConversionHelper.AddKey(keyDictionary, domainConstructionStage.Earthquake);
                constructionStage.Earthquake = new EarthquakeType
                {
                    Key = keyDictionary[domainConstructionStage.Earthquake],
                    FreeWaterFactor = domainConstructionStage.Earthquake.FreeWaterFactor,
                    HorizontalFactor = domainConstructionStage.Earthquake.HorizontalQuakeFactor,
                    VerticalFactor = domainConstructionStage.Earthquake.VerticalQuakeFactor
                };
            }
        }

        private static void TransferSlipPlanes(StabilityModel stabilityModel, StabilityInputType stabilityInputType)
        {
            // Exactly one slip plane block is created, matching the model option, and the other
            // blocks stay null.
            switch (stabilityModel.ModelOption)
            {
                case ModelOptions.Bishop:
                case ModelOptions.BishopUplift:
                    stabilityInputType.BishopCalculationCircle = new BishopCalculationCircle();
                    TransferBishopCalculationCircle(stabilityModel.SlipCircle,
                        stabilityInputType.BishopCalculationCircle);
                    break;
                case ModelOptions.UpliftVan:
                    stabilityInputType.UpliftVanCalculationGrid = new UpliftVanCalculationGridType();
                    TransferUpliftVanCalculationGrid(stabilityModel.SlipPlaneUpliftVan,
                        stabilityInputType.UpliftVanCalculationGrid);
                    break;
                case ModelOptions.Spencer:
                    stabilityInputType.SpencerSlipPlanes = new SpencerSlipPlanesType();
                    TransferSpencerSlipPlanes(stabilityModel.SpencerSlipPlanes,stabilityInputType.SpencerSlipPlanes);
                    break;
                // Any other model option aborts the whole conversion here, before the construction
                // stages are converted.
                default:
                    throw new ArgumentException(string.Format("Model '{0}' is not supported", stabilityModel.ModelOption));
            }

            // Constraints are transferred for every supported model option, after the
            // model-specific block.
            TransferSlipPlaneConstraints(stabilityModel, stabilityInputType);
        }

        private static void TransferSlipPlaneConstraints(StabilityModel stabilityModel, StabilityInputType stabilityInput)
        {
            // The domain's left and right limits are written as entry and exit limits:
            // XLeftMin/Max become XEntryMin/Max and XRightMin/Max become XExitMin/Max.
            if (stabilityModel.SlipPlaneConstraints != null)
            {
                stabilityInput.SlipPlaneConstraints = new SlipPlaneConstraintsType
                                              {
                                                  SlipPlaneMinLength = stabilityModel.SlipPlaneConstraints.SlipPlaneMinLength,
                                                  SlipPlaneMinDepth = stabilityModel.SlipPlaneConstraints.SlipPlaneMinDepth,
                                                  XEntryMin = stabilityModel.SlipPlaneConstraints.XLeftMin,
                                                  XEntryMax = stabilityModel.SlipPlaneConstraints.XLeftMax,
                                                  XExitMin = stabilityModel.SlipPlaneConstraints.XRightMin,
                                                  XExitMax = stabilityModel.SlipPlaneConstraints.XRightMax
                                              };
            }
        }

        private static void TransferSpencerSlipPlanes(IList<SpencerSlipPlane> spencerSlipPlanes, SpencerSlipPlanesType inputSpencerSlipPlanes)
        {
            // With no planes, both LowerSlipPlane and UpperSlipPlane stay null. The first plane is
            // always the lower one.
            if (spencerSlipPlanes.Count > 0)
            {
                inputSpencerSlipPlanes.LowerSlipPlane = new Point2DType[spencerSlipPlanes[0].Count];

                for (int index = 0; index < spencerSlipPlanes[0].Count; index++)
                {
                    inputSpencerSlipPlanes.LowerSlipPlane[index] = new Point2DType()
                    {
                        X = spencerSlipPlanes[0].Points[index].X,
                        Z = spencerSlipPlanes[0].Points[index].Z,
                    };
                }

                // A second plane becomes the upper plane. Planes after the second are not
                // transferred.
                if (spencerSlipPlanes.Count > 1)
                {
                    inputSpencerSlipPlanes.UpperSlipPlane = new Point2DType[spencerSlipPlanes[1].Count];

                    for (int index = 0; index < spencerSlipPlanes[1].Count; index++)
                    {
                        inputSpencerSlipPlanes.UpperSlipPlane[index] = new Point2DType()
                        {
                            X = spencerSlipPlanes[1].Points[index].X,
                            Z = spencerSlipPlanes[1].Points[index].Z,
                        };
                    }
                }
            }
        }

        private static void TransferUpliftVanCalculationGrid(SlipPlaneUpliftVan slipPlaneUpliftVan, UpliftVanCalculationGridType upliftVanCalculationGrid)
        {
            // Both grids copy the same six values: X range, Z range and point counts in each
            // direction.
            upliftVanCalculationGrid.LeftGrid = new CalculationGridType
                                                {
                                                    GridXLeft = slipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft,
                                                    GridXRight = slipPlaneUpliftVan.SlipPlaneLeftGrid.GridXRight,
                                                    GridZTop = slipPlaneUpliftVan.SlipPlaneLeftGrid.GridZTop,
                                                    GridZBottom = slipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom,
                                                    GridXNumber = slipPlaneUpliftVan.SlipPlaneLeftGrid.GridXNumber,
                                                    GridZNumber = slipPlaneUpliftVan.SlipPlaneLeftGrid.GridZNumber
                                                };
            upliftVanCalculationGrid.RightGrid = new CalculationGridType
                                                 {
                                                     GridXLeft = slipPlaneUpliftVan.SlipPlaneRightGrid.GridXLeft,
                                                     GridXRight = slipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight,
                                                     GridZTop = slipPlaneUpliftVan.SlipPlaneRightGrid.GridZTop,
                                                     GridZBottom = slipPlaneUpliftVan.SlipPlaneRightGrid.GridZBottom,
                                                     GridXNumber = slipPlaneUpliftVan.SlipPlaneRightGrid.GridXNumber,
                                                     GridZNumber = slipPlaneUpliftVan.SlipPlaneRightGrid.GridZNumber
                                                 };

            // Only the heights of the tangent line boundaries are kept, in enumeration order, as a
            // plain array of doubles.
            upliftVanCalculationGrid.TangentLines = new double[slipPlaneUpliftVan.SlipCircleTangentLine.BoundaryHeights.Count];
            int tangentLineIndex = 0;
            foreach (var tangentLine in slipPlaneUpliftVan.SlipCircleTangentLine.BoundaryHeights)
            {
                upliftVanCalculationGrid.TangentLines[tangentLineIndex] = tangentLine.Height;
                tangentLineIndex++;
            }
        }

        private static void TransferBishopCalculationCircle(SlipCircle slipCircle, BishopCalculationCircle bishopCalculationCircle)
        {
            // The X and Z Specified flags follow UseFixedPoint, so fixed point coordinates are
            // written only when the fixed point is in use.
            bishopCalculationCircle.UseFixedPoint = slipCircle.UseFixedPoint;

            bishopCalculationCircle.FixedPointXSpecified = slipCircle.UseFixedPoint;
            bishopCalculationCircle.FixedPointZSpecified = slipCircle.UseFixedPoint;
            // FixedPoint is read only inside this branch, so a circle without a fixed point is
            // never read for coordinates.
            if (slipCircle.UseFixedPoint)
            {
                bishopCalculationCircle.FixedPointX = slipCircle.FixedPoint.XFixed;
                bishopCalculationCircle.FixedPointZ = slipCircle.FixedPoint.ZFixed;
            }

            bishopCalculationCircle.Grid = new CalculationGridType
                                           {
                                               GridXLeft = slipCircle.SlipCircleGrid.GridXLeft,
                                               GridXRight = slipCircle.SlipCircleGrid.GridXRight,
                                               GridZTop = slipCircle.SlipCircleGrid.GridZTop,
                                               GridZBottom = slipCircle.SlipCircleGrid.GridZBottom,
                                               GridXNumber = slipCircle.SlipCircleGrid.GridXNumber,
                                               GridZNumber = slipCircle.SlipCircleGrid.GridZNumber
                                           };

            // Same shape as the Uplift-Van tangent lines: one double per boundary height, in
            // enumeration order.
            bishopCalculationCircle.TangentLines = new double[slipCircle.SlipCircleTangentLine.BoundaryHeights.Count];
            int i = 0;
            foreach (var tangentLine in slipCircle.SlipCircleTangentLine.BoundaryHeights)
            {
                bishopCalculationCircle.TangentLines[i] = tangentLine.Height;
                i++;
            }
        }

        private static void TransferSearchAlgorithm(StabilityModel stabilityModel, StabilityInputType stabilityInputModel)
        {
            // The output algorithm type is derived from the domain algorithm together with the
            // FinalizeWithLevenbergMarquardt flag, and the switch below works on that derived
            // value rather than on the domain enum.
            stabilityInputModel.SearchAlgorithm = ConversionHelper.ConvertToInputType(stabilityModel.SearchAlgorithm, stabilityModel.FinalizeWithLevenbergMarquardt);
            // Each combined type fills both its first-stage options and the Levenberg-Marquardt
            // options. Any value not listed here leaves every option block null.
            switch (stabilityInputModel.SearchAlgorithm)
            {
                case SearchAlgorithmType.GeneticAlgorithm:
                    stabilityInputModel.GeneticAlgorithmOptions = new GeneticAlgorithmOptionsType();
                    TransferGeneticAlgorithm(stabilityModel.GeneticAlgorithmOptions, stabilityInputModel.GeneticAlgorithmOptions);
                    break;
                case SearchAlgorithmType.GeneticAlgorithmFollowedByLevenbergMarquardtAlgorithm:
                    stabilityInputModel.GeneticAlgorithmOptions = new GeneticAlgorithmOptionsType();
                    TransferGeneticAlgorithm(stabilityModel.GeneticAlgorithmOptions, stabilityInputModel.GeneticAlgorithmOptions);
                    stabilityInputModel.LevenbergMarquardtOptions = new LevenbergMarquardtOptionsType();
                    TransferLevenbergMarquardtAlgorithm(stabilityModel.LevenbergMarquardtOptions, stabilityInputModel.LevenbergMarquardtOptions);
                    break;
                case SearchAlgorithmType.BeeSwarm:
                    stabilityInputModel.BeeswarmAlgorithmOptions = new BeeSwarmAlgorithmOptionsType();
                    TransferBeeSwarmAlgorithm(stabilityModel.BeeswarmOptions, stabilityInputModel.BeeswarmAlgorithmOptions);
                    break;
                case SearchAlgorithmType.BeeSwarmFollowedByLevenbergMarquardtAlgorithm:
                    stabilityInputModel.BeeswarmAlgorithmOptions = new BeeSwarmAlgorithmOptionsType();
                    TransferBeeSwarmAlgorithm(stabilityModel.BeeswarmOptions, stabilityInputModel.BeeswarmAlgorithmOptions);
                    stabilityInputModel.LevenbergMarquardtOptions = new LevenbergMarquardtOptionsType();
                    TransferLevenbergMarquardtAlgorithm(stabilityModel.LevenbergMarquardtOptions, stabilityInputModel.LevenbergMarquardtOptions);
                    break;
                case SearchAlgorithmType.LevenbergMarquardtAlgorithm:
                    stabilityInputModel.LevenbergMarquardtOptions = new LevenbergMarquardtOptionsType();
                    TransferLevenbergMarquardtAlgorithm(stabilityModel.LevenbergMarquardtOptions, stabilityInputModel.LevenbergMarquardtOptions);
                    break;
            }
        }

        private static void TransferLevenbergMarquardtAlgorithm(LevenbergMarquardtOptions levenbergMarquardtOptions, LevenbergMarquardtOptionsType levenbergMarquardtOptionsType)
        {
            // Five options are copied one to one, with no Specified flags set.
            levenbergMarquardtOptionsType.DriftGrant = levenbergMarquardtOptions.DriftGrant;
            levenbergMarquardtOptionsType.IterationCount = levenbergMarquardtOptions.IterationCount;
            levenbergMarquardtOptionsType.ParameterCount = levenbergMarquardtOptions.ParameterCount;
            levenbergMarquardtOptionsType.Shift = levenbergMarquardtOptions.Shift;
            levenbergMarquardtOptionsType.VariableCount = levenbergMarquardtOptions.VariableCount;
        }

        private static void TransferBeeSwarmAlgorithm(BeeswarmOptions beeswarmOptions, BeeSwarmAlgorithmOptionsType beeswarmAlgorithmOptionsType)
        {
            // StopAfterNonImprovingGenerations is written as MaximumNonImprovingGenerations; every
            // other option keeps its name.
            beeswarmAlgorithmOptionsType.Delta = beeswarmOptions.Delta;
            beeswarmAlgorithmOptionsType.Beta = beeswarmOptions.Beta;
            beeswarmAlgorithmOptionsType.DifferentialWeight = beeswarmOptions.DifferentialWeight;
            beeswarmAlgorithmOptionsType.CrossOver = beeswarmOptions.CrossOver;
            beeswarmAlgorithmOptionsType.PopulationCount = beeswarmOptions.PopulationCount;
            beeswarmAlgorithmOptionsType.GenerationCount = beeswarmOptions.GenerationCount;
            beeswarmAlgorithmOptionsType.EliteCount = beeswarmOptions.EliteCount;
            beeswarmAlgorithmOptionsType.MaximumNonImprovingGenerations = beeswarmOptions.StopAfterNonImprovingGenerations;
            beeswarmAlgorithmOptionsType.Seed = beeswarmOptions.Seed;
        }

        private static void TransferGeneticAlgorithm(GeneticAlgorithmOptions geneticAlgorithmOptions, GeneticAlgorithmOptionsType geneticAlgorithmOptionsType)
        {
            // All fractions, counts, rates and the seed are copied directly. Only the population
            // initialisation method needs an enum conversion.
            geneticAlgorithmOptionsType.CrossOverDoublePointFraction = geneticAlgorithmOptions.CrossOverDoublePointFraction;
            geneticAlgorithmOptionsType.CrossOverScatterFraction = geneticAlgorithmOptions.CrossOverScatterFraction;
            geneticAlgorithmOptionsType.CrossOverSinglePointFraction = geneticAlgorithmOptions.CrossOverSinglePointFraction;
            geneticAlgorithmOptionsType.EliteCount = geneticAlgorithmOptions.EliteCount;
            geneticAlgorithmOptionsType.GenerationCount = geneticAlgorithmOptions.GenerationCount;
            geneticAlgorithmOptionsType.MutationCreepFraction = geneticAlgorithmOptions.MutationCreepFraction;
            geneticAlgorithmOptionsType.MutationCreepReduction = geneticAlgorithmOptions.MutationCreepReduction;
            geneticAlgorithmOptionsType.MutationInverseFraction = geneticAlgorithmOptions.MutationInverseFraction;
            geneticAlgorithmOptionsType.MutationJumpFraction = geneticAlgorithmOptions.MutationJumpFraction;
            geneticAlgorithmOptionsType.MutationRate = geneticAlgorithmOptions.MutationRate;
            geneticAlgorithmOptionsType.PopulationCount = geneticAlgorithmOptions.PopulationCount;
            geneticAlgorithmOptionsType.Seed = geneticAlgorithmOptions.Seed;
            geneticAlgorithmOptionsType.InitializePopulationMethod = ConversionHelper.ConvertToInputType(
                    geneticAlgorithmOptions.InitializePopulationMethod);
        }

        private static void TransferSoils(IList<Soil> soils, SoilType[] inputSoils, Dictionary<object, int> keyDictionary)
        {
            // Output slot index holds domain soil index, so the soil order is preserved in the
            // XML.
            for (int index = 0; index < soils.Count; index++)
            {
                Soil soil = soils[index];
                // Every soil is keyed here. These keys are what soil surfaces and fixed soil
                // stresses in the construction stages look up later.
                XmlConversionHelper.AddKey(keyDictionary, soil);

                var inputSoil = new SoilType
                                {
                                    Key = keyDictionary[soil],
                                    Name = soil.Name,
                                    AbovePhreaticLevel = soil.AbovePhreaticLevel,
                                    BelowPhreaticLevel = soil.BelowPhreaticLevel,
                                    Dilatancy = soil.Dilatancy,
                                    Cohesion = soil.Cohesion,
                                    FrictionAngle = soil.FrictionAngle,
                                    RatioCuPc = soil.RatioCuPc,
                                    ShearStrengthAbovePhreaticLevelModel = ConversionHelper.ConvertToInputType(soil.ShearStrengthAbovePhreaticLevelModel),
                                    ShearStrengthBelowPhreaticLevelModel = ConversionHelper.ConvertToInputType(soil.ShearStrengthBelowPhreaticLevelModel),
                                    StrengthIncreaseExponent = soil.StrengthIncreaseExponent,
                                    RheologicalCoefficient = soil.RheologicalCoefficient,
                                    RRatio = soil.RRatio,
                                    UseSoilClassification = soil.UseSoilType,
                                    SoilClassification = ConversionHelper.ConvertToInputType(soil.SoilType)
                                };

                // The bond stress, Su and sigma-tau tables are each optional. A null table leaves
                // the matching output array null, and an empty table gives a zero-length array.
                if (soil.BondStressCurve != null)
                {
                    inputSoil.BondStressCurve = new SoilTypeBondstress[soil.BondStressCurve.BondStresses.Count];
                    for (int i = 0; i < soil.BondStressCurve.BondStresses.Count; i++)
                    {
                        inputSoil.BondStressCurve[i] = new SoilTypeBondstress
                        {
                            Sigma = soil.BondStressCurve.BondStresses[i].Sigma,
                            Tau = soil.BondStressCurve.BondStresses[i].Tau
                        };
                    }
                }

                // Each Su table point is written as an effective stress with its Su value, in the
                // table's order.
                if (soil.SuTableCurve != null)
                {
                    inputSoil.SuTable = new SoilTypeSuTablePoint[soil.SuTableCurve.SuTablePoints.Count];
                    for (int i = 0; i < soil.SuTableCurve.SuTablePoints.Count; i++)
                    {
                        inputSoil.SuTable[i] = new SoilTypeSuTablePoint
                        {
                            EffectiveStress = soil.SuTableCurve.SuTablePoints[i].EffectiveStress,
                            Su = soil.SuTableCurve.SuTablePoints[i].Su
                        };
                    }
                }

                // Sigma and Tau pairs are copied in order, the same way as the bond stress curve
                // above.
                if (soil.SigmaTauTable != null)
                {
                    inputSoil.SigmaTauTable = new SoilTypeSigmaTauTablePoint[soil.SigmaTauTable.SigmaTauTablePoints.Count];
                    for (int i = 0; i < soil.SigmaTauTable.SigmaTauTablePoints.Count; i++)
                    {
                        inputSoil.SigmaTauTable[i] = new SoilTypeSigmaTauTablePoint
                        {
                            Sigma = soil.SigmaTauTable.SigmaTauTablePoints[i].Sigma,
                            Tau = soil.SigmaTauTable.SigmaTauTablePoints[i].Tau
                        };
                    }
                }

                // The soil is stored only after all its optional tables are attached, so each slot
                // holds a complete soil.
                inputSoils[index] = inputSoil;
            }
        }
    }
}
