/*
 * Keeps editable display data for the properties of types in TypeInfoDict, keyed by full type name
 * and then by property name. It is stored as one Json file per type in the current profile's
 * folder. LoadTypeInfo fills the dictionary from that folder. GetPropertyInfoDict and
 * SetPropertyInfo add entries for unknown properties and set Changed, and SetPropertyInfo also
 * pushes default and stored attributes onto the type's property descriptors. SaveTypeInfo writes
 * the dictionary back only when the ExportMetadata registry flag asks for it or something changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using MitaBex;
using MitaBex.Utils;
using System.Windows.Forms;


namespace MitaBex
{
    /// <summary>
    /// Utility class containing static methods for type metadata.
    /// </summary>
    public static class TypeUtils
    {
        /// <summary>
        /// Set whenever an entry is added to TypeInfoDict, so SaveTypeInfo writes even when the
        /// export flag is off.
        /// </summary>
        internal static bool Changed { get; set; } = false;
        public static string CurrentTypeInfoDir { get; set; } = "";
        public static Dictionary<string, Dictionary<string, PropertyInfo>> TypeInfoDict { get; set; } = new Dictionary<string, Dictionary<string, PropertyInfo>>();

        public static string CurrentProfile {
            get => Registry.GetStringValue("TypeInfo", "CurrentProfile", "Default");
            // A null or empty profile name is stored as Default, the profile that uses the base
            // folder itself.
            set => Registry.SetValue("TypeInfo", "CurrentProfile", value == null || value == "" ? "Default" : value);
        }
        /// <summary>
        /// For example, with ./TypeInfo and profile Line2 the folder is ./TypeInfo/Profiles/Line2,
        /// while Default maps to ./TypeInfo.
        /// </summary>
        public static string CurrentProfileDir => CurrentProfile == "Default" ? CurrentTypeInfoDir : CurrentTypeInfoDir + "/Profiles/" + CurrentProfile;

        /// <summary>
        /// Save type info.
        /// </summary>
        public static void SaveTypeInfo()
        {
            // Raising the flag first makes the save below run even when Changed is false.
            Registry.SetValue("ExportMetadata", true);
            SaveTypeInfo(CurrentTypeInfoDir);
        }
        /// <summary>
        /// Load type info.
        /// </summary>
        public static void LoadTypeInfo()
        {
            LoadTypeInfo(CurrentTypeInfoDir);
        }

        public static string GetCurrentTypeInfoFilePath(string key) => CurrentProfileDir + "/" + key + ".json";
        public static List<string> GetProfiles()
        {
            try
            {
                // Directory.GetDirectories returns paths that begin with p, so cutting p off
                // leaves each profile name. A missing Profiles folder is logged and gives an empty
                // list.
                var p = CurrentTypeInfoDir + "/Profiles/";
                var dirs = Directory.GetDirectories(p);
                List<string> L = new List<string>();
                for (int i = 0; i < dirs.Length; i++)
                    L.Add(dirs[i].Substring(p.Length));
                return L;
            }
            catch(Exception e)
            {
                Logger.Error(e.Message);
            }
            return new List<string>();
        }
        public static void SaveTypeInfo(string dir)
        {
            // An empty directory selects ./TypeInfo, and either way the chosen directory becomes
            // the current one.
            if (dir == "") CurrentTypeInfoDir = dir = "./TypeInfo";
            CurrentTypeInfoDir = dir;
            // Skips when no export was asked for and nothing was added; otherwise it clears the
            // request before writing.
            if (!Registry.GetBoolValue("ExportMetadata", true) && !Changed) return;
            Registry.SetValue("ExportMetadata", false);
            try
            {
                var p = CurrentProfileDir;
                Directory.CreateDirectory(p);
                // Writes one file per type, named by its key; for example, key MyApp.Motor gives
                // MyApp.Motor.json. Write errors are only logged.
                foreach (KeyValuePair<string, Dictionary<string, PropertyInfo>> entry in TypeInfoDict)
                {
                    Json node = new Json();
                    JsonUtils.Write(node, entry.Value, BindingFlags.Public | BindingFlags.Instance);
                    // write type info into json files
                    node.Save(p + "/" + entry.Key + ".json");
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }
        /// <summary>
        /// Load type info.
        /// </summary>
        /// <param name="dir">Type info directory</param>
        public static void LoadTypeInfo(string dir)
        {
            if (dir == "") CurrentTypeInfoDir = dir = "./TypeInfo"; 
            CurrentTypeInfoDir = dir;
            try
            {
                // Reads from the active profile only; a profile folder not yet saved holds nothing.
                var dirinfo = new DirectoryInfo(CurrentProfileDir);

                // A missing profile folder loads nothing instead of throwing. Each file replaces
                // the entry with its key, and entries with no file stay in the dictionary.
                foreach (FileInfo file in dirinfo.Exists ? dirinfo.GetFiles("*.json") : new FileInfo[0])
                {
                    var key = Path.GetFileNameWithoutExtension(file.FullName);
                    TypeInfoDict[key] = JsonUtils.Read<Dictionary<string, PropertyInfo>>(Json.ReadFromFile(file.FullName), BindingFlags.Public | BindingFlags.Instance);
                }
            }
            catch (Exception e)
            {
                // Load failures are shown to the user with the stack trace instead of being
                // logged.
                DialogUtils.ShowErrMsg(e.Message + "\n" + e.StackTrace);
            }
        }
        /// <summary>
        /// Get custom attributes for data
        /// </summary>
        public static Dictionary<string, PropertyInfo> GetPropertyInfoDict(Type objT)
        {
            try
            {
                PropertyDescriptorCollection attributes =
TypeDescriptor.GetProperties(objT);

                // The first request for a type creates its entry. Properties already listed keep
                // their stored data, so data loaded from a file is not replaced by the type's own
                // attributes.
                if (!TypeInfoDict.TryGetValue(objT.FullName, out var dict))
                {
                    dict = new Dictionary<string, PropertyInfo>();
                    TypeInfoDict.Add(objT.FullName, dict);
                    Changed = true;
                }

                foreach (PropertyDescriptor attrib in attributes)
                {
                    var info = new PropertyInfo(attrib);
                    if (!dict.ContainsKey(attrib.Name))
                    {
                        dict.Add(attrib.Name, info);
                        Changed = true;
                    }
                }

                return dict;
            }catch(Exception e)
            {
                Logger.Error(e.Message);
            }
            // Any exception is logged and null is returned; SetPropertyInfo checks for that null.
            return null;
        }

        /// <summary>
        /// Set custom attributes for data
        /// </summary>
        public static void SetPropertyInfo(Type objT)
        {            
            try
            {
                objT.GetProperties();

                PropertyDescriptorCollection attributes =
TypeDescriptor.GetProperties(objT);

                var dict = GetPropertyInfoDict(objT);
                if (dict == null) return;

                foreach (PropertyDescriptor attrib in attributes)
                {
                    // Get attribute array
                    var _attrib = attrib.GetType().GetProperty("AttributeArray", BindingFlags.NonPublic | BindingFlags.Instance);
                    // AttributeArray is the non-public attribute store of MemberDescriptor.
                    // Reading and setting it by reflection changes the attributes of the existing
                    // descriptor in place.
                    Attribute[] attribArray = _attrib.GetValue(attrib, null) as Attribute[];

                    // Add attributes                  
                    AttachAttribute(ref attribArray, new DisplayNameAttribute(attrib.DisplayName));
                    // An empty description becomes the display name plus the full type name, for
                    // example Speed: System.Int32. AttachAttribute keeps an attribute that is
                    // already present, so these only fill gaps.
                    AttachAttribute(ref attribArray, new DescriptionAttribute(attrib.Description == "" ? attrib.DisplayName + ": " + attrib.PropertyType.ToString() : attrib.Description));
                    AttachAttribute(ref attribArray, new CategoryAttribute(attrib.Category));
                    AttachAttribute(ref attribArray, new BrowsableAttribute(attrib.IsBrowsable));
                    AttachAttribute(ref attribArray, new ReadOnlyAttribute(attrib.IsReadOnly));

                    // Set attributes
                    _attrib.SetValue(attrib, attribArray, null);

                    if (dict.TryGetValue(attrib.Name, out var info))
                    {
                        // Known properties get their stored data applied last, after the default
                        // attributes are attached.
                        info.Apply(attrib);
                    }
                    else
                    {
                        dict.Add(attrib.Name, new PropertyInfo(attrib));
                        Changed = true;
                    }
                }


            }catch(Exception e)
            {
                // Failures here, including a descriptor with no AttributeArray, are logged as
                // warnings.
                Logger.Warn(e.Message);
            }
        }

        public static void SetPropertyInfo_<T>()
        {
            SetPropertyInfo(typeof(T));
        }

        /// <summary>
        /// Attach attributes
        /// </summary>        
        public static void AttachAttribute(ref Attribute[] attribs, Attribute attrib)
        {
            try
            {
                // Matching uses the exact runtime type, so a subclass of an attribute already
                // present is still added.
                int src_length = attribs.Length;

                // If attribute exists
                if (Array.Exists(attribs, (x) => x.GetType() == attrib.GetType()))
                    return;

                if (src_length == 0)
                {
                    attribs = new Attribute[] { attrib };
                    return;
                }

                // For example, three attributes become an array of four with the new one at index
                // 3, and the caller's reference is replaced through ref. Errors such as a null
                // array are logged and leave it unchanged.
                Attribute[] dst = new Attribute[src_length + 1];
                attribs.CopyTo(dst,0);
                dst[src_length] = attrib;

                attribs = dst;
            }catch(Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public static bool ShowTypeEditorDialog(Form parent, bool ask_for_permission = true)
        {
            try
            {
                // Declining the permission prompt, cancelling the editor or any error returns
                // false. OK saves all type data and returns true.
                if (ask_for_permission && !DialogUtils.AskForPermission()) return false;
                Utils.FormTypeInfoEditor formTypeInfo = new Utils.FormTypeInfoEditor();
                if (formTypeInfo.ShowDialog(parent)==DialogResult.OK)
                {
                    SaveTypeInfo();
                    return true;
                }
            }catch(Exception e)
            {
                Logger.Error(e.Message);
            }
            return false;
        }

        public static bool ShowTypeEditorDialog(bool ask_for_permission = true)
        {
            try
            {
                if (ask_for_permission && !DialogUtils.AskForPermission()) return false;

                Utils.FormTypeInfoEditor formTypeInfo = new Utils.FormTypeInfoEditor();
                // Without an owner form, the editor is set TopMost so it stays above other
                // windows.
                formTypeInfo.TopMost = true;
                if (formTypeInfo.ShowDialog() == DialogResult.OK)
                {
                    SaveTypeInfo();
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            return false;
        }

        /// <summary>
        /// Get display name
        /// </summary>
        /// <param name="property_name">Property name</param>
        /// <returns>displayname value</returns>
        public static string GetDisplayName_<T>(string property_name, bool ignore_case = false) where T : class
        {
            try
            {
                // A property that is not found, or has no such attribute, makes a member access on
                // null throw. The empty catch turns that into returning the property name itself.
                return TypeDescriptor
                .GetProperties(typeof(T))
                .Find(property_name, ignore_case)
                .Attributes.OfType<DisplayNameAttribute>().FirstOrDefault().DisplayName;
            }
            catch { }

            return property_name;
        }

        /// <summary>
        /// Get description
        /// </summary>
        /// <param name="property_name">Property name</param>
        /// <returns>description value</returns>
        public static string GetDescription_<T>(string property_name, bool ignore_case = false) where T : class
        {
            try
            {
                return TypeDescriptor
                .GetProperties(typeof(T))
                .Find(property_name, ignore_case)
                .Attributes.OfType<DescriptionAttribute>().FirstOrDefault().Description;
            }
            catch { }

            // The fallback here is also the property name, not an empty description.
            return property_name;
        }

        public static string GetCategory_<T>(string property_name, bool ignore_case = false)
        {
            try
            {
                return TypeDescriptor
                .GetProperties(typeof(T))
                .Find(property_name, ignore_case)
                .Attributes.OfType<CategoryAttribute>().FirstOrDefault().Category;
            }
            catch { }

            // The category fallback is likewise the property name.
            return property_name;
        }

    }
}
