using System;
using System.Globalization;
using Microsoft.Win32;

namespace MitaBex
{
    /// <summary>
    /// Values of the current user's registry key Software\&lt;application name&gt;. Every value is
    /// named by a subkey and a name; the two-argument forms take one path and split it at its
    /// last backslash ("LaserProfiler\Sig" is value "Sig" under subkey "LaserProfiler", a path
    /// without one is a value of the root key). Names may be enum values. A missing or unreadable
    /// value gives the default. Doubles and floats are stored as invariant text.
    /// </summary>
    public static class Registry
    {
        /// <summary>
        /// One lock covers every read and write, so an open, read and close is never interleaved
        /// with a write.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// The key path is built on every call. Renaming the application later reads and writes a
        /// different key; values under the old one stay there.
        /// </summary>
        public static string ApplicationName { get; private set; } = "MitaBex";

        public static void SetApplicationName(string name)
        {
            ApplicationName = name;
        }

        #region Keys
        /// <summary>
        /// Slashes at either end are trimmed: "\Foo\" becomes Software\MitaBex\Foo.
        /// </summary>
        private static string KeyPath(string subkey)
            => "Software\\" + ApplicationName + (string.IsNullOrEmpty(subkey) ? "" : "\\" + subkey.Trim('\\'));

        private static void Split(string path, out string subkey, out string name)
        {
            // "A\B\C" gives subkey "A\B" and name "C".
            var idx = path.LastIndexOf('\\');
            subkey = idx < 0 ? "" : path.Substring(0, idx);
            name = idx < 0 ? path : path.Substring(idx + 1);
        }

        private static object Get(string subkey, object name)
        {
            try
            {
                // A missing key gives a null key and so the default; the key is opened read-only.
                lock (_lock)
                    using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath(subkey)))
                        return key?.GetValue(name.ToString());
            }
            catch (Exception e)
            {
                // Read failures give the default; write failures are not caught and reach the
                // caller.
                Logger.Warn("Registry read failed [" + subkey + "\\" + name + "]: " + e.Message);
                return null;
            }
        }

        private static void Set(string subkey, object name, object value, RegistryValueKind kind)
        {
            // CreateSubKey creates missing subkeys on the first write.
            lock (_lock)
                using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KeyPath(subkey)))
                    key.SetValue(name.ToString(), value, kind);
        }
        #endregion

        #region Get
        public static string GetStringValue(string subkey, object name, string def)
        {
            var v = Get(subkey, name);
            // DWORD and QWORD values come back as invariant text; binary and multi-string values
            // give the default.
            return v is string || v is int || v is long ? Convert.ToString(v, CultureInfo.InvariantCulture) : def;
        }

        public static int GetIntValue(string subkey, object name, int def)
        {
            var v = Get(subkey, name);
            if (v is int i) return i;
            // A QWORD is cut to its low 32 bits.
            if (v is long l) return (int)l;
            return v is string s && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : def;
        }

        public static bool GetBoolValue(string subkey, object name, bool def)
        {
            var v = Get(subkey, name);
            // A bool is stored as a DWORD 1 or 0. Text such as "True" is parsed too.
            if (v is int i) return i != 0;
            return v is string s && bool.TryParse(s, out var b) ? b : def;
        }

        public static double GetDoubleValue(string subkey, object name, double def)
        {
            var v = Get(subkey, name);
            // Doubles are stored as text, but a DWORD is also accepted.
            if (v is int i) return i;
            return v is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : def;
        }

        public static byte[] GetByteArrayValue(string subkey, object name, byte[] def)
            => Get(subkey, name) is byte[] b ? b : def;

        public static string GetStringValue(string path, string def) { Split(path, out var k, out var n); return GetStringValue(k, n, def); }
        public static int GetIntValue(string path, int def) { Split(path, out var k, out var n); return GetIntValue(k, n, def); }
        public static bool GetBoolValue(string path, bool def) { Split(path, out var k, out var n); return GetBoolValue(k, n, def); }
        public static byte[] GetByteArrayValue(string path, byte[] def) { Split(path, out var k, out var n); return GetByteArrayValue(k, n, def); }
        #endregion

        #region Set
        /// <summary>
        /// Null is stored as an empty string, so reading it gives "" rather than the default.
        /// </summary>
        public static void SetValue(string subkey, object name, string value) => Set(subkey, name, value ?? "", RegistryValueKind.String);
        public static void SetValue(string subkey, object name, int value) => Set(subkey, name, value, RegistryValueKind.DWord);
        public static void SetValue(string subkey, object name, bool value) => Set(subkey, name, value ? 1 : 0, RegistryValueKind.DWord);
        /// <summary>
        /// The "R" format round-trips: 0.1 is stored as "0.1" and parses back to the same double.
        /// </summary>
        public static void SetValue(string subkey, object name, double value)
            => Set(subkey, name, value.ToString("R", CultureInfo.InvariantCulture), RegistryValueKind.String);
        public static void SetValue(string subkey, object name, float value)
            => Set(subkey, name, value.ToString("R", CultureInfo.InvariantCulture), RegistryValueKind.String);
        /// <summary>
        /// Null is stored as an empty binary value.
        /// </summary>
        public static void SetValue(string subkey, object name, byte[] value) => Set(subkey, name, value ?? new byte[0], RegistryValueKind.Binary);

        public static void SetValue(string path, string value) { Split(path, out var k, out var n); SetValue(k, n, value); }
        public static void SetValue(string path, bool value) { Split(path, out var k, out var n); SetValue(k, n, value); }
        public static void SetValue(string path, byte[] value) { Split(path, out var k, out var n); SetValue(k, n, value); }
        #endregion
    }
}
