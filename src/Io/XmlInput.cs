/*
 * Defines the object model that XmlSerializer maps to and from the input XML, with
 * FullInputModelType as the root holding version info, the stability model and the preprocessing
 * input. No attributes rename anything, so every property name becomes an element name and every
 * enum member name becomes the literal text value; renaming either changes the file format.
 * Optional scalars follow the serializer's XxxSpecified pattern: the element is written only when
 * the flag is true, and reading sets the flag when the element is present. Items refer to each
 * other through integer fields, not object references.
 */
using System.Xml.Serialization;

namespace Quarovan.MacroStability.Io.XmlInput
{
    /// <summary>
    /// Every member is a required value, so all nine elements are written even when left at 0.
    /// </summary>
    public class BeeSwarmAlgorithmOptionsType
    {
        public double Delta { get; set; }

        public double Beta { get; set; }

        public double DifferentialWeight { get; set; }

        public double CrossOver { get; set; }

        public int PopulationCount { get; set; }

        public int GenerationCount { get; set; }

        public int EliteCount { get; set; }

        public int MaximumNonImprovingGenerations { get; set; }

        public int Seed { get; set; }
    }

    /// <summary>
    /// UseFixedPoint is always written, but the fixed point coordinates appear only when their
    /// Specified flags are true, so setting FixedPointX alone writes nothing for it.
    /// </summary>
    public class BishopCalculationCircle
    {
        public bool UseFixedPoint { get; set; }

        public double FixedPointX { get; set; }

        [XmlIgnore]
        public bool FixedPointXSpecified { get; set; }

        public double FixedPointZ { get; set; }

        [XmlIgnore]
        public bool FixedPointZSpecified { get; set; }

        /// <summary>
        /// Grid and TangentLines are reference types and are left out of the output while null.
        /// </summary>
        public CalculationGridType Grid { get; set; }

        public double[] TangentLines { get; set; }
    }

    /// <summary>
    /// Four edge coordinates and two integer counts; nothing here checks that the left edge lies
    /// before the right one or that the counts are positive.
    /// </summary>
    public class CalculationGridType
    {
        public double GridXLeft { get; set; }

        public double GridXRight { get; set; }

        public double GridZTop { get; set; }

        public double GridZBottom { get; set; }

        public int GridXNumber { get; set; }

        public int GridZNumber { get; set; }
    }

    /// <summary>
    /// Same members and order as the domain CharacteristicPointType; the member names are the
    /// literal XML values.
    /// </summary>
    public enum CharacteristicPointType
    {
        BottomLeft,
        BottomMiddle,
        BottomRight,
        MiddleLeft,
        MiddleMiddle,
        MiddleRight,
        TopLeft,
        TopMiddle,
        TopRight,
        EndDikeTopAtPolder,
        EndDikeTopAtRiver,
        RiverShoulderTopInside,
        RiverShoulderBaseInside,
        HinterlandBaseOutside,
        FootShoulderBaseInside,
        FootShoulderTopInside,
        FootShoulderBaseOutside
    }

    /// <summary>
    /// Consolidator and Consolidated are plain integers; nothing in this type links them to other
    /// items or checks them.
    /// </summary>
    public class ConsolidationValuesTypeConsolidationValue
    {
        public int Consolidator { get; set; }

        public int Consolidated { get; set; }

        public double Value { get; set; }
    }

    /// <summary>
    /// Everything one construction stage carries. Array properties are null when the object is
    /// built in code and omitted from output while null. WaterDefinition is a required enum, so an
    /// untouched stage writes UseWaternet.
    /// </summary>
    public class ConstructionStageInputType
    {
        public SoilProfileType SoilProfile { get; set; }

        public EarthquakeType Earthquake { get; set; }

        public LineLoadType[] LineLoads { get; set; }

        public UniformLoadType[] UniformLoads { get; set; }

        public TreeOnSlopeType[] TreesOnSlope { get; set; }

        public ForbiddenLinesTypeForbiddenLine[] ForbiddenLines { get; set; }

