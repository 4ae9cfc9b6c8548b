// Stand-in for the ES2 save plug-in: values and raw bytes saved by name in the data folder.
// A name is "file?options"; the "tag" option names the value inside the file (other options are not applied).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    static (string path, string tag) Parse(string name)
    {
        string[] parts = name.Split('?', 2);
        string tag = "";
        if (parts.Length > 1)
            foreach (string option in parts[1].Split('&'))
                if (option.StartsWith("tag=")) tag = option.Substring(4);
        return (Path.Combine(Application.persistentDataPath, parts[0]), tag);
    }

    static Dictionary<string, JsonElement> Read(string path) =>
        File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();

    static void Write(string path, Dictionary<string, JsonElement> values)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // Each save rewrites the whole file as JSON text keyed by tag, so files made here are not
        // in the plug-in's own binary format.
        File.WriteAllText(path, JsonSerializer.Serialize(values));
    }

    public static bool Exists(string name)
    {
        var (path, tag) = Parse(name);
        return tag == "" ? File.Exists(path) : Read(path).ContainsKey(tag);
    }

    public static void Save<T>(T value, string name)
    {
        var (path, tag) = Parse(name);
        var values = Read(path);
        values[tag] = JsonSerializer.SerializeToElement(value);
        Write(path, values);
    }

    public static T Load<T>(string name)
    {
        var (path, tag) = Parse(name);
        return Read(path)[tag].Deserialize<T>();
    }

    public static void Delete(string name)
    {
        var (path, tag) = Parse(name);
        if (tag == "") { File.Delete(path); return; }
        var values = Read(path);
        if (values.Remove(tag)) Write(path, values);
    }

    public static void SaveRaw(byte[] bytes, string name)
    {
        string path = Parse(name).path;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes);
    }

    public static byte[] LoadRaw(string name) => File.ReadAllBytes(Parse(name).path);
}
