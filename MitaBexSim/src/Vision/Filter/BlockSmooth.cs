/*
 * Smoothing block whose radius and two sigma values each come from an optional input port when
 * connected, otherwise from stored fields. Execute hands the method, radius and sigmas to Smooth,
 * which writes into the output port's existing image, and Write and Read persist the stored fields
 * and the method name.
 */
using System;
using System.Text;
using MitaBex.Sim.Core;

namespace MitaBex.Sim.Vision.Filter
{
    public class BlockSmooth : BlockImageFilterBase
    {
        protected InputPort Rad { get; set; } = null;
        protected InputPort Sig1 { get; set; } = null;
        protected InputPort Sig2 { get; set; } = null;

        public BlockSmooth()
        {
            Text = "Smooth";
            AddInput("r", DataType.Int, false);
            AddInput("s1", DataType.Number, false);
            AddInput("s2", DataType.Number, false);

            // Index 0 is the base class's image input, so r, s1 and s2 occupy indices 1 to 3 in
            // the order added.
            Rad = Inputs[1];
            Sig1 = Inputs[2];
            Sig2 = Inputs[3];
            this.CalcGeometry(false, false);
        }

        public MV.SmoothMethod Method { get; set; } = MV.SmoothMethod.Gaussian;

        private int rad = 1;
        public int Radius
        {
            get => (Rad.IsConnected) ? (int)Rad.Input.Data.IntValue : rad;
            set
            {
                rad = value;
            }
        }

        private double sigma1 = 0;
        public double Sigma1 {
            // The sigma default of 0 is used whenever s1 or s2 is not connected and nothing else
            // was set.
            get => Sig1.IsConnected ? Sig1.Input.Data.FloatValue : sigma1;
            set
            {
                sigma1 = value;
            }
        }
        private double sigma2 = 0;
        public double Sigma2 {
            get => Sig2.IsConnected ? Sig2.Input.Data.FloatValue : sigma2;
            set
            {
                sigma2 = value;
            }
        }

        public override void Execute()
        {
            if (!Ready) return;
            Tic();
            In.Data.Image.Smooth(Out.Data.Image,Method,Radius, Sigma1, Sigma2);
            Toc();
            Out.NotifyAll();
        }

        public override void Write(Json node)
        {
            base.Write(node);
            node["Method"] = Method.ToString();
            // The stored fields are written, never the values read from connected ports.
            node["Radius"] = rad;
            node["Sigma1"] = sigma1;
            node["Sigma2"] = sigma2;
        }

        public override void Read(Json node)
        {
            base.Read(node);
            rad = node["Radius"].GetInt32(1);
            sigma1 = node["Sigma1"].GetDouble(0);
            sigma2 = node["Sigma2"].GetDouble(0);   
            // A missing Method entry falls back to Gaussian.
            Method = (MV.SmoothMethod) Enum.Parse(typeof(MV.SmoothMethod), node["Method"].GetString(MV.SmoothMethod.Gaussian.ToString()));
        }
    }
}
