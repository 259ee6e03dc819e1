// Stand-in for Easy Save 2 (ES2): keeps each tag's value as JSON in one readable file under
// Application.persistentDataPath. The tag is the identifier's part before '?'; the parameters after it
// (encrypt, password) are not applied: nothing is encrypted.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    static string file => Path.Combine(Application.persistentDataPath, "save.json");
    static string Tag(string identifier) => identifier.Split('?')[0];

    static Dictionary<string, JsonElement> Read() =>
        File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();

    public static void Save<T>(T data, string identifier)
    {
        var saved = Read();
        saved[Tag(identifier)] = JsonSerializer.SerializeToElement(data);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(file, JsonSerializer.Serialize(saved, new JsonSerializerOptions { WriteIndented = true }));
    }

    public static bool Exists(string identifier) => Read().ContainsKey(Tag(identifier));

    public static T Load<T>(string identifier) =>
        Read().TryGetValue(Tag(identifier), out var value) ? value.Deserialize<T>() : throw new KeyNotFoundException("ES2: nothing saved under " + Tag(identifier));

    public static List<T> LoadList<T>(string identifier) => Load<List<T>>(identifier);
}
