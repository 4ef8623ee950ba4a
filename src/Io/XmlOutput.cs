/*
 * Plain classes that XmlSerializer turns into, and reads back from, the full stability output XML.
 * FullOutputModelType is the root. It carries version info, the StabilityOutputType result (safety
 * factor, chosen model, messages, per-method calculated slip planes and one minimum safety curve
 * with its slices) and the PreprocessingOutputType setup (search grids, tangent lines, forbidden
 * zone, slip plane bounds and waternet). Each public property becomes a child element. Reference
 * properties left null are omitted, while value-type properties are always written unless a
 * matching XmlIgnore'd ...Specified flag is false. None of the types checks its values.
 */
using System.Xml.Serialization;

namespace Quarovan.MacroStability.Io.XmlOutput
{
    /// <summary>
    /// One item of StabilityOutputType.BishopCalculatedSlipPlanes: a circle given by Center and
    /// Radius with the safety factor computed for it; a null Center drops the Center element.
    /// </summary>
    public class BishopCalculatedSlipPlaneType
    {
        public Point2DType Center { get; set; }

        public double Radius { get; set; }

        public double SafetyFactor { get; set; }
    }

    /// <summary>
    /// Bishop search settings held by PreprocessingOutputType: a Grid, TangentLines and an optional
    /// fixed point whose two coordinates are each written only when flagged.
    /// </summary>
    public class BishopCalculationCircle
    {
        public bool UseFixedPoint { get; set; }

        /// <summary>
        /// XmlSerializer writes FixedPointX only while FixedPointXSpecified is true and sets that
        /// flag when it reads the element, so 0 and absent stay distinct; nothing ties either flag
        /// to UseFixedPoint, so UseFixedPoint true with both flags false gives XML with no fixed
        /// coordinates.
        /// </summary>
        public double FixedPointX { get; set; }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; the serializer still finds it through
        /// the ...Specified naming pattern, which every flagged property in these files relies on.
        /// </summary>
        [XmlIgnore]
        public bool FixedPointXSpecified { get; set; }

        public double FixedPointZ { get; set; }

        [XmlIgnore]
        public bool FixedPointZSpecified { get; set; }

        public CalculationGridType Grid { get; set; }

        /// <summary>
        /// Written as a wrapper element with one double child per value; null leaves the element
        /// out, and an empty array writes an empty wrapper.
        /// </summary>
        public double[] TangentLines { get; set; }
    }

    /// <summary>
    /// A rectangular grid given by its X and Z bounds and a count along each axis; the counts are
    /// plain ints with no check for zero or negative values, and nothing orders left before right
    /// or top before bottom.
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
    /// Result curve for two circles: the centres, radii and the single TangentLine value are always
    /// written, while each moment and force below is written only when its own flag is set.
    /// </summary>
    public class DualSlidingCircleMinimumSafetyCurveType : MinimumSafetyCurveBaseType
    {
        public Point2DType ActiveCircleCenter { get; set; }

        public Point2DType PassiveCircleCenter { get; set; }

        public double ActiveCircleRadius { get; set; }

        public double PassiveCircleRadius { get; set; }

        public double TangentLine { get; set; }

        /// <summary>
        /// Every flag defaults to false, so code that sets NailMoment but not NailMomentSpecified
        /// produces XML without a NailMoment element.
        /// </summary>
        public double NailMoment { get; set; }

        [XmlIgnore]
        public bool NailMomentSpecified { get; set; }

        public double GeoTextileMoment { get; set; }

        [XmlIgnore]
        public bool GeoTextileMomentSpecified { get; set; }

        public double ResistingPassiveMoment { get; set; }

        [XmlIgnore]
        public bool ResistingPassiveMomentSpecified { get; set; }

        public double ResistingActiveMoment { get; set; }

        [XmlIgnore]
        public bool ResistingActiveMomentSpecified { get; set; }

        public double DrivingPassiveMoment { get; set; }

