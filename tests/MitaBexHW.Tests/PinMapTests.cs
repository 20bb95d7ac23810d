using MitaBex;
using MitaBex.HW;
using Xunit;

namespace MitaBexHW.Tests
{
    public class PinMapTests
    {
        enum Signal { START, DONE }

        [Fact]
        public void LookupAndJsonRoundTrip()
        {
            var map = new PinMap();
            map.AddRange(new PinInfo(PinFunc.DO, 3, "DONE", "job done"),
                         new PinInfo(PinFunc.Input, 1, "START", "start request"),
                         new PinInfo(PinFunc.DI, 3, "READY", ""));

            Assert.Equal("READY", map[PinFunc.DI, 3].Name);
            Assert.Equal(3, map.GetOutputPin(Signal.DONE).Index);
            Assert.Same(map[PinFunc.INPUT, 1], map.GetInputPin("START"));
            Assert.Null(map[PinFunc.DO, 1]);
            Assert.Equal(new object[] { 3, "READY" }, map.GetDispPinTable(PinFunc.DI).Rows[1].ItemArray);

            // As the pin map editor hands a map back, and as settings store it.
            var copy = JsonUtils.Read<PinMap>(JsonUtils.ToJson(map));
            var json = new Json();
            copy.Write(json);
            var back = new PinMap();
            back.Read(Json.FromString(json.ToString()));

            Assert.Equal(3, back.Pins.Count);
            Assert.Equal(PinFunc.Output, back["DONE"].Function);
            Assert.Equal("start request", back[PinFunc.DI, Signal.START].Text);
            back.Sort();
            Assert.Equal(new[] { "START", "READY", "DONE" }, back.Pins.ConvertAll(p => p.Name).ToArray());
        }
    }
}
