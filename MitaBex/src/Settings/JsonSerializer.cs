/*
 * Keeps all settings of one object in a single Json document, read from a file when the serializer
 * is built. Read fills a property from the entry under its name or resets it to its default; Write
 * replaces that entry. Only EndSerialize writes the file, so writes between BeginSerialize and
 * EndSerialize reach disk together.
 */
using System;
using System.Reflection;

namespace MitaBex.Settings
{
    public class JsonSerializer : ISerializer
    {
        public class NoJsonFileException : Exception
        {
            public override string Message => "Invalid json file path (empty)";
        }
        public class NullJsonException : Exception
        {
            public override string Message => "Json object is null";
        }
        public string Path => m_path;
        public string FilePath { get; internal set; } = "";

        private string m_path = "";
        private Json _j = new Json();

        public JsonSerializer(string filepath)
        {
            FilePath = filepath;

            // An empty path is rejected before any file is read, and EndSerialize checks it again.
            if (FilePath == "") throw new NoJsonFileException();

            Logger.Debug("Loading json serializer data [" + filepath + "]...");
            // When reading yields no document, an empty one is used, so each property later falls
            // back to its default.
            _j = Json.ReadFromFile(FilePath) ?? new Json();
        }

        public void BeginSerialize()
        {
        }
        public void EndSerialize()
        {
            if (FilePath == "") throw new NoJsonFileException();

            _j.Save(FilePath);
        }

        public void Read<T>(Property_<T> p)
        {
            if (_j == null) throw new NullJsonException();

            // An entry reported as null resets the property to its default value.
            if (_j[p.Name].IsNull)
            {
                p.SetDefault();
                return;
            }
            
            p.SetValue(JsonUtils.Read<T>(_j[p.Name], BindingFlags.Public | BindingFlags.Instance));
        }

        public void Write<T>(Property_<T> p)
        {
            if (_j == null) throw new NullJsonException();

            _j[p.Name] = new Json();
            JsonUtils.Write(_j[p.Name], p.Value, BindingFlags.Public | BindingFlags.Instance);
        }

        public string GetPropertyPath<T>(Property_<T> p) => m_path;
    }
}