        [XmlIgnore]
        public bool DrivingPassiveMomentSpecified { get; set; }

        public double DrivingActiveMoment { get; set; }

        [XmlIgnore]
        public bool DrivingActiveMomentSpecified { get; set; }

        public double IteratedPassiveForce { get; set; }

        [XmlIgnore]
        public bool IteratedPassiveForceSpecified { get; set; }

        public double IteratedActiveForce { get; set; }

        [XmlIgnore]
        public bool IteratedActiveForceSpecified { get; set; }

        public double IteratedHorizontalForce { get; set; }

        [XmlIgnore]
        public bool IteratedHorizontalForceSpecified { get; set; }

        public double NonIteratedPassiveForce { get; set; }

        [XmlIgnore]
        public bool NonIteratedPassiveForceSpecified { get; set; }

        public double NonIteratedActiveForce { get; set; }

        [XmlIgnore]
        public bool NonIteratedActiveForceSpecified { get; set; }

        public double NonIteratedHorizontalForce { get; set; }

        [XmlIgnore]
        public bool NonIteratedHorizontalForceSpecified { get; set; }

        /// <summary>
        /// One element per nail; null omits the list.
        /// </summary>
        public DualSlidingCircleMinimumSafetyCurveTypeNail[] NailsOutput { get; set; }
    }

    /// <summary>
    /// Has the same members as SlidingCircleMinimumSafetyCurveTypeNail but no shared base, so
    /// values move between the two only by copying each property.
    /// </summary>
    public class DualSlidingCircleMinimumSafetyCurveTypeNail
    {
        public int Key { get; set; }

        public double NormalForce { get; set; }

        public double ShearForce { get; set; }

        public double ResistingMoment { get; set; }
    }

    /// <summary>
    /// Entry range as a minimum and maximum X; the pair is not checked for order.
    /// </summary>
    public class ForbiddenZonesType
    {
        public double XEntryMin { get; set; }

        public double XEntryMax { get; set; }
    }

    /// <summary>
    /// Root of the output document; each of its three parts may be null and is then left out.
    /// </summary>
    public class FullOutputModelType
    {
        public VersionInfoType VersionInfo { get; set; }

        public StabilityOutputType StabilityOutput { get; set; }

        public PreprocessingOutputType PreprocessingOutput { get; set; }
    }

    /// <summary>
    /// A keyed head line whose geometry sits in a nested WaternetLine element.
    /// </summary>
    public class HeadLineType
    {
        public int Key { get; set; }

        public WaternetLineType WaternetLine { get; set; }
    }

    public class MessagesTypeMessage
    {
        public string Message { get; set; }

        public MessageType MessageType { get; set; }
    }

    /// <summary>
    /// Serialized by member name, so the XML text is Error, Debug or Info, and reading an unknown
    /// name fails.
    /// </summary>
    public enum MessageType
    {
        Error,
        Debug,
        Info
    }

    /// <summary>
    /// XmlInclude registers the three derived curves so that a property typed as this base can hold
    /// any of them; the element then carries an xsi:type naming the concrete class, and serializing
    /// a subclass not listed here throws.
    /// </summary>
    [XmlInclude(typeof(DualSlidingCircleMinimumSafetyCurveType))]
    [XmlInclude(typeof(SlidingCircleMinimumSafetyCurveType))]
    [XmlInclude(typeof(SlidingPlaneMinimumSafetyCurveType))]
    public abstract class MinimumSafetyCurveBaseType
    {
        public double SafetyFactor { get; set; }

        /// <summary>
        /// Slices shared by all curve kinds, written in array order.
        /// </summary>
        public MinimumSafetyCurveBaseTypeSlice[] Slices { get; set; }
    }

    /// <summary>
    /// One slice of the minimum safety curve: corner points, optional middle coordinates, strength
    /// and stress values, side forces and resultants.
    /// </summary>
    public class MinimumSafetyCurveBaseTypeSlice
    {
        public string Name { get; set; }

