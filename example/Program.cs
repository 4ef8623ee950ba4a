/*
 * Reads an XML input file into FullInputModelType, converts it to a kernel model, prints a summary
 * of stages, soils, layers and water lines, then converts the model back and serializes it to a
 * second file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quarovan.MacroStability.Io.XmlInput;
using Quarovan.MacroStability.XmlConversion;

// Exactly two arguments are required, the input path and then the output path; any other count
// prints usage to standard error and exits with code 1.
if (args.Length != 2)
{
    Console.Error.WriteLine("Usage: dotnet run --project example -- <input.xml> <output.xml>");
    return 1;
}

// One serializer both reads and writes, so whatever CreateStabilityInput returns must be a
// FullInputModelType for Serialize to accept it.
var serializer = new XmlSerializer(typeof(FullInputModelType));
FullInputModelType input;
using (var reader = File.OpenRead(args[0]))
{
    input = (FullInputModelType) serializer.Deserialize(reader);
}

var kernelModel = FillDomainFromXmlInput.CreateKernelModel(input);
var model = kernelModel.StabilityModel;
Console.WriteLine($"Model option: {model.ModelOption}, search algorithm: {model.SearchAlgorithm}");
Console.WriteLine($"Soils: {string.Join(", ", model.Soils.Select(s => s.Name))}");
Console.WriteLine($"Construction stages: {model.ConstructionStages.Count}");
foreach (var stage in model.ConstructionStages)
{
    // A stage without GeometryData prints 0 points, and a missing SoilProfile becomes an empty
    // collection, so the layer loop runs zero times.
    Console.WriteLine($"  Geometry points: {stage.GeometryData?.Points.Count ?? 0}");
    foreach (var layer in stage.SoilProfile?.Surfaces ?? [])
    {
        Console.WriteLine($"  Layer {layer.Name}: {layer.Soil.Name}{(layer.IsAquifer ? ", aquifer" : "")}");
    }

    var waternet = stage.GeotechnicsData.CurrentWaternet;
    if (waternet != null)
    {
        Console.WriteLine($"  Phreatic line: {waternet.PhreaticLine?.Name} ({waternet.PhreaticLine?.Points.Count} points)");
        foreach (var headLine in waternet.HeadLineList)
        {
            Console.WriteLine($"  Head line: {headLine.Name} ({headLine.Points.Count} points)");
        }

        foreach (var line in waternet.WaternetLineList)
        {
            Console.WriteLine($"  Waternet line: {line.Name} -> {line.HeadLine?.Name}");
        }
    }
}

var preStages = kernelModel.PreprocessingModel.PreProcessingConstructionStages;
Console.WriteLine($"Pre-construction stages: {preStages.Count}");
foreach (var preStage in preStages)
{
    // The flag is true when any location of the stage asks for a waternet; a stage with no
    // locations prints false.
    Console.WriteLine($"  Surface line points: {preStage.SurfaceLine.CharacteristicPoints.Count}, create waternet: {preStage.Locations.Any(l => l.CreateWaternet)}");
}

var output = FillXmlInputFromDomain.CreateStabilityInput(kernelModel);
// File.Create overwrites an output file that already exists.
using (var writer = File.Create(args[1]))
{
    serializer.Serialize(writer, output);
}

Console.WriteLine($"Written: {args[1]}");
return 0;
