using MitaBex.Sim.Core;

namespace MitaBex.Sim.Core
{
    /// <summary>
    /// Source/Sink - Will display incoming data
    /// </summary>
    public class BlockToString : BlockSingleInputSinkBase
    {
        public BlockToString() : base(DataType.Any)
        {
            Text = "ToString";
            CalcGeometry(true);
        }

        /// <summary>
        /// Replaces the body text with the input data's string form whenever the block is ready;
        /// the Text setter re-measures it.
        /// </summary>
        public override void Execute()
        {
            if (!Ready) return;
            Text = In.Data.ToString();
        }
    }
}
