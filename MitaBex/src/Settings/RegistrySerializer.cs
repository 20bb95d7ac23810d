/*
 * Stores each setting as a named value under one registry key: the path given at construction,
 * with slashes turned into backslashes, or Settings when that path is empty. Read and Write choose
 * a storage form from T. Bool, int and double use the matching Registry calls, and float is stored
 * as double. Strings, enums and the System.Drawing point, size, rectangle and color types are
 * stored as their ToString text, and every other type as CBOR bytes of its Json form. Begin and
 * EndSerialize do nothing, because each Write calls Registry directly.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Drawing;

namespace MitaBex.Settings
{
    public class RegistrySerializer : ISerializer
    {
        private string m_path = "";

        public RegistrySerializer(string path="")
        {
            Logger.Debug("Loading registry data @["+path+"]...");
            m_path = path.Replace("/", "\\");
        }

        public void BeginSerialize()
        {
        }
        public void EndSerialize()
        {
        }

        public void Read<T>(Property_<T> p)
        {            
            if (typeof(T) == typeof(bool))
            {
                // These branches use SetValue, so loading does not trigger the write-back of the
                // Value setter.
                p.SetValue(Registry.GetBoolValue(this.GetPropertyPath(p), p.Name, (bool)p.DefaultValue));                
            }
            else if (typeof(T) == typeof(int))
            {
                p.SetValue(Registry.GetIntValue(this.GetPropertyPath(p), p.Name, (int)p.DefaultValue));
            }
            else if (typeof(T) == typeof(float))
            {
                // Floats are kept as doubles and narrowed back to float here.
                p.SetValue((float)Registry.GetDoubleValue(this.GetPropertyPath(p), p.Name, (float)p.DefaultValue));
            }
            else if (typeof(T) == typeof(double))
            {
                p.SetValue(Registry.GetDoubleValue(this.GetPropertyPath(p), p.Name, (double)p.DefaultValue));
            }
            else if (typeof(T) == typeof(string))
            {
                p.SetValue(Registry.GetStringValue(this.GetPropertyPath(p), p.Name, (string)p.DefaultValue));
            }
            else if (typeof(T).IsEnum)
            {                
                // Enums are stored as their ToString text, normally the member name, and parsed
                // back with Enum.Parse. Enum.Parse throws when the stored text names no member.
                p.SetValue(Enum.Parse(typeof(T), Registry.GetStringValue(this.GetPropertyPath(p), p.Name, p.DefaultValue.ToString())));
            }
            else if (typeof(T) == typeof(Point))
            {
                // Write stores Point.ToString text such as {X=3,Y=4}; the first two numbers found,
                // here 3 and 4, become X and Y. The default's own ToString text is the fallback,
                // so a missing value parses the same way.
                var l = RegexUtils.GetIntValues(Registry.GetStringValue(this.GetPropertyPath(p), p.Name, p.DefaultValue.ToString()));
                p.SetValue(new Point(l[0], l[1]));
            }
            else if (typeof(T) == typeof(PointF))
            {
                var l = RegexUtils.GetRealValues(Registry.GetStringValue(this.GetPropertyPath(p), p.Name, p.DefaultValue.ToString()));
                p.SetValue(new PointF((float)l[0], (float)l[1]));
            }
            else if (typeof(T) == typeof(Rectangle))
            {
                var l = RegexUtils.GetIntValues(Registry.GetStringValue(this.GetPropertyPath(p), p.Name, p.DefaultValue.ToString()));
                // Rectangle text such as {X=1,Y=2,Width=30,Height=40} gives four numbers in
                // constructor order.
                p.SetValue(new Rectangle(l[0], l[1], l[2], l[3]));
            }
            else if (typeof(T) == typeof(RectangleF))
            {
                var l = RegexUtils.GetRealValues(Registry.GetStringValue(this.GetPropertyPath(p), p.Name, p.DefaultValue.ToString()));
                p.SetValue(new RectangleF((float)l[0], (float)l[1], (float)l[2], (float)l[3]));
            }
            else if (typeof(T) == typeof(Size))
            {
                var l = RegexUtils.GetIntValues(Registry.GetStringValue(this.GetPropertyPath(p), p.Name, p.DefaultValue.ToString()));
                p.SetValue(new Size(l[0], l[1]));
            }
            else if (typeof(T) == typeof(SizeF))
            {
                var l = RegexUtils.GetRealValues(Registry.GetStringValue(this.GetPropertyPath(p), p.Name, p.DefaultValue.ToString()));
                p.SetValue(new SizeF((float)l[0], (float)l[1]));
            }
            else if (typeof(T) == typeof(Color))
            {
                var value = Registry.GetStringValue(this.GetPropertyPath(p), p.Name, p.DefaultValue.ToString());
                var l = RegexUtils.GetIntValues(value);
                // Color.ToString gives Color [Red] for named colors and Color [A=255, R=10, G=20,
                // B=30] otherwise. With no numbers, the text between the brackets, here Red, is
                // looked up by name. Four numbers are A, R, G and B in FromArgb order. Any other
                // count uses the first number as a packed ARGB value.
                if (l.Count == 0)
                {
                    var a = value.IndexOf('[') + 1;
                    var b = value.IndexOf(']');
                    p.SetValue(Color.FromName(value.Substring(a,b-a)));
                }
                else if (l.Count == 4)
                {                    
                   p.SetValue(Color.FromArgb(l[0], l[1], l[2], l[3]));
                }
                else 
                {
                   p.SetValue( Color.FromArgb(l[0]));
                }
            }
            else
            {
                // Types with no text form are stored as CBOR. When reading or decoding fails, the
                // error is logged and an empty Json is read instead.
                Json value = new Json();
                try
                {
                    value = Json.FromCBOR(Registry.GetByteArrayValue(this.GetPropertyPath(p), p.Name, new byte[] { }));
                }catch(Exception e)
                {
                    Logger.Error(e.Message);
                }
                // Unlike the other branches, this assigns through the Value setter, so a value
                // that differs from the current one is also written back through the property's
                // serializer.
                p.Value = JsonUtils.Read<T>(value, BindingFlags.Public | BindingFlags.Instance);
            }
        }

        public void Write<T>(Property_<T> p)
        {            
            if (typeof(T) == typeof(bool))
            {
                Registry.SetValue(this.GetPropertyPath(p), p.Name, (bool)p.Value);
            }
            else if (typeof(T) == typeof(int))
            {
                Registry.SetValue(this.GetPropertyPath(p), p.Name, (int)p.Value);
            }
            else if (typeof(T) == typeof(float))
            {
                Registry.SetValue(this.GetPropertyPath(p), p.Name, (double)(float)p.Value);
            }
            else if (typeof(T) == typeof(double))
            {
                Registry.SetValue(this.GetPropertyPath(p), p.Name, (double)p.Value);
            }
            else if (typeof(T) == typeof(string) || typeof(T).IsEnum|| typeof(T) == typeof(Point) || typeof(T) == typeof(PointF) || typeof(T) == typeof(Rectangle) || typeof(T) == typeof(RectangleF) || typeof(T) == typeof(Size) || typeof(T) == typeof(SizeF) || typeof(T) == typeof(Color))
            {
                // Property_.ToString returns the value's own ToString text, which Read parses
                // back.
                Registry.SetValue(this.GetPropertyPath(p), p.Name, p.ToString());
            }
            else
            {                
                Json value = JsonUtils.ToJson(p.Value, BindingFlags.Public | BindingFlags.Instance);
                Registry.SetValue(this.GetPropertyPath(p), p.Name, value.CBOR);
            }
        }

        public string GetPropertyPath<T>(Property_<T> p)
        {
            if (m_path != "") return m_path;
            return "Settings";
        }

        /// <summary>
        /// Shared instance with an empty path, so it reads and writes under Settings.
        /// </summary>
        public static ISerializer Instance => RegistrySerializer._instance; private static RegistrySerializer _instance = new RegistrySerializer("");
        public string Path => m_path;

        public class NotSupportedTypeException : Exception
        {
            private Type _t;
            public NotSupportedTypeException(Type t)
            {
                _t = t;
            }
            public override string Message
            {
                get => string.Format("Unsupported type [{0}]", _t);
            }
        }
    }
}
