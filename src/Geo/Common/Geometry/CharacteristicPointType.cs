/*
 * Named profile positions; members and order match the XML-side CharacteristicPointType, so an
 * unset value is BottomLeft in both.
 */
namespace Quarovan.Geo.Common.Geometry
{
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
}
