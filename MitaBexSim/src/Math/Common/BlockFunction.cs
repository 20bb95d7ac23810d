/*
 * Evaluates a user-typed expression as a function of x. The block's text is handed to
 * FunctionInvoker to obtain a MethodInfo, which Execute invokes with the input value as its only
 * argument. The method is rebuilt whenever Text is set through this class and again after Read
 * restores the block.
 */
using MitaBex.Sim.Core;
using MitaBex.Sim.Math.BitWise;
using System;
using System.Drawing.Drawing2D;
using System.Reflection;

namespace MitaBex.Sim.Math.Common
{
    public class BlockFunction : BlockUnaryMathOpsBase
    {
        /// <summary>
        /// Holds the result of the last Compile; it may be null when the text yields no method.
        /// </summary>
        private MethodInfo method = null;

        public BlockFunction() : base("f(x)=x")
        {
            Resizable = true;
            // Compiled once with the default text f(x)=x so Execute has a method before any edit.
            Compile();
            CalcGeometry();
        }
      
        /// <summary>
        /// Setting the text recompiles, keeping the displayed expression and the invoked method in
        /// step.
        /// </summary>
        public string Text { get => base.Text; set
            {
                base.Text = value;
                Compile();
            }
        }
        

        private void Compile()
        {
            Logger.Debug("Compiling function...");
            method = FunctionInvoker.CreateUnaryFunction(Text);
            if(method!=null) Logger.Debug("OK");
        }

        public override void Execute()
        {
            if (!Ready) return;

            object ret = null;
            try
            {
                // Any exception here, including the one from a null method, lands in the catch
                // block, which sets the error status and skips writing the output.
                ret = method.Invoke(null, new object[] { In.Data.FloatValue });
            }
            catch(Exception)
            {
                SetStatusError("Failed to compile fuction");
                return;
            }

            SetStatusOK();
            // The result is unboxed as double, so the created method must return a double.
            Out.Data.FloatValue = (double)ret;

            Out.NotifyAll();
        }

        public override void Write(Json node)
        {
            base.Write(node);
        }
        public override void Read(Json node)
        {
            base.Read(node);
            // Recompiles after restoring state because the loaded text can differ from the one
            // compiled in the constructor.
            Compile();
        }
    }
}
