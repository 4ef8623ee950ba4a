/*
 * Converts a finished stability calculation result into the XML output object graph that
 * CreateStabilityOutput returns: a version block, the stability result, and the preprocessing
 * data. CreateStabilityOutput is the single entry point and fills each section in turn through
 * private Transfer methods, each writing into a freshly created output object. The calculation
 * model option drives two switches: one picks which calculated slip planes are written, the other
 * picks which search grid or slip plane set goes into the preprocessing output. Waternet
 * conversion threads one key dictionary through its helpers so that head lines shared by several
 * waternet lines are written once and referenced by integer key. Scalar results near zero are
 * paired with Specified flags so they are marked absent rather than written as zero.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Quarovan.Geo.Common.Geometry;
using Quarovan.Geo.Common.Standard;
using Quarovan.MacroStability.Data;
using Quarovan.MacroStability.Io.XmlOutput;
using ModelOptions = Quarovan.MacroStability.Data.ModelOptions;

namespace Quarovan.MacroStability.XmlConversion
{
    /// <summary>
    /// Stateless mapper: all members are static and write only into the output objects they create
    /// or receive, so concurrent calls on separate models share nothing here.
    /// </summary>
    public class FillXmlOutputFromDomain
    {
        /// <summary>
        /// Builds a new output model from the domain result in a fixed order: version info, then
        /// the stability section, then the preprocessing section. The preprocessing step throws
        /// ArgumentException for an unsupported model option after the stability section is already
        /// filled; the partly built object is then never returned. PreProcessingOutput, LogMessages
        /// and the slip plane data it reads are dereferenced without null checks.
        /// </summary>
        public static FullOutputModelType CreateStabilityOutput(StabilityOutputModel stabilityOutputModel)
        {
            var fullOutputModel = new FullOutputModelType();
            TransferVersionInfo(fullOutputModel);
            TransferStabilityOutput(stabilityOutputModel, fullOutputModel);
            TransferStabilityPreprocessingOutput(stabilityOutputModel, fullOutputModel);
            return fullOutputModel;
        }

        /// <summary>
        /// Replaces any existing PreprocessingOutput with a new one holding the forbidden zone
        /// entry range, then adds the waternet and the model-specific slip plane search data.
        /// </summary>
        private static void TransferStabilityPreprocessingOutput(StabilityOutputModel stabilityOutputModel, FullOutputModelType fullOutputModel)
        {
            fullOutputModel.PreprocessingOutput = new PreprocessingOutputType
            {
                ForbiddenZone = new ForbiddenZonesType
                {
                    XEntryMin = stabilityOutputModel.PreProcessingOutput.XEntryMin,
                    XEntryMax = stabilityOutputModel.PreProcessingOutput.XEntryMax,
                }
            };
            // A missing waternet is allowed; the output Waternet is then left unset rather than
            // created empty.
            if (stabilityOutputModel.PreProcessingOutput.Waternet != null)
            {
                TransferWaternet(stabilityOutputModel.PreProcessingOutput.Waternet,
                    fullOutputModel.PreprocessingOutput);
            }
            // Runs last, and throws for model options that have no slip plane search data.
            TransferSlipPlanes(stabilityOutputModel, fullOutputModel.PreprocessingOutput);
        }

        /// <summary>
        /// Chooses which search definition to write from the model option and leaves the other two
        /// search members unset. Bishop and BishopUplift share the circle grid format.
        /// </summary>
        private static void TransferSlipPlanes(StabilityOutputModel stabilityOutputModel, PreprocessingOutputType preprocessingOutputType)
        {
            switch (stabilityOutputModel.ModelOption)
            {
                case ModelOptions.Bishop:
                case ModelOptions.BishopUplift:
                    preprocessingOutputType.BishopCalculationCircle = new BishopCalculationCircle();
                    TransferBishopCalculationCircle(stabilityOutputModel.PreProcessingOutput.BishopCalculationCircle,
                        preprocessingOutputType.BishopCalculationCircle);
                    break;
                case ModelOptions.UpliftVan:
                    preprocessingOutputType.UpliftVanCalculationGrid = new UpliftVanCalculationGridType();
                    TransferUpliftVanCalculationGrid(stabilityOutputModel.PreProcessingOutput.SlipPlaneUpliftVan,
                        preprocessingOutputType.UpliftVanCalculationGrid);
                    break;
                case ModelOptions.Spencer:
                    preprocessingOutputType.SpencerSlipPlanes = new SpencerSlipPlanesType();
                    TransferSpencerSlipPlanes(stabilityOutputModel.PreProcessingOutput.SpencerSlipPlanes, preprocessingOutputType.SpencerSlipPlanes);
                    break;
                // Any other model option ends the whole conversion with ArgumentException, so
                // adding a model option means adding a case here and in TransferStabilityOutput.
                default:
                    throw new ArgumentException($"Model '{stabilityOutputModel.ModelOption}' is not supported");
            }
        }

        /// <summary>
        /// Writes at most two Spencer slip planes: the first list entry becomes the lower plane,
        /// the second the upper plane, and any further entries are ignored. An empty list leaves
        /// both unset; a single entry leaves UpperSlipPlane unset.
        /// </summary>
        private static void TransferSpencerSlipPlanes(IList<SpencerSlipPlane> spencerSlipPlanes, SpencerSlipPlanesType outputSpencerSlipPlanes)
        {
            if (spencerSlipPlanes.Count > 0)
            {
                // The array is sized from the plane's Count but filled from CalcPoints, so both
                // must describe the same number of points or the loop indexes past CalcPoints.
                outputSpencerSlipPlanes.LowerSlipPlane = new Point2DType[spencerSlipPlanes[0].Count];
                for (var i = 0; i < spencerSlipPlanes[0].Count; i++)
                {
                    outputSpencerSlipPlanes.LowerSlipPlane[i] = new Point2DType
                    {
                        X = spencerSlipPlanes[0].CalcPoints[i].X,
                        Z = spencerSlipPlanes[0].CalcPoints[i].Z,
                    };
                }
                // With exactly one plane, for example, only LowerSlipPlane is filled and the upper
                // one stays null.
                if (spencerSlipPlanes.Count > 1)
                {
                    outputSpencerSlipPlanes.UpperSlipPlane = new Point2DType[spencerSlipPlanes[1].Count];
                    for (var i = 0; i < spencerSlipPlanes[1].Count; i++)
                    {
                        outputSpencerSlipPlanes.UpperSlipPlane[i] = new Point2DType
                        {
                            X = spencerSlipPlanes[1].CalcPoints[i].X,
                            Z = spencerSlipPlanes[1].CalcPoints[i].Z,
                        };
                    }
                }

            }
            
        }

        /// <summary>
        /// Copies the left and right search grids field by field, then flattens the tangent line
        /// boundary heights into a plain array of heights.
        /// </summary>
        private static void TransferUpliftVanCalculationGrid(SlipPlaneUpliftVan slipPlaneUpliftVan, UpliftVanCalculationGridType upliftVanCalculationGrid)
        {
            upliftVanCalculationGrid.LeftGrid = new CalculationGridType
            {
                GridXLeft = slipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft,
                GridXRight = slipPlaneUpliftVan.SlipPlaneLeftGrid.GridXRight,
                GridZTop = slipPlaneUpliftVan.SlipPlaneLeftGrid.GridZTop,
                GridZBottom = slipPlaneUpliftVan.SlipPlaneLeftGrid.GridZBottom,
                GridXNumber = slipPlaneUpliftVan.SlipPlaneLeftGrid.GridXNumber,
                GridZNumber = slipPlaneUpliftVan.SlipPlaneLeftGrid.GridZNumber,
            };
            upliftVanCalculationGrid.RightGrid = new CalculationGridType
            {
                GridXLeft = slipPlaneUpliftVan.SlipPlaneRightGrid.GridXLeft,
                GridXRight = slipPlaneUpliftVan.SlipPlaneRightGrid.GridXRight,
                GridZTop = slipPlaneUpliftVan.SlipPlaneRightGrid.GridZTop,
                GridZBottom = slipPlaneUpliftVan.SlipPlaneRightGrid.GridZBottom,
                GridXNumber = slipPlaneUpliftVan.SlipPlaneRightGrid.GridXNumber,
                GridZNumber = slipPlaneUpliftVan.SlipPlaneRightGrid.GridZNumber,
            };
            // Array length comes from BoundaryHeights.Count and the foreach fills it in
            // enumeration order; for heights of -2.0, -3.5 and -5.0 the result is [-2.0, -3.5,
            // -5.0].
            upliftVanCalculationGrid.TangentLines = new double[slipPlaneUpliftVan.SlipCircleTangentLine.BoundaryHeights.Count];
            var i = 0;
            foreach (var tangentLine in slipPlaneUpliftVan.SlipCircleTangentLine.BoundaryHeights)
            {
                upliftVanCalculationGrid.TangentLines[i] = tangentLine.Height;
                i++;
            }
        }

        /// <summary>
        /// Copies the Bishop search setup: optional fixed point, centre grid and tangent line
        /// heights.
        /// </summary>
        private static void TransferBishopCalculationCircle(SlipCircle slipCircle,
            BishopCalculationCircle bishopCalculationCircle)
        {
            bishopCalculationCircle.UseFixedPoint = slipCircle.UseFixedPoint;
            // Both Specified flags follow UseFixedPoint, so the fixed point coordinates are marked
            // absent whenever the fixed point is not used.
            bishopCalculationCircle.FixedPointXSpecified = slipCircle.UseFixedPoint;
            bishopCalculationCircle.FixedPointZSpecified = slipCircle.UseFixedPoint;
            // FixedPoint is read only inside this branch, so it may be unset when UseFixedPoint is
            // false.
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
                GridZNumber = slipCircle.SlipCircleGrid.GridZNumber,
            };
            // Same flattening as the Uplift-Van grid: one array slot per boundary height, filled
            // in enumeration order.
            bishopCalculationCircle.TangentLines = new double[slipCircle.SlipCircleTangentLine.BoundaryHeights.Count];
            var i = 0;
            foreach (var tangentLine in slipCircle.SlipCircleTangentLine.BoundaryHeights)
            {
                bishopCalculationCircle.TangentLines[i] = tangentLine.Height;
                i++;
            }
        }

        /// <summary>
        /// Builds the output waternet and links each waternet line to its head line by integer key.
        /// The key dictionary is keyed by the domain line object and filled in order: phreatic line
        /// first, then the HeadLineList entries, then any head line first met through a waternet
        /// line.
        /// </summary>
        private static void TransferWaternet(Waternet waternet, PreprocessingOutputType preProcessingOutput)
        {
            // Shared across the phreatic line, head lines and waternet lines of this one waternet;
            // keys are not carried over between calls.
            var keyDictionary = new Dictionary<object, int>();

            // UnitWeightWater is always marked specified, unlike the near-zero checks used for the
            // calculation results.
            var outputWaternet = new WaternetType
            {
                Name = waternet.Name,
                UnitWeightWaterSpecified = true,
                UnitWeightWater = waternet.UnitWeightWater
            };

            // A null or empty phreatic line is skipped entirely, leaving PhreaticLine unset.
            if (waternet.PhreaticLine != null && waternet.PhreaticLine.Count > 0)
            {
                outputWaternet.PhreaticLine = new HeadLineType()
                {
                    WaternetLine = new WaternetLineType(),
                };
                CopyGeometryPointStringToWaternetLine(waternet.PhreaticLine, outputWaternet.PhreaticLine.WaternetLine);
                // Registers the phreatic line before any head lines, so a waternet line whose head
                // line is the phreatic line object finds it already keyed and points at the
                // phreatic line's key instead of adding a head line.
                XmlConversionHelper.AddKey(keyDictionary, waternet.PhreaticLine);
                outputWaternet.PhreaticLine.Key = keyDictionary[waternet.PhreaticLine];
            }

            // Starts from an empty array rather than null, so HeadLines.Length can be read when
            // unlisted head lines are appended further down.
            outputWaternet.HeadLines = new HeadLineType[0];
            if (waternet.HeadLineList != null && waternet.HeadLineList.Count > 0)
            {
                outputWaternet.HeadLines = new HeadLineType[waternet.HeadLineList.Count];
                for (var i = 0; i < waternet.HeadLineList.Count; i++)
                {
                    var headLine = waternet.HeadLineList[i];
                    var outputHeadLine = new HeadLineType();
                    // Each head line in the list gets its key and output line here, keeping the
                    // output order equal to the list order.
                    TransferHeadLine(keyDictionary, headLine, outputHeadLine);
                    outputWaternet.HeadLines[i] = outputHeadLine;
                }
            }

            // With no waternet lines, WaternetLines is left unset rather than set to an empty
            // array.
            if (waternet.WaternetLineList != null && waternet.WaternetLineList.Count > 0)
            {
                outputWaternet.WaternetLines = new WaternetTypeWaternetLine[waternet.WaternetLineList.Count];
                for (var i = 0; i < waternet.WaternetLineList.Count; i++)
                {
                    var waternetLine = waternet.WaternetLineList[i];
                    outputWaternet.WaternetLines[i] = new WaternetTypeWaternetLine();
                    CopyGeometryPointStringToWaternetLine(waternetLine, outputWaternet.WaternetLines[i]);

                    // A waternet line without a head line gets no association and its
                    // AssociatedHeadLineSpecified flag stays false.
                    if (waternetLine.HeadLine != null)
                    {
                        outputWaternet.WaternetLines[i].AssociatedHeadLineSpecified = true;

                        var headLine = waternetLine.HeadLine;
                        // A head line referenced by a waternet line but absent from HeadLineList
                        // and not the phreatic line is converted now and appended, so every
                        // written association key matches a written head line. Later references to
                        // the same object reuse that key.
                        if (!keyDictionary.ContainsKey(headLine))
                        {
                            var outputHeadLine = new HeadLineType();
                            TransferHeadLine(keyDictionary, headLine, outputHeadLine);

                            // Grows the array by one per newly found head line; with two listed
                            // head lines, the first extra one lands at index 2 in an array of
                            // length 3.
                            int size = outputWaternet.HeadLines.Length + 1;
                            var headLines = outputWaternet.HeadLines;
                            Array.Resize(ref headLines, size);
                            headLines[size - 1] = outputHeadLine;
                            // Array.Resize allocates a new array, so the property must be
                            // reassigned with the resized local.
                            outputWaternet.HeadLines = headLines;
                        }

                        // Reads the key registered either from HeadLineList, from the phreatic
                        // line, or by the TransferHeadLine call just above.
                        outputWaternet.WaternetLines[i].AssociatedHeadLine = keyDictionary[headLine];
                    }
                }
            }
            // The output waternet is attached only after all lines are built.
            preProcessingOutput.Waternet = outputWaternet;
        }

        /// <summary>
        /// Registers the domain head line in the key dictionary, copies its name and points, and
        /// stores the resulting key on the output head line.
        /// </summary>
        private static void TransferHeadLine(Dictionary<object, int> keyDictionary,
            GeometryPointString domainHeadLine, HeadLineType outputHeadLine)
        {
            // The lookup two lines below relies on AddKey leaving an entry for this object;
            // otherwise the indexer throws KeyNotFoundException.
            XmlConversionHelper.AddKey(keyDictionary, domainHeadLine);
            outputHeadLine.WaternetLine = new WaternetLineType();
            CopyGeometryPointStringToWaternetLine(domainHeadLine, outputHeadLine.WaternetLine);
            outputHeadLine.Key = keyDictionary[domainHeadLine];
        }

        /// <summary>
        /// Copies the name and every point of a domain line into an output line, mapping X to X and
        /// Z to Z. The output array is sized from Count and filled from Points, so the two must
        /// agree.
        /// </summary>
        private static void CopyGeometryPointStringToWaternetLine(
            GeometryPointString geometryPointString, WaternetLineType outputWaternetLine)
        {
            outputWaternetLine.Name = geometryPointString.Name;

            outputWaternetLine.Points = new Point2DType[geometryPointString.Count];
            for (var i = 0; i < geometryPointString.Count; i++)
            {
                outputWaternetLine.Points[i] = new Point2DType
                {
                    X = geometryPointString.Points[i].X,
                    Z = geometryPointString.Points[i].Z
                };
            }
        }

        /// <summary>
        /// Replaces StabilityOutput with a new object holding the overall result, then adds the
        /// critical sliding curve, the log messages and the calculated slip planes when present.
        /// </summary>
        private static void TransferStabilityOutput(StabilityOutputModel stabilityOutputModel, FullOutputModelType fullOutputModel)
        {
            fullOutputModel.StabilityOutput = new StabilityOutputType
            {
                Succeeded = stabilityOutputModel.Succeeded,
                SafetyFactor = stabilityOutputModel.SafetyFactor,
                ModelOption = ConversionHelper.ConvertToOutputType(stabilityOutputModel.ModelOption),
                ZValue = stabilityOutputModel.ZValue
            };
            // A run without a critical curve leaves MinimumSafetyCurve unset.
            if (stabilityOutputModel.MinimumSlidingCurve != null)
            {
                TransferMinimumSafetyCurve(stabilityOutputModel.MinimumSlidingCurve, fullOutputModel.StabilityOutput);
            }

            // Messages is assigned only when there is at least one log message; LogMessages itself
            // must not be null.
            if (stabilityOutputModel.LogMessages.Count > 0)
            {
                TransferLogMessages(stabilityOutputModel.LogMessages, fullOutputModel.StabilityOutput);
            }

            // Only Bishop, UpliftVan and Spencer write calculated slip planes. There is no default
            // case, so BishopUplift and any other option pass here without error and write none.
            switch (stabilityOutputModel.ModelOption)
            {
                case ModelOptions.Bishop:
                    TransferBishopCalculatedSlipPlanes(stabilityOutputModel.CalculatedSlipPlanes, fullOutputModel.StabilityOutput);
                    break;
                case ModelOptions.UpliftVan:
                    TransferUpliftVanCalculatedSlipPlanes(stabilityOutputModel.CalculatedSlipPlanes, fullOutputModel.StabilityOutput);
                    break;
                case ModelOptions.Spencer:
                    TransferSpencerCalculatedSlipPlanes(stabilityOutputModel.CalculatedSlipPlanes, fullOutputModel.StabilityOutput);
                    break;

            }
        }

        /// <summary>
        /// Writes every Spencer slip plane with its safety factor and point list. Only the first
        /// element's type is checked; each element is then cast, so a list mixing other slip plane
        /// types throws InvalidCastException.
        /// </summary>
        private static void TransferSpencerCalculatedSlipPlanes(List<ICalculatedSlipPlane> calculatedSlipPlanes, StabilityOutputType stabilityOutput)
        {
            if (calculatedSlipPlanes != null && calculatedSlipPlanes.Count > 0)
            {
                // A list whose first element is of another type is skipped and leaves
                // SpencerCalculatedSlipPlanes unset.
                if (calculatedSlipPlanes[0] is SpencerCalculatedSlipPlane)
                {
                    stabilityOutput.SpencerCalculatedSlipPlanes = new SpencerCalculatedSlipPlaneType[calculatedSlipPlanes.Count];
                    int calculatedSlipPlaneIndex = 0;
                    foreach (var iCalculatedSlipPlane in calculatedSlipPlanes)
                    {
                        var calculatedSlipPlane = (SpencerCalculatedSlipPlane)iCalculatedSlipPlane;
                        stabilityOutput.SpencerCalculatedSlipPlanes[calculatedSlipPlaneIndex] = new SpencerCalculatedSlipPlaneType
                        {
                            SlipPlane = new SpencerCalculatedSlipPlaneTypeSlipPlane(),
                            SafetyFactor = calculatedSlipPlane.SafetyFactor
                        };
                        // Sized from the slip plane's Count and filled by enumerating the same
                        // slip plane, so the point order follows its enumeration.
                        stabilityOutput.SpencerCalculatedSlipPlanes[calculatedSlipPlaneIndex].SlipPlane.Points = new Point2DType[calculatedSlipPlane.SlipPlane.Count];

                        int j = 0;
                        foreach (Point2D point in calculatedSlipPlane.SlipPlane)
                        {
                            stabilityOutput.SpencerCalculatedSlipPlanes[calculatedSlipPlaneIndex].SlipPlane.Points[j] = new Point2DType
                            {
                                X = point.X,
                                Z = point.Z
                            };
                            j++;
                        }

                        calculatedSlipPlaneIndex++;
                    }
                }

            }
        }

        /// <summary>
        /// Writes each Uplift-Van slip plane as its left and right circle centres, tangent height
        /// and safety factor. As with Spencer, only the first element's type is tested before every
        /// element is cast.
        /// </summary>
        private static void TransferUpliftVanCalculatedSlipPlanes(List<ICalculatedSlipPlane> calculatedSlipPlanes, StabilityOutputType stabilityOutput)
        {
            if (calculatedSlipPlanes != null && calculatedSlipPlanes.Count > 0)
            {
                if (calculatedSlipPlanes[0] is UpliftVanCalculatedSlipPlane)
                {
                    stabilityOutput.UpliftVanCalculatedSlipPlanes = new UpliftVanCalculatedSlipPlaneType[calculatedSlipPlanes.Count];
                    int calculatedSlipPlaneIndex = 0;
                    foreach (var iCalculatedSlipPlane in calculatedSlipPlanes)
                    {
                        var calculatedSlipPlane = (UpliftVanCalculatedSlipPlane)iCalculatedSlipPlane;
                        stabilityOutput.UpliftVanCalculatedSlipPlanes[calculatedSlipPlaneIndex] =
                            new UpliftVanCalculatedSlipPlaneType
                            {
                                LeftCenter = new Point2DType
                                {
                                    X = calculatedSlipPlane.LeftCenter.X,
                                    Z = calculatedSlipPlane.LeftCenter.Z
                                },
                                RightCenter = new Point2DType
                                {
                                    X = calculatedSlipPlane.RightCenter.X,
                                    Z = calculatedSlipPlane.RightCenter.Z
                                },
                                TangentHeight = calculatedSlipPlane.TangentHeight,
                                SafetyFactor = calculatedSlipPlane.SafetyFactor,
                            };
                        calculatedSlipPlaneIndex++;
                    }
                }

            }
        }

        /// <summary>
        /// Writes each Bishop slip plane as centre, radius and safety factor, in list order. The
        /// type check covers only the first element; the cast covers each one.
        /// </summary>
        private static void TransferBishopCalculatedSlipPlanes(List<ICalculatedSlipPlane> calculatedSlipPlanes, StabilityOutputType stabilityOutput)
        {
            if (calculatedSlipPlanes != null && calculatedSlipPlanes.Count > 0)
            {
                if (calculatedSlipPlanes[0] is BishopCalculatedSlipPlane)
                {
                    stabilityOutput.BishopCalculatedSlipPlanes = new BishopCalculatedSlipPlaneType[calculatedSlipPlanes.Count];
                    int calculatedSlipPlaneIndex = 0;
                    foreach (var iCalculatedSlipPlane in calculatedSlipPlanes)
                    {
                        var calculatedSlipPlane = (BishopCalculatedSlipPlane) iCalculatedSlipPlane;
                        stabilityOutput.BishopCalculatedSlipPlanes[calculatedSlipPlaneIndex] = new BishopCalculatedSlipPlaneType
                        {
                            Center = new Point2DType
                            {
                                X = calculatedSlipPlane.Center.X,
                                Z = calculatedSlipPlane.Center.Z
                            },
                            Radius = calculatedSlipPlane.Radius,
                            SafetyFactor = calculatedSlipPlane.SafetyFactor,
                        };
                        calculatedSlipPlaneIndex++;
                    }
                }

            }
        }

        /// <summary>
        /// Copies messages in list order, converting each message type to its output enumeration.
        /// </summary>
        private static void TransferLogMessages(List<LogMessage> logMessages, StabilityOutputType stabilityOutput)
        {
            stabilityOutput.Messages = new MessagesTypeMessage[logMessages.Count];
            int i = 0;
            foreach (LogMessage logMessage in logMessages)
            {
                stabilityOutput.Messages[i] = new MessagesTypeMessage
                {
                    Message = logMessage.Message,
                    MessageType = ConversionHelper.ConvertToOutputType(logMessage.MessageType),
                };
                i++;
            }
        }

        /// <summary>
        /// Writes the critical sliding curve in the output shape for its domain type: single
        /// circle, dual circle or Spencer plane. Then, for every type, the safety factor and slices
        /// are added.
        /// </summary>
        private static void TransferMinimumSafetyCurve(SlidingCurve domainSlidingCurve,
            StabilityOutputType stabilityOutput)
        {
            // Single circle: each moment is paired with a Specified flag that is true only when
            // AlmostZero reports the value as non-zero, so negligible contributions are marked
            // absent. Driving and resisting moments are always written.
            if (domainSlidingCurve is SlidingCircle slidingCircle)
            {
                stabilityOutput.MinimumSafetyCurve = new SlidingCircleMinimumSafetyCurveType
                {
                    Center = new Point2DType { X = slidingCircle.CircleCenterX, Z = slidingCircle.CircleCenterY },
                    Radius = slidingCircle.Radius,
                    DrivingMoment = slidingCircle.DrivingMoment,
                    ResistingMoment = slidingCircle.ResistingMoment,
                    LoadMomentSpecified = !slidingCircle.LoadMoment.AlmostZero(),
                    LoadMoment = slidingCircle.LoadMoment,
                    EarthquakeMomentSpecified = !slidingCircle.EarthquakeMoment.AlmostZero(),
                    EarthquakeMoment = slidingCircle.EarthquakeMoment,
                    HorizontalEarthquakeMomentSpecified = !slidingCircle.HorizontalEarthquakeMoment.AlmostZero(),
                    HorizontalEarthquakeMoment = slidingCircle.HorizontalEarthquakeMoment,
                    VerticalEarthquakeMomentSpecified = !slidingCircle.VerticalEarthquakeMoment.AlmostZero(),
                    VerticalEarthquakeMoment = slidingCircle.VerticalEarthquakeMoment,
                    FreeWaterEarthquakeMomentSpecified = !slidingCircle.FreeWaterEarthquakeMoment.AlmostZero(),
                    FreeWaterEarthquakeMoment = slidingCircle.FreeWaterEarthquakeMoment,
                    NonIteratedResistingMomentSpecified = !slidingCircle.ResistingMomentUniterated.AlmostZero(),
                    NonIteratedResistingMoment = slidingCircle.ResistingMomentUniterated,
                    SoilMomentSpecified = !slidingCircle.SoilMoment.AlmostZero(),
                    SoilMoment = slidingCircle.SoilMoment,
                    WaterMomentSpecified = !slidingCircle.WaterMoment.AlmostZero(),
                    WaterMoment = slidingCircle.WaterMoment,
                    NailMomentSpecified = !slidingCircle.NailMoment.AlmostZero(),
                    NailMoment = slidingCircle.NailMoment,
                    GeoTextileMomentSpecified = !slidingCircle.GeotextileMoment.AlmostZero(),
                    GeoTextileMoment = slidingCircle.GeotextileMoment
                };

                // Without nails, NailsOutput is left unset; with an empty nail collection it
                // becomes an empty array.
                if (slidingCircle.Nails != null)
                {
                    // The object was created above as the circle type, so this cast cannot fail;
                    // the base-typed property has to be cast back to reach NailsOutput.
                    var minimumSafetyCurve = (SlidingCircleMinimumSafetyCurveType)stabilityOutput.MinimumSafetyCurve;
                    minimumSafetyCurve.NailsOutput = new SlidingCircleMinimumSafetyCurveTypeNail[slidingCircle.Nails.Count];
                    int nailIndex = 0;
                    foreach (NailOutput nailOutput in slidingCircle.Nails)
                    {
                        minimumSafetyCurve.NailsOutput[nailIndex] = new SlidingCircleMinimumSafetyCurveTypeNail
                        {
                            Key = nailOutput.Key,
                            NormalForce = nailOutput.NormalForce,
                            ShearForce = nailOutput.ShearForce,
                            ResistingMoment = nailOutput.ResistingMoment
                        };
                        nailIndex++;
                    }

                }
            }
            else if (domainSlidingCurve is SlidingDualCircle slidingDualCircle)
            {
                // Dual circle: centres, radii and tangent line are always written, while each
                // moment and each iterated or non-iterated force is marked absent when AlmostZero.
                stabilityOutput.MinimumSafetyCurve = new DualSlidingCircleMinimumSafetyCurveType
                {
                    ActiveCircleCenter = new Point2DType
                    {
                        X = slidingDualCircle.ActiveCircle.X,
                        Z = slidingDualCircle.ActiveCircle.Z
                    },
                    PassiveCircleCenter = new Point2DType
                    {
                        X = slidingDualCircle.PassiveCircle.X,
                        Z = slidingDualCircle.PassiveCircle.Z
                    },
                    ActiveCircleRadius = slidingDualCircle.ActiveRadius,
                    PassiveCircleRadius = slidingDualCircle.PassiveRadius,
                    TangentLine = slidingDualCircle.TangentLine,
                    NailMomentSpecified = !slidingDualCircle.NailMoment.AlmostZero(),
                    NailMoment = slidingDualCircle.NailMoment,
                    GeoTextileMomentSpecified = !slidingDualCircle.GeotextileMoment.AlmostZero(),
                    GeoTextileMoment = slidingDualCircle.GeotextileMoment,
                    ResistingPassiveMomentSpecified = !slidingDualCircle.ResistingMomentPassive.AlmostZero(),
                    ResistingPassiveMoment = slidingDualCircle.ResistingMomentPassive,
                    ResistingActiveMomentSpecified = !slidingDualCircle.ResistingMomentActive.AlmostZero(),
                    ResistingActiveMoment = slidingDualCircle.ResistingMomentActive,
                    DrivingPassiveMomentSpecified = !slidingDualCircle.DrivingMomentPassive.AlmostZero(),
                    DrivingPassiveMoment = slidingDualCircle.DrivingMomentPassive,
                    DrivingActiveMomentSpecified = !slidingDualCircle.DrivingMomentActive.AlmostZero(),
                    DrivingActiveMoment = slidingDualCircle.DrivingMomentActive,
                    IteratedPassiveForceSpecified = !slidingDualCircle.PassiveForce.AlmostZero(),
                    IteratedPassiveForce = slidingDualCircle.PassiveForce,
                    IteratedActiveForceSpecified = !slidingDualCircle.ActiveForce.AlmostZero(),
                    IteratedActiveForce = slidingDualCircle.ActiveForce,
                    IteratedHorizontalForceSpecified = !slidingDualCircle.HorizontalForce.AlmostZero(),
                    IteratedHorizontalForce = slidingDualCircle.HorizontalForce,
                    NonIteratedPassiveForceSpecified = !slidingDualCircle.PassiveForce0.AlmostZero(),
                    NonIteratedPassiveForce = slidingDualCircle.PassiveForce0,
                    NonIteratedActiveForceSpecified = !slidingDualCircle.ActiveForce0.AlmostZero(),
                    NonIteratedActiveForce = slidingDualCircle.ActiveForce0,
                    NonIteratedHorizontalForceSpecified = !slidingDualCircle.HorizontalForce0.AlmostZero(),
                    NonIteratedHorizontalForce = slidingDualCircle.HorizontalForce0
                };
                // Same nail handling as the single circle, using the dual circle nail type.
                if (slidingDualCircle.Nails != null)
                {
                    var minimumSafetyCurve = (DualSlidingCircleMinimumSafetyCurveType)stabilityOutput.MinimumSafetyCurve;
                    minimumSafetyCurve.NailsOutput = new DualSlidingCircleMinimumSafetyCurveTypeNail[slidingDualCircle.Nails.Count];
                    int nailIndex = 0;
                    foreach (NailOutput nailOutput in slidingDualCircle.Nails)
                    {
                        minimumSafetyCurve.NailsOutput[nailIndex] = new DualSlidingCircleMinimumSafetyCurveTypeNail
                        {
                            Key = nailOutput.Key,
                            NormalForce = nailOutput.NormalForce,
                            ShearForce = nailOutput.ShearForce,
                            ResistingMoment = nailOutput.ResistingMoment
                        };
                        nailIndex++;
                    }

                }
            }
            else if (domainSlidingCurve is SlidingPlane slidingPlane)
            {
                // Spencer plane: only the plane points are specific to this shape; the rest comes
                // from the common step below.
                stabilityOutput.MinimumSafetyCurve = new SlidingPlaneMinimumSafetyCurveType
                {
                    SpencerSlipPlane = new Point2DType[slidingPlane.SpencerSlipPlane.Count]
                };
                // The points are written through a cast of the base-typed property, in the order
                // the plane enumerates them.
                int i = 0;
                foreach (var spencerSlipPlanePoint in slidingPlane.SpencerSlipPlane)
                {
                    ((SlidingPlaneMinimumSafetyCurveType)stabilityOutput.MinimumSafetyCurve).SpencerSlipPlane[i] = new Point2DType
                    {
                        X = spencerSlipPlanePoint.X,
                        Z = spencerSlipPlanePoint.Z
                    };
                    i++;
                }
            }
            // Runs for every curve and relies on one of the branches above having set
            // MinimumSafetyCurve; a curve of any other type reaches here with it still unset.
            TransferCommonMinimumSafetyCurveItems(domainSlidingCurve, stabilityOutput.MinimumSafetyCurve);
        }

        /// <summary>
        /// Adds what all curve shapes share: the curve safety factor and one output slice per
        /// domain slice, in slice order. Midpoints are computed here rather than copied.
        /// </summary>
        private static void TransferCommonMinimumSafetyCurveItems(SlidingCurve domainSlidingCurve,
            MinimumSafetyCurveBaseType minimumSafetyCurve)
        {
            minimumSafetyCurve.SafetyFactor = domainSlidingCurve.SafetyFactor;
            // The array is sized from Slices.Count and filled by enumeration, so slice order in
            // the output follows the domain collection.
            minimumSafetyCurve.Slices = new MinimumSafetyCurveBaseTypeSlice[domainSlidingCurve.Slices.Count];
            var i = 0;
            foreach (var slice in domainSlidingCurve.Slices)
            {
                minimumSafetyCurve.Slices[i] = new MinimumSafetyCurveBaseTypeSlice
                {
                    Name = slice.Name,
                    BottomLeftPoint = new Point2DType { X = slice.BottomLeftX, Z = slice.BottomLeftZ },
                    BottomRightPoint = new Point2DType { X = slice.BottomRightX, Z = slice.BottomRightZ },
                    TopLeftPoint = new Point2DType { X = slice.TopLeftX, Z = slice.TopLeftZ },
                    TopRightPoint = new Point2DType { X = slice.TopRightX, Z = slice.TopRightZ },
                    MiddleXCoordinateSpecified = true,
                    MiddleXCoordinate = (slice.BottomRightX + slice.BottomLeftX) * 0.5,
                    MiddleZTopCoordinateSpecified = true,
                    MiddleZTopCoordinate = (slice.TopRightZ + slice.TopLeftZ) * 0.5,
                    MiddleZBottomCoordinateSpecified = true,
                    MiddleZBottomCoordinate = (slice.BottomRightZ + slice.BottomLeftZ) * 0.5,
                    Width = slice.Width,
                    ArcLength = slice.ArcLength,
                    TopAngle = slice.TopAngle,
                    BottomAngle = slice.BottomAngle,
                    CohesionInput = slice.CohesionInput,
                    CohesionOutput = slice.CohesionOutput,
                    FrictionAngleInput = slice.PhiInput,
                    FrictionAngleOutput = slice.PhiOutput,
                    SuInputSpecified = !slice.SuInput.AlmostZero(),
                    SuInput = slice.SuInput,
                    SuOutputSpecified = !slice.SuOutput.AlmostZero(),
                    SuOutput = slice.SuOutput,
                    YieldStress = slice.PGrens,
                    OCR = slice.OCR,
                    POP = slice.POP,
                    DegreeOfConsolidationPorePressure = slice.DegreeofConsolidationPorePressure,
                    PorePressureDueToDegreeOfConsolidationLoad = slice.PorePressureDueToDegreeOfConsolidationLoad,
                    DilatancyInput = slice.DilatancyInput,
                    ExternalLoad = slice.ExternalLoad,
                    HydrostaticPorePressure = slice.HydrostaticPorePressure,
                    LeftForce = slice.LeftForce,
                    LeftForceAngle = slice.LeftForceAngle,
                    LeftForceY = slice.LeftForceY,
                    RightForce = slice.RightForce,
                    RightForceAngle = slice.RightForceAngle,
                    RightForceY = slice.RightForceY,
                    LoadStress = slice.LoadStress,
                    NormalStress = slice.NormalStress,
                    PorePressure = slice.PoreOnSurface,
                    HorizontalPorePressure = slice.HPoreOnSurface,
                    VerticalPorePressure = slice.VPoreOnSurface,
                    PiezometricPorePressure = slice.PiezometricPorePressure,
                    EffectiveStress = slice.EffectiveStress,
                    ExcessPorePressure = slice.ExcessPorePressure,
                    ShearStressInput = slice.ShearStressInput,
                    ShearStressOutput = slice.ShearStressOutput,
                    SoilStress = slice.SoilStress,
                    TotalPorePressure = slice.TotalPorePressure,
                    TotalStress = slice.TotalStress,
                    Weight = slice.Weight,
                    HorizontalSoilQuakeStressSpecified = !slice.HorizontalSoilQuakeStress.AlmostZero(),
                    HorizontalSoilQuakeStress = slice.HorizontalSoilQuakeStress,
                    VerticalSoilQuakeStressSpecified = !slice.VerticalSoilQuakeStress.AlmostZero(),
                    VerticalSoilQuakeStress = slice.VerticalSoilQuakeStress,
                    WaterQuakeStressSpecified = !slice.WaterQuakeStress.AlmostZero(),
                    WaterQuakeStress = slice.WaterQuakeStress,
                    StrengthIncreaseExponentSpecified = !slice.StrengthIncreaseExponent.AlmostZero(),
                    StrengthIncreaseExponent = slice.StrengthIncreaseExponent,
                    UpliftFactorSpecified = !slice.UpliftFactor.AlmostZero(),
                    UpliftFactor = slice.UpliftFactor,
                    UpliftReductionFactorSpecified = !slice.UpliftReductionFactor.AlmostZero(),
                    UpliftReductionFactor = slice.UpliftReductionFactor,
                    ShearStrengthModel = ConversionHelper.ConvertToOutputType(slice.ShearStrengthModel),
                    RatioCuPcSpecified = !slice.RatioCuPc.AlmostZero(),
                    RatioCuPc = slice.RatioCuPc,
                    ResultantAngleSpecified = !slice.ResultantAngle.AlmostZero(),
                    ResultantAngle = slice.ResultantAngle,
                    ResultantMomentSpecified = !slice.ResultantMoment.AlmostZero(),
                    ResultantMoment = slice.ResultantMoment,
                    ResultantForceSpecified = !slice.ResultantForce.AlmostZero(),
                    ResultantForce = slice.ResultantForce
                };
                i++;
            }
        }

        /// <summary>
        /// Tags the output with a fixed file version number and the name and version of the
        /// assembly holding this class, read through GetExecutingAssembly, not those of the caller.
        /// </summary>
        private static void TransferVersionInfo(FullOutputModelType outputModelType)
        {
            outputModelType.VersionInfo = new VersionInfoType
            {
                FileVersion = 100,
                AssemblyName = Assembly.GetExecutingAssembly().GetName().Name,
                AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString()
            };
        }
    }
}
