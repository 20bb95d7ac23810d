/*
 * Base for objects whose public properties of type Property form a group of settings. The
 * constructor names each such setting after its C# property and applies defaults taken from
 * attributes. Assigning Serializer hands it to every setting and loads their values in one Begin,
 * Deserialize, End sequence. GetMetaData, SetMetaData and Localize move display texts to and from
 * a Json file. The nested TypeConverter and PropertyDescriptor show the browsable settings in a
 * property grid, where an edit passes write protection, is stored through Value and is then
 * reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Drawing.Design;
using System.ComponentModel;

namespace MitaBex.Settings
{
    [TypeConverter(typeof(SettingObject.TypeConverter))]
    public abstract class SettingObject
    {
        public delegate void PropertyChangedEventHandler(object sender, Property e);
        public event PropertyChangedEventHandler PropertyChangedEvent;
        public void FirePropertyChangedEvent(object sender, Property prop)
        {
            PropertyChangedEvent?.Invoke(sender, prop);
        }

        /// <summary>
        /// Set by SetMetaData when the loaded file lacks an entry, so Localize rewrites the file
        /// with the missing entries.
        /// </summary>
        internal bool _shouldUpdateMetaFile = false;

        private ISerializer m_serializer = null;
        [JsonSkip]
        public ISerializer Serializer
        {
            get => m_serializer;
            set => SetSerializer(value);
        }
        /// <summary>
        /// Expects a serializer that is not null. With JsonSerializer, EndSerialize also saves the
        /// file, so attaching one writes the file back right after loading it.
        /// </summary>
        private void SetSerializer(ISerializer serializer)
        {
            m_serializer = serializer;
            var props = this.GetProperties();

            // Serializers are assigned to all settings before any read. Settings that are not
            // serializable get null and keep their current values, or their defaults when those
            // are null.
            props.ForEach(x => x.SetSerializer(serializer));

            serializer.BeginSerialize();
            props.ForEach((x) => x.Deserialize());
            serializer.EndSerialize();
        }
      

        public SettingObject()
        {
            // Runs in the base constructor, before the derived constructor body. Each Property
            // must therefore already be set by an initializer of its declaring property; one left
            // null here makes p.Name throw.
            GetType().GetProperties().ToList().FindAll(x => typeof(Property).IsAssignableFrom(x.PropertyType)).ForEach(x => {
                var p = x.GetValue(this) as Property;
                p.Name = x.Name;
                if (p.DisplayName == "") p.DisplayName = x.Name;
                var browsable = x.GetCustomAttribute<BrowsableAttribute>();
                if (browsable != null) p.Browsable = browsable.Browsable;
                var meta = x.GetCustomAttribute<SettingMetaDataAttribute>();
                // An editor type from SettingMetaDataAttribute is used only when the attribute is
                // enabled and the setting's constructor gave none.
                if (meta != null && meta.Enabled && p.EditorType == null) p.EditorType = meta.EditorType;
            });
        }

        public List<Property> GetProperties()
        {
            return GetType().GetProperties().ToList().FindAll(x => typeof(Property).IsAssignableFrom(x.PropertyType)).Select(x => x.GetValue(this) as Property).ToList();
        }
        public Json GetMetaData()
        {
            var node = new Json();
            
            // One entry per setting, keyed by its name, in the shape SetMetaData expects.
            GetProperties().ForEach(x => node[x.Name] = x.GetMetaData());
            return node;
        }
        public void SetMetaData(Json node)
        {                      
            GetProperties().ForEach(x => {
                // A missing entry leaves that setting's current texts in place and marks the file
                // for rewriting.
                if(!node.Contains(x.Name))
                { 
                    _shouldUpdateMetaFile=true;
                    return; 
                }
                x.SetMetaData(node[x.Name]);
            });            
        }
        public void Localize(string language_file)
        {
            try
            {
                // A missing file is created from the current texts. An existing file is applied,
                // and rewritten when it lacked some settings, so it ends up with an entry for
                // each. Any failure is only logged.
                if (!System.IO.File.Exists(language_file))
                {
                    this.GetMetaData().Save(language_file);
                }
                else
                {
                    this.SetMetaData(Json.ReadFromFile(language_file));
                }
                if (_shouldUpdateMetaFile)
                {
                    this.GetMetaData().Save(language_file);
                    _shouldUpdateMetaFile = false;
                }
            }
            catch(Exception e)
            {
                Logger.Error(e.Message);
            }
        }
        /// <summary>
        /// Localizes from the type-info file of this settings type in the current profile
        /// (TypeUtils), e.g. ./TypeInfo/MitaBex.HW.PLC.PlcMelsec+MySetting.json; its entries have
        /// the shape of the other type-info files, so the type editor lists and edits them.
        /// </summary>
        public void Localize()
        {
            // An unset directory defaults to ./TypeInfo, and the profile folder is created so that
            // saving can write the file. The file is named by the full type name, which uses + for
            // nested types.
            if (TypeUtils.CurrentTypeInfoDir == "") TypeUtils.CurrentTypeInfoDir = "./TypeInfo";
            System.IO.Directory.CreateDirectory(TypeUtils.CurrentProfileDir);
            Localize(TypeUtils.GetCurrentTypeInfoFilePath(GetType().FullName));
        }
        public Json ToJson()
        {
            var node = new Json();

            // Writes each Property object itself under its name, not only its value.
            GetProperties().ForEach(x => JsonUtils.Write(node[x.Name], x, BindingFlags.Public | BindingFlags.Instance));
            return node;
        }

        public virtual void OnPropertyChanged(Property p)
        {
        }


        public class TypeConverter : ExpandableObjectConverter
        {
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                // Only browsable settings are listed, each wrapped in a descriptor that reads and
                // writes the Property object directly.
                var pd = (value as SettingObject).GetProperties().FindAll(x => x.Browsable).Select(x => new PropertyDescriptor(x)).ToArray();
                return new PropertyDescriptorCollection(pd);
            }
        }

        private class PropertyDescriptor : System.ComponentModel.PropertyDescriptor
        {

            private Property prop;
            public PropertyDescriptor(Property prop) : base(prop.Name, null)
            {
                this.prop = prop;
            }
            
            public override string Category => prop.Category;
            public override string Description => prop.Description;
            public override string Name => prop.Name;
            public override string DisplayName => prop.DisplayName;

            public override bool ShouldSerializeValue(object component)
            {                
                // Read-only settings report no value to store and cannot be reset; all others
                // report one.
                return !prop.ReadOnly;
            }
            public override object GetEditor(Type editorBaseType)
            {
                if (prop.EditorType == null)
                {
                    return base.GetEditor(editorBaseType);
                }
                // Creates a new editor instance on each call, whatever editorBaseType is asked
                // for.
                return Activator.CreateInstance(prop.EditorType);
            }
            public override void ResetValue(object component)
            {
                prop.SetDefault();
            }
            public override bool IsReadOnly => prop.ReadOnly;
            public override Type PropertyType => prop.Type;
            public override bool CanResetValue(object component)
            {
                return !prop.ReadOnly;
            }
            public override Type ComponentType => typeof(SettingObject);
            public override void SetValue(object component, object value)
            {
                var o = component as SettingObject;
                // Declining the confirmation or permission prompt returns before the value
                // changes, so nothing is stored or reported.
                if (prop.WriteProtectionType == WriteProtectionType.AskForConfirmation)
                {
                    if (!DialogUtils.AskForConfirmation("Do you want to change this value?"))
                        return;
                }

                if (prop.WriteProtectionType == WriteProtectionType.AskForPermission)
                {
                    if (!DialogUtils.AskForPermission())
                        return;
                }
                // Value stores the change through the serializer before the override and the event
                // subscribers hear of it.
                prop.Value = value;
                o.OnPropertyChanged(prop);
                o.PropertyChangedEvent?.Invoke(o, prop);
            }
            public override object GetValue(object component)
            {
                return prop.Value ?? prop.DefaultValue;
            }
        }
    }
}
