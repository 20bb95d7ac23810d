/*
 * Checks the Json tree: it is built through indexers, round-tripped through CBOR and a file,
 * mapped to and from objects by reflection while skipping JsonSkip members, grown automatically by
 * its indexers, and it returns nulls on bad input. MakeTree builds one fixed tree and AssertTree
 * checks it after each round trip.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Xunit;

namespace MitaBex.Tests
{
    /// <summary>
    /// The JsonSkip members start with distinct values ("unset", -1). After reading back, they show
    /// whether skipped members kept their defaults.
    /// </summary>
    [JsonSerializable]
    public class Sample
    {
        public string Name { get; set; } = "";
        public List<int> Values { get; set; } = new List<int>();
        public Color Color { get; set; }
        [JsonSkip] public string Secret { get; set; } = "unset";
        public double Gain;
        [JsonSkip] public int Cache = -1;
    }

    public class JsonTests
    {
        static Json MakeTree()
        {
            var j = new Json();
            j["name"] = "cell";
            j["count"] = 3;
            // The value is stored as a float, which AssertTree checks with IsFloat and an exact
            // float comparison.
            j["ratio"] = 0.1f;
            j["on"] = true;
            j["pose"].Set(new double[] { 1.5, -2, 1e-9 });
            // Writing index 1 of a new list also creates index 0, which AssertTree expects to be
            // null.
            j["nested"]["list"][1]["id"] = 7L;
            return j;
        }

        static void AssertTree(Json j)
        {
            Assert.Equal("cell", (string)j["name"]);
            Assert.True(j["count"].IsInt);
            Assert.Equal(3, (int)j["count"]);
            Assert.True(j["ratio"].IsFloat);
            Assert.Equal(0.1f, (float)j["ratio"]);
            Assert.True(j["on"]);
            Assert.Equal(new double[] { 1.5, -2, 1e-9 }, (double[])j["pose"]);
            Assert.True(j["nested"]["list"][0].IsNull);
            Assert.Equal(7, j["nested"]["list"][1]["id"].GetInt32(0));
            // Keys come back in insertion order.
            Assert.Equal(new List<string> { "name", "count", "ratio", "on", "pose", "nested" }, j.GetKeys());
        }

        [Fact]
        public void JsonRoundTripsThroughCborAndFile()
        {
            AssertTree(Json.FromCBOR(MakeTree().CBOR));

            var file = Path.Combine(Path.GetTempPath(), "mitabex_json_" + System.Guid.NewGuid() + ".json");
            try
            {
                MakeTree().Save(file);
                AssertTree(Json.ReadFromFile(file));
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void JsonUtilsMapsObjectsByReflectionAndSkipsJsonSkip()
        {
            // Alpha is 10, not 255, so the ARGB comparison checks that all four channels survive.
            var s = new Sample { Name = "a", Values = { 4, 5 }, Color = Color.FromArgb(10, 20, 30, 40), Secret = "s", Gain = 2.5, Cache = 9 };
            var node = JsonUtils.ToJson(s);

            Assert.False(node.Contains("Secret"));
            Assert.False(node.Contains("Cache"));

            // The round trip goes through the text form, via ToString and FromString.
            var back = JsonUtils.Read<Sample>(Json.FromString(node.ToString()));
            Assert.Equal("a", back.Name);
            Assert.Equal(new List<int> { 4, 5 }, back.Values);
            Assert.Equal(s.Color.ToArgb(), back.Color.ToArgb());
            Assert.Equal(2.5, back.Gain);
            Assert.Equal("unset", back.Secret);
            Assert.Equal(-1, back.Cache);
        }

        [Fact]
        public void IndexersCreateAndAttachWhatIsRead()
        {
            var root = new Json();
            // The node read for a missing key stays attached to root, so writes to it show up
            // under root.
            var task = root["taskFile"];
            task["name"] = "x";
            Assert.Equal("x", (string)root["taskFile"]["name"]);

            Assert.True(root["missing"].IsNull);
            var list = new Json();
            // Using Count as the index appends, filling indexes 0 and 1.
            list[list.Count] = 1;
            list[list.Count] = 2;
            // Writing index 4 when Count is 2 pads indexes 2 and 3 with nulls, so Count becomes 5.
            list[4] = 5;
            Assert.Equal(5, list.Count);
            Assert.True(list[3].IsNull);

            // A node taken from another tree is copied, not moved.
            var other = new Json();
            other["t"] = root["taskFile"];
            other["t"]["name"] = "y";
            Assert.Equal("x", (string)root["taskFile"]["name"]);
        }

        [Fact]
        public void EmptyOrBadInputGivesNullsNotExceptions()
        {
            // An empty CBOR buffer gives a null node, not an exception.
            Assert.True(Json.FromCBOR(new byte[0]).IsNull);
            // A missing folder and unparsable text both give a null reference.
            Assert.Null(Json.ReadFromFile(Path.Combine(Path.GetTempPath(), "no_such_dir_mitabex", "x.json")));
            var bad = Path.GetTempFileName();
            File.WriteAllText(bad, "{ not json");
            Assert.Null(Json.ReadFromFile(bad));
            File.Delete(bad);

            Json none = null;
            Assert.True(none == null);
            // Even an empty node compares unequal to null.
            Assert.False(new Json() == null);
        }
    }
}
