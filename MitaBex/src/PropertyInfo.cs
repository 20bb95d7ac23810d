/*
 * Captures the display metadata of a PropertyDescriptor (category, display name, description,
 * browsable and read-only) in a [JsonSerializable] object so JsonUtils can store it. The
 * descriptor constructor reads these values, and Apply is the reverse step. Apply changes the
 * attribute objects themselves, so every descriptor sharing those instances sees the new values.
 */
using MitaBex;
using System.ComponentModel;
using System.Reflection;

namespace MitaBex {
	[JsonSerializable]
	public class PropertyInfo {
		/// <summary>
		/// Defaults to visible, matching a property that has no BrowsableAttribute.
		/// </summary>
		public bool Browsable { get; set; } = true;
		public string Category { get; set; }
		public string DisplayName { get; set; }
		public string Description { get; set; }
		public bool ReadOnly { get; set; }

		public PropertyInfo() {
		}
		public PropertyInfo(PropertyDescriptor descriptor) {
			this.Category = descriptor.Category;
			this.DisplayName = descriptor.DisplayName;
			this.Description = descriptor.Description;
			this.Browsable = descriptor.IsBrowsable;
			this.ReadOnly = descriptor.IsReadOnly;
		}

		/// <summary>
		/// Writes private fields of the attribute instances by name through reflection. A name that
		/// is not found is skipped silently. Only attributes the descriptor holds are written; for an
		/// attribute it lacks, the collection returns a shared default, which is left alone.
		/// </summary>
		public void Apply(PropertyDescriptor descriptor) { 
			var categoryAttribute = (CategoryAttribute)descriptor.Attributes[typeof(CategoryAttribute)];
			// GetField with NonPublic does not return private fields declared on a base class. For
			// a subclass of the attribute the field is therefore null, and the value is not
			// written.
			FieldInfo fieldCategory = categoryAttribute.GetType().GetField("categoryValue", BindingFlags.Instance | BindingFlags.NonPublic);
			if (fieldCategory != null && IsOwnAttribute(descriptor.Attributes, categoryAttribute)) {
				fieldCategory.SetValue(categoryAttribute, Category);
			}
			var displayNameAttribute = (DisplayNameAttribute)descriptor.Attributes[typeof(DisplayNameAttribute)];
			FieldInfo fieldDisplayName = displayNameAttribute.GetType().GetField("_displayName", BindingFlags.Instance | BindingFlags.NonPublic);
			if (fieldDisplayName != null && IsOwnAttribute(descriptor.Attributes, displayNameAttribute)) {
				fieldDisplayName.SetValue(displayNameAttribute, DisplayName);
			}
			var descriptionAttribute = (DescriptionAttribute)descriptor.Attributes[typeof(DescriptionAttribute)];
			FieldInfo fieldDescription = descriptionAttribute.GetType().GetField("description", BindingFlags.Instance | BindingFlags.NonPublic);
			if (fieldDescription != null && IsOwnAttribute(descriptor.Attributes, descriptionAttribute)) {
				fieldDescription.SetValue(descriptionAttribute, Description);
			}
			var browseableAttribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
			FieldInfo fieldBrowsable = browseableAttribute.GetType().GetField("browsable", BindingFlags.Instance | BindingFlags.NonPublic);
			if (fieldBrowsable != null && IsOwnAttribute(descriptor.Attributes, browseableAttribute)) {
				fieldBrowsable.SetValue(browseableAttribute, Browsable);
			}
			var readOnlyAttribute = (ReadOnlyAttribute)descriptor.Attributes[typeof(ReadOnlyAttribute)];
			FieldInfo fieldReadOnly = readOnlyAttribute.GetType().GetField("isReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);
			if (fieldReadOnly != null && IsOwnAttribute(descriptor.Attributes, readOnlyAttribute)) {
				fieldReadOnly.SetValue(readOnlyAttribute, ReadOnly);
			}
		}

		private static bool IsOwnAttribute(AttributeCollection attributes, System.Attribute attribute) {
			foreach (System.Attribute item in attributes) {
				// ReferenceEquals is used because Attribute equality compares values. Otherwise a
				// shared default whose value equals the descriptor's own attribute would count as
				// owned and be changed.
				if (ReferenceEquals(item, attribute)) {
					return true;
				}
			}
			return false;
		}
	}
}
