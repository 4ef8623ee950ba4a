/*
 * Checks that FillDomainFromWaternetCreatorOutput turns waternet creator output into a domain
 * waternet plus messages, and that FillDomainFromValidationOutput turns validation messages into
 * results. Most inputs are XML strings deserialized with XmlSerializer, so their element names
 * must match the Io types. The key tests build Io objects directly instead. The phreatic line and
 * the head lines share one key space, which waternet lines refer to through AssociatedHeadLine.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quarovan.Geo.Common.Standard;
using Quarovan.MacroStability.Io.XmlValidationOutput;
using Quarovan.MacroStability.Io.XmlWaternetCreatorOutput;
using Xunit;

namespace Quarovan.MacroStability.XmlConversion.Tests
{
    public class WaternetAndValidationOutputConversionTests
    {
        /// <summary>
        /// Reads the whole string as the root element of T; a root element that does not match T
        /// makes Deserialize throw.
        /// </summary>
        private static T Read<T>(string xml)
        {
            return (T) new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

        /// <summary>
        /// Builds the Name and Points child elements from space-separated "X,Z" pairs, so "0,1 5,2"
        /// yields the points (0,1) and (5,2); a pair without a comma throws when the split is
        /// indexed.
        /// </summary>
        private static string Line(string name, string points)
        {
            return $"<Name>{name}</Name><Points>{string.Concat(points.Split(' ').Select(p => $"<Point2DType><X>{p.Split(',')[0]}</X><Z>{p.Split(',')[1]}</Z></Point2DType>"))}</Points>";
        }

        /// <summary>
        /// A head line with the given key, the name "h" plus the key, and no points, for tests that
        /// only look at key resolution.
        /// </summary>
        private static HeadLineType HeadLine(int key)
        {
            return new HeadLineType { Key = key, WaternetLine = new WaternetLineType { Name = "h" + key, Points = new Point2DType[0] } };
        }

        [Fact]
        public void WaternetCreatorOutputReadsWaternetAndMessages()
        {
            // The phreatic line has key 1 and the only head line has key 2. w1 refers to key 2, w2
            // refers to key 1, and w3 has no AssociatedHeadLine, which covers each way a waternet
            // line can find its head line.
            var output = Read<WaternetCreatorOutputType>(
                "<WaternetCreatorOutputType><Waternet><Name>net</Name><UnitWeightWater>10</UnitWeightWater>" +
                $"<PhreaticLine><Key>1</Key><WaternetLine>{Line("pl", "0,1 5,2")}</WaternetLine></PhreaticLine>" +
                $"<HeadLines><HeadLineType><Key>2</Key><WaternetLine>{Line("h2", "0,3")}</WaternetLine></HeadLineType></HeadLines>" +
                $"<WaternetLines><WaternetTypeWaternetLine>{Line("w1", "1,-1 2,-2")}<AssociatedHeadLine>2</AssociatedHeadLine></WaternetTypeWaternetLine>" +
                $"<WaternetTypeWaternetLine>{Line("w2", "1,-3")}<AssociatedHeadLine>1</AssociatedHeadLine></WaternetTypeWaternetLine>" +
                $"<WaternetTypeWaternetLine>{Line("w3", "1,-4")}</WaternetTypeWaternetLine></WaternetLines></Waternet>" +
                "<Messages><MessagesTypeMessage><Message>a</Message><MessageType>Info</MessageType></MessagesTypeMessage>" +
                "<MessagesTypeMessage><Message>b</Message><MessageType>Error</MessageType></MessagesTypeMessage>" +
                "<MessagesTypeMessage><Message>c</Message><MessageType>Debug</MessageType></MessagesTypeMessage></Messages>" +
                "</WaternetCreatorOutputType>");

            var waternet = FillDomainFromWaternetCreatorOutput.CreateWaternetOutput(output, out var messages);

            Assert.Equal(("net", 10.0), (waternet.Name, waternet.UnitWeightWater));
            Assert.Equal("pl", waternet.PhreaticLine.Name);
            Assert.Equal(new[] { 0.0, 1.0, 5.0, 2.0 }, waternet.PhreaticLine.Points.SelectMany(p => new[] { p.X, p.Z }));
            // CalcPoints are expected to hold the same coordinates as Points, in the same order.
            Assert.Equal(new[] { 0.0, 1.0, 5.0, 2.0 }, waternet.PhreaticLine.CalcPoints.SelectMany(p => new[] { p.X, p.Z }));
            var headLine = Assert.Single(waternet.HeadLineList);
            Assert.Equal(("h2", 3.0), (headLine.Name, headLine.Points.Single().Z));
            Assert.Equal(new[] { "w1", "w2", "w3" }, waternet.WaternetLineList.Select(l => l.Name));
            Assert.Equal(2, waternet.WaternetLineList[0].Count);
            Assert.Same(headLine, waternet.WaternetLineList[0].HeadLine);
            // Key 1 belongs to the phreatic line, so a waternet line resolves it just as it would
            // an ordinary head line.
            Assert.Same(waternet.PhreaticLine, waternet.WaternetLineList[1].HeadLine);
            Assert.Null(waternet.WaternetLineList[2].HeadLine);
            // Message types are translated rather than copied: Info becomes Error, Error becomes
            // Fatal and Debug becomes Message, and input order is kept.
            Assert.Equal(new[] { "a Error", "b Fatal", "c Message" }, messages.Select(m => $"{m.Message} {m.MessageType}"));
        }

        [Fact]
        public void HeadLinesWithAKeyAlreadySeenShareOneObject()
        {
            // Phreatic key 1 reappears among the head lines and key 2 appears twice; each repeat
            // must reuse the object built for the first occurrence of its key.
            var output = new WaternetCreatorOutputType
            {
                Waternet = new WaternetType { PhreaticLine = HeadLine(1), HeadLines = new[] { HeadLine(1), HeadLine(2), HeadLine(2) } }
            };

            var waternet = FillDomainFromWaternetCreatorOutput.CreateWaternetOutput(output, out _);

            // Repeats still take a place in the list, so there is one entry per input head line
            // even where entries are the same object.
            Assert.Equal(3, waternet.HeadLineList.Count);
            Assert.Same(waternet.PhreaticLine, waternet.HeadLineList[0]);
            Assert.Same(waternet.HeadLineList[1], waternet.HeadLineList[2]);
            Assert.NotSame(waternet.HeadLineList[0], waternet.HeadLineList[1]);
        }

        [Fact]
        public void WaternetLineWithAnUnknownHeadLineKeyThrows()
        {
            // AssociatedHeadLineSpecified must be set for key 2 to be looked up, and neither the
            // head lines nor a phreatic line carries that key.
            var output = new WaternetCreatorOutputType
            {
                Waternet = new WaternetType
                {
                    HeadLines = new[] { HeadLine(1) },
                    WaternetLines = new[] { new WaternetTypeWaternetLine { Points = new Point2DType[0], AssociatedHeadLine = 2, AssociatedHeadLineSpecified = true } }
                }
            };

            Assert.Throws<KeyNotFoundException>(() => FillDomainFromWaternetCreatorOutput.CreateWaternetOutput(output, out _));
        }

        [Fact]
        public void EmptyWaternetCreatorOutputGivesNoWaternetAndNoMessages()
        {
            // Without a Waternet element the result is null, while messages is an empty collection
            // rather than null.
            var waternet = FillDomainFromWaternetCreatorOutput.CreateWaternetOutput(Read<WaternetCreatorOutputType>("<WaternetCreatorOutputType />"), out var messages);

            Assert.Null(waternet);
            Assert.Empty(messages);
        }

        [Fact]
        public void ValidationOutputGivesOneResultPerMessageInOrder()
        {
            var output = Read<ValidationOutputType>(
                "<ValidationOutputType><Messages>" +
                "<ValidationOutputTypeMessage><Message>e</Message><MessageType>Error</MessageType></ValidationOutputTypeMessage>" +
                "<ValidationOutputTypeMessage><Message>n</Message><MessageType>None</MessageType></ValidationOutputTypeMessage>" +
                "<ValidationOutputTypeMessage><Message>w</Message><MessageType>Warning</MessageType></ValidationOutputTypeMessage>" +
                "</Messages></ValidationOutputType>");

            var results = FillDomainFromValidationOutput.CreateValidationResults(output);

            // Error maps to Critical, None to Undefined and Warning stays Warning, giving one
            // result per message in input order.
            Assert.Equal(new[] { "e Critical", "n Undefined", "w Warning" }, results.Select(r => $"{r.Text} {r.MessageType}"));
        }
    }
}
