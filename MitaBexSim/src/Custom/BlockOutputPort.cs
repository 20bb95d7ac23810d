/*
 * Passes data out of a diagram: the block's one required input is forwarded to an external output
 * port bound by SetOutput. Binding copies the block's text to that port and applies the block's
 * data type to both the input and the bound port. Once the block is Ready, Execute forwards In's
 * data to every input wired to the bound port. The data type is saved and restored by enum name.
 */
using MitaBex.Sim.Core;
using System.Drawing.Drawing2D;

namespace MitaBex.Sim.Custom
{
    public class BlockOutputPort : Block
    {
        public BlockOutputPort()
        {
            Resizable = true;
            Bound = new System.Drawing.RectangleF(0, 0, 40, 25);
            AddInput("in", DataType.Any, true);
            Text = "out";

            In = Inputs[0];

            ShowPortText = false;
            ShowLabel = false;
            ShowText = true;

            CalcGeometry(false, false);
        }

        public InputPort In { get; protected set; }
        public OutputPort Out { get; protected set; }

        DataType dtype = DataType.Any;
        public DataType DataType
        {
            get => dtype;
            set
            {
                dtype = value;
                In.SetDataType(dtype);
            }
        }

        public void SetOutput(OutputPort output)
        {
            Out = output;
            Out.Text = Text;
            In.SetDataType(DataType);
            Out.SetDataType(DataType);
        }

        public override void Execute()
        {
            // This is checked before Ready, so an unbound block reports an error even when its
            // input has no data yet.
            if (Out == null)
            {
                SetStatusError("Invalid port");
                return;
            }

            if (!Ready)
                return;

            // Each input attached to the bound port gets In's data, and all of them are then
            // notified together.
            foreach (InputPort i in Out.Outputs)
            {
                i.Data = In.Data;
            }
            Out.NotifyAll();
            SetStatusOK();
        }

        protected override void CalcBodyGeometry()
        {
            m_paths.Clear();

            GraphicsPath p1 = new GraphicsPath();
            // Pointed on the left: at 40 by 25 the corners are (0,12.5), (10,0), (40,0), (40,25)
            // and (10,25).
            p1.AddPolygon(new System.Drawing.PointF[] {
                new System.Drawing.PointF(Bound.Left, Bound.Top+Bound.Height/2),
                new System.Drawing.PointF(Bound.Left+Bound.Width/4, Bound.Top),
                new System.Drawing.PointF(Bound.Right, Bound.Top),
                new System.Drawing.PointF(Bound.Right, Bound.Bottom),
                new System.Drawing.PointF(Bound.Left+Bound.Width/4, Bound.Bottom)
            });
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
            // Unknown names make Enum.Parse throw; Any is the fallback passed to GetString.
            DataType = (DataType)System.Enum.Parse(typeof(DataType), node["DataType"].GetString(DataType.Any.ToString()));
        }
    }
}
