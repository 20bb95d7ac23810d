using System.Drawing;

namespace MitaBex.Math
{
    /// <summary>
    /// An integer width and height.
    /// </summary>
    public struct Size2i
    {
        public int Width { get; set; }
        public int Height { get; set; }

        public Size2i(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public static explicit operator Size2i(Size s) => new Size2i(s.Width, s.Height);

        public override string ToString() => NumberText.Join(Width, Height);
    }

    /// <summary>
    /// An integer rectangle: X and Y are the top-left corner. Json: [x, y, width, height].
    /// </summary>
    public struct Rect2i : IJsonSerializable
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public Rect2i(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Area => Width * Height;

        /// <summary>
        /// True for a pixel inside [X, X+Width) x [Y, Y+Height).
        /// </summary>
        public bool Contains(int x, int y) => x >= X && x < X + Width && y >= Y && y < Y + Height;

        public static explicit operator Rect2i(RectangleF r) => new Rect2i((int)r.X, (int)r.Y, (int)r.Width, (int)r.Height);
        public static explicit operator Rectangle(Rect2i r) => new Rectangle(r.X, r.Y, r.Width, r.Height);

        public void Read(Json node)
        {
            X = (int)node[0];
            Y = (int)node[1];
            Width = (int)node[2];
            Height = (int)node[3];
        }

        public void Write(Json node)
        {
            node[0] = X;
            node[1] = Y;
            node[2] = Width;
            node[3] = Height;
        }

        public override string ToString() => NumberText.Join(X, Y, Width, Height);
    }

    /// <summary>
    /// A rectangle in single precision: X and Y are the corner with the smaller coordinates.
    /// Json: [x, y, width, height].
    /// </summary>
    public struct Rect2f : IJsonSerializable
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        public Rect2f(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// True for a point inside the rectangle, edges included.
        /// </summary>
        public bool Contains(Point2f p) => p.X >= X && p.X <= X + Width && p.Y >= Y && p.Y <= Y + Height;

        public static explicit operator Rect2f(RectangleF r) => new Rect2f(r.X, r.Y, r.Width, r.Height);
        public static explicit operator RectangleF(Rect2f r) => new RectangleF(r.X, r.Y, r.Width, r.Height);

        public void Read(Json node)
        {
            X = (float)node[0];
            Y = (float)node[1];
            Width = (float)node[2];
            Height = (float)node[3];
        }

        public void Write(Json node)
        {
            node[0] = X;
            node[1] = Y;
            node[2] = Width;
            node[3] = Height;
        }

        public override string ToString() => NumberText.Join(X, Y, Width, Height);
    }

    /// <summary>
    /// A circle in the plane.
    /// </summary>
    public class Circle
    {
        public Point2f Center { get; set; }
        public float Radius { get; set; }

        public Circle(Point2f center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        public override string ToString() => "Center" + Center + ", Radius " + NumberText.Format(Radius);
    }
}