        public GeotextileType[] Geotextiles { get; set; }

        public ConstructionStageInputTypeNail[] Nails { get; set; }

        /// <summary>
        /// This is the YieldStressField class of this namespace, not the domain class with the same
        /// name.
        /// </summary>
        public YieldStressField YieldStressField { get; set; }

        public PreconsolidationStressType[] PreconsolidationStresses { get; set; }

        public WaterDefinitionType WaterDefinition { get; set; }

        public WaternetType Waternet { get; set; }

        public WaterMeshType WaterMesh { get; set; }

        public MultiplicationFactorsCPhiForUpliftTypeMultiplicationFactorCPhiForUplift[] MultiplicationFactorsCPhiForUplift { get; set; }

        public FixedSoilStressType[] FixedSoilStresses { get; set; }

        public ConsolidationValuesTypeConsolidationValue[] ConsolidationValues { get; set; }
    }

    /// <summary>
    /// All scalar fields are required and written even at 0; the two curves are separate
    /// ShearStressCurveType objects, omitted when null.
    /// </summary>
    public class ConstructionStageInputTypeNail
    {
        public int Key { get; set; }

        public string Name { get; set; }

        public double X { get; set; }

        public double Z { get; set; }

        public double HorizontalSpacing { get; set; }

        public double Length { get; set; }

        public double DiameterNail { get; set; }

        public double DiameterGrout { get; set; }

        public double CriticalAngle { get; set; }

        public double MaxPullForce { get; set; }

        public double PlasticMoment { get; set; }

        public double BendingStiffness { get; set; }

        public double Direction { get; set; }

        public bool UseFacing { get; set; }

        public bool UseLateralStress { get; set; }

        public bool UseShearStress { get; set; }

        public ShearStressCurveType LateralStressCurve { get; set; }

        public ShearStressCurveType ShearStressCurve { get; set; }
    }

    /// <summary>
    /// HeadPoint and EndPoint are integers, whereas the domain GeometryCurve holds Point2D
    /// references, so turning one into the other takes a lookup of points by number.
    /// </summary>
    public class CurveType
    {
        public int Key { get; set; }

        public int HeadPoint { get; set; }

        public int EndPoint { get; set; }
    }

    /// <summary>
    /// Member names are the literal XML values; StabilityInward is the value of an unset property.
    /// </summary>
    public enum DikeSoilScenarioType
    {
        StabilityInward,
        SurvivalLowViscosityFluidPlLines,
        Piping,
        Stability
    }

    /// <summary>
    /// A Key and three factors, all required values written even at 0.
    /// </summary>
    public class EarthquakeType
    {
        public int Key { get; set; }

        public double FreeWaterFactor { get; set; }

        public double HorizontalFactor { get; set; }

        public double VerticalFactor { get; set; }
    }

    /// <summary>
    /// Soil is an integer, not a SoilType reference.
    /// </summary>
    public class FixedSoilStressType
    {
        public int Soil { get; set; }

        public double POP { get; set; }
    }

    /// <summary>
    /// A segment given by two unkeyed Point2DType values.
    /// </summary>
    public class ForbiddenLinesTypeForbiddenLine
    {
        public Point2DType StartPoint { get; set; }

        public Point2DType EndPoint { get; set; }
    }

    /// <summary>
    /// Root type handed to XmlSerializer; its three parts are reference types and are left out of
    /// the output when null.
    /// </summary>
    public class FullInputModelType
    {
        public VersionInfoType VersionInfo { get; set; }

        public StabilityInputType StabilityModel { get; set; }

        public PreprocessingInputType PreprocessingInput { get; set; }
    }

    /// <summary>
    /// All members are required value types written even at 0; InitializePopulationMethod defaults
    /// to Random.
    /// </summary>
    public class GeneticAlgorithmOptionsType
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

