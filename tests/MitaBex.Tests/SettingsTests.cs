/*
 * Declares a SettingObject with properties of many types and protection levels, changes them all,
 * and checks that a new instance over the same store sees the changes, through both registry and
 * JSON serializers. No save call is made, so setting Value alone must reach the store. A third
 * test checks that Localize writes each property's metadata into a type-info file and reads later
 * edits of that file back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using MitaBex.Settings;
using Xunit;

namespace MitaBex.Tests
{
    public enum Mode { Slow, Fast }

    [JsonSerializable]
    public class Limits
    {
        public double Min { get; set; }
        /// <summary>
        /// Defaults to 1, so reading back 8 shows the stored value rather than the default.
        /// </summary>
        public double Max { get; set; } = 1;
    }

    // Declared inside MitaBex.* as the drivers do, so SettingObject must bind to MitaBex.Settings.
    public class TestSetting : SettingObject
    {
        public Property_<string> IP { get; } = new Property_<string>("192.168.1.100", writeProtection: WriteProtectionType.Protected, group: "NETWORK");
        public Property_<int> Port { get; } = new Property_<int>(20480, WriteProtectionType.ReadOnly, "", "", "NETWORK");
        public Property_<float> Gain { get; } = new Property_<float>(0.5f, "SCAN");
        public Property_<double> Speed { get; } = new Property_<double>(100, "SCAN", true);
        public Property_<bool> Debug { get; } = new Property_<bool>(false, WriteProtectionType.Admin, "", "", "", true, false);
        public Property_<Mode> Mode { get; } = new Property_<Mode>(Tests.Mode.Slow, "GENERAL");
        public Property_<Color> Color { get; } = new Property_<Color>(System.Drawing.Color.Red, "GENERAL");
        public Property_<List<int>> Pins { get; } = new Property_<List<int>>(new List<int>(), "IO");
        public Property_<Limits> Limits { get; } = new Property_<Limits>(new Limits(), "IO");
        /// <summary>
        /// Hidden and not serializable, so the value 10 set in Change must not survive a reload.
        /// </summary>
        [Settings.Browsable(false), SettingMetaData(typeof(EditorNumeric))]
        public Property_<int> PollRate { get; } = new Property_<int>(100, WriteProtectionType.ReadOnlyWhenSaved,
            desc: "", categ: "GENERAL", hot: true, serializable: false);

        public TestSetting(ISerializer serializer)
        {
            // With null the class keeps its own Serializer, which the Localize test relies on.
            if (serializer != null) Serializer = serializer;
        }

        /// <summary>
        /// Every value differs from its default, so AssertChanged can tell stored values from fresh
        /// ones.
        /// </summary>
        public void Change()
        {
            IP.Value = "127.0.0.1";
            Port.Value = 5000;
            Gain.Value = 0.25f;
            Speed.Value = 12.5;
            Debug.Value = true;
            Mode.Value = Tests.Mode.Fast;
            Color.Value = System.Drawing.Color.FromArgb(255, 1, 2, 3);
            Pins.Value = new List<int> { 3, 4 };
            Limits.Value = new Limits { Min = -2, Max = 8 };
            PollRate.Value = 10;
        }

        public void AssertChanged()
        {
            Assert.Equal("127.0.0.1", (string)IP);
            Assert.Equal(5000, (int)Port);
            Assert.Equal(0.25f, (float)Gain);
            Assert.Equal(12.5, (double)Speed);
            Assert.True(Debug);
            Assert.Equal(Tests.Mode.Fast, (Mode)Mode);
            // Compares ARGB values because Color equality also compares the known-colour name,
            // which a stored colour need not keep.
            Assert.Equal(System.Drawing.Color.FromArgb(255, 1, 2, 3).ToArgb(), ((Color)Color).ToArgb());
            // Assert.Equal compares the lists element by element.
            Assert.Equal(new List<int> { 3, 4 }, (List<int>)Pins);
            Assert.Equal(8, ((Limits)Limits).Max);
            Assert.Equal(100, (int)PollRate); // serializable: false is never stored
        }
    }

    public class SettingsTests
    {
        [Fact]
        public void SettingsSaveAndReadBackThroughRegistrySerializer()
        {
            Registry.SetApplicationName("MitaBex.Tests");
            // A GUID-based path keeps each run's values apart from earlier ones.
            var path = "Settings\\Test" + Guid.NewGuid().ToString("N");
            var s = new TestSetting(new RegistrySerializer(path));
            Assert.Equal("192.168.1.100", (string)s.IP);
            s.Change();
            // A second instance over the same path reads what the first stored in Change.
            new TestSetting(new RegistrySerializer(path)).AssertChanged();
        }

        [Fact]
        public void SettingsSaveAndReadBackThroughJsonSerializer()
        {
            var file = Path.Combine(Path.GetTempPath(), "mitabex_settings_" + Guid.NewGuid() + ".json");
            try
            {
                new TestSetting(new Settings.JsonSerializer(file)).Change();
                new TestSetting(new Settings.JsonSerializer(file)).AssertChanged();
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void LocalizeKeepsSettingMetadataInTheTypeInfoProfile()
        {
            Registry.SetApplicationName("MitaBex.Tests");
            var dir = Path.Combine(Path.GetTempPath(), "mitabex_typeinfo_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Points the type-info profiles at an empty folder, so Localize must create the
                // profile itself.
                TypeUtils.LoadTypeInfo(dir);
                new TestSetting(null).Localize();
                var file = TypeUtils.GetCurrentTypeInfoFilePath(typeof(TestSetting).FullName);
                var meta = Json.ReadFromFile(file);
                // The category comes from the group argument the IP property was built with.
                Assert.Equal("NETWORK", (string)meta["IP"]["Category"]);
                // Editing the saved profile should change what the next Localize shows.
                meta["IP"]["DisplayName"] = "Address";
                meta.Save(file);

                var s = new TestSetting(null);
                s.Localize();
                Assert.Equal("Address", s.IP.DisplayName);
                // Reloading the folder fills TypeInfoDict from the edited file too.
                TypeUtils.LoadTypeInfo(dir);
                Assert.Equal("Address", TypeUtils.TypeInfoDict[typeof(TestSetting).FullName]["IP"].DisplayName);
            }
            finally { Directory.Delete(dir, true); }
        }
    }
}
