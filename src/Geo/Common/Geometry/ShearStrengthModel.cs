/*
 * Shear strength models; same order as XML ShearStrengthModelType, though the names differ.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public enum ShearStrengthModel
    {
        CPhi,
        CSuOffset,
        SuCohesiveLevee,
        SHANSEP
    }
}
