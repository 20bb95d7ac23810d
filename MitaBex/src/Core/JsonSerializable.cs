using System;

namespace MitaBex
{
    /// <summary>
    /// Marks a class or struct whose public fields and properties JsonUtils writes and reads by
    /// reflection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
    public class JsonSerializableAttribute : Attribute
    {
    }

    /// <summary>
    /// Keeps a field or property out of JsonUtils' reflection mapping.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method)]
    public class JsonSkipAttribute : Attribute
    {
    }

    /// <summary>
    /// A type that writes and reads its own Json form. JsonUtils creates it through its public
    /// parameterless constructor and then calls Read.
    /// </summary>
    public interface IJsonSerializable
    {
        void Read(Json node);
        void Write(Json node);
    }
}
