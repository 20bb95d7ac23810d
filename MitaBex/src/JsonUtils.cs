/*
 * Converts objects to and from the Json tree by dispatching on runtime type. Write fills a given
 * node and Read<T> builds a new value from one; each tries primitives and primitive arrays first,
 * then several System.Drawing and WinForms structs, DateTime, enums, lists, string-keyed
 * dictionaries, IJsonSerializable, and finally [JsonSerializable] types walked by reflection. Both
 * recurse per element or member and pass the same BindingFlags down, so the chosen flags govern
 * every nested level. Errors are logged rather than thrown, and Read<T> then yields default(T).
 * Clone round-trips through both, and the registry helpers store the tree in CBOR form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MitaBex {
	public class JsonUtils {
		/// <summary>
		/// Binding flags for serializing all public fields and properties
		/// </summary>
		public const BindingFlags PublicPropertiesAndFields = BindingFlags.Public | BindingFlags.Instance;

		/// <summary>
		/// Binding flags for serializing all fields and properties
		/// </summary>
		public const BindingFlags AllPropertiesAndFields = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		#region Serializer
		/// <summary>
		/// Checks run in a fixed order. Primitive arrays are matched before the IList branch even
		/// though they are lists too, and IJsonSerializable is tried before the attribute walk so a
		/// type's own Write wins. A null obj leaves the node untouched.
		/// </summary>
		public static void Write(Json node, object obj, BindingFlags binding = BindingFlags.Public | BindingFlags.Instance) {
			try {
				if (obj == null) { return; }

				// Primitive types case
				if (obj is bool) { node.Set((bool)obj); return; }
				// char and the small integer types are widened to int, so 'A' is stored as 65.
				if (obj is char) { node.Set((int)(char)obj); return; }
				if (obj is byte) { node.Set((int)(byte)obj); return; }
				if (obj is short) { node.Set((int)(short)obj); return; }
				if (obj is ushort) { node.Set((int)(ushort)obj); return; }
				if (obj is int) { node.Set((int)obj); return; }
				if (obj is uint) { node.Set((int)(uint)obj); return; }
				if (obj is long) { node.Set((long)obj); return; }
				if (obj is ulong) { node.Set((long)(ulong)obj); return; }
				if (obj is float) { node.Set((float)obj); return; }
				if (obj is double) { node.Set((double)obj); return; }
				if (obj is string) { node.Set((string)obj); return; }

				if (obj is bool[]) { node.Set((bool[])obj); return; }
				if (obj is int[]) { node.Set((int[])obj); return; }
				if (obj is long[]) { node.Set((long[])obj); return; }
				if (obj is float[]) { node.Set((float[])obj); return; }
				if (obj is double[]) { node.Set((double[])obj); return; }
				if (obj is string[]) { node.Set((string[])obj); return; }

				// Support some winforms value types
				if (obj is Point) {
					Point v = (Point)obj; node.Set(new int[] { v.X, v.Y }); return;
				}
				if (obj is PointF) {
					PointF v = (PointF)obj; node.Set(new float[] { v.X, v.Y }); return;
				}
				if (obj is Rectangle) {
					Rectangle v = (Rectangle)obj; node.Set(new int[] { v.X, v.Y, v.Width, v.Height }); return;
				}
				if (obj is RectangleF) {
					RectangleF v = (RectangleF)obj; node.Set(new float[] { v.X, v.Y, v.Width, v.Height }); return;
				}
				if (obj is Size) {
					Size v = (Size)obj; node.Set(new int[] { v.Width, v.Height }); return;
				}
				if (obj is SizeF) {
					SizeF v = (SizeF)obj; node.Set(new float[] { v.Width, v.Height }); return;
				}
				if (obj is Color) {
					// Stored as [R, G, B, A], and Read<T> passes index 3 as alpha to
					// Color.FromArgb. Red at half opacity is written as [255, 0, 0, 128] and read
					// back with the same ARGB, but a named color such as Color.Red comes back as a
					// plain ARGB color that compares unequal to the named one.
					Color v = (Color)obj; node.Set(new int[] { v.R, v.G, v.B, v.A }); return;
				}
				if (obj is Padding) {
					Padding v = (Padding)obj; node.Set(new int[] { v.Left, v.Top, v.Right, v.Bottom }); return;
				}
				if (obj is DateTime) {
					// Uses a fixed invariant format with milliseconds. Ticks below one millisecond
					// and the DateTimeKind are not stored, so a round trip through Read<T>
					// truncates to the millisecond and gives an Unspecified kind.
					DateTime v = (DateTime)obj; node.Set(v.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)); return;
				}
				// Taken here because the dictionary check and the attribute walk below both
				// inspect it.
				var type = obj.GetType();

				// Serialize Enum as string
				if (obj is Enum) { node.Set(obj.ToString()); return; }

				// Serialize all items
				if (obj is IList) {
					// Covers arrays of non-primitive element types and List<T>. Items go to node
					// indices 0..Count-1, and each item is serialized by the same rules.
					var list = obj as IList;
					var count = list.Count;
					for (var i = 0; i < count; i++)
						Write(node[i], list[i], binding);

					return;
				}


				if (obj is IDictionary) {
					// Only the first generic argument is checked. Keys become child names of the
					// node, so a dictionary holding "a" → 1 is written as node["a"] = 1.
					if (type.GetGenericArguments()[0] == typeof(string)) {
						var dict = obj as IDictionary;
						foreach (var key in dict.Keys) {
							Write(node[key as string], dict[key], binding);
						}
					}
					else {
						Logger.Warn("Only support serializing Dictionary<TKey,TValue>, with TKey=String.");
					}

					return;
				}
				if (obj is IJsonSerializable) {
					(obj as IJsonSerializable).Write(node);
					return;
				}

				// The attribute is looked up with inherit true, so subclasses of a tagged class
				// are walked too. Properties without a getter are skipped.
				if (type.IsDefined(typeof(JsonSerializableAttribute), true)) {
					foreach (var property in type.GetProperties(binding)) {
						if ((!property.CanRead) ||
							property.IsDefined(typeof(JsonSkipAttribute), false) ||
							property.IsDefined(typeof(JsonSkipAttribute), false)) continue;
						Write(node[property.Name], property.GetValue(obj), binding);
					}
					// Fields marked CompilerGenerated are skipped so that an auto-property's
					// backing field is not written a second time beside the property itself.
					foreach (var field in type.GetFields(binding)) {
						if (field.IsDefined(typeof(CompilerGeneratedAttribute), false) ||
							field.IsDefined(typeof(JsonSkipAttribute), false)) continue;
						Write(node[field.Name], field.GetValue(obj), binding);
					}
					return;
				}

				Logger.Warn("Could not serialize unsupported type [" + type.Name + "]!, Missing [JsonSerializable] attribute?");
			}
			catch (Exception e) {
				// Each recursive Write has its own try, so a failure inside one member's Write is
				// logged and the caller goes on to the next member. A throwing getter, though,
				// runs in the parent and ends the parent's loop.
				Logger.Error("Failed to serialize object\n" + e.Message + "\n" + e.StackTrace);
			}
		}
		/// <summary>
		/// Returns a fresh root, which comes back with nothing set when obj is null or unsupported.
		/// </summary>
		public static Json ToJson(object obj, BindingFlags binding = BindingFlags.Instance | BindingFlags.Public) {
			Json ret = new Json();
			Write(ret, obj, binding);
			return ret;
		}
		#endregion

		#region Deserializer
		/// <summary>
		/// Null or JSON-null input gives default(T), for example 0 for int or null for a class. The
		/// type tests follow Write's order, so each shape Write produces is read back by the
		/// matching branch.
		/// </summary>
		public static T Read<T>(Json node, BindingFlags binding = BindingFlags.Instance | BindingFlags.Public) {
			var ret = default(T);
			try {
				if (node == null || node.IsNull) { return ret; }
				var type = typeof(T);

				// Primitive types case
				if (type == typeof(bool)) return (T)(object)(bool)node;
				// Narrow types are read as int and cast down, the reverse of Write's widening.
				if (type == typeof(char)) return (T)(object)(char)(int)node;
				if (type == typeof(byte)) return (T)(object)(byte)(int)node;
				if (type == typeof(short)) return (T)(object)(short)(int)node;
				if (type == typeof(ushort)) return (T)(object)(ushort)(int)node;
				if (type == typeof(int)) return (T)(object)(int)node;
				if (type == typeof(uint)) return (T)(object)(uint)(int)node;
				if (type == typeof(long)) return (T)(object)(long)node;
				if (type == typeof(ulong)) return (T)(object)(ulong)(long)node;
				if (type == typeof(float)) return (T)(object)(float)node;
				if (type == typeof(double)) return (T)(object)(double)node;
				if (type == typeof(string)) return (T)(object)(string)node;

				if (type == typeof(bool[])) return (T)(object)(bool[])node;
				if (type == typeof(int[])) return (T)(object)(int[])node;
				if (type == typeof(long[])) return (T)(object)(long[])node;
				if (type == typeof(float[])) return (T)(object)(float[])node;
				if (type == typeof(double[])) return (T)(object)(double[])node;
				if (type == typeof(string[])) return (T)(object)(string[])node;

				// Support some winforms value types
				if (type == typeof(Point)) return (T)(object)new Point((int)node[0], (int)node[1]);
				if (type == typeof(PointF)) return (T)(object)new PointF((float)node[0], (float)node[1]);
				if (type == typeof(Rectangle)) return (T)(object)new Rectangle((int)node[0], (int)node[1], (int)node[2], (int)node[3]);
				if (type == typeof(RectangleF)) return (T)(object)new RectangleF((float)node[0], (float)node[1], (float)node[2], (float)node[3]);
				if (type == typeof(Size)) return (T)(object)new Size((int)node[0], (int)node[1]);
				if (type == typeof(SizeF)) return (T)(object)new SizeF((float)node[0], (float)node[1]);
				if (type == typeof(Color)) return (T)(object)Color.FromArgb((int)node[3], (int)node[0], (int)node[1], (int)node[2]);
				if (type == typeof(Padding)) return (T)(object)new Padding((int)node[0], (int)node[1], (int)node[2], (int)node[3]);
				if (type == typeof(DateTime)) return (T)(object)DateTime.ParseExact(node.GetString(""), "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

				// Deserialize enums
				if (typeof(Enum).IsAssignableFrom(type)) {
					// Parses the name that Write stored. A node that is not a string is rejected
					// with an error instead of being parsed.
					if (node.IsString) return (T)Enum.Parse(type, (string)node);
					Logger.Error("Failed to parse enum of type [" + type.Name + "], required string @" + node.Path + ".");
					return ret;
				}

				// Deserialize items
				if (typeof(IList).IsAssignableFrom(type)) {
					if (node.IsArray) {
						var count = node.Count;
						if (type.IsArray) {
							// Array
							var ele_type = type.GetElementType();
							// Array.CreateInstance gives a fixed-size array sized to node.Count,
							// so items are stored by index rather than added.
							var ret_list = (IList)Array.CreateInstance(ele_type, count);

							// Invoke function: public static T Read<T>(Json node, BindingFlags binding)
							var Read1 = typeof(JsonUtils).GetMethod("Read", BindingFlags.Static | BindingFlags.Public)
								.MakeGenericMethod(ele_type);

							// Instantiate one per element
							for (int i = 0; i < count; i++) {
								// Read<T> is looked up by name alone, so adding a second public
								// static method named Read would make this lookup throw
								// AmbiguousMatchException (caught and logged below) for every
								// nested read. Invoking it per element lets the element type be
								// chosen at run time.
								ret_list[i] = Read1.Invoke(null, new object[] { node[i], binding });
							}
							return (T)(object)ret_list;
						}
						else if (type.IsGenericType) {
							// List<T>
							var type_gen = type.GetGenericArguments()[0];
							// Needs a public parameterless constructor, and items are appended in
							// node order.
							var ret_list = (IList)Activator.CreateInstance(type);

							// Invoke function: public static T Read<T>(Json node, BindingFlags binding)
							var Read1 = typeof(JsonUtils).GetMethod("Read", BindingFlags.Static | BindingFlags.Public)
								.MakeGenericMethod(type_gen);
							for (int i = 0; i < count; i++) {
								ret_list.Add(Read1.Invoke(null, new object[] { node[i], binding }));
							}
							return (T)(object)ret_list;
						}
						Logger.Error("Failed to parse object of type[" + type.Name + "], Unsupported type.");
					}
					else {
						Logger.Error("Failed to parse object of type [" + type.Name + "], required Array @" + node.Path + ".");
					}
					return ret;
				}

				// Deserialize dictionaries
				if (typeof(IDictionary).IsAssignableFrom(type)) {
					if (node.IsObject) {
						// Only the key type is checked. Values are read as the second generic
						// argument.
						if (type.GetGenericArguments()[0] == typeof(string)) {
							// Dictionary<string,T>
							var type_gen = type.GetGenericArguments()[1];
							var ret_dict = (IDictionary)Activator.CreateInstance(type);

							// Invoke function: public static T Read<T>(Json node, BindingFlags binding)
							var Read1 = typeof(JsonUtils).GetMethod("Read", BindingFlags.Static | BindingFlags.Public)
								.MakeGenericMethod(type_gen);

							foreach(var key in node.GetKeys()) {
								var child = node[key];
								// Entries that are missing or JSON null are left out, so the
								// result can hold fewer keys than the node.
								if(child != null && !child.IsNull)
									ret_dict.Add(key, Read1.Invoke(null, new object[] { child, binding }));
							}
							return (T)(object)ret_dict;
						}
						Logger.Warn("Only support serializing Dictionary<TKey,TValue>, with TKey=String.");
					}
					else {
						Logger.Error("Failed to parse object of type [" + type.Name + "], required Object @" + node.Path + ".");
					}
					return ret;
				}
				// Deserialize Json Serializable
				if (typeof(IJsonSerializable).IsAssignableFrom(type)) {
					// Created with its parameterless constructor, then filled by its own Read.
					var ret_obj = (Activator.CreateInstance(type) as IJsonSerializable);
					ret_obj.Read(node);
					return (T)(object)ret_obj;
				}

				// Deserialize Attribute Tagged classes
				if (type.IsDefined(typeof(JsonSerializableAttribute), true)) {
					// Members are read one by one into a new instance. Properties need a setter,
					// and fields skip CompilerGenerated backing fields, matching Write. Each
					// member's Read<T> is built for its declared type, so a member declared as
					// object reaches the unsupported-type warning whatever the node holds.
					var ret_obj = Activator.CreateInstance(type);
					foreach (var property in type.GetProperties(binding)) {
						if ((!property.CanWrite) ||
							property.IsDefined(typeof(JsonSkipAttribute), false)
						) continue;

						// Invoke function: public static T Read<T>(Json node, BindingFlags binding)
						var Read1 = typeof(JsonUtils).GetMethod("Read", BindingFlags.Static | BindingFlags.Public)
							.MakeGenericMethod(property.PropertyType);
						property.SetValue(ret_obj, Read1.Invoke(null, new object[] { node[property.Name], binding }));
					}
					foreach (var field in type.GetFields(binding)) {
						if (field.IsDefined(typeof(CompilerGeneratedAttribute), false) ||
							field.IsDefined(typeof(JsonSkipAttribute), false))
							continue;

						// Invoke function: public static T Read<T>(Json node, BindingFlags binding)
						var Read1 = typeof(JsonUtils).GetMethod("Read", BindingFlags.Static | BindingFlags.Public)
							.MakeGenericMethod(field.FieldType);
						field.SetValue(ret_obj, Read1.Invoke(null, new object[] { node[field.Name], binding }));
					}
					return (T)ret_obj;
				}

				Logger.Warn("Could not deserialize unsupported type [" + type.Name + "]!, Missing [JsonSerializable] attribute?");
				return ret;
			}
			catch (Exception e) {
				// Any exception ends here and default(T) is returned, including a bad cast or a
				// DateTime string in another format. A value that was partly built is discarded.
				Logger.Error("Failed to deserialize object\n" + e.Message + "\n" + e.StackTrace);
				return ret;
			}
		}
		/// <summary>
		/// Reads a JSON file into a T; a missing or bad file gives default(T).
		/// </summary>
		public static T ReadFromFile_<T>(string path, BindingFlags binding = BindingFlags.Instance | BindingFlags.Public) {
			return Read<T>(Json.ReadFromFile(path), binding);
		}
		#endregion

		#region Clone
		public static T Clone<T>(T obj) {
			// Round-trips through a Json tree with both public and non-public flags, so private
			// fields of [JsonSerializable] types are copied too. The copy holds only what Write
			// and Read<T> support, and two references to one object inside obj become two separate
			// copies.
			return JsonUtils.Read<T>(JsonUtils.ToJson(obj, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		}
		#endregion

		#region Registry wrapper
		public static T ReadRegistry<T>(string key) {
			try {
				// Splits at the last backslash into a key path and a value name:
				// Software\App\Settings gives path Software\App and name Settings. With no
				// backslash, the whole string goes to the one-part overload.
				var idx = key.LastIndexOf('\\');
				if (idx == -1) {
					var root = new Json();
					var data = Registry.GetByteArrayValue(key, root.CBOR);
					// The stored bytes are decoded to a Json tree and then read as T. Any
					// exception is logged and default(T) is returned.
					return JsonUtils.Read<T>(Json.FromCBOR(data));
				}
				else {
					var root = new Json();
					var data = Registry.GetByteArrayValue(key.Substring(0, idx), key.Substring(idx + 1), root.CBOR);
					return JsonUtils.Read<T>(Json.FromCBOR(data));
				}
			}
			catch (Exception e) {
				Logger.Error(e.Message);
			}

			return default(T);
		}
		public static void WriteRegistry(string key, object obj) {
			try {
				var idx = key.LastIndexOf('\\');
				if (idx == -1) {
					// Serialized with public instance members only, then stored as CBOR under the
					// same path and name split that ReadRegistry uses.
					var json = JsonUtils.ToJson(obj);
					Registry.SetValue(key, json.CBOR);
				}
				else {
					var json = JsonUtils.ToJson(obj);
					Registry.SetValue(key.Substring(0, idx), key.Substring(idx + 1), json.CBOR);
				}
			}
			catch (Exception e) {
				Logger.Error(e.Message);
			}
		}
		#endregion
	}
}
