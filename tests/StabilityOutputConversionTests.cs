/*
 * Builds domain stability output models, converts them with
 * FillXmlOutputFromDomain.CreateStabilityOutput, round-trips the result through XmlSerializer and
 * checks the read-back XML types field by field. Each test starts from the shared Model fixture,
 * which holds one slice, Bishop and Uplift-Van preprocessing grids with tangent lines, and three
 * Spencer search planes. The test then varies the model option, sliding curve, calculated slip
 * planes, log messages or waternet and passes the model through Write. The assertions cover which
 * sections each model option writes, when optional values get their Specified flags, how log
 * message types map and how head lines are keyed. Two tests call the conversion directly and
 * expect an ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quarovan.Geo.Common.Geometry;
using Quarovan.Geo.Common.Standard;
using Quarovan.MacroStability.Data;
using Quarovan.MacroStability.Io.XmlOutput;
using Xunit;

namespace Quarovan.MacroStability.XmlConversion.Tests
{
    public class StabilityOutputConversionTests
    {
        /// <summary>
        /// Sets the curve's safety factor to 1.25, the same as the model's, so assertions on either
        /// read 1.25. The slice corners are chosen so its middles work out to x (1+3)/2 = 2, top
        /// (5+6)/2 = 5.5 and bottom (-2-4)/2 = -3. SuOutput is set to 1e-12 so the slice test can
        /// check that a near-zero value is left unspecified.
        /// </summary>
        private static StabilityOutputModel Model(ModelOptions modelOption, SlidingCurve curve)
        {
            curve.SafetyFactor = 1.25;
            curve.Slices.Add(new Slice
            {
                Name = "s1", BottomLeftX = 1, BottomLeftZ = -2, BottomRightX = 3, BottomRightZ = -4,
                TopLeftX = 1, TopLeftZ = 5, TopRightX = 3, TopRightZ = 6, Width = 2, SuInput = 12.5, SuOutput = 1e-12,
                UpliftFactor = 0.8, ShearStrengthModel = ShearStrengthModel.SuCohesiveLevee
            });
            var model = new StabilityOutputModel
            {
                Succeeded = true, SafetyFactor = 1.25, ZValue = 0.5, ModelOption = modelOption, MinimumSlidingCurve = curve
            };
            // PreProcessingOutput is filled in place rather than assigned, so every model carries
            // both Bishop and Uplift-Van settings whatever its model option.
            var preprocessing = model.PreProcessingOutput;
            preprocessing.XEntryMin = 10;
            preprocessing.XEntryMax = 20;
            preprocessing.BishopCalculationCircle = new SlipCircle
            {
                UseFixedPoint = true, FixedPoint = new SlipCircleFixedPoint { XFixed = 7, ZFixed = 8 }
            };
            // The grid and tangent line of the new SlipCircle are used without being assigned
            // here, so the assignments act on the instances the circle already holds.
            preprocessing.BishopCalculationCircle.SlipCircleGrid.GridXNumber = 4;
            preprocessing.BishopCalculationCircle.SlipCircleTangentLine.BoundaryHeights.Add(new TangentLine { Height = -3 });
            preprocessing.SlipPlaneUpliftVan = new SlipPlaneUpliftVan();
            preprocessing.SlipPlaneUpliftVan.SlipPlaneLeftGrid.GridXLeft = 2;
            preprocessing.SlipPlaneUpliftVan.SlipPlaneRightGrid.GridZNumber = 5;
            preprocessing.SlipPlaneUpliftVan.SlipCircleTangentLine.BoundaryHeights.Add(new TangentLine { Height = -1 });
            preprocessing.SlipPlaneUpliftVan.SlipCircleTangentLine.BoundaryHeights.Add(new TangentLine { Height = -2 });
            // Adds three vertical planes at x = 0, 1 and 2, each running from z = 0 to 1. The
            // Spencer test expects only the first two to be written.
            for (var i = 0; i < 3; i++)
            {
                preprocessing.SpencerSlipPlanes.Add(Line<SpencerSlipPlane>(i, 0, i, 1));
            }
            return model;
        }

        /// <summary>
        /// Reads the arguments as x,z pairs, so (0, 1, 5, 2) gives points (0,1) and (5,2). The name
        /// is the type name, and SyncCalcPoints runs only after all points are added.
        /// </summary>
        private static T Line<T>(params double[] xz) where T : GeometryPointString, new()
        {
            var line = new T { Name = typeof(T).Name };
            for (var i = 0; i < xz.Length; i += 2)
            {
                line.Points.Add(new GeometryPoint { X = xz[i], Z = xz[i + 1] });
            }
            line.SyncCalcPoints();
            return line;
        }

        /// <summary>
        /// Returns the deserialized copy rather than the object CreateStabilityOutput built.
        /// Assertions therefore see only what survives XML serialization, such as lists left null
        /// when nothing was written.
        /// </summary>
        private static FullOutputModelType Write(StabilityOutputModel model)
        {
            var serializer = new XmlSerializer(typeof(FullOutputModelType));
            var writer = new StringWriter();
            serializer.Serialize(writer, FillXmlOutputFromDomain.CreateStabilityOutput(model));
            return (FullOutputModelType) serializer.Deserialize(new StringReader(writer.ToString()));
        }

        [Fact]
        public void BishopOutputWritesAndReadsBack()
        {
            var model = Model(ModelOptions.Bishop, new SlidingCircle
            {
                CircleCenterX = 2, CircleCenterY = 9, Radius = 6, DrivingMoment = 30, LoadMoment = 40,
                Nails = new List<NailOutput> { new NailOutput { Key = 3, NormalForce = 5 } }
            });
            model.LogMessages.Add(new LogMessage { Message = "e", MessageType = LogMessageType.Error });
            model.LogMessages.Add(new LogMessage { Message = "f", MessageType = LogMessageType.Fatal });
            model.LogMessages.Add(new LogMessage { Message = "m", MessageType = LogMessageType.Message });
            model.CalculatedSlipPlanes.Add(new BishopCalculatedSlipPlane { Center = new Point2D { X = 1, Z = 2 }, Radius = 3, SafetyFactor = 1.1 });

            var output = Write(model);

            // The converter stamps file version 100 and the name of its own assembly.
            Assert.Equal(100, output.VersionInfo.FileVersion);
            Assert.Equal(typeof(FillXmlOutputFromDomain).Assembly.GetName().Name, output.VersionInfo.AssemblyName);
            var result = output.StabilityOutput;
            // Tuple equality compares several converted values in one assertion.
            Assert.Equal((true, 1.25, 0.5, StabilityModelOption.Bishop), (result.Succeeded, result.SafetyFactor, result.ZValue, result.ModelOption));
            var curve = Assert.IsType<SlidingCircleMinimumSafetyCurveType>(result.MinimumSafetyCurve);
            Assert.Equal((2.0, 9.0, 6.0, 30.0, 1.25), (curve.Center.X, curve.Center.Z, curve.Radius, curve.DrivingMoment, curve.SafetyFactor));
            // LoadMoment was set to 40 and is flagged as specified. SoilMoment was never set and
            // stays unspecified.
            Assert.True(curve.LoadMomentSpecified);
            Assert.Equal(40, curve.LoadMoment);
            Assert.False(curve.SoilMomentSpecified);
            var nail = Assert.Single(curve.NailsOutput);
            Assert.Equal((3, 5.0), (nail.Key, nail.NormalForce));
            // Checks that messages keep their order and that types map as Error to Info, Fatal to
            // Error and Message to Debug.
            Assert.Equal(new[] { "e Info", "f Error", "m Debug" }, result.Messages.Select(m => $"{m.Message} {m.MessageType}"));
            var plane = Assert.Single(result.BishopCalculatedSlipPlanes);
            Assert.Equal((1.0, 2.0, 3.0, 1.1), (plane.Center.X, plane.Center.Z, plane.Radius, plane.SafetyFactor));
            var preprocessing = output.PreprocessingOutput;
            Assert.Equal((10.0, 20.0), (preprocessing.ForbiddenZone.XEntryMin, preprocessing.ForbiddenZone.XEntryMax));
            var circle = preprocessing.BishopCalculationCircle;
            Assert.True(circle.UseFixedPoint && circle.FixedPointXSpecified && circle.FixedPointZSpecified);
            Assert.Equal((7.0, 8.0, 4), (circle.FixedPointX, circle.FixedPointZ, circle.Grid.GridXNumber));
            // Only the Bishop circle's single tangent height of -3 is written.
            Assert.Equal(new[] { -3.0 }, circle.TangentLines);
            // The fixture filled the Uplift-Van grid and the Spencer planes, but a Bishop model
            // writes neither. The waternet is absent because it was never set.
            Assert.Null(preprocessing.UpliftVanCalculationGrid);
            Assert.Null(preprocessing.SpencerSlipPlanes);
            Assert.Null(preprocessing.Waternet);
        }

        [Fact]
        public void SliceMiddlesComeFromCornersAndOptionalValuesOnlyWhenNotAlmostZero()
        {
            // The curve is an empty SlidingCircle, so the only slice comes from the fixture.
            var slice = Write(Model(ModelOptions.Bishop, new SlidingCircle())).StabilityOutput.MinimumSafetyCurve.Slices.Single();

            Assert.Equal(("s1", 3.0, 6.0), (slice.Name, slice.BottomRightPoint.X, slice.TopRightPoint.Z));
            // The middle coordinates are derived from the slice corners and are always marked as
            // specified.
            Assert.True(slice.MiddleXCoordinateSpecified && slice.MiddleZTopCoordinateSpecified && slice.MiddleZBottomCoordinateSpecified);
            Assert.Equal((2.0, 5.5, -3.0), (slice.MiddleXCoordinate, slice.MiddleZTopCoordinate, slice.MiddleZBottomCoordinate));
            Assert.True(slice.SuInputSpecified && slice.UpliftFactorSpecified);
            Assert.Equal((12.5, 0.8, 2.0), (slice.SuInput, slice.UpliftFactor, slice.Width));
            // SuOutput of 1e-12 counts as almost zero and is left unspecified. RatioCuPc and
            // ResultantForce are never set by the fixture.
            Assert.False(slice.SuOutputSpecified || slice.RatioCuPcSpecified || slice.ResultantForceSpecified);
            // SuCohesiveLevee is written as the su shear strength model.
            Assert.Equal(ShearStrengthModelType.su, slice.ShearStrengthModel);
        }

        [Fact]
        public void UpliftVanWritesDualCircleCalculatedSlipPlanesAndGrids()
        {
            // Nails is an empty list, so NailsOutput is written empty rather than left out, which
            // Assert.Empty requires.
            var model = Model(ModelOptions.UpliftVan, new SlidingDualCircle
            {
                ActiveCircle = new Point2D { X = 1, Z = 2 }, PassiveCircle = new Point2D { X = 3, Z = 4 },
                ActiveRadius = 5, PassiveRadius = 6, TangentLine = -7, PassiveForce = 8, Nails = new List<NailOutput>()
            });
            model.CalculatedSlipPlanes.Add(new UpliftVanCalculatedSlipPlane
            {
                LeftCenter = new Point2D { X = 1 }, RightCenter = new Point2D { Z = 2 }, TangentHeight = -3, SafetyFactor = 0.9
            });

            var output = Write(model);

            Assert.Equal(StabilityModelOption.UpliftVan, output.StabilityOutput.ModelOption);
            var curve = Assert.IsType<DualSlidingCircleMinimumSafetyCurveType>(output.StabilityOutput.MinimumSafetyCurve);
            Assert.Equal((1.0, 2.0, 3.0, 4.0), (curve.ActiveCircleCenter.X, curve.ActiveCircleCenter.Z, curve.PassiveCircleCenter.X, curve.PassiveCircleCenter.Z));
            Assert.Equal((5.0, 6.0, -7.0, 1.25), (curve.ActiveCircleRadius, curve.PassiveCircleRadius, curve.TangentLine, curve.SafetyFactor));
            // PassiveForce of 8 is flagged as specified. The active force and nail moment, never
            // set, stay unspecified.
            Assert.True(curve.IteratedPassiveForceSpecified);
            Assert.Equal(8, curve.IteratedPassiveForce);
            Assert.False(curve.IteratedActiveForceSpecified || curve.NailMomentSpecified);
            Assert.Empty(curve.NailsOutput);
            Assert.Single(curve.Slices);
            var plane = Assert.Single(output.StabilityOutput.UpliftVanCalculatedSlipPlanes);
            Assert.Equal((1.0, 2.0, -3.0, 0.9), (plane.LeftCenter.X, plane.RightCenter.Z, plane.TangentHeight, plane.SafetyFactor));
            // No log messages were added, so the Messages list is not written at all.
            Assert.Null(output.StabilityOutput.Messages);
            var grid = output.PreprocessingOutput.UpliftVanCalculationGrid;
            Assert.Equal((2.0, 5), (grid.LeftGrid.GridXLeft, grid.RightGrid.GridZNumber));
            // Tangent heights keep the order in which they were added.
            Assert.Equal(new[] { -1.0, -2.0 }, grid.TangentLines);
            Assert.Null(output.PreprocessingOutput.BishopCalculationCircle);
        }

        [Fact]
        public void SpencerWritesPlaneCalculatedSlipPlanesAndTheFirstTwoSearchPlanes()
        {
            // The minimum curve for Spencer is a plane given by its points, here (1,2) and (3,4).
            var plane = new SlidingPlane();
            plane.SpencerSlipPlane.Add(new Point2D { X = 1, Z = 2 });
            plane.SpencerSlipPlane.Add(new Point2D { X = 3, Z = 4 });
            var model = Model(ModelOptions.Spencer, plane);
            var calculated = new SpencerCalculatedSlipPlane { SafetyFactor = 1.4 };
            calculated.SlipPlane.Add(new Point2D { X = 5, Z = 6 });
            model.CalculatedSlipPlanes.Add(calculated);

            var output = Write(model);

            Assert.Equal(StabilityModelOption.Spencer, output.StabilityOutput.ModelOption);
            var curve = Assert.IsType<SlidingPlaneMinimumSafetyCurveType>(output.StabilityOutput.MinimumSafetyCurve);
            Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0 }, curve.SpencerSlipPlane.SelectMany(p => new[] { p.X, p.Z }));
            var written = Assert.Single(output.StabilityOutput.SpencerCalculatedSlipPlanes);
            Assert.Equal(1.4, written.SafetyFactor);
            Assert.Equal((5.0, 6.0), (written.SlipPlane.Points.Single().X, written.SlipPlane.Points.Single().Z));
            var searchPlanes = output.PreprocessingOutput.SpencerSlipPlanes;
            // The lower search plane is the fixture's first plane, (0,0) to (0,1). The upper is
            // its second, (1,0) to (1,1). The third plane at x = 2 is not written.
            Assert.Equal(new[] { 0.0, 0.0, 0.0, 1.0 }, searchPlanes.LowerSlipPlane.SelectMany(p => new[] { p.X, p.Z }));
            Assert.Equal(new[] { 1.0, 0.0, 1.0, 1.0 }, searchPlanes.UpperSlipPlane.SelectMany(p => new[] { p.X, p.Z }));
        }

        [Fact]
        public void BishopUpliftWritesTheBishopCircleButNoCalculatedSlipPlanes()
        {
            // BishopUplift is written as BishopUpliftVan and still uses a circle for the minimum
            // curve. The Bishop calculated plane added below is dropped, while the Bishop circle
            // with tangent -3 is still written.
            var model = Model(ModelOptions.BishopUplift, new SlidingCircle());
            model.CalculatedSlipPlanes.Add(new BishopCalculatedSlipPlane { Center = new Point2D() });

            var output = Write(model);

            Assert.Equal(StabilityModelOption.BishopUpliftVan, output.StabilityOutput.ModelOption);
            Assert.IsType<SlidingCircleMinimumSafetyCurveType>(output.StabilityOutput.MinimumSafetyCurve);
            Assert.Null(output.StabilityOutput.BishopCalculatedSlipPlanes);
            Assert.Equal(new[] { -3.0 }, output.PreprocessingOutput.BishopCalculationCircle.TangentLines);
        }

        [Fact]
        public void CalculatedSlipPlanesOfAnotherTypeWriteNone()
        {
            // An Uplift-Van calculated plane inside a Spencer model fills neither list and does
            // not throw.
            var model = Model(ModelOptions.Spencer, new SlidingPlane());
            model.CalculatedSlipPlanes.Add(new UpliftVanCalculatedSlipPlane());

            var result = Write(model).StabilityOutput;

            Assert.Null(result.SpencerCalculatedSlipPlanes);
            Assert.Null(result.UpliftVanCalculatedSlipPlanes);
        }

        [Fact]
        public void ModelOptionWithoutSlipPlaneOutputThrows()
        {
            // Fellenius has no slip plane output and is rejected before any XML is produced.
            Assert.Throws<ArgumentException>(() => FillXmlOutputFromDomain.CreateStabilityOutput(Model(ModelOptions.Fellenius, new SlidingCircle())));
        }

        [Fact]
        public void WarningLogMessageIsRefused()
        {
            var model = Model(ModelOptions.Bishop, new SlidingCircle());
            // A Warning message makes the conversion throw, while Error, Fatal and Message types
            // convert.
            model.LogMessages.Add(new LogMessage { Message = "w", MessageType = LogMessageType.Warning });

            Assert.Throws<ArgumentException>(() => FillXmlOutputFromDomain.CreateStabilityOutput(model));
        }

        [Fact]
        public void WaternetKeysHeadLinesOnceAndAddsUnlistedHeadLinesOnce()
        {
            var model = Model(ModelOptions.Bishop, new SlidingCircle());
            // The phreatic line gets key 1. Head lines in HeadLineList come next, so the listed
            // line gets key 2.
            var waternet = new Waternet { Name = "net", UnitWeightWater = 10, PhreaticLine = Line<HeadLine>(0, 1, 5, 2) };
            var listed = Line<HeadLine>(0, 3);
            var unlisted = Line<HeadLine>(0, 4);
            waternet.HeadLineList.Add(listed);
            // The loop gives the waternet lines one reference to the listed head line, two to the
            // same unlisted one and one null reference.
            foreach (var headLine in new[] { listed, unlisted, unlisted, null })
            {
                var line = Line<WaternetLine>(1, -1);
                line.HeadLine = headLine;
                waternet.WaternetLineList.Add(line);
            }
            model.PreProcessingOutput.Waternet = waternet;

            var written = Write(model).PreprocessingOutput.Waternet;

            Assert.Equal(("net", 10.0, 1), (written.Name, written.UnitWeightWater, written.PhreaticLine.Key));
            Assert.Equal(new[] { 0.0, 1.0, 5.0, 2.0 }, written.PhreaticLine.WaternetLine.Points.SelectMany(p => new[] { p.X, p.Z }));
            // The unlisted head line is appended once with key 3, even though two waternet lines
            // refer to it. Its z of 4 shows it is that line.
            Assert.Equal(new[] { 2, 3 }, written.HeadLines.Select(h => h.Key));
            Assert.Equal(4.0, written.HeadLines[1].WaternetLine.Points.Single().Z);
            // Waternet lines refer to head lines by key, which gives 2, 3, 3 for the first three.
            Assert.Equal(new[] { 2, 3, 3 }, written.WaternetLines.Take(3).Select(l => l.AssociatedHeadLine));
            Assert.True(written.WaternetLines.Take(3).All(l => l.AssociatedHeadLineSpecified));
            // The line with no head line has no associated key but still keeps its own point
            // (1,-1).
            Assert.False(written.WaternetLines[3].AssociatedHeadLineSpecified);
            Assert.Equal((1.0, -1.0), (written.WaternetLines[3].Points.Single().X, written.WaternetLines[3].Points.Single().Z));
        }
    }
}