        public InitializePopulationMethodType InitializePopulationMethod { get; set; }
    }

    /// <summary>
    /// OuterLoop is a single integer, while InnerLoops wraps each integer in its own
    /// GeometrySurfaceTypeInnerLoop element.
    /// </summary>
    public class GeometrySurfaceType
    {
        public int Key { get; set; }

        public int OuterLoop { get; set; }

        public GeometrySurfaceTypeInnerLoop[] InnerLoops { get; set; }
    }

    public class GeometrySurfaceTypeInnerLoop
    {
        public int Loop { get; set; }
    }

    /// <summary>
    /// Points, curves, loops and surfaces link to each other through integer fields rather than
    /// nesting; Left, Right and Bottom are stored values, not computed from Points.
    /// </summary>
    public class GeometryType
    {
        public PointType[] Points { get; set; }

        public CurveType[] Curves { get; set; }

        public LoopType[] Loops { get; set; }

        public GeometrySurfaceType[] GeometrySurfaces { get; set; }

        public double Left { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }
    }

    /// <summary>
    /// Begin and end are unkeyed points; the two doubles are always written.
    /// </summary>
    public class GeotextileType
    {
        public Point2DType BeginPoint { get; set; }

        public Point2DType EndPoint { get; set; }

        public double LengthOfReductionZone { get; set; }

        public double EffectiveTensileStrength { get; set; }
    }

    /// <summary>
    /// Wraps a WaternetLineType with an integer Key; the wrapped line holds the name and the
    /// points.
    /// </summary>
    public class HeadLineType
    {
        public int Key { get; set; }

        public WaternetLineType WaternetLine { get; set; }
    }

    /// <summary>
    /// Random, the first member, is the value of an unset property.
    /// </summary>
    public enum InitializePopulationMethodType
    {
        Random,
        Balanced
    }

    /// <summary>
    /// All five values are required and written even when 0.
    /// </summary>
    public class LevenbergMarquardtOptionsType
    {
        public double DriftGrant { get; set; }

        public double Shift { get; set; }

        public int IterationCount { get; set; }

        public int ParameterCount { get; set; }

        public int VariableCount { get; set; }
    }

    /// <summary>
    /// Uses XCentre and YCentre as element names, unlike the X/Z pairs used by the other point
    /// types here.
    /// </summary>
    public class LineLoadType
    {
        public string Name { get; set; }

        public double XCentre { get; set; }

        public double YCentre { get; set; }

        public double Force { get; set; }

        public double DirectionAngle { get; set; }

        public double DistributionAngle { get; set; }
    }

    /// <summary>
    /// Lists its curves as LoopTypeCurve entries, each holding one integer Curve value, in array
    /// order.
    /// </summary>
    public class LoopType
    {
        public int Key { get; set; }

        public LoopTypeCurve[] Curves { get; set; }
    }

    public class LoopTypeCurve
    {
        public int Curve { get; set; }
    }

    /// <summary>
    /// Refers to its three nodes by integer; the domain WaterMeshElement holds WaterMeshPoint
    /// objects instead.
    /// </summary>
    public class MeshElementType
    {
        public int Node1Index { get; set; }

        public int Node2Index { get; set; }

        public int Node3Index { get; set; }
    }

    /// <summary>
    /// A mesh node with an integer Key, a position and a total pore pressure.
    /// </summary>
    public class MeshPointType
    {
        public int Key { get; set; }

        public double X { get; set; }

        public double Z { get; set; }

        public double TotalPorePressure { get; set; }
    }

    /// <summary>
    /// One UpliftFactor and MultiplicationFactor pair per array entry; nothing here orders or
    /// checks the pairs.
    /// </summary>
    public class MultiplicationFactorsCPhiForUpliftTypeMultiplicationFactorCPhiForUplift
    {
        public double UpliftFactor { get; set; }

        public double MultiplicationFactor { get; set; }
    }

    /// <summary>
    /// Vertical is first, so an unset Orientation is written as Vertical.
    /// </summary>
    public enum OrientationType
    {
        Vertical,
        Horizontal
    }

    /// <summary>
    /// An X/Z pair without a Key, unlike PointType.
    /// </summary>
    public class Point2DType
    {
        public double X { get; set; }

        public double Z { get; set; }
    }

    /// <summary>
    /// An X/Z pair with an integer Key.
    /// </summary>
    public class PointType
    {
        public int Key { get; set; }

        public double X { get; set; }

        public double Z { get; set; }
    }

    /// <summary>
    /// A stress value at one point; the point is omitted from output when null.
    /// </summary>
    public class PreconsolidationStressType
    {
        public Point2DType Point { get; set; }

        public double StressValue { get; set; }
    }

    /// <summary>
    /// The surface line element is named Surfaceline, exactly as the property is spelled;
    /// CreateWaternet is always written.
    /// </summary>
    public class PreConstructionStageType
    {
        public SurfaceLineType Surfaceline { get; set; }

        public bool CreateWaternet { get; set; }

        public WaternetInputType WaternetInput { get; set; }
    }

    /// <summary>
    /// Search area conditions plus the array of pre-construction stages, each omitted when null.
    /// </summary>
    public class PreprocessingInputType
    {
        public SearchAreaConditionsType SearchAreaConditions { get; set; }

        public PreConstructionStageType[] PreConstructionStages { get; set; }
    }

    /// <summary>
    /// Mixed-case member names are the exact XML text values, so renaming a member changes the
    /// accepted input; bishop, the first member, is the default.
    /// </summary>
    public enum SearchAlgorithmType
    {
        bishop,
        monteCarlo,
        clonalg,
        fellenius,
        upliftVan,
        bishopBruteForce,
        clonalgLM,
        felleniusBruteForce,
        GeneticAlgorithm,
        GeneticAlgorithmFollowedByLevenbergMarquardtAlgorithm,
        BeeSwarm,
        BeeSwarmFollowedByLevenbergMarquardtAlgorithm,
        LevenbergMarquardtAlgorithm
    }

    /// <summary>
    /// Every condition is optional: each value is paired with a Specified flag that decides whether
    /// it is written and records whether it was read. Setting only the value leaves its element out
    /// of the output.
    /// </summary>
    public class SearchAreaConditionsType
    {
        public bool AutoSearchArea { get; set; }

        [XmlIgnore]
        public bool AutoSearchAreaSpecified { get; set; }

        public bool AutoTangentLines { get; set; }

        [XmlIgnore]
        public bool AutoTangentLinesSpecified { get; set; }

        public bool OnlyAbovePleistoceen { get; set; }

        [XmlIgnore]
        public bool OnlyAbovePleistoceenSpecified { get; set; }

        public bool AutomaticForbiddenZones { get; set; }

        [XmlIgnore]
        public bool AutomaticForbiddenZonesSpecified { get; set; }

        public bool AutoGeneticAlgorithmOptions { get; set; }

        [XmlIgnore]
        public bool AutoGeneticAlgorithmOptionsSpecified { get; set; }

        public bool AutoLevenbergMarquardtOptions { get; set; }

        [XmlIgnore]
        public bool AutoLevenbergMarquardtOptionsSpecified { get; set; }

        public double MaxSpacingBetweenBoundaries { get; set; }

        [XmlIgnore]
        public bool MaxSpacingBetweenBoundariesSpecified { get; set; }

        public double TangentLineZTop { get; set; }

        [XmlIgnore]
        public bool TangentLineZTopSpecified { get; set; }

        public double TangentLineZBottom { get; set; }

        [XmlIgnore]
        public bool TangentLineZBottomSpecified { get; set; }

        /// <summary>
        /// When SlipPlanePositionSpecified is false the property still reads as belowSurfaceLine,
        /// the first member, even though nothing is written.
        /// </summary>
        public SearchAreaConditionsTypeSlipPlanePosition SlipPlanePosition { get; set; }

        [XmlIgnore]
        public bool SlipPlanePositionSpecified { get; set; }

        public int TangentLineNumber { get; set; }

        [XmlIgnore]
        public bool TangentLineNumberSpecified { get; set; }
    }

    /// <summary>
    /// belowSurfaceLine and userDefined are the literal XML values.
    /// </summary>
    public enum SearchAreaConditionsTypeSlipPlanePosition
    {
        belowSurfaceLine,
        userDefined
    }

    /// <summary>
    /// Lower-case names such as cphi are the literal XML values; the order matches the domain
    /// ShearStrengthModel.
    /// </summary>
    public enum ShearStrengthModelType
    {
        cphi,
        cSuOffset,
        su,
        sHANSEP
    }

    /// <summary>
    /// ShearStresses starts as an empty array rather than null, unlike the other array properties
    /// in this namespace.
    /// </summary>
    public class ShearStressCurveType
    {
        public ShearStressType[] ShearStresses { get; set; } = new ShearStressType[0];
    }

    /// <summary>
    /// One AverageStress and Distance pair of a ShearStressCurveType.
    /// </summary>
    public class ShearStressType
    {
        public double AverageStress { get; set; }

        public double Distance { get; set; }
    }

    /// <summary>
    /// Required doubles, always written; nothing here checks that each minimum lies below its
    /// maximum.
    /// </summary>
    public class SlipPlaneConstraintsType
    {
        public double SlipPlaneMinLength { get; set; }

        public double SlipPlaneMinDepth { get; set; }

        public double XEntryMin { get; set; }

        public double XEntryMax { get; set; }

        public double XExitMin { get; set; }

        public double XExitMax { get; set; }
    }

    /// <summary>
    /// Same order as the domain SoilType enum, but User, WaterHead and Excavation are spelled
    /// differently there.
    /// </summary>
    public enum SoilClassificationType
    {
        Clay,
        Peat,
        Silt,
        FillSand,
        Fill,
        User,
        WaterHead,
        Excavation
    }

    /// <summary>
    /// A geometry plus the soil surfaces placed on it; both parts are omitted from output when
    /// null.
    /// </summary>
    public class SoilProfileType
    {
        public GeometryType Geometry { get; set; }

        public SoilSurfaceType[] SoilSurfaces { get; set; }
    }

    /// <summary>
    /// GeometrySurface and Soil are integers, not references. The interpolation model is optional:
    /// without its Specified flag it is not written, and an unset property reads as Hyperbolic, the
    /// first member.
    /// </summary>
    public class SoilSurfaceType
    {
        public int Key { get; set; }

        public int GeometrySurface { get; set; }

        public int Soil { get; set; }

        public string Name { get; set; }

        public bool IsAquifer { get; set; }

        public WaterPressureInterpolationModelType WaterPressureInterpolationModel { get; set; }

        [XmlIgnore]
        public bool WaterPressureInterpolationModelSpecified { get; set; }
    }

    /// <summary>
    /// Shares its name with the domain SoilType enum in another namespace, so code that imports
    /// both must qualify which one it means. The three table arrays are omitted when null.
    /// </summary>
    public class SoilType
    {
        public int Key { get; set; }

        public string Name { get; set; }

        public double AbovePhreaticLevel { get; set; }

        public double BelowPhreaticLevel { get; set; }

        public double Dilatancy { get; set; }

        public double Cohesion { get; set; }

        public double FrictionAngle { get; set; }

        public double RatioCuPc { get; set; }

        public double StrengthIncreaseExponent { get; set; }

        public double RheologicalCoefficient { get; set; }

        public double RRatio { get; set; }

        public ShearStrengthModelType ShearStrengthAbovePhreaticLevelModel { get; set; }

        public ShearStrengthModelType ShearStrengthBelowPhreaticLevelModel { get; set; }

        /// <summary>
        /// UseSoilClassification and SoilClassification are separate required values, so both are
        /// always written.
        /// </summary>
        public bool UseSoilClassification { get; set; }

        public SoilClassificationType SoilClassification { get; set; }

        public SoilTypeBondstress[] BondStressCurve { get; set; }

        public SoilTypeSuTablePoint[] SuTable { get; set; }

        public SoilTypeSigmaTauTablePoint[] SigmaTauTable { get; set; }
    }

    /// <summary>
    /// One entry of the soil's BondStressCurve array, matching the domain BondStress pair.
    /// </summary>
    public class SoilTypeBondstress
    {
        public double Sigma { get; set; }

        public double Tau { get; set; }
    }

    public class SoilTypeSigmaTauTablePoint
    {
        public double Sigma { get; set; }

        public double Tau { get; set; }
    }

    /// <summary>
    /// One SuTable entry, matching the domain SuTablePoint.
    /// </summary>
    public class SoilTypeSuTablePoint
    {
        public double EffectiveStress { get; set; }

        public double Su { get; set; }
    }

    /// <summary>
    /// Lower and upper slip planes as arrays of unkeyed points, each omitted when null.
    /// </summary>
    public class SpencerSlipPlanesType
    {
        public Point2DType[] LowerSlipPlane { get; set; }

        public Point2DType[] UpperSlipPlane { get; set; }
    }

    /// <summary>
    /// ModelOption, SearchAlgorithm and Orientation are required and always written, defaulting to
    /// their first members; the settings from MoveGrid onward are optional and written only when
    /// their Specified flags are true.
    /// </summary>
    public class StabilityInputType
    {
        public StabilityModelOption ModelOption { get; set; }

        public SoilType[] Soils { get; set; }

        public SearchAlgorithmType SearchAlgorithm { get; set; }

        public GeneticAlgorithmOptionsType GeneticAlgorithmOptions { get; set; }

        /// <summary>
        /// The element name is BeeswarmAlgorithmOptions, with a lower-case s, unlike the type name.
        /// </summary>
        public BeeSwarmAlgorithmOptionsType BeeswarmAlgorithmOptions { get; set; }

        public LevenbergMarquardtOptionsType LevenbergMarquardtOptions { get; set; }

        public BishopCalculationCircle BishopCalculationCircle { get; set; }

        public UpliftVanCalculationGridType UpliftVanCalculationGrid { get; set; }

        public SpencerSlipPlanesType SpencerSlipPlanes { get; set; }

        public SlipPlaneConstraintsType SlipPlaneConstraints { get; set; }

        public ConstructionStageInputType[] ConstructionStages { get; set; }

        public OrientationType Orientation { get; set; }

        public bool MoveGrid { get; set; }

        [XmlIgnore]
        public bool MoveGridSpecified { get; set; }

        public double MaximumSliceWidth { get; set; }

        [XmlIgnore]
        public bool MaximumSliceWidthSpecified { get; set; }

        public double MaxAllowedAngleBetweenSlices { get; set; }

        [XmlIgnore]
        public bool MaxAllowedAngleBetweenSlicesSpecified { get; set; }

        public double RequiredForcePointsInSlices { get; set; }

        [XmlIgnore]
        public bool RequiredForcePointsInSlicesSpecified { get; set; }

        public int TraversalGridPoints { get; set; }

        [XmlIgnore]
        public bool TraversalGridPointsSpecified { get; set; }

        public int TraversalRefinements { get; set; }

        [XmlIgnore]
        public bool TraversalRefinementsSpecified { get; set; }

        public int MaxGridMoves { get; set; }

        [XmlIgnore]
        public bool MaxGridMovesSpecified { get; set; }

        public int NumberOfRefinementsGrid { get; set; }

        [XmlIgnore]
        public bool NumberOfRefinementsGridSpecified { get; set; }

        public int NumberOfRefinementsTangentLines { get; set; }

        [XmlIgnore]
        public bool NumberOfRefinementsTangentLinesSpecified { get; set; }
    }

    /// <summary>
    /// Member names are written as they stand; Bishop is the default.
    /// </summary>
    public enum StabilityModelOption
    {
        Bishop,
        BishopUpliftVan,
        Fellenius,
        Spencer,
        SpencerDerMeij,
        UpliftVan,
        UpliftVanAtSlipLineEnds
    }

    /// <summary>
    /// Lacks the Constant member of the domain StressValueType, so that value has no XML text here.
    /// </summary>
    public enum StressValueType
    {
        None,
        YieldStress,
        MinimumShearStrength,
        TotalStress,
        PreIterationTotalStress
    }

    /// <summary>
    /// The surface line consists only of its characteristic points, each an unkeyed Point2DType
    /// tagged with a type.
    /// </summary>
    public class SurfaceLineType
    {
        public SurfaceLineTypeCharacteristicPoint[] CharacteristicPoints { get; set; }
    }

    public class SurfaceLineTypeCharacteristicPoint
    {
        public CharacteristicPointType CharacteristicPointType { get; set; }

        public Point2DType GeometryPoint { get; set; }
    }

    /// <summary>
    /// Name is omitted when null; the numeric members are always written.
    /// </summary>
    public class TreeOnSlopeType
    {
        public string Name { get; set; }

        public double X { get; set; }

        public double Z { get; set; }

        public double WidthOfRootZone { get; set; }

        public double WindForce { get; set; }

        public double AngleOfDistribution { get; set; }
    }

    /// <summary>
    /// A range from XStart to XEnd; nothing here checks their order.
    /// </summary>
    public class UniformLoadType
    {
        public int Key { get; set; }

        public string Name { get; set; }

        public double XStart { get; set; }

        public double XEnd { get; set; }

        public double Pressure { get; set; }

        public double DistributionAngle { get; set; }
    }

    /// <summary>
    /// LeftGrid and RightGrid share the single TangentLines array.
    /// </summary>
    public class UpliftVanCalculationGridType
    {
        public CalculationGridType LeftGrid { get; set; }

        public CalculationGridType RightGrid { get; set; }

        public double[] TangentLines { get; set; }
    }

    /// <summary>
    /// FileVersion is a required integer; the assembly fields are strings omitted when null.
    /// </summary>
    public class VersionInfoType
    {
        public int FileVersion { get; set; }

        public string AssemblyName { get; set; }

        public string AssemblyVersion { get; set; }
    }

    /// <summary>
    /// UseWaternet is first, and therefore the value of a stage that never sets WaterDefinition.
    /// </summary>
    public enum WaterDefinitionType
    {
        UseWaternet,
        UsePiezometricLevels,
        UseCanals
    }

    /// <summary>
    /// Unlike the domain WaterMeshModel, which starts at 9.81, UnitWeightWater here starts at 0 and
    /// is written only when UnitWeightWaterSpecified is true; PhreaticLine carries no Key.
    /// </summary>
    public class WaterMeshType
    {
        public double UnitWeightWater { get; set; }

        [XmlIgnore]
        public bool UnitWeightWaterSpecified { get; set; }

        public MeshPointType[] MeshPoints { get; set; }

        public MeshElementType[] MeshElements { get; set; }

        public WaternetLineType PhreaticLine { get; set; }
    }

    /// <summary>
    /// Mostly required doubles and flags, always written even when 0; only UnitWeightWater is
    /// optional through its Specified flag.
    /// </summary>
    public class WaternetInputType
    {
        public DikeSoilScenarioType DikeSoilScenario { get; set; }

        public double WaterLevelRiver { get; set; }

        public double WaterLevelRiverAverage { get; set; }

        public double WaterLevelRiverLow { get; set; }

        public double WaterLevelPolder { get; set; }

        public double XCoordMiddleDrainageConstruction { get; set; }

        public double ZCoordMiddleDrainageConstruction { get; set; }

        public double MinimumLevelPhreaticLineAtDikeTopRiver { get; set; }

        public double MinimumLevelPhreaticLineAtDikeTopPolder { get; set; }

        public double PlLineOffsetBelowPointBRingtoetsWti2017 { get; set; }

        public double PlLineOffsetBelowDikeTopAtPolder { get; set; }

        public double PlLineOffsetBelowShoulderBaseInside { get; set; }

        public double PlLineOffsetBelowDikeToeAtPolder { get; set; }

        public double HeadInPLLine2Inwards { get; set; }

        public double HeadInPLLine2Outwards { get; set; }

        public double HeadInPLLine3 { get; set; }

        public double HeadInPLLine4 { get; set; }

        public double PenetrationLength { get; set; }

        public double LeakageLengthOutwardsPl3 { get; set; }

        public double LeakageLengthInwardsPl3 { get; set; }

        public double LeakageLengthOutwardsPl4 { get; set; }

        public double LeakageLengthInwardsPl4 { get; set; }

        public double UnitWeightWater { get; set; }

        [XmlIgnore]
        public bool UnitWeightWaterSpecified { get; set; }

        public bool DrainageConstructionPresent { get; set; }

        public bool UseDefaultOffsets { get; set; }

        public bool AdjustPl3And4ForUplift { get; set; }
    }

    /// <summary>
    /// Base for named point lines: a name and an array of unkeyed points. HeadLineType wraps it and
    /// WaternetTypeWaternetLine extends it.
    /// </summary>
    public class WaternetLineType
    {
        public string Name { get; set; }

        public Point2DType[] Points { get; set; }
    }

    /// <summary>
    /// PhreaticLine and HeadLines carry integer Keys through HeadLineType; waternet lines point to
    /// a head line through the optional AssociatedHeadLine integer.
    /// </summary>
    public class WaternetType
    {
        public string Name { get; set; }

        /// <summary>
        /// Starts at 0, unlike the 9.81 of the domain Waternet, and is written only when
        /// UnitWeightWaterSpecified is true.
        /// </summary>
        public double UnitWeightWater { get; set; }

        [XmlIgnore]
        public bool UnitWeightWaterSpecified { get; set; }

        public HeadLineType PhreaticLine { get; set; }

        public HeadLineType[] HeadLines { get; set; }

        public WaternetTypeWaternetLine[] WaternetLines { get; set; }
    }

    /// <summary>
    /// Adds an optional integer AssociatedHeadLine; with AssociatedHeadLineSpecified false the
    /// element is left out and the property reads 0.
    /// </summary>
    public class WaternetTypeWaternetLine : WaternetLineType
    {
        public int AssociatedHeadLine { get; set; }

        [XmlIgnore]
        public bool AssociatedHeadLineSpecified { get; set; }
    }

    /// <summary>
    /// Hyperbolic is 0 here but Linear is 0 in the domain enum, so the two must be mapped by name.
    /// </summary>
    public enum WaterPressureInterpolationModelType
    {
        Hyperbolic,
        Linear
    }

    /// <summary>
    /// The yield stress field of this namespace: an interpolation type plus yield stress lines, the
    /// lines omitted when null.
    /// </summary>
    public class YieldStressField
    {
        public StressValueType InterpolationType { get; set; }

        public YieldStressLineType[] YieldStressLines { get; set; }
    }

    /// <summary>
    /// Same members and order as the domain YieldStressLinePriority.
    /// </summary>
    public enum YieldStressLinePriority
    {
        TopAboveYieldStress,
        LinesShouldNotIntersect,
        MinimumShearStrengthAboveYieldStress
    }

    /// <summary>
    /// Line points are unkeyed, while each stress point carries its own Key and position.
    /// </summary>
    public class YieldStressLineType
    {
        public Point2DType[] LinePoints { get; set; }

        public YieldStressPointType[] StressPoints { get; set; }

        public YieldStressLinePriority Priority { get; set; }
    }

    /// <summary>
    /// AboveLine and BelowLine are independent booleans; the type does not tie them together.
    /// </summary>
    public class YieldStressPointType
    {
        public int Key { get; set; }

        public double X { get; set; }

        public double Z { get; set; }

        public double Value { get; set; }

        public bool AboveLine { get; set; }

        public bool BelowLine { get; set; }
    }
}
