/*
 * A point string whose HeadLine link accepts any GeometryPointString, not only HeadLine.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public class WaternetLine : GeometryPointString
    {
        public GeometryPointString HeadLine { get; set; }
    }
}