        public Point2DType BottomLeftPoint { get; set; }

        public Point2DType BottomRightPoint { get; set; }

        public Point2DType TopLeftPoint { get; set; }

        public Point2DType TopRightPoint { get; set; }

        /// <summary>
        /// The middle coordinates and the flagged values further down are optional; every unflagged
        /// double is always written, as 0 when never set.
        /// </summary>
        public double MiddleXCoordinate { get; set; }

        [XmlIgnore]
        public bool MiddleXCoordinateSpecified { get; set; }

        public double MiddleZTopCoordinate { get; set; }

        [XmlIgnore]
        public bool MiddleZTopCoordinateSpecified { get; set; }

        public double MiddleZBottomCoordinate { get; set; }

        [XmlIgnore]
        public bool MiddleZBottomCoordinateSpecified { get; set; }

        public double Width { get; set; }

        public double ArcLength { get; set; }

        public double TopAngle { get; set; }

        public double BottomAngle { get; set; }

        public double CohesionInput { get; set; }

        public double CohesionOutput { get; set; }

        public double FrictionAngleInput { get; set; }

        public double FrictionAngleOutput { get; set; }

        public double SuInput { get; set; }

        [XmlIgnore]
        public bool SuInputSpecified { get; set; }

        public double SuOutput { get; set; }

        [XmlIgnore]
        public bool SuOutputSpecified { get; set; }

        public double YieldStress { get; set; }

        public double OCR { get; set; }

        public double POP { get; set; }

        public double DegreeOfConsolidationPorePressure { get; set; }

        public double PorePressureDueToDegreeOfConsolidationLoad { get; set; }

        public double DilatancyInput { get; set; }

        public double ExternalLoad { get; set; }

        public double HydrostaticPorePressure { get; set; }

        public double LeftForce { get; set; }

        public double LeftForceAngle { get; set; }

        public double LeftForceY { get; set; }

        public double RightForce { get; set; }

        public double RightForceAngle { get; set; }

        public double RightForceY { get; set; }

        public double LoadStress { get; set; }

        public double NormalStress { get; set; }

        public double PorePressure { get; set; }

        public double HorizontalPorePressure { get; set; }

        public double VerticalPorePressure { get; set; }

        public double PiezometricPorePressure { get; set; }

        public double EffectiveStress { get; set; }

        public double ExcessPorePressure { get; set; }

        public double ShearStressInput { get; set; }

        public double ShearStressOutput { get; set; }

        public double SoilStress { get; set; }

        public double TotalPorePressure { get; set; }

        public double TotalStress { get; set; }

        public double Weight { get; set; }

        public double HorizontalSoilQuakeStress { get; set; }

        [XmlIgnore]
        public bool HorizontalSoilQuakeStressSpecified { get; set; }

        public double VerticalSoilQuakeStress { get; set; }

        [XmlIgnore]
        public bool VerticalSoilQuakeStressSpecified { get; set; }

        public double WaterQuakeStress { get; set; }

        [XmlIgnore]
        public bool WaterQuakeStressSpecified { get; set; }

        public double StrengthIncreaseExponent { get; set; }

        [XmlIgnore]
        public bool StrengthIncreaseExponentSpecified { get; set; }

        public double UpliftFactor { get; set; }

        [XmlIgnore]
        public bool UpliftFactorSpecified { get; set; }

        public double UpliftReductionFactor { get; set; }

        [XmlIgnore]
        public bool UpliftReductionFactorSpecified { get; set; }

        public double RatioCuPc { get; set; }

        [XmlIgnore]
        public bool RatioCuPcSpecified { get; set; }

        public double ResultantAngle { get; set; }

        [XmlIgnore]
        public bool ResultantAngleSpecified { get; set; }

        public double ResultantMoment { get; set; }

        [XmlIgnore]
        public bool ResultantMomentSpecified { get; set; }

        public double ResultantForce { get; set; }

