/*
 * A Spencer slip plane as a geometry point string, with no members of its own.
 */
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.MacroStability.Data
{
    public class SpencerSlipPlane : GeometryPointString
    {

    }
}
