/*
 * Source block that holds one 64-bit integer, shows it as its label, sends it to connected inputs
 * when executed and saves it in JSON under the key Value.
 */
namespace MitaBex.Sim.Core
{
    public class BlockIntValue : BlockSingleOutputSourceBase
    {
        public BlockIntValue() : base(DataType.Int)
        {
            Value = 0;
        }

        /// <summary>
        /// The value is stored in the output port's data, so Execute only resends it; the setter
        /// rebuilds the label from that data and recomputes geometry.
        /// </summary>
        public long Value
        {
            get
            {
                return Out.Data.IntValue;
            }
            set
            {
                Out.Data.IntValue = value;
                Text = Out.Data.ToString();
                CalcGeometry();
            }
        }

        public override void Execute()
        {
            Out.Data.IntValue = Value;
            Out.NotifyAll();
        }

        public override void Write(Json node)
        {
            base.Write(node);
            node["Value"] = Value;
        }

        public override void Read(Json node)
        {
            base.Read(node);
            // The explicit long cast needs the stored JSON value to convert to long.
            Value = (long)node["Value"];
        }
    }
}
