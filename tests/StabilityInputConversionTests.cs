/*
 * Checks conversion between the XML input model and the kernel domain model in both directions.
 * One XML text, read with XmlSerializer, supplies a complete two-stage input, and Input makes the
 * second stage share objects from the first. CreateKernelModel builds a KernelModel from the XML
 * types, and CreateStabilityInput writes one back. The tests cover reading field by field,
 * text-identical round trips for several model options and search algorithms, and object identity
 * for shared keys. They also cover refusal of unsupported input, skipping of near-full
 * consolidation and one-point curves, and writing a head line reachable only through a waternet
 * line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quarovan.Geo.Common.Geometry;
using Quarovan.MacroStability.Data;
using Quarovan.MacroStability.Io.XmlInput;
using Quarovan.MacroStability.Preprocessing;
using Quarovan.SearchAlgorithms;
using Xunit;
using StressValueType = Quarovan.Geo.Common.Geometry.StressValueType;

namespace Quarovan.MacroStability.XmlConversion.Tests
{
    public class StabilityInputConversionTests
    {
        /// <summary>
        /// One serializer for FullInputModelType serves both Read and Write.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(FullInputModelType));

        // Keys are numbered as the writer numbers them, and every value the writer always writes
        // is present, so reading and writing this input gives it back unchanged.
        private const string xml = """
<FullInputModelType>
<VersionInfo><FileVersion>7</FileVersion><AssemblyName>Maker</AssemblyName><AssemblyVersion>2.1</AssemblyVersion></VersionInfo>
<StabilityModel>
<ModelOption>Bishop</ModelOption>
<Soils>
<SoilType><Key>1</Key><Name>Clay</Name><AbovePhreaticLevel>14</AbovePhreaticLevel><BelowPhreaticLevel>15</BelowPhreaticLevel><Dilatancy>0.1</Dilatancy><Cohesion>2</Cohesion><FrictionAngle>25</FrictionAngle><RatioCuPc>0.22</RatioCuPc><StrengthIncreaseExponent>0.8</StrengthIncreaseExponent><RheologicalCoefficient>0.3</RheologicalCoefficient><RRatio>1.4</RRatio>
<ShearStrengthAbovePhreaticLevelModel>su</ShearStrengthAbovePhreaticLevelModel><ShearStrengthBelowPhreaticLevelModel>sHANSEP</ShearStrengthBelowPhreaticLevelModel><UseSoilClassification>true</UseSoilClassification><SoilClassification>Peat</SoilClassification>
<BondStressCurve><SoilTypeBondstress><Sigma>1</Sigma><Tau>2</Tau></SoilTypeBondstress></BondStressCurve>
<SuTable><SoilTypeSuTablePoint><EffectiveStress>10</EffectiveStress><Su>3</Su></SoilTypeSuTablePoint><SoilTypeSuTablePoint><EffectiveStress>20</EffectiveStress><Su>5</Su></SoilTypeSuTablePoint></SuTable>
<SigmaTauTable><SoilTypeSigmaTauTablePoint><Sigma>4</Sigma><Tau>6</Tau></SoilTypeSigmaTauTablePoint></SigmaTauTable></SoilType>
<SoilType><Key>2</Key><Name>Sand</Name><AbovePhreaticLevel>17</AbovePhreaticLevel><BelowPhreaticLevel>19</BelowPhreaticLevel><FrictionAngle>30</FrictionAngle><BondStressCurve/><SuTable/><SigmaTauTable/></SoilType>
</Soils>
<SearchAlgorithm>GeneticAlgorithmFollowedByLevenbergMarquardtAlgorithm</SearchAlgorithm>
<GeneticAlgorithmOptions><CrossOverDoublePointFraction>0.1</CrossOverDoublePointFraction><CrossOverScatterFraction>0.2</CrossOverScatterFraction><CrossOverSinglePointFraction>0.3</CrossOverSinglePointFraction><MutationCreepFraction>0.4</MutationCreepFraction><MutationCreepReduction>0.5</MutationCreepReduction>
<MutationInverseFraction>0.6</MutationInverseFraction><MutationJumpFraction>0.7</MutationJumpFraction><MutationRate>0.8</MutationRate><EliteCount>2</EliteCount><GenerationCount>30</GenerationCount><PopulationCount>40</PopulationCount><Seed>5</Seed><InitializePopulationMethod>Balanced</InitializePopulationMethod></GeneticAlgorithmOptions>
<BeeswarmAlgorithmOptions><Delta>0.15</Delta><Beta>0.25</Beta><DifferentialWeight>0.35</DifferentialWeight><CrossOver>0.45</CrossOver><PopulationCount>6</PopulationCount><GenerationCount>7</GenerationCount><EliteCount>8</EliteCount><MaximumNonImprovingGenerations>9</MaximumNonImprovingGenerations><Seed>10</Seed></BeeswarmAlgorithmOptions>
<LevenbergMarquardtOptions><DriftGrant>0.01</DriftGrant><Shift>0.02</Shift><IterationCount>11</IterationCount><ParameterCount>12</ParameterCount><VariableCount>13</VariableCount></LevenbergMarquardtOptions>
<BishopCalculationCircle><UseFixedPoint>true</UseFixedPoint><FixedPointX>3</FixedPointX><FixedPointZ>4</FixedPointZ>
<Grid><GridXLeft>1</GridXLeft><GridXRight>9</GridXRight><GridZTop>8</GridZTop><GridZBottom>2</GridZBottom><GridXNumber>10</GridXNumber><GridZNumber>11</GridZNumber></Grid>
<TangentLines><double>-1</double><double>-2</double><double>-3</double></TangentLines></BishopCalculationCircle>
<UpliftVanCalculationGrid>
<LeftGrid><GridXLeft>1.1</GridXLeft><GridXRight>2.1</GridXRight><GridZTop>3.1</GridZTop><GridZBottom>0.1</GridZBottom><GridXNumber>4</GridXNumber><GridZNumber>5</GridZNumber></LeftGrid>
<RightGrid><GridXLeft>6.1</GridXLeft><GridXRight>7.1</GridXRight><GridZTop>2.2</GridZTop><GridZBottom>0.2</GridZBottom><GridXNumber>6</GridXNumber><GridZNumber>7</GridZNumber></RightGrid>
<TangentLines><double>-1.5</double><double>-2.5</double></TangentLines></UpliftVanCalculationGrid>
<SpencerSlipPlanes>
<LowerSlipPlane><Point2DType><X>0</X><Z>-1</Z></Point2DType><Point2DType><X>10</X><Z>-2</Z></Point2DType></LowerSlipPlane>
<UpperSlipPlane><Point2DType><X>0.5</X><Z>1</Z></Point2DType><Point2DType><X>9</X><Z>0.5</Z></Point2DType></UpperSlipPlane></SpencerSlipPlanes>
<SlipPlaneConstraints><SlipPlaneMinLength>2</SlipPlaneMinLength><SlipPlaneMinDepth>1</SlipPlaneMinDepth><XEntryMin>0.5</XEntryMin><XEntryMax>3</XEntryMax><XExitMin>6</XExitMin><XExitMax>9.5</XExitMax></SlipPlaneConstraints>
<ConstructionStages>
<ConstructionStageInputType>
<SoilProfile><Geometry>
<Points><PointType><Key>3</Key><X>0</X><Z>-5</Z></PointType><PointType><Key>4</Key><X>10</X><Z>-5</Z></PointType><PointType><Key>5</Key><X>10</X><Z>0</Z></PointType>
<PointType><Key>6</Key><X>0</X><Z>0</Z></PointType><PointType><Key>7</Key><X>10</X><Z>2</Z></PointType><PointType><Key>8</Key><X>0</X><Z>2</Z></PointType></Points>
<Curves><CurveType><Key>9</Key><HeadPoint>3</HeadPoint><EndPoint>4</EndPoint></CurveType><CurveType><Key>10</Key><HeadPoint>4</HeadPoint><EndPoint>5</EndPoint></CurveType>
<CurveType><Key>11</Key><HeadPoint>5</HeadPoint><EndPoint>6</EndPoint></CurveType><CurveType><Key>12</Key><HeadPoint>6</HeadPoint><EndPoint>3</EndPoint></CurveType>
<CurveType><Key>13</Key><HeadPoint>5</HeadPoint><EndPoint>7</EndPoint></CurveType><CurveType><Key>14</Key><HeadPoint>7</HeadPoint><EndPoint>8</EndPoint></CurveType>
<CurveType><Key>15</Key><HeadPoint>8</HeadPoint><EndPoint>6</EndPoint></CurveType></Curves>
<Loops><LoopType><Key>16</Key><Curves><LoopTypeCurve><Curve>9</Curve></LoopTypeCurve><LoopTypeCurve><Curve>10</Curve></LoopTypeCurve><LoopTypeCurve><Curve>11</Curve></LoopTypeCurve><LoopTypeCurve><Curve>12</Curve></LoopTypeCurve></Curves></LoopType>
<LoopType><Key>17</Key><Curves><LoopTypeCurve><Curve>11</Curve></LoopTypeCurve><LoopTypeCurve><Curve>13</Curve></LoopTypeCurve><LoopTypeCurve><Curve>14</Curve></LoopTypeCurve><LoopTypeCurve><Curve>15</Curve></LoopTypeCurve></Curves></LoopType></Loops>
<GeometrySurfaces><GeometrySurfaceType><Key>18</Key><OuterLoop>16</OuterLoop><InnerLoops/></GeometrySurfaceType><GeometrySurfaceType><Key>19</Key><OuterLoop>17</OuterLoop><InnerLoops/></GeometrySurfaceType></GeometrySurfaces>
<Left>0</Left><Right>10</Right><Bottom>-5</Bottom></Geometry>
<SoilSurfaces><SoilSurfaceType><Key>20</Key><GeometrySurface>18</GeometrySurface><Soil>2</Soil><Name>Bottom</Name><IsAquifer>true</IsAquifer><WaterPressureInterpolationModel>Linear</WaterPressureInterpolationModel></SoilSurfaceType>
<SoilSurfaceType><Key>21</Key><GeometrySurface>19</GeometrySurface><Soil>1</Soil><Name>Top</Name><IsAquifer>false</IsAquifer></SoilSurfaceType></SoilSurfaces></SoilProfile>
<Earthquake><Key>22</Key><FreeWaterFactor>0.3</FreeWaterFactor><HorizontalFactor>0.1</HorizontalFactor><VerticalFactor>0.2</VerticalFactor></Earthquake>
<LineLoads><LineLoadType><Name>LL</Name><XCentre>4</XCentre><YCentre>2</YCentre><Force>50</Force><DirectionAngle>80</DirectionAngle><DistributionAngle>30</DistributionAngle></LineLoadType></LineLoads>
<UniformLoads><UniformLoadType><Key>23</Key><Name>UL</Name><XStart>6</XStart><XEnd>8</XEnd><Pressure>13</Pressure><DistributionAngle>20</DistributionAngle></UniformLoadType></UniformLoads>
<TreesOnSlope><TreeOnSlopeType><Name>Oak</Name><X>7</X><Z>2</Z><WidthOfRootZone>3</WidthOfRootZone><WindForce>9</WindForce><AngleOfDistribution>45</AngleOfDistribution></TreeOnSlopeType></TreesOnSlope>
<ForbiddenLines><ForbiddenLinesTypeForbiddenLine><StartPoint><X>1</X><Z>-1</Z></StartPoint><EndPoint><X>2</X><Z>-3</Z></EndPoint></ForbiddenLinesTypeForbiddenLine></ForbiddenLines>
<Geotextiles><GeotextileType><BeginPoint><X>3</X><Z>-0.5</Z></BeginPoint><EndPoint><X>9</X><Z>-0.5</Z></EndPoint><LengthOfReductionZone>0.4</LengthOfReductionZone><EffectiveTensileStrength>120</EffectiveTensileStrength></GeotextileType></Geotextiles>
<Nails><ConstructionStageInputTypeNail><Key>90</Key><Name>N1</Name><X>2</X><Z>-1</Z><HorizontalSpacing>1.5</HorizontalSpacing><Length>6</Length><DiameterNail>0.03</DiameterNail><DiameterGrout>0.1</DiameterGrout><CriticalAngle>12</CriticalAngle>
<MaxPullForce>150</MaxPullForce><PlasticMoment>4.5</PlasticMoment><BendingStiffness>120</BendingStiffness><Direction>15</Direction><UseFacing>true</UseFacing><UseLateralStress>true</UseLateralStress><UseShearStress>true</UseShearStress>
<LateralStressCurve><ShearStresses><ShearStressType><AverageStress>3</AverageStress><Distance>0.2</Distance></ShearStressType></ShearStresses></LateralStressCurve>
<ShearStressCurve><ShearStresses><ShearStressType><AverageStress>4</AverageStress><Distance>0.4</Distance></ShearStressType></ShearStresses></ShearStressCurve></ConstructionStageInputTypeNail></Nails>
<YieldStressField><InterpolationType>YieldStress</InterpolationType><YieldStressLines><YieldStressLineType>
<LinePoints><Point2DType><X>0</X><Z>-1</Z></Point2DType><Point2DType><X>10</X><Z>-1.5</Z></Point2DType></LinePoints>
<StressPoints><YieldStressPointType><Key>24</Key><X>5</X><Z>-1.2</Z><Value>33</Value><AboveLine>true</AboveLine><BelowLine>false</BelowLine></YieldStressPointType></StressPoints>
<Priority>LinesShouldNotIntersect</Priority></YieldStressLineType></YieldStressLines></YieldStressField>
<PreconsolidationStresses><PreconsolidationStressType><Point><X>4</X><Z>-2</Z></Point><StressValue>55</StressValue></PreconsolidationStressType></PreconsolidationStresses>
<WaterDefinition>UsePiezometricLevels</WaterDefinition>
<Waternet><Name>WN1</Name><UnitWeightWater>9.9</UnitWeightWater>
<PhreaticLine><Key>25</Key><WaternetLine><Name>PL</Name><Points><Point2DType><X>0</X><Z>1</Z></Point2DType><Point2DType><X>10</X><Z>-1</Z></Point2DType></Points></WaternetLine></PhreaticLine>
<HeadLines><HeadLineType><Key>26</Key><WaternetLine><Name>HL</Name><Points><Point2DType><X>0</X><Z>-2</Z></Point2DType><Point2DType><X>10</X><Z>-2.5</Z></Point2DType></Points></WaternetLine></HeadLineType></HeadLines>
<WaternetLines><WaternetTypeWaternetLine><Name>WL1</Name><Points><Point2DType><X>0</X><Z>-3</Z></Point2DType><Point2DType><X>10</X><Z>-3</Z></Point2DType></Points><AssociatedHeadLine>26</AssociatedHeadLine></WaternetTypeWaternetLine>
<WaternetTypeWaternetLine><Name>WL2</Name><Points><Point2DType><X>0</X><Z>0</Z></Point2DType><Point2DType><X>10</X><Z>0</Z></Point2DType></Points><AssociatedHeadLine>25</AssociatedHeadLine></WaternetTypeWaternetLine></WaternetLines></Waternet>
<WaterMesh><UnitWeightWater>10</UnitWeightWater>
<MeshPoints><MeshPointType><Key>27</Key><X>0</X><Z>0</Z><TotalPorePressure>1</TotalPorePressure></MeshPointType><MeshPointType><Key>28</Key><X>10</X><Z>0</Z><TotalPorePressure>2</TotalPorePressure></MeshPointType>
<MeshPointType><Key>29</Key><X>5</X><Z>-5</Z><TotalPorePressure>3</TotalPorePressure></MeshPointType></MeshPoints>
<MeshElements><MeshElementType><Node1Index>27</Node1Index><Node2Index>29</Node2Index><Node3Index>28</Node3Index></MeshElementType></MeshElements>
<PhreaticLine><Points><Point2DType><X>0</X><Z>0.5</Z></Point2DType><Point2DType><X>10</X><Z>0.25</Z></Point2DType></Points></PhreaticLine></WaterMesh>
<MultiplicationFactorsCPhiForUplift><MultiplicationFactorsCPhiForUpliftTypeMultiplicationFactorCPhiForUplift><UpliftFactor>1.2</UpliftFactor><MultiplicationFactor>0.5</MultiplicationFactor></MultiplicationFactorsCPhiForUpliftTypeMultiplicationFactorCPhiForUplift></MultiplicationFactorsCPhiForUplift>
<FixedSoilStresses><FixedSoilStressType><Soil>2</Soil><POP>12.5</POP></FixedSoilStressType></FixedSoilStresses>
<ConsolidationValues><ConsolidationValuesTypeConsolidationValue><Consolidator>23</Consolidator><Consolidated>20</Consolidated><Value>40</Value></ConsolidationValuesTypeConsolidationValue>
<ConsolidationValuesTypeConsolidationValue><Consolidator>23</Consolidator><Consolidated>21</Consolidated><Value>60</Value></ConsolidationValuesTypeConsolidationValue></ConsolidationValues>
</ConstructionStageInputType>
<ConstructionStageInputType><LineLoads/><TreesOnSlope/><ForbiddenLines/><Geotextiles/><Nails/>
<YieldStressField><InterpolationType>None</InterpolationType><YieldStressLines/></YieldStressField><PreconsolidationStresses/><WaterDefinition>UseCanals</WaterDefinition>
<Waternet><Name>WN2</Name><UnitWeightWater>9.81</UnitWeightWater>
<WaternetLines><WaternetTypeWaternetLine><Name>WL3</Name><Points><Point2DType><X>0</X><Z>-4</Z></Point2DType><Point2DType><X>10</X><Z>-4</Z></Point2DType></Points><AssociatedHeadLine>26</AssociatedHeadLine></WaternetTypeWaternetLine></WaternetLines></Waternet>
<FixedSoilStresses/></ConstructionStageInputType>
</ConstructionStages>
<Orientation>Horizontal</Orientation><MoveGrid>true</MoveGrid><MaximumSliceWidth>1.5</MaximumSliceWidth><MaxAllowedAngleBetweenSlices>2.5</MaxAllowedAngleBetweenSlices><RequiredForcePointsInSlices>0.8</RequiredForcePointsInSlices>
<TraversalGridPoints>3</TraversalGridPoints><TraversalRefinements>4</TraversalRefinements><MaxGridMoves>5</MaxGridMoves><NumberOfRefinementsGrid>6</NumberOfRefinementsGrid><NumberOfRefinementsTangentLines>7</NumberOfRefinementsTangentLines>
</StabilityModel>
<PreprocessingInput>
<SearchAreaConditions><AutoSearchArea>true</AutoSearchArea><AutoTangentLines>false</AutoTangentLines><OnlyAbovePleistoceen>true</OnlyAbovePleistoceen><AutomaticForbiddenZones>true</AutomaticForbiddenZones><AutoGeneticAlgorithmOptions>false</AutoGeneticAlgorithmOptions>
<AutoLevenbergMarquardtOptions>true</AutoLevenbergMarquardtOptions><MaxSpacingBetweenBoundaries>0.7</MaxSpacingBetweenBoundaries><TangentLineZTop>-0.5</TangentLineZTop><TangentLineZBottom>-4</TangentLineZBottom><SlipPlanePosition>userDefined</SlipPlanePosition><TangentLineNumber>5</TangentLineNumber></SearchAreaConditions>
<PreConstructionStages>
<PreConstructionStageType><Surfaceline><CharacteristicPoints>
<SurfaceLineTypeCharacteristicPoint><CharacteristicPointType>TopLeft</CharacteristicPointType><GeometryPoint><X>0</X><Z>2</Z></GeometryPoint></SurfaceLineTypeCharacteristicPoint>
<SurfaceLineTypeCharacteristicPoint><CharacteristicPointType>FootShoulderBaseOutside</CharacteristicPointType><GeometryPoint><X>10</X><Z>2</Z></GeometryPoint></SurfaceLineTypeCharacteristicPoint></CharacteristicPoints></Surfaceline>
<CreateWaternet>true</CreateWaternet>
<WaternetInput><DikeSoilScenario>Piping</DikeSoilScenario><WaterLevelRiver>1.01</WaterLevelRiver><WaterLevelRiverAverage>1.02</WaterLevelRiverAverage><WaterLevelRiverLow>1.03</WaterLevelRiverLow><WaterLevelPolder>1.04</WaterLevelPolder>
<XCoordMiddleDrainageConstruction>1.05</XCoordMiddleDrainageConstruction><ZCoordMiddleDrainageConstruction>1.06</ZCoordMiddleDrainageConstruction><MinimumLevelPhreaticLineAtDikeTopRiver>1.07</MinimumLevelPhreaticLineAtDikeTopRiver>
<MinimumLevelPhreaticLineAtDikeTopPolder>1.08</MinimumLevelPhreaticLineAtDikeTopPolder><PlLineOffsetBelowPointBRingtoetsWti2017>1.09</PlLineOffsetBelowPointBRingtoetsWti2017><PlLineOffsetBelowDikeTopAtPolder>1.1</PlLineOffsetBelowDikeTopAtPolder>
<PlLineOffsetBelowShoulderBaseInside>1.11</PlLineOffsetBelowShoulderBaseInside><PlLineOffsetBelowDikeToeAtPolder>1.12</PlLineOffsetBelowDikeToeAtPolder><HeadInPLLine2Inwards>1.13</HeadInPLLine2Inwards><HeadInPLLine2Outwards>1.14</HeadInPLLine2Outwards>
<HeadInPLLine3>1.15</HeadInPLLine3><HeadInPLLine4>1.16</HeadInPLLine4><PenetrationLength>1.17</PenetrationLength><LeakageLengthOutwardsPl3>1.18</LeakageLengthOutwardsPl3><LeakageLengthInwardsPl3>1.19</LeakageLengthInwardsPl3>
<LeakageLengthOutwardsPl4>1.2</LeakageLengthOutwardsPl4><LeakageLengthInwardsPl4>1.21</LeakageLengthInwardsPl4><UnitWeightWater>9.7</UnitWeightWater><DrainageConstructionPresent>true</DrainageConstructionPresent><UseDefaultOffsets>false</UseDefaultOffsets><AdjustPl3And4ForUplift>true</AdjustPl3And4ForUplift></WaternetInput>
</PreConstructionStageType>
<PreConstructionStageType><Surfaceline><CharacteristicPoints><SurfaceLineTypeCharacteristicPoint><CharacteristicPointType>TopRight</CharacteristicPointType><GeometryPoint><X>10</X><Z>1</Z></GeometryPoint></SurfaceLineTypeCharacteristicPoint></CharacteristicPoints></Surfaceline>
<CreateWaternet>false</CreateWaternet></PreConstructionStageType>
</PreConstructionStages>
</PreprocessingInput>
</FullInputModelType>
""";

        private static FullInputModelType Read(string text)
        {
            // XmlSerializer throws InvalidOperationException when the text doesn't fit
            // FullInputModelType.
            return (FullInputModelType) serializer.Deserialize(new StringReader(text));
        }

        private static string Write(FullInputModelType input)
        {
            // Both sides of every text comparison go through this method, so whatever the
            // serializer adds besides the model itself is identical on each side.
            var writer = new StringWriter();
            serializer.Serialize(writer, input);
            return writer.ToString();
        }

        /// <summary>
        /// The second stage names the first stage's geometry, layers, earthquake, uniform load and
        /// head line by their keys.
        /// </summary>
        private static FullInputModelType Input()
        {
            var input = Read(xml);
            var stages = input.StabilityModel.ConstructionStages;
            // The second stage's XML has no soil profile, earthquake, uniform loads or head lines
            // of its own. Assigning the first stage's objects makes it serialize with the same
            // keys, which the reader must resolve to objects it has already built.
            stages[1].SoilProfile = stages[0].SoilProfile;
            stages[1].Earthquake = stages[0].Earthquake;
            stages[1].UniformLoads = stages[0].UniformLoads;
            // Only HeadLines is shared, because WL3 in the second stage names head line key 26,
            // which the first stage defines.
            stages[1].Waternet.HeadLines = stages[0].Waternet.HeadLines;
            return input;
        }

        [Fact]
        public void ReadGivesTheModelTheFileHolds()
        {
            // The two-second margin keeps a log written during the read from looking older than
            // start when file times are coarser than the clock.
            var start = DateTime.UtcNow.AddSeconds(-2);
            // Reading also writes a log file named like *mac-log* somewhere below the working
            // directory, which is checked at the end.
            var kernel = FillDomainFromXmlInput.CreateKernelModel(Input());

            var model = kernel.StabilityModel;
            Assert.Equal(ModelOptions.Bishop, model.ModelOption);
            Assert.Equal(7, kernel.ModelVersionInfo.FileVersionAsRead);
            // Clay's Su table has points 10 to 3 and 20 to 5, so the second point's Su is 5.
            Assert.Equal(5, model.Soils[0].SuTableCurve.SuTablePoints[1].Su);
            Assert.Equal(6, model.Soils[0].SigmaTauTable.SigmaTauTablePoints[0].Tau);
            // The XML type GeneticAlgorithmFollowedByLevenbergMarquardtAlgorithm splits into
            // GeneticAlgorithm plus a true finalize flag.
            Assert.Equal(SearchAlgorithm.GeneticAlgorithm, model.SearchAlgorithm);
            Assert.True(model.FinalizeWithLevenbergMarquardt);
            Assert.Equal(InitializePopulationMethod.Balanced, model.GeneticAlgorithmOptions.InitializePopulationMethod);
            Assert.Equal(12, model.LevenbergMarquardtOptions.ParameterCount);
            Assert.Equal(4, model.SlipCircle.FixedPoint.ZFixed);
            Assert.Equal(new[] { -1.0, -2, -3 }, model.SlipCircle.SlipCircleTangentLine.BoundaryHeights.Select(t => t.Height));
            // The count 5 comes from TangentLineNumber in the preprocessing search area
            // conditions. The circle's own XML only lists the heights -1, -2 and -3.
            Assert.Equal(5, model.SlipCircle.SlipCircleTangentLine.TangentLineNumber);
            // XExitMax 9.5 becomes XRightMax, so the XML's entry limits map to the left side and
            // its exit limits to the right.
            Assert.Equal(9.5, model.SlipPlaneConstraints.XRightMax);
            Assert.True(model.MoveTangentLines);
            Assert.Equal(GridOrientation.Horizontal, model.GridOrientation);

            var stage = model.ConstructionStages[0];
            var geometry = stage.SoilProfile.Geometry;
            // Traced from the XML: six points (keys 3 to 8), seven curves (keys 9 to 15), two
            // loops and two surfaces.
            Assert.Equal(new[] { 6, 7, 2, 2 }, new[] { geometry.Points.Count, geometry.Curves.Count, geometry.Loops.Count, geometry.Surfaces.Count });
            // Loop 17's second curve is 13, which ends at point 7, the fifth point at index 4.
            // Same proves the curve holds that point object and not an equal copy.
            Assert.Same(geometry.Points[4], geometry.Loops[1].CurveList[1].EndPoint);
            var layers = stage.SoilProfile.Surfaces;
            // Layer Top (key 21) sits on geometry surface 19, the second surface.
            Assert.Same(geometry.Surfaces[1], layers[1].GeometrySurface);
            // Layer Bottom names soil key 2, Sand, and must hold that soil object itself.
            Assert.Same(model.Soils[1], layers[0].Soil);
            // Top has no interpolation element and reads as Hyperbolic, while Bottom gives Linear
            // explicitly.
            Assert.Equal(WaterpressureInterpolationModel.Hyperbolic, layers[1].WaterpressureInterpolationModel);
            Assert.Equal(0.1, stage.Earthquake.HorizontalQuakeFactor);
            // The line load's YCentre of 2 becomes ZCentre.
            Assert.Equal(2, stage.LineLoads[0].ZCentre);
            Assert.Equal(8, stage.UniformLoads[0].XEnd);
            Assert.Equal(9, stage.TreeOnSlopes[0].WindForce);
            Assert.Equal(-3, stage.ForbiddenLines[0].EndPoint.Z);
            Assert.Equal(120, stage.Geotextiles[0].EffectiveTensileStrength);
            Assert.Equal(0.4, stage.Nails[0].ShearStressCurve.ShearStresses[0].Distance);
            // The yield stress point's value of 33 is stored under the YieldStress stress type.
            Assert.Equal(33, stage.YieldStressField.YieldStressLines[0].StressPoints[0].GetValue(StressValueType.YieldStress));
            Assert.Equal(55, stage.PreconsolidationStresses[0].StressValue);
            Assert.Equal(WaterDefinitionOptions.UsePiezometricLevels, stage.WaterDefinition);
            var waternet = stage.GeotechnicsData.CurrentWaternet;
            // WL1 names head line key 26, so its HeadLine is that head line object. WL2 names key
            // 25, which is the phreatic line.
            Assert.Same(waternet.HeadLineList[0], waternet.WaternetLineList[0].HeadLine);
            Assert.Same(waternet.PhreaticLine, waternet.WaternetLineList[1].HeadLine);
            Assert.Equal(-2.5, waternet.HeadLineList[0].CalcPoints[1].Z);
            // The element's Node2Index is mesh point 29, the third point read.
            Assert.Same(stage.WaterMeshModel.MeshPoints[2], stage.WaterMeshModel.MeshElements[0].Node2);
            Assert.Equal(0.5, stage.MultiplicationFactorsCPhiForUpliftList[0].MultiplicationFactor);
            // The fixed soil stress names soil 2, so it points to Sand itself and carries POP
            // 12.5.
            Assert.Same(model.Soils[1], stage.SoilStresses[0].Soil);
            Assert.Equal(12.5, stage.SoilStresses[0].CenterStressValue.POP);
            // The file gives uniform load 23 consolidating layer 20 at 40 and layer 21 at 60. The
            // last value is therefore UL on layer Top at 60.
            var consolidation = stage.ConsolidationMatrix.ConsolidationValues.Last();
            Assert.Equal((stage.UniformLoads[0], layers[1], 60.0), (consolidation.Consolidator, consolidation.Consolidated, consolidation.Value));

            var preprocessing = kernel.PreprocessingModel;
            Assert.Equal(SlipPlanePosition.UserDefined, preprocessing.SearchAreaConditions.SlipPlanePosition);
            // The second characteristic point, FootShoulderBaseOutside at X 10, must be the
            // surface line geometry's own point object.
            var surfaceLine = preprocessing.PreProcessingConstructionStages[0].SurfaceLine;
            Assert.Equal(10, surfaceLine.CharacteristicPoints[1].X);
            Assert.Same(surfaceLine.Geometry.Points[1], surfaceLine.CharacteristicPoints[1].GeometryPoint);
            // Each preprocessing stage reads into exactly one location. The second stage gives
            // only CreateWaternet false and no waternet input.
            var location = preprocessing.PreProcessingConstructionStages[0].Locations.Single();
            Assert.True(location.CreateWaternet);
            // HeadInPLLine2 in the XML maps to HeadInPlLine2, and the file's 9.7 replaces the 9.81
            // default.
            Assert.Equal((1.13, 1.14, 9.7), (location.HeadInPlLine2Inwards, location.HeadInPlLine2Outwards, location.UnitWeightWater));
            Assert.False(preprocessing.PreProcessingConstructionStages[1].Locations.Single().CreateWaternet);

            // A file whose name contains mac-log, anywhere below the working directory, must have
            // been written since start.
            Assert.Contains(Directory.GetFiles(".", "*mac-log*", SearchOption.AllDirectories), f => File.GetLastWriteTimeUtc(f) >= start);
        }

        [Theory]
        [InlineData(StabilityModelOption.Bishop, SearchAlgorithmType.GeneticAlgorithmFollowedByLevenbergMarquardtAlgorithm)]
        [InlineData(StabilityModelOption.BishopUpliftVan, SearchAlgorithmType.GeneticAlgorithm)]
        [InlineData(StabilityModelOption.UpliftVan, SearchAlgorithmType.BeeSwarmFollowedByLevenbergMarquardtAlgorithm)]
        [InlineData(StabilityModelOption.UpliftVan, SearchAlgorithmType.BeeSwarm)]
        [InlineData(StabilityModelOption.Spencer, SearchAlgorithmType.LevenbergMarquardtAlgorithm)]
        [InlineData(StabilityModelOption.Spencer, SearchAlgorithmType.clonalg)]
        public void WrittenInputReadsBackAsTheSameModel(StabilityModelOption option, SearchAlgorithmType algorithm)
        {
            var input = Input();
            var model = input.StabilityModel;
            model.ModelOption = option;
            model.SearchAlgorithm = algorithm;
            // Each row sets a model option and a search algorithm. The following lines remove the
            // option sets and search definitions the round trip expects to be absent for that
            // pair.
            string name = algorithm.ToString();
            // Option blocks stay only for matching algorithm names.
            // BeeSwarmFollowedByLevenbergMarquardtAlgorithm keeps both the bee swarm and the
            // Levenberg-Marquardt options.
            if (!name.StartsWith("Genetic")) model.GeneticAlgorithmOptions = null;
            if (!name.StartsWith("BeeSwarm")) model.BeeswarmAlgorithmOptions = null;
            if (!name.Contains("Levenberg")) model.LevenbergMarquardtOptions = null;
            // Compares by the enum's underlying order: only options declared after BishopUpliftVan
            // drop the Bishop circle.
            if (option > StabilityModelOption.BishopUpliftVan) model.BishopCalculationCircle = null;
            if (option != StabilityModelOption.UpliftVan) model.UpliftVanCalculationGrid = null;
            if (option != StabilityModelOption.Spencer)
            {
                model.SpencerSlipPlanes = null;
            }
            else
            {
                var conditions = input.PreprocessingInput.SearchAreaConditions;
                // For Spencer the tangent line values in the search area conditions are marked
                // unspecified, so they are not serialized and the round trip expects them absent.
                conditions.TangentLineZTopSpecified = conditions.TangentLineZBottomSpecified = conditions.TangentLineNumberSpecified = false;
            }

            var written = FillXmlInputFromDomain.CreateStabilityInput(FillDomainFromXmlInput.CreateKernelModel(input));
            // The writer stamps file version 100 whatever was read (7 here). Swapping in the
            // input's VersionInfo leaves the rest of the document to compare.
            Assert.Equal(100, written.VersionInfo.FileVersion);
            written.VersionInfo = input.VersionInfo;
            string text = Write(written);
            // Comparing serialized text catches any element that is dropped, added, reordered or
            // formatted differently.
            Assert.Equal(Write(input), text);

            var again = FillDomainFromXmlInput.CreateKernelModel(Read(text));
            // Reading the written text again must give a finalize flag that is true only for the
            // combined Followed types.
            Assert.Equal(name.Contains("Followed"), again.StabilityModel.FinalizeWithLevenbergMarquardt);
        }

        [Fact]
        public void KeySeenInAnEarlierStageGivesTheSameObject()
        {
            var stages = FillDomainFromXmlInput.CreateKernelModel(Input()).StabilityModel.ConstructionStages;
            var (first, second) = (stages[0], stages[1]);

            // Each stage gets its own soil profile object, yet its geometry points, curves, loops,
            // surfaces and layers compare equal item by item.
            Assert.NotSame(first.SoilProfile, second.SoilProfile);
            Assert.Equal(first.SoilProfile.Geometry.Points, second.SoilProfile.Geometry.Points);
            Assert.Equal(first.SoilProfile.Geometry.Curves, second.SoilProfile.Geometry.Curves);
            Assert.Equal(first.SoilProfile.Geometry.Loops, second.SoilProfile.Geometry.Loops);
            Assert.Equal(first.SoilProfile.Geometry.Surfaces, second.SoilProfile.Geometry.Surfaces);
            Assert.Equal(first.SoilProfile.Surfaces, second.SoilProfile.Surfaces);
            // Earthquake key 22, uniform load key 23 and head line key 26 resolve to the objects
            // built for the first stage.
            Assert.Same(first.Earthquake, second.Earthquake);
            Assert.Same(first.UniformLoads[0], second.UniformLoads[0]);
            var headLine = first.GeotechnicsData.CurrentWaternet.HeadLineList[0];
            Assert.Same(headLine, second.GeotechnicsData.CurrentWaternet.HeadLineList.Single());
            Assert.Same(headLine, second.GeotechnicsData.CurrentWaternet.WaternetLineList[0].HeadLine);
        }

        [Fact]
        public void UnsupportedModelOptionIsRefused()
        {
            const StabilityModelOption option = StabilityModelOption.Fellenius;
            var input = Input();
            // The kernel is built while the option is still Bishop, before Fellenius is set on
            // both the XML and the domain model.
            var kernel = FillDomainFromXmlInput.CreateKernelModel(input);
            input.StabilityModel.ModelOption = option;
            kernel.StabilityModel.ModelOption = ConversionHelper.ConvertToDomainType(option);

            // Reading refuses with the message shown. The writer throws ArgumentException too, but
            // its message isn't checked.
            Assert.Equal($"Model '{option}' is not supported", Assert.Throws<ArgumentException>(() => FillDomainFromXmlInput.CreateKernelModel(input)).Message);
            Assert.Throws<ArgumentException>(() => FillXmlInputFromDomain.CreateStabilityInput(kernel));
        }

        [Fact]
        public void ModelImportedWithUsePopIsRefused()
        {
            var kernel = FillDomainFromXmlInput.CreateKernelModel(Input());
            // A model flagged as imported with POP in soil parameters can be read, but the writer
            // throws NotSupportedException for it.
            kernel.StabilityModel.IsImportedWithUsePopInSoilParameter = true;

            Assert.Throws<NotSupportedException>(() => FillXmlInputFromDomain.CreateStabilityInput(kernel));
        }

        /// <summary>
        /// Values within a thousandth of 100 are skipped. 99.9995 is 0.0005 away and is dropped,
        /// leaving one value; 99.998 and 100.002 are 0.002 away and are kept, giving two.
        /// </summary>
        [Theory]
        [InlineData(99.9995, false)]
        [InlineData(99.998, true)]
        [InlineData(100.002, true)]
        public void ConsolidationWithinAThousandthOfFullIsSkipped(double value, bool kept)
        {
            var input = Input();
            // Changes the second consolidation value, load 23 on layer 21, which the file sets to
            // 60.
            input.StabilityModel.ConstructionStages[0].ConsolidationValues[1].Value = value;

            var stage = FillDomainFromXmlInput.CreateKernelModel(input).StabilityModel.ConstructionStages[0];

            // The kept value must be the exact number set above.
            Assert.Equal(kept, stage.ConsolidationMatrix.ConsolidationValues.Any(v => v.Value == value));
            Assert.Equal(kept ? 2 : 1, stage.ConsolidationMatrix.ConsolidationValues.Count());
        }

        [Fact]
        public void CurveWhoseEndsAreOnePointIsSkipped()
        {
            var input = Input();
            var geometry = input.StabilityModel.ConstructionStages[0].SoilProfile.Geometry;
            // Adds curve 99, whose head and end are both point 5, and puts it into loop 16.
            geometry.Curves = geometry.Curves.Append(new CurveType { Key = 99, HeadPoint = 5, EndPoint = 5 }).ToArray();
            geometry.Loops[0].Curves = geometry.Loops[0].Curves.Append(new LoopTypeCurve { Curve = 99 }).ToArray();
            // Passing a key dictionary to CreateKernelModel shows which keys it registered.
            var keys = new Dictionary<int, object>();

            var stage = FillDomainFromXmlInput.CreateKernelModel(input, keys).StabilityModel.ConstructionStages[0];

            // Curve 99 is never registered, the curve count stays at the file's seven, and loop 16
            // keeps its four curves.
            Assert.False(keys.ContainsKey(99));
            Assert.Equal(7, stage.SoilProfile.Geometry.Curves.Count);
            Assert.Equal(4, stage.SoilProfile.Geometry.Loops[0].CurveList.Count);
        }

        [Fact]
        public void HeadLineNamedOnlyByAWaternetLineIsWrittenWithIt()
        {
            var kernel = FillDomainFromXmlInput.CreateKernelModel(Input());
            // Clearing the list leaves head line HL reachable only through WL1's HeadLine.
            kernel.StabilityModel.ConstructionStages[0].GeotechnicsData.CurrentWaternet.HeadLineList.Clear();

            var waternet = FillXmlInputFromDomain.CreateStabilityInput(kernel).StabilityModel.ConstructionStages[0].Waternet;

            // The writer must still emit HL exactly once, and WL1's AssociatedHeadLine must equal
            // its key. WL2 keeps pointing at the phreatic line's key.
            var headLine = Assert.Single(waternet.HeadLines);
            Assert.Equal("HL", headLine.WaternetLine.Name);
            Assert.Equal(headLine.Key, waternet.WaternetLines[0].AssociatedHeadLine);
            Assert.Equal(waternet.PhreaticLine.Key, waternet.WaternetLines[1].AssociatedHeadLine);
        }
    }
}
