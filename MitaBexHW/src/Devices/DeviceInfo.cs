using System.Collections.Generic;
using System.Linq;

namespace MitaBex.HW
{
    /// <summary>
    /// What identifies one device (camera, projector, depth camera): named text fields such as "Serial", "Model"
    /// and "IP", as the device lists report them. Stored in Json as an object of those fields.
    /// </summary>
    public class DeviceInfo : IJsonSerializable
    {
        readonly Dictionary<string, string> _fields = new Dictionary<string, string>();

        public DeviceInfo() { }

        public DeviceInfo(IDictionary<string, string> fields)
        {
            foreach (var f in fields) _fields[f.Key] = f.Value;
        }

        public string Serial => GetString("Serial");
        public string Model => GetString("Model");
        /// <summary>Unique name of the device, e.g. "StandIn-cameras_CAM01".</summary>
        public string Signature => $"{Model}_{Serial}";
        public string Description => $"{Model} #{Serial}";

        public bool Contains(string key) => _fields.ContainsKey(key);

        /// <summary>The field's text, or "" when the device has no such field.</summary>
        public string GetString(string key) => _fields.TryGetValue(key, out var v) ? v : "";

        /// <summary>Replaces all fields with those of the node; a missing node leaves them as they are.</summary>
        public void Read(Json node)
        {
            if (node == null || !node.IsObject) return;
            _fields.Clear();
            foreach (var k in node.GetKeys())
                _fields[k] = (string)node[k];
        }

        public void Write(Json node)
        {
            foreach (var f in _fields)
                node[f.Key] = f.Value;
        }

        public override string ToString() => string.Join("\n", _fields.Select(f => $"{f.Key}: {f.Value}"));
    }
}
