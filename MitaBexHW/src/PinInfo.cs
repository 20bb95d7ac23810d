/*
 * Describes one digital pin of a pin map (function, index, name and text) and copies it to and
 * from a Json node, keeping the function as its enum name.
 */
using System;
using System.ComponentModel;

namespace MitaBex.HW
{
    public class PinInfo : IJsonSerializable
    {
        [Category("MitaBex")]
        [Description("Pin function")]
        public virtual PinFunc Function { get; set; }

        [Category("MitaBex")]
        [Description("Pin index")]
        public int Index { get; set; } = -1;

        [Category("MitaBex")]
        [Description("The pin description")]
        public string Text { get; set; } = "";

        [Category("MitaBex")]
        [Description("The pin name or Pin id")]
        public string Name { get; set; } = "";

        [Browsable(false)]
        public bool Valid => Index >= 0;

        public PinInfo()
        {
        }

        public PinInfo(PinFunc func)
        {
            Function = func;
        }

        public PinInfo(PinFunc func, int index, string name, string text)
        {
            Index = index;
            Name = name;
            Text = text;
            Function = func;
        }

        public void Read(Json node)
        {
            Index = (int)node["Index"];
            Text = (string)node["Text"];
            Name = (string)node["Name"];
            // Enum.Parse accepts any PinFunc name, so a stored "Input" or "OUTPUT" reads back as
            // DI or DO. A name outside the enum throws ArgumentException.
            Function = (PinFunc)Enum.Parse(typeof(PinFunc), (string)node["Function"]);
        }

        public void Write(Json node)
        {
            node["Index"] = Index;
            node["Text"] = Text;
            node["Name"] = Name;
            node["Function"] = Function.ToString();
        }

        public override string ToString()
        {
            return $"{Function}[{Index}]: {Name}";
        }
    }
}
