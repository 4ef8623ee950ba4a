/*
 * Classes XmlSerializer uses for the waternet creator output: a WaternetType with phreatic line,
 * head lines and waternet lines, plus messages. They repeat the XmlOutput shapes in their own
 * namespace, so an instance of one cannot be assigned to the other.
 */
using System.Xml.Serialization;

namespace Quarovan.MacroStability.Io.XmlWaternetCreatorOutput
{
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

    public enum MessageType
    {
        Error,
        Debug,
        Info
    }

    public class Point2DType
    {
        public double X { get; set; }

        public double Z { get; set; }
    }

    public class WaternetCreatorOutputType
    {
        public WaternetType Waternet { get; set; }

        public MessagesTypeMessage[] Messages { get; set; }
    }

    public class WaternetLineType
    {
        public string Name { get; set; }

        public Point2DType[] Points { get; set; }
    }

    public class WaternetType
    {
        public string Name { get; set; }

        /// <summary>
        /// Unlike the XmlOutput version this has no Specified flag, so UnitWeightWater is always
        /// written, as 0 when unset.
        /// </summary>
        public double UnitWeightWater { get; set; }

        public HeadLineType PhreaticLine { get; set; }

        public HeadLineType[] HeadLines { get; set; }

        public WaternetTypeWaternetLine[] WaternetLines { get; set; }
    }

    public class WaternetTypeWaternetLine : WaternetLineType
    {
        public int AssociatedHeadLine { get; set; }

        [XmlIgnore]
        public bool AssociatedHeadLineSpecified { get; set; }
    }
}
