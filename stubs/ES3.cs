// Stand-in for Easy Save 3: keys saved as JSON in one save file in the save folder.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class ES3
{
    private static string FilePath => Path.Combine(UnityEngine.Application.persistentDataPath, "SaveFile.es3");

    private static JObject Read()
    {
        return File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
    }

    public static void Save<T>(string key, T value)
    {
        JObject data = Read();
        data[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.WriteAllText(FilePath, data.ToString(Formatting.None));
    }

    public static T Load<T>(string key)
    {
        if (!Read().TryGetValue(key, out JToken token))
        {
            throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"SaveFile.es3\".");
        }
        return token.ToObject<T>();
    }

    public static bool KeyExists(string key)
    {
        return Read().ContainsKey(key);
    }
}
