// Stand-in for SharpGL's OpenGL object (SharpGL is not served here and needs native OpenGL). It draws nothing. It
// keeps what a caller can read back: the projection and modelview matrix stacks as the calls build them, display
// lists, and the number of vertices drawn in the last frame. Only the calls this code makes exist.
using System;
using System.Collections.Generic;
using SharpGL.Enumerations;

namespace SharpGL
{
    public class OpenGL
    {
        public const uint GL_TRUE = 1;
        public const uint GL_POINTS = 0x0000;
        public const uint GL_LINES = 0x0001;
        public const uint GL_TRIANGLES = 0x0004;
        public const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
        public const uint GL_COLOR_BUFFER_BIT = 0x00004000;
        public const uint GL_SRC_ALPHA = 0x0302;
        public const uint GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const uint GL_FRONT_AND_BACK = 0x0408;
        public const uint GL_LINE_SMOOTH = 0x0B20;
        public const uint GL_LIGHTING = 0x0B50;
        public const uint GL_COLOR_MATERIAL = 0x0B57;
        public const uint GL_DEPTH_TEST = 0x0B71;
        public const uint GL_MODELVIEW_MATRIX = 0x0BA6;
        public const uint GL_PROJECTION_MATRIX = 0x0BA7;
        public const uint GL_BLEND = 0x0BE2;
        public const uint GL_AMBIENT = 0x1200;
        public const uint GL_DIFFUSE = 0x1201;
        public const uint GL_SPECULAR = 0x1202;
        public const uint GL_POSITION = 0x1203;
        public const uint GL_LINE = 0x1B01;
        public const uint GL_FILL = 0x1B02;
        public const uint GL_LIGHT0 = 0x4000;
        public const uint GL_LIGHT1 = 0x4001;
        public const uint GL_LIGHT2 = 0x4002;
        public const uint GL_FUNC_ADD = 0x8006;

        private const uint GL_COMPILE = 0x1300;

        /// <summary>
        /// Column-major 4x4 matrices, as OpenGL keeps them; the top of each stack is the current matrix.
        /// </summary>
        private readonly Stack<double[]> modelview = new Stack<double[]>(new[] { Identity() });
        private readonly Stack<double[]> projection = new Stack<double[]>(new[] { Identity() });
        private Stack<double[]> current;

        /// <summary>
        /// Vertex counts of the display lists that were recorded; the list being recorded and its mode.
        /// </summary>
        private readonly Dictionary<uint, int> lists = new Dictionary<uint, int>();
        private uint nextList = 1;
        private uint recording;
        private bool recordingExecutes;
        private int frameVertices;

        public OpenGL()
        {
            current = modelview;
        }

        /// <summary>
        /// Vertices drawn in the last finished frame, replayed display lists included.
        /// </summary>
        public int VertexCount { get; private set; }

        internal void BeginFrame() => frameVertices = 0;

        internal void EndFrame() => VertexCount = frameVertices;

        private static double[] Identity() => new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

        /// <summary>
        /// Current = current * m, both column-major.
        /// </summary>
        private void Multiply(double[] m)
        {
            var a = current.Pop();
            var r = new double[16];
            for (int c = 0; c < 4; c++)
                for (int row = 0; row < 4; row++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++) sum += a[k * 4 + row] * m[c * 4 + k];
                    r[c * 4 + row] = sum;
                }
            current.Push(r);
        }

        private void CountVertices(int n)
        {
            if (recording != 0) lists[recording] += n;
            if (recording == 0 || recordingExecutes) frameVertices += n;
        }

        #region Matrices and viewport
        public void MatrixMode(MatrixMode mode) => current = mode == Enumerations.MatrixMode.Projection ? projection : modelview;

        public void LoadIdentity()
        {
            current.Pop();
            current.Push(Identity());
        }

        public void PushMatrix() => current.Push((double[])current.Peek().Clone());

        /// <summary>
        /// Popping the last matrix is a stack underflow, which OpenGL ignores.
        /// </summary>
        public void PopMatrix()
        {
            if (current.Count > 1) current.Pop();
        }

        public void MultMatrix(double[] m) => Multiply(m);

