// Stand-in for Easy Save 2 (ES2): keeps each tag's value as JSON in one readable file under
// Application.persistentDataPath. The tag is the identifier's part before '?'. Nothing is encrypted,
// but the parameters after '?' (encrypt, password) are kept beside the value under tag + "?", and a
// value loads only with the parameters it was saved with, as encrypted data reads only with its password.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    static string file => Path.Combine(Application.persistentDataPath, "save.json");
    static string Tag(string identifier) => identifier.Split('?')[0];
    static string Parameters(string identifier) => identifier.Substring(Tag(identifier).Length);

    static Dictionary<string, JsonElement> Read() =>
        File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();

    public static void Save<T>(T data, string identifier)
    {
        var saved = Read();
        saved[Tag(identifier)] = JsonSerializer.SerializeToElement(data);
        saved[Tag(identifier) + "?"] = JsonSerializer.SerializeToElement(Parameters(identifier));
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(file, JsonSerializer.Serialize(saved, new JsonSerializerOptions { WriteIndented = true }));
    }

    public static bool Exists(string identifier) => Read().ContainsKey(Tag(identifier));

    public static T Load<T>(string identifier)
    {
        var saved = Read();
        if (!saved.TryGetValue(Tag(identifier), out var value)) throw new KeyNotFoundException("ES2: nothing saved under " + Tag(identifier));
        if (saved.TryGetValue(Tag(identifier) + "?", out var parameters) && parameters.GetString() != Parameters(identifier))
            throw new InvalidDataException("ES2: " + Tag(identifier) + " was saved with other encryption settings");
        return value.Deserialize<T>();
    }

    public static List<T> LoadList<T>(string identifier) => Load<List<T>>(identifier);
}