        [XmlIgnore]
        public bool ResultantForceSpecified { get; set; }

        /// <summary>
        /// Written by enum member name, for example cphi or sHANSEP.
        /// </summary>
        public ShearStrengthModelType ShearStrengthModel { get; set; }
    }

    /// <summary>
    /// A 2D point with X and Z coordinates, the same axis names used by the grids and slice middle
    /// coordinates.
    /// </summary>
    public class Point2DType
    {
        public double X { get; set; }

        public double Z { get; set; }
    }

    /// <summary>
    /// Preprocessing part of the root; any member left null is omitted from the XML.
    /// </summary>
    public class PreprocessingOutputType
    {
        public ForbiddenZonesType ForbiddenZone { get; set; }

        public BishopCalculationCircle BishopCalculationCircle { get; set; }

        public UpliftVanCalculationGridType UpliftVanCalculationGrid { get; set; }

        public SpencerSlipPlanesType SpencerSlipPlanes { get; set; }

        public WaternetType Waternet { get; set; }
    }

    /// <summary>
    /// Member names become the XML text exactly as written, including their casing, so renaming one
    /// changes the file format.
    /// </summary>
    public enum ShearStrengthModelType
    {
        cphi,
        cSuOffset,
        su,
        sHANSEP
    }

    /// <summary>
    /// Single-circle result curve: Center, Radius, DrivingMoment and ResistingMoment are always
    /// written, and the moment breakdowns after them only when flagged.
    /// </summary>
    public class SlidingCircleMinimumSafetyCurveType : MinimumSafetyCurveBaseType
    {
        public Point2DType Center { get; set; }

        public double Radius { get; set; }

        public double DrivingMoment { get; set; }

        public double ResistingMoment { get; set; }

        public double LoadMoment { get; set; }

        [XmlIgnore]
        public bool LoadMomentSpecified { get; set; }

        public double EarthquakeMoment { get; set; }

        [XmlIgnore]
        public bool EarthquakeMomentSpecified { get; set; }

        public double HorizontalEarthquakeMoment { get; set; }

        [XmlIgnore]
        public bool HorizontalEarthquakeMomentSpecified { get; set; }

        public double VerticalEarthquakeMoment { get; set; }

        [XmlIgnore]
        public bool VerticalEarthquakeMomentSpecified { get; set; }

        public double FreeWaterEarthquakeMoment { get; set; }

        [XmlIgnore]
        public bool FreeWaterEarthquakeMomentSpecified { get; set; }

        public double NonIteratedResistingMoment { get; set; }

        [XmlIgnore]
        public bool NonIteratedResistingMomentSpecified { get; set; }

        public double SoilMoment { get; set; }

        [XmlIgnore]
        public bool SoilMomentSpecified { get; set; }

        public double WaterMoment { get; set; }

        [XmlIgnore]
        public bool WaterMomentSpecified { get; set; }

        public double NailMoment { get; set; }

        [XmlIgnore]
        public bool NailMomentSpecified { get; set; }

        public double GeoTextileMoment { get; set; }

        [XmlIgnore]
        public bool GeoTextileMomentSpecified { get; set; }

        public SlidingCircleMinimumSafetyCurveTypeNail[] NailsOutput { get; set; }
    }

    public class SlidingCircleMinimumSafetyCurveTypeNail
    {
        public int Key { get; set; }

        public double NormalForce { get; set; }

        public double ShearForce { get; set; }

        public double ResistingMoment { get; set; }
    }

    /// <summary>
    /// The slip plane as a list of points in array order, written as Point2DType children of a
    /// SpencerSlipPlane element.
    /// </summary>
    public class SlidingPlaneMinimumSafetyCurveType : MinimumSafetyCurveBaseType
    {
        public Point2DType[] SpencerSlipPlane { get; set; }
    }

    public class SpencerCalculatedSlipPlaneType
    {
        /// <summary>
        /// The extra wrapper class gives the XML a SlipPlane element with the Points array nested
        /// inside it.
        /// </summary>
        public SpencerCalculatedSlipPlaneTypeSlipPlane SlipPlane { get; set; }