        public void Translate(double x, double y, double z) => Multiply(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, x, y, z, 1 });

        public void Scale(double x, double y, double z) => Multiply(new double[] { x, 0, 0, 0, 0, y, 0, 0, 0, 0, z, 0, 0, 0, 0, 1 });

        public void Ortho(double left, double right, double bottom, double top, double zNear, double zFar)
        {
            Multiply(new double[]
            {
                2 / (right - left), 0, 0, 0,
                0, 2 / (top - bottom), 0, 0,
                0, 0, -2 / (zFar - zNear), 0,
                -(right + left) / (right - left), -(top + bottom) / (top - bottom), -(zFar + zNear) / (zFar - zNear), 1,
            });
        }

        public void Perspective(double fovy, double aspect, double zNear, double zFar)
        {
            double f = 1 / Math.Tan(fovy * Math.PI / 360);
            Multiply(new double[]
            {
                f / aspect, 0, 0, 0,
                0, f, 0, 0,
                0, 0, (zFar + zNear) / (zNear - zFar), -1,
                0, 0, 2 * zFar * zNear / (zNear - zFar), 0,
            });
        }

        public void LookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz, double upx, double upy, double upz)
        {
            double fx = centerx - eyex, fy = centery - eyey, fz = centerz - eyez;
            double fl = Math.Sqrt(fx * fx + fy * fy + fz * fz);
            fx /= fl; fy /= fl; fz /= fl;
            // s = f x up, normalised; u = s x f
            double sx = fy * upz - fz * upy, sy = fz * upx - fx * upz, sz = fx * upy - fy * upx;
            double sl = Math.Sqrt(sx * sx + sy * sy + sz * sz);
            sx /= sl; sy /= sl; sz /= sl;
            double ux = sy * fz - sz * fy, uy = sz * fx - sx * fz, uz = sx * fy - sy * fx;
            Multiply(new double[] { sx, ux, -fx, 0, sy, uy, -fy, 0, sz, uz, -fz, 0, 0, 0, 0, 1 });
            Translate(-eyex, -eyey, -eyez);
        }

        /// <summary>
        /// This stub ignores the viewport, unlike OpenGL, where glViewport sets how normalised
        /// device coordinates map to window pixels.
        /// </summary>
        public void Viewport(int x, int y, int width, int height) { }

        /// <summary>
        /// Reads back the modelview or projection matrix (column-major).
        /// </summary>
        public void GetFloat(uint pname, float[] parameters)
        {
            // Any pname other than GL_PROJECTION_MATRIX reads the modelview matrix here, unlike
            // glGetFloatv, which returns the state that pname names.
            var m = (pname == GL_PROJECTION_MATRIX ? projection : modelview).Peek();
            for (int i = 0; i < 16; i++) parameters[i] = (float)m[i];
        }
        #endregion

        #region Display lists
        public uint GenLists(int range)
        {
            // A range of 0 still returns a fresh nonzero name here, unlike glGenLists, which
            // returns 0 and creates nothing.
            uint first = nextList;
            nextList += (uint)range;
            return first;
        }

        /// <summary>
        /// Matrix calls made while a list records change the current matrix at once here, even in
        /// GL_COMPILE mode, and CallList replays only the vertex count; OpenGL stores such calls in
        /// the list and runs them on glCallList.
        /// </summary>
        public void NewList(uint list, uint mode)
        {
            recording = list;
            recordingExecutes = mode != GL_COMPILE;
            lists[list] = 0;
        }

        public void EndList() => recording = 0;

        /// <summary>
        /// A name from GenLists counts as a list only after NewList here, whereas glGenLists
        /// already creates empty display lists, so glIsList gives GL_TRUE for them.
        /// </summary>
        public byte IsList(uint list) => (byte)(lists.ContainsKey(list) ? GL_TRUE : 0);

        public void CallList(uint list)
        {
            if (lists.TryGetValue(list, out int n)) CountVertices(n);
        }

        public void DeleteLists(uint list, int range)
        {
            for (uint i = 0; i < range; i++) lists.Remove(list + i);
        }
        #endregion

        #region Drawing (counted, not drawn)
        public void Begin(uint mode) { }

        public void Begin(BeginMode mode) { }

        public void End() { }

        public void Vertex(double x, double y) => CountVertices(1);

        public void Vertex(double x, double y, double z) => CountVertices(1);

        /// <summary>
        /// A rectangle is a polygon of four vertices.
        /// </summary>
        public void Rect(double x1, double y1, double x2, double y2) => CountVertices(4);

        public void Normal(double nx, double ny, double nz) { }

        public void Color(double red, double green, double blue) { }

        public void Color(double red, double green, double blue, double alpha) { }

        /// <summary>
        /// Gives a null handle here, unlike gluNewQuadric, which returns a new quadric object and
        /// gives null only when it cannot allocate one.
        /// </summary>
        public IntPtr NewQuadric() => IntPtr.Zero;

        public void Sphere(IntPtr qobj, double radius, int slices, int stacks) { }

        public void DrawText(int x, int y, float r, float g, float b, string faceName, float fontSize, string text) { }
        #endregion

        #region State (accepted, without effect here)
        public void ClearColor(float red, float green, float blue, float alpha) { }

        public void Clear(uint mask) { }

        public void Enable(uint cap) { }

        public void Disable(uint cap) { }

        public void BlendFunc(uint sfactor, uint dfactor) { }

        public void BlendEquation(uint mode) { }

        public void Light(uint light, uint pname, float[] parameters) { }

        public void PointSize(float size) { }

        public void LineWidth(float width) { }

        public void PolygonMode(uint face, uint mode) { }

        public void PolygonMode(FaceMode face, Enumerations.PolygonMode mode) { }

        public void Flush() { }
        #endregion
    }
}
