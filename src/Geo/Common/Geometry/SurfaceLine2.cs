using System;

namespace Quarovan.Geo.Common.Geometry
{
    public class SurfaceLine2
    {
        public GeometryPointString Geometry { get; } = new GeometryPointString();

        public CharacteristicPointSet CharacteristicPoints { get; set; } = new CharacteristicPointSet();

        /// <summary>
        /// Adds a characteristic point that refers to the given geometry point.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when the set requires the point to be
        /// part of the geometry and it is not</exception>
        public void AddCharacteristicPoint(GeometryPoint geometryPoint, CharacteristicPointType characteristicPointType)
        {
            if (CharacteristicPoints.GeometryMustContainPoint && !Geometry.Points.Contains(geometryPoint))
            {
                throw new InvalidOperationException("The characteristic point is not a point of the surface line geometry.");
            }

            CharacteristicPoints.Add(new CharacteristicPoint
            {
                GeometryPoint = geometryPoint,
                CharacteristicPointType = characteristicPointType
            });
        }
    }
}
