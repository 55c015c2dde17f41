/*
 * Converts every JSON table file in the directory given as the first argument into a protobuf file
 * written beside it. The row class is found by the file name inside the assembly that holds
 * R2CfgLanText. A Dictionary is then built whose key type comes from the first generic argument of
 * the row's nearest generic base class. The run stops with exit code 1 at the first file that has
 * no matching class, and files converted before it remain written.
 */
using System;
using System.Collections;
using System.IO;
using System.Text.Json;

/// <summary>
/// Resources/Data/&lt;Table&gt;.json holds a table's rows as one JSON object, key to row; this writes
/// Resources/Data/&lt;Table&gt;.bytes, the protobuf Dictionary&lt;key, row&gt; that R2ConfigBase reads.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // IncludeFields lets public fields of a row be filled from the JSON, and comments inside
        // the files are skipped rather than rejected.
        var options = new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip };
        var game = typeof(OBRANOR.Config.R2CfgLanText).Assembly;
        foreach (string json in Directory.GetFiles(args[0], "*.json"))
        {
            string table = Path.GetFileNameWithoutExtension(json);
            Type row = game.GetType("OBRANOR.Config." + table);
            if (row == null)
            {
                Console.Error.WriteLine("BuildData: no table class OBRANOR.Config." + table);
                return 1;
            }
            Type baseType = row.BaseType;
            // Climbs the inheritance chain to the first generic base class. If the chain has no
            // generic base, baseType ends up null and the loop throws.
            while (!baseType.IsGenericType)
                baseType = baseType.BaseType;
            Type map = typeof(System.Collections.Generic.Dictionary<,>).MakeGenericType(baseType.GetGenericArguments()[0], row);
            object rows = JsonSerializer.Deserialize(File.ReadAllText(json), map, options);
            using (FileStream output = File.Create(Path.ChangeExtension(json, ".bytes")))
                ProtoBuf.Serializer.NonGeneric.Serialize(output, rows);
        }
        return 0;
    }
}
