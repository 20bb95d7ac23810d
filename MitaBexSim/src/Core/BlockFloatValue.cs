/*
 * Source block that holds one double, shows it as its label, sends it to connected inputs when
 * executed and saves it in JSON under the key Value.
 */
namespace MitaBex.Sim.Core
{
    public class BlockFloatValue : BlockSingleOutputSourceBase
    {
        public BlockFloatValue() : base(DataType.Float)
        {
            Value = 0.0;
        }

        public override void Execute()
        {
            Out.Data.FloatValue = Value;
            Out.NotifyAll();
        }

        /// <summary>
        /// The value is stored in the output port's data, so Execute only resends it; the setter
        /// rebuilds the label from that data's text form and recomputes geometry.
        /// </summary>
        public double Value
        {
            get
            {
                return Out.Data.FloatValue;
            }
            set
            {
                Out.Data.FloatValue = value;
                Text = Out.Data.ToString();
                CalcGeometry();
            }
        }

        public override void Write(Json node)
        {
            base.Write(node);
            node["Value"] = Value;
        }

        public override void Read(Json node)
        {
            base.Read(node);
            // The explicit double cast needs the stored JSON value to convert to double.
            Value = (double)node["Value"];
        }
    }
}
