/*
 * A mutable JSON tree in which each node records its parent and its key, so Path can name it and
 * one node is never linked into two places. The Set methods first Reset a node, detaching its old
 * children, and then fill the typed fields that match _kind. The getters and conversion operators
 * read those fields back with defaults, coercing between bool, integer and float. The indexers
 * create objects, arrays and null children on demand, and Adopt decides whether an assigned node
 * is linked as it is or cloned. Text goes through Newtonsoft.Json and binary through PeterO.Cbor,
 * both walking the tree recursively and keeping object key order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using PeterO.Cbor;

namespace MitaBex
{
    /// <summary>
    /// One node of a JSON tree: null, bool, integer, float, string, array or object (keys keep
    /// their order). Reading a missing key or index of a null, object or array node creates and
    /// attaches a null child, so callers can write into what they read; a node with another value
    /// gives a detached null node instead. The text form is JSON; the binary form is CBOR.
    /// </summary>
    public class Json
    {
        #region Value
        /// <summary>
        /// Only the fields for the current _kind are read. Reset leaves _bool, _int and _float as
        /// they were, and every reader checks _kind before using them.
        /// </summary>
        private enum Kind { Null, Bool, Int, Float, String, Array, Object }

        private Kind _kind = Kind.Null;
        private bool _bool;
        private long _int;
        private double _float;
        private bool _single; // a float value, kept so that text and CBOR show it as written
        private string _string;
        private List<Json> _items;
        /// <summary>
        /// _keys keeps insertion order for output and _members gives lookup by key. Put keeps the
        /// two in step.
        /// </summary>
        private List<string> _keys;
        private Dictionary<string, Json> _members;
        /// <summary>
        /// Path uses it to name the node, and Adopt treats any node with a parent as already placed
        /// in a tree.
        /// </summary>
        private Json _parent;
        private string _key; // key in the parent object; null inside an array

        public Json()
        {
        }

        /// <summary>A new null node.</summary>
        public static Json Null() => new Json();

        /// <summary>
        /// Detached children become free nodes, so they can be adopted elsewhere without a copy. A
        /// child's _key is left as it was, but Path checks _parent first.
        /// </summary>
        private void Reset()
        {
            if (_items != null) foreach (var c in _items) c._parent = null;
            if (_members != null) foreach (var c in _members.Values) c._parent = null;
            _kind = Kind.Null; _items = null; _keys = null; _members = null; _string = null; _single = false;
        }

        public void Set(bool v) { Reset(); _kind = Kind.Bool; _bool = v; }
        public void Set(int v) { Reset(); _kind = Kind.Int; _int = v; }
        public void Set(long v) { Reset(); _kind = Kind.Int; _int = v; }
        /// <summary>
        /// _single keeps the value printed as a float, e.g. 0.1f is written as 0.1 and not as the
        /// double 0.10000000149011612.
        /// </summary>
        public void Set(float v) { Reset(); _kind = Kind.Float; _float = v; _single = true; }
        public void Set(double v) { Reset(); _kind = Kind.Float; _float = v; }
        /// <summary>
        /// A null string leaves the node null instead of making an empty string.
        /// </summary>
        public void Set(string v) { Reset(); if (v != null) { _kind = Kind.String; _string = v; } }
        public void Set(bool[] v) => SetArray(v, x => x);
        public void Set(int[] v) => SetArray(v, x => x);
        public void Set(long[] v) => SetArray(v, x => x);
        public void Set(float[] v) => SetArray(v, x => x);
        public void Set(double[] v) => SetArray(v, x => x);
        public void Set(string[] v) => SetArray(v, x => x);

        /// <summary>
        /// A null array gives a null node and an empty array an empty array node; make goes through
        /// the implicit operators below.
        /// </summary>
        private void SetArray<T>(T[] v, Func<T, Json> make)
        {
            Reset();
            if (v == null) return;
            MakeArray();
            foreach (var x in v) Append(make(x));
        }

        private void MakeArray() { _kind = Kind.Array; _items = new List<Json>(); }
        private void MakeObject() { _kind = Kind.Object; _keys = new List<string>(); _members = new Dictionary<string, Json>(); }

        /// <summary>
        /// The parent of the child is overwritten without detaching it elsewhere, so callers pass
        /// only new nodes.
        /// </summary>
        private void Append(Json child)
        {
            child._parent = this; child._key = null;
            _items.Add(child);
        }

        /// <summary>
        /// A node that already sits in a tree (or would close a loop) is copied; a free node is
        /// taken as it is, so later writes through it show in this tree.
        /// </summary>
        private Json Adopt(Json value)
        {
            // The loop starts at this node, so assigning a node to itself or to one of its own
            // descendants stores a copy and does not create a cycle. Example: a["x"] = a stores a
            // clone of a.
            if (value == null) return new Json();
            for (var p = this; p != null; p = p._parent)
                if (ReferenceEquals(p, value)) return value.Clone();
            // A node that already has a parent is cloned, so its own tree stays unchanged.
            return value._parent != null ? value.Clone() : value;
        }
        #endregion

        #region Indexers
        public Json this[string key]
        {
            // Reading a missing key of a null node turns it into an object, e.g. new
            // Json()["a"]["b"] leaves {"a":{"b":null}}. On a string or number node the result is
            // detached, and writes to it are lost.
            get
            {
                if (_kind == Kind.Object && _members.TryGetValue(key, out var child)) return child;
                if (_kind == Kind.Null) MakeObject();
                if (_kind != Kind.Object) return new Json();
                return Put(key, new Json());
            }
            set
            {
                if (_kind == Kind.Null) MakeObject();
                // A null node becomes an object; any other kind throws with Path in the message.
                if (_kind != Kind.Object) throw new InvalidOperationException("Json node at " + Path + " is not an object");
                Put(key, Adopt(value));
            }
        }

        /// <summary>
        /// Replacing a key detaches the old child but keeps the key where it was in _keys; a new
        /// key goes to the end.
        /// </summary>
        private Json Put(string key, Json child)
        {
            if (_members.TryGetValue(key, out var old)) old._parent = null;
            else _keys.Add(key);
            _members[key] = child;
            child._parent = this; child._key = key;
            return child;
        }

        /// <summary>
        /// An index at or past the end extends the array with null nodes up to that index.
        /// </summary>
        public Json this[int index]
        {
            get
            {
                // A negative index, or a node that is neither null nor an array, gives a detached
                // node. Reading [2] of an empty array appends three null nodes, so Count becomes
                // 3.
                if (_kind == Kind.Array && index >= 0 && index < _items.Count) return _items[index];
                if (_kind == Kind.Null) MakeArray();
                if (_kind != Kind.Array || index < 0) return new Json();
                while (_items.Count <= index) Append(new Json());
                return _items[index];
            }
            set
            {
                if (_kind == Kind.Null) MakeArray();
                if (_kind != Kind.Array || index < 0) throw new InvalidOperationException("Json node at " + Path + " is not an array");
                var child = Adopt(value);
                while (_items.Count <= index) Append(new Json());
                // Detaches the node being replaced, which is a new null filler when the index was
                // at or past the end.
                _items[index]._parent = null;
                _items[index] = child;
                child._parent = this; child._key = null;
            }
        }
        #endregion

        #region Queries
        public bool IsNull => _kind == Kind.Null;
        public bool IsBool => _kind == Kind.Bool;
        public bool IsInt => _kind == Kind.Int;
        public bool IsFloat => _kind == Kind.Float;
        public bool IsString => _kind == Kind.String;
        public bool IsArray => _kind == Kind.Array;
        public bool IsObject => _kind == Kind.Object;

        /// <summary>Number of array items or object members; 0 for any other node.</summary>
        public int Count => _kind == Kind.Array ? _items.Count : _kind == Kind.Object ? _keys.Count : 0;

        /// <summary>
        /// Returns a copy, so callers cannot reorder or change the keys.
        /// </summary>
        public List<string> GetKeys() => _kind == Kind.Object ? new List<string>(_keys) : new List<string>();

        public bool Contains(string key) => _kind == Kind.Object && _members.ContainsKey(key);

        /// <summary>Where the node sits in its tree, e.g. "$.Lights[0].Color".</summary>
        public string Path
        {
            get
            {
                if (_parent == null) return "$";
                if (_key != null) return _parent.Path + "." + _key;
                // IndexOf scans the parent's items, so building the path costs one linear scan per
                // array level.
                return _parent.Path + "[" + _parent._items.IndexOf(this) + "]";
            }
        }

        public Json Clone()
        {
            // Scalar fields are copied as they are. Arrays and objects are rebuilt from deep
            // clones, and the copy has no parent.
            var c = new Json { _kind = _kind, _bool = _bool, _int = _int, _float = _float, _single = _single, _string = _string };
            if (_kind == Kind.Array) { c.MakeArray(); foreach (var x in _items) c.Append(x.Clone()); }
            if (_kind == Kind.Object) { c.MakeObject(); foreach (var k in _keys) c.Put(k, _members[k].Clone()); }
            return c;
        }
        #endregion

        #region Getters with a default
        private bool TryNumber(out double v)
        {
            // Bool counts as 1 or 0. Null, string, array and object nodes return false with v = 0.
            v = _kind == Kind.Int ? _int : _kind == Kind.Float ? _float : _kind == Kind.Bool ? (_bool ? 1 : 0) : 0;
            return _kind == Kind.Int || _kind == Kind.Float || _kind == Kind.Bool;
        }

        public string GetString(string def) => _kind == Kind.String ? _string : def;
        /// <summary>
        /// Any nonzero number is true, e.g. 0.5 and -1 both give true; a string such as "true"
        /// gives def.
        /// </summary>
        public bool GetBool(bool def) => _kind == Kind.Bool ? _bool : TryNumber(out var v) ? v != 0 : def;
        /// <summary>
        /// Floats truncate toward zero, e.g. 2.9 gives 2 and -2.9 gives -2; true gives 1.
        /// </summary>
        public int GetInt(int def) => _kind == Kind.Int ? (int)_int : TryNumber(out var v) ? (int)v : def;
        public int GetInt32(int def) => GetInt(def);
        public long GetInt64(long def) => _kind == Kind.Int ? _int : TryNumber(out var v) ? (long)v : def;
        /// <summary>
        /// A value stored from a float is returned as that float. Doubles and integers are cast
        /// down to float.
        /// </summary>
        public float GetFloat(float def) => _kind == Kind.Float && _single ? (float)_float : TryNumber(out var v) ? (float)v : def;
        public double GetDouble(double def) => TryNumber(out var v) ? v : def;
        #endregion

        #region Conversions
        /// <summary>
        /// A null string gives a null node, through Set(string).
        /// </summary>
        public static implicit operator Json(string v) { var j = new Json(); j.Set(v); return j; }
        public static implicit operator Json(int v) { var j = new Json(); j.Set(v); return j; }
        public static implicit operator Json(long v) { var j = new Json(); j.Set(v); return j; }
        public static implicit operator Json(float v) { var j = new Json(); j.Set(v); return j; }
        public static implicit operator Json(double v) { var j = new Json(); j.Set(v); return j; }
        public static implicit operator Json(bool v) { var j = new Json(); j.Set(v); return j; }

        /// <summary>
        /// A null reference or null node gives the type's default value; a string node gives its
        /// text, any other node its JSON text.
        /// </summary>
        public static implicit operator string(Json j) => j == null || j.IsNull ? null : j.IsString ? j._string : j.ToString();
        /// <summary>
        /// A null reference, null node, string, array or object all read as false.
        /// </summary>
        public static implicit operator bool(Json j) => j != null && j.GetBool(false);
        public static implicit operator double(Json j) => j == null ? 0 : j.GetDouble(0);
        public static explicit operator int(Json j) => j == null ? 0 : j.GetInt(0);
        public static explicit operator long(Json j) => j == null ? 0 : j.GetInt64(0);
        public static explicit operator float(Json j) => j == null ? 0 : j.GetFloat(0);

        /// <summary>
        /// Items go through the scalar operators, so a null or string item becomes 0 or false. For
        /// string[] a non-string item becomes its JSON text.
        /// </summary>
        public static explicit operator bool[](Json j) => ToArrayOf(j, x => (bool)x);
        public static explicit operator int[](Json j) => ToArrayOf(j, x => (int)x);
        public static explicit operator long[](Json j) => ToArrayOf(j, x => (long)x);
        public static explicit operator float[](Json j) => ToArrayOf(j, x => (float)x);
        public static explicit operator double[](Json j) => ToArrayOf(j, x => (double)x);
        public static explicit operator string[](Json j) => ToArrayOf(j, x => (string)x);

        private static T[] ToArrayOf<T>(Json j, Func<Json, T> conv)
        {
            // A null reference or null node gives a null array. Any other kind of node that is not
            // an array throws with its Path.
            if (j == null || j.IsNull) return null;
            if (!j.IsArray) throw new InvalidCastException("Json node at " + j.Path + " is not an array");
            return j._items.Select(conv).ToArray();
        }

        /// <summary>Reference equality, so that comparing with null never goes through string.</summary>
        public static bool operator ==(Json a, Json b) => ReferenceEquals(a, b);
        public static bool operator !=(Json a, Json b) => !ReferenceEquals(a, b);
        public override bool Equals(object obj) => ReferenceEquals(this, obj);
        /// <summary>
        /// Hashes by identity to match Equals, so nodes work as dictionary keys per instance.
        /// </summary>
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        #endregion

        #region Objects through JsonUtils
        public T To<T>() => JsonUtils.Read<T>(this);
        public T Read<T>(BindingFlags binding = BindingFlags.Instance | BindingFlags.Public) => JsonUtils.Read<T>(this, binding);
        public void From<T>(T obj) => JsonUtils.Write(this, obj);
        public void Write(object obj, BindingFlags binding = BindingFlags.Instance | BindingFlags.Public) => JsonUtils.Write(this, obj, binding);

        /// <summary>Items of an array node; an empty array for any other node.</summary>
        public T[] ToArray<T>() => IsArray ? _items.Select(x => JsonUtils.Read<T>(x)).ToArray() : new T[0];

        /// <summary>Makes this node an array holding the items.</summary>
        public void FromArray<T>(T[] items)
        {
            Reset();
            MakeArray();
            // Unlike Set(int[]) and the other array setters, a null items array leaves an empty
            // array node and not a null one.
            if (items == null) return;
            // Each this[i] appends one null slot, which JsonUtils.Write then fills.
            for (int i = 0; i < items.Length; i++) JsonUtils.Write(this[i], items[i]);
        }
        #endregion

        #region JSON text and files
        /// <summary>Compact JSON text.</summary>
        public override string ToString() => ToText(false);

        private string ToText(bool indented)
        {
            // The writer's using block closes sw, but StringWriter keeps its text, so sw.ToString
            // still works afterwards.
            var sw = new StringWriter(CultureInfo.InvariantCulture);
            using (var w = new Newtonsoft.Json.JsonTextWriter(sw))
            {
                w.Formatting = indented ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None;
                WriteText(w);
            }
            return sw.ToString();
        }

        private void WriteText(Newtonsoft.Json.JsonWriter w)
        {
            switch (_kind)
            {
                case Kind.Bool: w.WriteValue(_bool); break;
                case Kind.Int: w.WriteValue(_int); break;
                case Kind.Float:
                    // JSON has no literal for NaN or infinity, so they are written as null and
                    // parse back as a null node.
                    if (double.IsNaN(_float) || double.IsInfinity(_float)) w.WriteNull();
                    else if (_single) w.WriteValue((float)_float);
                    else w.WriteValue(_float);
                    break;
                case Kind.String: w.WriteValue(_string); break;
                case Kind.Array:
                    w.WriteStartArray();
                    foreach (var x in _items) x.WriteText(w);
                    w.WriteEndArray();
                    break;
                case Kind.Object:
                    w.WriteStartObject();
                    foreach (var k in _keys) { w.WritePropertyName(k); _members[k].WriteText(w); }
                    w.WriteEndObject();
                    break;
                default: w.WriteNull(); break;
            }
        }

        /// <summary>Parses JSON text; malformed text throws.</summary>
        public static Json FromString(string text)
        {
            using (var r = new Newtonsoft.Json.JsonTextReader(new StringReader(text)))
            {
                // Strings that look like dates stay strings instead of becoming DateTime values.
                r.DateParseHandling = Newtonsoft.Json.DateParseHandling.None;
                // Floats are read as double and not as decimal, to match _float.
                r.FloatParseHandling = Newtonsoft.Json.FloatParseHandling.Double;
                // Empty or comment-only text gives a null node and does not throw.
                if (!ReadToken(r)) return new Json();
                var node = ReadText(r);
                // Text after the first value makes parsing fail.
                if (ReadToken(r)) throw new FormatException("Unexpected JSON text after the value");
                return node;
            }
        }

        private static bool ReadToken(Newtonsoft.Json.JsonReader r)
        {
            // Comments are skipped here, so they may appear anywhere between tokens.
            while (r.Read())
                if (r.TokenType != Newtonsoft.Json.JsonToken.Comment) return true;
            return false;
        }

        /// <summary>The next token inside an object or array: text that ends there is truncated and throws.</summary>
        private static Newtonsoft.Json.JsonToken ReadInside(Newtonsoft.Json.JsonReader r)
        {
            if (!ReadToken(r)) throw new FormatException("Unexpected end of JSON text");
            return r.TokenType;
        }

        /// <summary>
        /// The reader must sit on the value's first token, and it is left on that value's last
        /// token, such as EndObject, so the caller's next read moves past it.
        /// </summary>
        private static Json ReadText(Newtonsoft.Json.JsonReader r)
        {
            var node = new Json();
            switch (r.TokenType)
            {
                case Newtonsoft.Json.JsonToken.StartObject:
                    node.MakeObject();
                    // The loop ends on the first token that is not a property name, which is
                    // EndObject. If a key repeats, Put keeps its first position and the last value
                    // wins.
                    while (ReadInside(r) == Newtonsoft.Json.JsonToken.PropertyName)
                    {
                        var key = (string)r.Value;
                        ReadInside(r);
                        node.Put(key, ReadText(r));
                    }
                    break;
                case Newtonsoft.Json.JsonToken.StartArray:
                    node.MakeArray();
                    while (ReadInside(r) != Newtonsoft.Json.JsonToken.EndArray)
                        node.Append(ReadText(r));
                    break;
                case Newtonsoft.Json.JsonToken.Integer:
                    if (r.Value is long l) node.Set(l);
                    else node.Set(Convert.ToDouble(r.Value, CultureInfo.InvariantCulture));
                    break;
                case Newtonsoft.Json.JsonToken.Float: node.Set(Convert.ToDouble(r.Value, CultureInfo.InvariantCulture)); break;
                case Newtonsoft.Json.JsonToken.String: node.Set((string)r.Value); break;
                case Newtonsoft.Json.JsonToken.Boolean: node.Set((bool)r.Value); break;
                case Newtonsoft.Json.JsonToken.Null:
                // Undefined is read as null, like JSON null.
                case Newtonsoft.Json.JsonToken.Undefined: break;
                default: throw new FormatException("Unexpected JSON token " + r.TokenType);
            }
            return node;
        }

        /// <summary>Writes indented JSON text.</summary>
        public void Save(string path) => File.WriteAllText(path, ToText(true));

        /// <summary>
        /// Indented text, through Save.
        /// </summary>
        public static void WriteToFile(string path, Json json) => json.Save(path);

        /// <summary>Null when the file is missing, unreadable or not JSON.</summary>
        public static Json ReadFromFile(string path)
        {
            try
            {
                return FromString(File.ReadAllText(path));
            }
            catch (Exception e)
            {
                // Any failure is logged as a warning, and the method returns a null reference, not
                // a null node, so callers must check for null.
                Logger.Warn("Could not read JSON file [" + path + "]: " + e.Message);
                return null;
            }
        }
        #endregion

        #region CBOR
        /// <summary>The node encoded as CBOR.</summary>
        public byte[] CBOR => ToCBORObject().EncodeToBytes();

        /// <summary>
        /// Same bytes as the CBOR property.
        /// </summary>
        public static byte[] ToCBOR(Json json) => json.CBOR;

        /// <summary>Decodes CBOR; null or empty data gives a null node, other bad data throws.</summary>
        public static Json FromCBOR(byte[] data)
        {
            // Empty data does not throw, unlike the other bad data below.
            if (data == null || data.Length == 0) return new Json();
            // keepkeyorder makes maps decode in their encoded key order, which is the order
            // ToCBORObject writes.
            return FromCBORObject(CBORObject.DecodeFromBytes(data, new CBOREncodeOptions("keepkeyorder=true")));
        }

        private CBORObject ToCBORObject()
        {
            switch (_kind)
            {
                case Kind.Bool: return _bool ? CBORObject.True : CBORObject.False;
                case Kind.Int: return CBORObject.FromObject(_int);
                // A float stays 32-bit in CBOR. FromCBORObject reads it back as a double node, so
                // _single is not kept.
                case Kind.Float: return _single ? CBORObject.FromObject((float)_float) : CBORObject.FromObject(_float);
                case Kind.String: return CBORObject.FromObject(_string);
                case Kind.Array:
                    var a = CBORObject.NewArray();
                    foreach (var x in _items) a.Add(x.ToCBORObject());
                    return a;
                case Kind.Object:
                    // The ordered map keeps _keys order in the encoded bytes.
                    var m = CBORObject.NewOrderedMap();
                    foreach (var k in _keys) m.Add(k, _members[k].ToCBORObject());
                    return m;
                default: return CBORObject.Null;
            }
        }

        private static Json FromCBORObject(CBORObject c)
        {
            var node = new Json();
            switch (c.Type)
            {
                case CBORType.Boolean: node.Set(c.AsBoolean()); break;
                case CBORType.Integer:
                    // Integers outside the long range become doubles.
                    if (c.CanValueFitInInt64()) node.Set(c.AsInt64Value());
                    else node.Set(c.AsDoubleValue());
                    break;
                case CBORType.FloatingPoint: node.Set(c.AsDoubleValue()); break;
                case CBORType.TextString: node.Set(c.AsString()); break;
                case CBORType.Array:
                    node.MakeArray();
                    foreach (var x in c.Values) node.Append(FromCBORObject(x));
                    break;
                case CBORType.Map:
                    node.MakeObject();
                    foreach (var k in c.Keys)
                        node.Put(k.Type == CBORType.TextString ? k.AsString() : k.ToString(), FromCBORObject(c[k]));
                    break;
                default:
                    // Any other CBOR type gives a null node unless it is a number.
                    if (c.IsNumber) node.Set(c.AsDouble());
                    break;
            }
            return node;
        }
        #endregion
    }

    public static class JsonExtensions
    {
        /// <summary>An array node with one item per element, written through JsonUtils.</summary>
        public static Json ToJson<T>(this IEnumerable<T> items)
        {
            var node = new Json();
            // The sequence is read once into an array, and FromArray then writes each item through
            // JsonUtils.
            node.FromArray(items.ToArray());
            return node;
        }
    }
}
