/*
 * Holds the two endpoint strings of one connection and moves them to and from a Json node under
 * the keys Src and Dest.
 */
using MitaBex.Math;

namespace MitaBex.Sim.Core
{
    public class ConnectionSerializer : IJsonSerializable
    {
        public string Src { get; protected set; } = null;
        public string Dest { get; protected set; } = null;

        /// <summary>
        /// Leaves both ends null until Read fills them.
        /// </summary>
        public ConnectionSerializer() { }
        public ConnectionSerializer(string src, string dst)
        {
            Src = src;
            Dest = dst;
        }

        public void Read(Json node)
        {
            Src = (string)node["Src"];
            Dest = (string)node["Dest"];
        }

        public void Write(Json node)
        {
            node["Src"] = Src;
            node["Dest"] = Dest;
        }
    }

} // end namespace MitaBex.Sim.Core
