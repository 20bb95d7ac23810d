/*
 * Describes a named setting with display metadata, an untyped value with its default and runtime
 * Type, and hooks to attach a serializer, serialize or deserialize, and read or apply its metadata
 * as Json.
 */
using System;
using System.ComponentModel;

namespace MitaBex.Settings
{
	public interface IProperty
	{
		String Category { get; }

		String Name { get; }

		String DisplayName { get; set; }

        String Description { get; set; }

        Boolean Browsable { get; }

        Boolean ReadOnly { get; }

        Type EditorType { get; set; }

        Object Value { get; set; }

		Object DefaultValue { get; }

		void SetDefault();

		Type Type { get; }



        ISerializer Serializer { get; }

        Json GetMetaData();
        void SetMetaData(Json node);

        void SetSerializer(ISerializer serializer);

        void Serialize();

		void Deserialize();
	}
}
