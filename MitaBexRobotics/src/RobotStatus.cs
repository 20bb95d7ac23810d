/*
 * Keeps named boolean status flags in a dictionary. Reading a key that was never set throws
 * KeyNotFoundException, and ToString prints one "key: value" line per flag.
 */
using System.Collections.Generic;
using System.Linq;

namespace MitaBex.Robotics
{
    public class RobotStatus
    {
        protected Dictionary<string, bool> status = new Dictionary<string, bool>();

        public bool this[string key]
        {
            get { return status[key]; }
            set { status[key] = value; }
        }

        public override string ToString()
        {
            return string.Join("\n", this.status.Select(x => string.Format("{0}: {1}", x.Key, x.Value)));
        }
    }
}
