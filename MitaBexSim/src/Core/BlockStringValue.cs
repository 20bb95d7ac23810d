/*
 * Source block whose label is its value: each Execute copies Text into the String output and
 * notifies the connected inputs.
 */
namespace MitaBex.Sim.Core
{
    public class BlockStringValue : BlockSingleOutputSourceBase
    {
        public BlockStringValue() : base(DataType.String)
        {
            Text = "text";
            CalcGeometry(false);
        }

        public override void Execute()
        {
            Out.Data.StringValue = Text;
            Out.NotifyAll();
        }
    }
}