        public double SafetyFactor { get; set; }
    }

    public class SpencerCalculatedSlipPlaneTypeSlipPlane
    {
        public Point2DType[] Points { get; set; }
    }

    /// <summary>
    /// Two point arrays named lower and upper slip plane; each is serialized on its own, and either
    /// may be null.
    /// </summary>
    public class SpencerSlipPlanesType
    {
        public Point2DType[] LowerSlipPlane { get; set; }

        public Point2DType[] UpperSlipPlane { get; set; }
    }

    /// <summary>
    /// Member names are the XML text for ModelOption; a name missing from this list makes reading
    /// fail.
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
    /// Succeeded, SafetyFactor, ZValue and ModelOption are always written, so a failed run still
    /// writes a SafetyFactor (0 if unset); MinimumSafetyCurve holds one of the XmlInclude'd
    /// subclasses.
    /// </summary>
    public class StabilityOutputType
    {
        public bool Succeeded { get; set; }

        public double SafetyFactor { get; set; }

        public double ZValue { get; set; }

        public StabilityModelOption ModelOption { get; set; }

        public MinimumSafetyCurveBaseType MinimumSafetyCurve { get; set; }

        public MessagesTypeMessage[] Messages { get; set; }

        /// <summary>
        /// One array per calculation method; any array left null is omitted from the XML.
        /// </summary>
        public BishopCalculatedSlipPlaneType[] BishopCalculatedSlipPlanes { get; set; }

        public UpliftVanCalculatedSlipPlaneType[] UpliftVanCalculatedSlipPlanes { get; set; }

        public SpencerCalculatedSlipPlaneType[] SpencerCalculatedSlipPlanes { get; set; }
    }

    public class UpliftVanCalculatedSlipPlaneType
    {
        public Point2DType LeftCenter { get; set; }

        public Point2DType RightCenter { get; set; }

        public double TangentHeight { get; set; }

        public double SafetyFactor { get; set; }
    }

    /// <summary>
    /// Separate left and right search grids plus the tangent line levels, each grid in the
    /// CalculationGridType layout.
    /// </summary>
    public class UpliftVanCalculationGridType
    {
        public CalculationGridType LeftGrid { get; set; }

        public CalculationGridType RightGrid { get; set; }

        public double[] TangentLines { get; set; }
    }

    public class VersionInfoType
    {
        public int FileVersion { get; set; }

        public string AssemblyName { get; set; }

        public string AssemblyVersion { get; set; }
    }

    public class WaternetLineType
    {
        public string Name { get; set; }

        public Point2DType[] Points { get; set; }
    }

    /// <summary>
    /// UnitWeightWater is optional through its flag, while Name, PhreaticLine, HeadLines and
    /// WaternetLines are written whenever they are not null.
    /// </summary>
    public class WaternetType
    {
        public string Name { get; set; }

        public double UnitWeightWater { get; set; }

        [XmlIgnore]
        public bool UnitWeightWaterSpecified { get; set; }

        /// <summary>
        /// The phreatic line is a HeadLineType of its own, kept apart from the HeadLines array.
        /// </summary>
        public HeadLineType PhreaticLine { get; set; }

        public HeadLineType[] HeadLines { get; set; }

        public WaternetTypeWaternetLine[] WaternetLines { get; set; }
    }

    /// <summary>
    /// Adds AssociatedHeadLine to the inherited Name and Points; XmlSerializer writes the base
    /// members first.
    /// </summary>
    public class WaternetTypeWaternetLine : WaternetLineType
    {
        /// <summary>
        /// An int written only while AssociatedHeadLineSpecified is true, so a line can exist
        /// without one.
        /// </summary>
        public int AssociatedHeadLine { get; set; }

        [XmlIgnore]
        public bool AssociatedHeadLineSpecified { get; set; }
    }
}
