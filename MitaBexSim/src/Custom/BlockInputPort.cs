/*
 * Passes data from an external input port into a diagram through this block's single output.
 * SetInput binds that port and copies the block's text and data type onto it. The DataType setter
 * keeps the output's type in step. Execute waits until the bound port is connected and has
 * received data, then hands that data to every input wired to the output. Write and Read save and
 * restore the data type by its enum name.
 */
using MitaBex.Sim.Core;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Custom
{
    public class BlockInputPort : Block
    {
        public BlockInputPort()
        {
            Resizable = true;
            Bound = new System.Drawing.RectangleF(0, 0, 40, 25);
            AddOutput("out", DataType.Any);
            Out = Outputs[0];
            Text = "in";

            ShowPortText = false;
            ShowLabel = false;
            ShowText = true;

            CalcGeometry(false, false);
        }

        public OutputPort Out { get; protected set; }
        public InputPort In { get; protected set; }

        DataType dtype = DataType.Any;
        public DataType DataType
        {
            get => dtype;
            set
            {
                dtype = value;
                // Out is assigned in the constructor, so it exists before any set, including the
                // one made by Read.
                Out.SetDataType(dtype);
            }
        }

        /// <summary>
        /// Until this is called, In is null and Execute only reports an invalid port.
        /// </summary>
        public void SetInput(InputPort input)
        {
            In = input;
            In.Text = Text;
            In.SetDataType(DataType);
            Out.SetDataType(DataType);
        }

        public override void Execute()
        {
            Tic();

            if (In == null)
            {
                SetStatusError("Invalid port");
                return;
            }

            if (!In.IsConnected)
                return;

            if (!In.DataReceived)
                return;

            // Each downstream input gets the bound port's data before the single NotifyAll call.
            foreach (InputPort i in Out.Outputs)
            {
                i.Data = In.Data;
            }             
            Out.NotifyAll();
            SetStatusOK();

            Toc();
        }

        protected override void CalcBodyGeometry()
        {
            m_paths.Clear();

            GraphicsPath p1 = new GraphicsPath();
            // A right-pointing arrow: at the default 40 by 25 size the corners are (0,0), (30,0),
            // (40,12.5), (30,25) and (0,25).
            p1.AddPolygon(new System.Drawing.PointF[] {
                new System.Drawing.PointF(Bound.Left, Bound.Top),
                new System.Drawing.PointF(Bound.Right- Bound.Width/4, Bound.Top),
                new System.Drawing.PointF(Bound.Right, Bound.Top+Bound.Height/2),
                new System.Drawing.PointF(Bound.Right- Bound.Width/4, Bound.Bottom),
                new System.Drawing.PointF(Bound.Left, Bound.Bottom)
            } );
            m_paths.Add(p1);
        }

        public override void Write(Json node)
        {
            base.Write(node);
            node["DataType"] = DataType.ToString();
        }

        public override void Read(Json node)
        {
            base.Read(node);
            // Enum.Parse throws on a name that is not a DataType member; Any is the fallback
            // passed to GetString.
            DataType = (DataType)System.Enum.Parse(typeof(DataType), node["DataType"].GetString(DataType.Any.ToString()));
        }
    }
}
