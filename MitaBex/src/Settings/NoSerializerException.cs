/*
 * Exception whose fixed message reports that no serializer is set.
 */
using System;

namespace MitaBex.Settings
{
    public class NoSerializerException : Exception
    {
        public override string Message => "No serializer!";
    }
}
