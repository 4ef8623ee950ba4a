/*
 * Builds a domain Waternet and a list of log messages from a waternet creator output.
 * TransferWaternet copies the phreatic line, then the head lines, then the waternet lines. It
 * registers each created head line under its input key, so later entries with that key, and
 * waternet lines that name an associated head line, point to the same instance. TransferMessages
 * converts the messages on their own, and both results are returned to the caller.
 */
using System.Collections.Generic;
using Quarovan.Geo.Common.Geometry;
using Quarovan.Geo.Common.Standard;
using Quarovan.MacroStability.Io.XmlWaternetCreatorOutput;

namespace Quarovan.MacroStability.XmlConversion
{
    public static class FillDomainFromWaternetCreatorOutput
    {
        public static Waternet CreateWaternetOutput(WaternetCreatorOutputType waternetCreatorOutput,
                                                    out List<LogMessage> domainLogMessages)
        {
            // Maps input keys to the head line objects already created. It is shared by every step
            // of one conversion, so each reference resolves to a single instance.
            var keyDictionary = new Dictionary<int, object>();

            TransferWaternet(waternetCreatorOutput.Waternet, out var outputWaternet, keyDictionary);
            TransferMessages(waternetCreatorOutput.Messages, out domainLogMessages);

            return outputWaternet;
        }

        private static void TransferMessages(MessagesTypeMessage[] waternetCreatorMessages,
                                             out List<LogMessage> domainLogMessages)
        {
            // Created before the null check, so a missing message array yields an empty list
            // rather than null.
            domainLogMessages = new List<LogMessage>();

            if (waternetCreatorMessages != null)
            {
                for (var index = 0; index < waternetCreatorMessages.Length; index++)
                {
                    MessagesTypeMessage waternetCreatorMessage = waternetCreatorMessages[index];

                    domainLogMessages.Add(new LogMessage
                    {
                        Message = waternetCreatorMessage.Message,
                        MessageType = ConversionHelper.ConvertWaternetCreatorOutputToDomainType(waternetCreatorMessage.MessageType),
                    });
                }
            }
        }

        private static void TransferWaternet(WaternetType inputWaternet, out Waternet waternet,
                                             Dictionary<int, object> keyDictionary)
        {
            // Stays null when the input has no waternet, and then no lines are read.
            waternet = null;

            if (inputWaternet != null)
            {
                waternet = new Waternet
                {
                    Name = inputWaternet.Name,
                    UnitWeightWater = inputWaternet.UnitWeightWater
                };

                if (inputWaternet.PhreaticLine != null)
                {
                    waternet.PhreaticLine = new HeadLine();
                    CopyWaternetLineToGeometryPointString(inputWaternet.PhreaticLine.WaternetLine, waternet.PhreaticLine);

                    // Registered under its key so that a head line entry with the same key adds
                    // this phreatic line object rather than a copy.
                    keyDictionary[inputWaternet.PhreaticLine.Key] = waternet.PhreaticLine;
                }

                if (inputWaternet.HeadLines != null)
                {
                    foreach (HeadLineType inputHeadLine in inputWaternet.HeadLines)
                    {
                        int inputHeadLineKey = inputHeadLine.Key;

                        // A key already seen, for example 3 used by the phreatic line and again by
                        // a head line, adds the existing object without copying its points again.
                        if (!keyDictionary.ContainsKey(inputHeadLineKey))
                        {
                            var headLine = new HeadLine();
                            CopyWaternetLineToGeometryPointString(inputHeadLine.WaternetLine, headLine);
                            keyDictionary[inputHeadLineKey] = headLine;

                            waternet.HeadLineList.Add(headLine);
                        }
                        else
                        {
                            waternet.HeadLineList.Add((HeadLine) keyDictionary[inputHeadLineKey]);
                        }
                    }
                }

                if (inputWaternet.WaternetLines != null)
                {
                    foreach (WaternetTypeWaternetLine inputWaternetLine in inputWaternet.WaternetLines)
                    {
                        var waternetLine = new WaternetLine();
                        CopyWaternetLineToGeometryPointString(inputWaternetLine, waternetLine);

                        if (inputWaternetLine.AssociatedHeadLineSpecified)
                        {
                            // Looks up a head line created earlier in this call. Phreatic and head
                            // lines are processed first, so the key is present when it refers to
                            // one of them; a key that was never registered makes the indexer
                            // throw.
                            waternetLine.HeadLine = (GeometryPointString) keyDictionary[inputWaternetLine.AssociatedHeadLine];
                        }

                        waternet.WaternetLineList.Add(waternetLine);
                    }
                }
            }
        }

        private static void CopyWaternetLineToGeometryPointString(WaternetLineType inputWaternetLine,
            GeometryPointString geometryPointString)
        {
            geometryPointString.Name = inputWaternetLine.Name;

            foreach (Point2DType inputPoint in inputWaternetLine.Points)
            {
                geometryPointString.Points.Add(new GeometryPoint
                {
                    X = inputPoint.X,
                    Z = inputPoint.Z
                });
            }
            // Called after the loop, once every point of the line is in place; only X and Z are
            // taken from each input point.
            geometryPointString.SyncCalcPoints();
        }
    }
}
