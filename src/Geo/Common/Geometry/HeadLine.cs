/*
 * A GeometryPointString under a distinct type; it adds no members of its own.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public class HeadLine : GeometryPointString
    {

    }
}
