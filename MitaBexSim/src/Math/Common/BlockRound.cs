/*
 * Rounds In1 to a number of decimal places taken from In2 when it is connected and from the stored
 * Decimal otherwise. The constructor makes In2 optional and of type Int. Execute clamps the places
 * to 0 to 15, the range Math.Round accepts, and notifies. Only the stored value is saved and
 * restored.
 */
using MitaBex.Sim.Core;
using System;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Math.Common
{
    public class BlockRound : BlockBinaryMathOpsBase
    {
        public BlockRound() : base("round")
        {
            In2.SetRequired(false);
            In2.SetDataType(DataType.Int);
        }

        private int m_decimal = 2;
        public int Decimal
        {
            // A connected In2 takes precedence, and its integer value is cast to int.
            get => In2.IsConnected ? (int)In2.Data.IntValue : m_decimal;
            set
            {
                // Assignments are dropped while In2 is connected.
                if (!In2.IsConnected)
                    m_decimal = value;
            }
        }

        public override void Execute()
        {
            if (!Ready)
                return;

            // 20 becomes 15 and -3 becomes 0. Math.Round with a digit count rounds midpoints to
            // even, so 0.125 at 2 places gives 0.12.
            int decimals = System.Math.Max(0, System.Math.Min(15, Decimal));
            Out.Data.FloatValue = System.Math.Round(In1.Data.FloatValue, decimals);
            Out.NotifyAll();
        }

        public override void Write(Json node)
        {
            base.Write(node);
            // Saves the stored value even when In2 supplies the places.
            node["Decimal"] = m_decimal;
        }
        public override void Read(Json node)
        {
            base.Read(node);
            // Writes the field directly, bypassing the setter's connection check; 2 is the
            // fallback passed to GetInt32.
            m_decimal = node["Decimal"].GetInt32(2);
        }
    }
}
