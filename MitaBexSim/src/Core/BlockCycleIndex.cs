/*
 * Source block that counts its executions since the last Start and sends the count as an Int.
 */
namespace MitaBex.Sim.Core
{
    public class BlockCycleIndex : BlockSingleOutputSourceBase
    {
        private int m_cycleid = 0;
        public BlockCycleIndex() : base(DataType.Int)
        {
            Text = "N=0";
            CalcGeometry();
        }

        public override void Start()
        {
            m_cycleid = 0;
        }

        public override void Execute()
        {
            // The count is sent before it is incremented, but the label shows the new value: the
            // first run outputs 0 and displays N=1.
            Out.Data.IntValue = m_cycleid++;
            Text = "N=" + m_cycleid.ToString();
            Out.NotifyAll();
        }
    }
}
