/*
 * Stand-in for Unity's Resources, ScriptableObject, TextAsset and PlayerPrefs. Resources are read
 * from the Resources folder beside the running program: a TextAsset from `path.*`, a
 * ScriptableObject from `path.json` (public fields by name; an asset reference is an object with
 * its "name"). PlayerPrefs are kept in a file in the user's local application-data folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        private static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string _Path) where T : Object
        {
            string key = typeof(T).FullName + ":" + _Path;
            Object asset;
            if (s_Loaded.TryGetValue(key, out asset)) return (T)asset;

            string file = Path.Combine(Root, _Path);
            string folder = Path.GetDirectoryName(file);
            if (typeof(T) == typeof(TextAsset))
            {
                string found = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(file) + ".*").FirstOrDefault() : null;
                if (found != null) asset = new TextAsset { text = File.ReadAllText(found) };
            }
            else if (File.Exists(file + ".json"))
            {
                using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(file + ".json")))
                    asset = (Object)Read(json.RootElement, typeof(T));
            }
            if (asset == null) return null;
            asset.name = Path.GetFileName(file);
            s_Loaded[key] = asset;
            return (T)asset;
        }

        public static T[] LoadAll<T>(string _Folder) where T : Object
        {
            string folder = Path.Combine(Root, _Folder);
            if (!Directory.Exists(folder)) return new T[0];
            // Only .json files are listed, so LoadAll<TextAsset> misses text assets in other
            // formats, unlike Unity, which returns every asset of the type in the folder.
            return Directory.GetFiles(folder, "*.json").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load<T>(_Folder + "/" + Path.GetFileNameWithoutExtension(f))).ToArray();
        }

        private static object Read(JsonElement _Json, Type _Type)
        {
            if (_Type == typeof(string)) return _Json.GetString();
            if (_Type == typeof(bool)) return _Json.GetBoolean();
            if (_Type == typeof(int)) return _Json.GetInt32();
            if (_Type == typeof(float)) return _Json.GetSingle();
            if (typeof(IList).IsAssignableFrom(_Type))
            {
                IList list = (IList)Activator.CreateInstance(_Type);
                foreach (JsonElement item in _Json.EnumerateArray()) list.Add(Read(item, _Type.GetGenericArguments()[0]));
                return list;
            }
            object value = Activator.CreateInstance(_Type);
            foreach (JsonProperty property in _Json.EnumerateObject())
            {
                FieldInfo field = _Type.GetField(property.Name);
                if (field != null) field.SetValue(value, Read(property.Value, field.FieldType));
                else if (property.Name == "name") ((Object)value).name = property.Value.GetString();
            }
            return value;
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> s_Values;

        private static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "UnityPlayerPrefs", "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int split = line.LastIndexOf('=');
                            if (split > 0) s_Values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                        }
                }
                return s_Values;
            }
        }

        public static int GetInt(string _Key, int _Default = 0)
        {
            int value;
            return Values.TryGetValue(_Key, out value) ? value : _Default;
        }

        public static void SetInt(string _Key, int _Value) { Values[_Key] = _Value; }

        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
