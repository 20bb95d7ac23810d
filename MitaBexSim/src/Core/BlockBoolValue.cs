/*
 * Source block that holds one boolean, shows it as T or F, sends it to connected inputs when
 * executed, flips it on double-click and saves it in JSON under the key Value.
 */
namespace MitaBex.Sim.Core
{
    public class BlockBoolValue : BlockSingleOutputSourceBase
    {
        public BlockBoolValue() : base(DataType.Bool)
        {
            Value = false;
        }

        /// <summary>
        /// The value is stored in the output port's data, so connected inputs read it directly;
        /// setting it also refreshes the label and geometry.
        /// </summary>
        public bool Value
        {
            get
            {
                return Out.Data.BoolValue;
            }
            set
            {
                Out.Data.BoolValue = value;
                Text = Out.Data.BoolValue ? "T" : "F";
                CalcGeometry();
            }
        }

        public override void Execute()
        {
            // Writes the stored value back unchanged; the real work is the notify, which runs each
            // downstream block.
            Out.Data.BoolValue = Value;
            Out.NotifyAll();
        }

        public override bool OnMouseDoubleClick(float x, float y)
        {
            Value = !Value;
            return true;
        }

        public override void Write(Json node)
        {
            base.Write(node);
            node["Value"] = Value;
        }

        public override void Read(Json node)
        {
            base.Read(node);
            Value = (bool)node["Value"];
        }
    }
}
