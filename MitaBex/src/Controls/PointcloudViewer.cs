/*
 * Wraps a SharpGL control to show point clouds, triangle meshes and overlay shapes in 3D, with
 * mouse rotation, panning and zoom. Callers fill the public lists (Items, SphereROIs, Lines,
 * Points, Texts and their 2D forms) through the Add methods. The draw handler records point
 * clouds, sphere ROIs and meshes into one OpenGL display list on the first draw after a reset and
 * replays that list on later frames. Lines, points and texts are drawn fresh every frame. Any
 * change to what goes into the list must be followed by ResetDisplayList (Render does this), or
 * the old list keeps being replayed. ArcBall turns drags into a rotation matrix, and view settings
 * are read from the registry in the constructor and written back by SaveSettingToRegistry.
 */
namespace MitaBex.Controls
{
    using MitaBex;
    using MitaBex.Math;
    using MitaBex.MV;
    using MitaBex.Utils;
    using SharpGL;
    using SharpGL.Enumerations;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using Image = MitaBex.MV.Image;
    using FormProperty = MitaBex.Dialogs.FormObjectProperty;
    using Utils = MitaBex.Math.Utils;

    /// <summary>
    /// 3D Viewer. using SharpGL.
    /// </summary>
    public class PointcloudViewer
    {
        /// <summary>
        /// Tracks which mouse gesture is in progress between MouseDown and MouseUp. Only one
        /// gesture runs at a time, because MouseDown ignores a new button while another action is
        /// active.
        /// </summary>
        enum MouseAction
        {
            None,
            Rotate,
            Pan,
        }

        /// <summary>
        /// Registry key names.
        /// </summary>
        internal enum RegEnum
        {
            /// <summary>
            /// Members name the values stored under RegKey. The constructor and
            /// SaveSettingToRegistry use them as the keys for the view settings.
            /// </summary>
            EnableLightning,
            FontName,
            FontSize,
            BackgroundColor,
            PointSize,
            ZoomFactor,
            Matrix,
            Light0,
            Light1,
            Light2,
            Material,
            WireFrame,
            LineWidth,
        }

        /// <summary>
        /// OpenGL 가시평면 객체.
        /// </summary>
        OpenGLControl m_glView;

        /// <summary>
        /// 디스플레이 모드.
        /// </summary>
        public class DisplayList
        {
            /// <summary>
            /// 주어진 모드의 디스플레이 리스트 식별자 반환.
            /// </summary>
            public virtual void Generate(OpenGL gl)
            {
                // Reserves one display-list name from OpenGL. Nothing is recorded until New is
                // called, and the name is kept until Delete.
                list = gl.GenLists(1);
            }

            /// <summary>
            /// 디스플레이 리스트 생성 시작. 모드는 Compile또는 CompileAndExecute만 가능.
            /// </summary>
            /// <param name="gl"></param>
            /// <param name="mode"></param>
            public virtual void New(OpenGL gl, DisplayListMode mode)
            {
                // Starts recording into the reserved list. With CompileAndExecute the commands are
                // also drawn as they are recorded, so the first frame after a reset still shows
                // the scene. Must be paired with End.
                gl.NewList(list, (uint)mode);
            }

            /// <summary>
            /// 디스플레이 리스트 생성 종료.
            /// </summary>
            /// <param name="gl"></param>
            public virtual void End(OpenGL gl)
            {
                // Closes the recording begun by New; the GL calls made between the two are what
                // Call later replays.
                gl.EndList();
            }

            /// <summary>
            /// 디스플레이 리스트 유효성 체크.
            /// </summary>
            /// <param name="gl"></param>
            /// <returns></returns>
            public virtual bool IsList(OpenGL gl)
            {
                // Asks OpenGL whether the stored name currently refers to a list; glIsList reports
                // GL_TRUE only for names in use.
                if (gl.IsList(list) == (byte)OpenGL.GL_TRUE)
                    return true;

                return false;
            }
            /// <summary>
            /// Static form of the check for a given DisplayList object; it reads that object's
            /// protected list name directly.
            /// </summary>
            public static bool IsList(OpenGL gl, DisplayList displayList)
            {
                if (gl.IsList(displayList.list) == (byte)OpenGL.GL_TRUE)
                    return true;

                return false;
            }

            /// <summary>
            /// 디스플레이 리스트 호출.
            /// </summary>
            /// <param name="gl"></param>
            public virtual void Call(OpenGL gl)
            {
                // Replays the recorded commands. Transforms set before this call, such as the
                // arcball rotation, apply to the replayed geometry.
                gl.CallList(list);
            }

            /// <summary>
            /// 디스플레이 리스트 할당 해제.
            /// </summary>
            /// <param name="gl"></param>
            public virtual void Delete(OpenGL gl)
            {
                // Frees the list and zeroes the name. The draw handler treats List == 0 as "not
                // built", so this forces a rebuild on the next draw.
                gl.DeleteLists(list, 1);
                list = 0;
            }

            public enum DisplayListMode
            {
                /// <summary>
                /// These values equal OpenGL's GL_COMPILE and GL_COMPILE_AND_EXECUTE constants, so
                /// the cast in New passes them straight to glNewList.
                /// </summary>
                Compile = 0x1300,
                CompileAndExecute = 0x1301
            }
            /// <summary>
            /// Zero means no list has been generated yet, or the list was deleted.
            /// </summary>
            public uint List => list;
            protected uint list;
        }

        /// <summary>
        /// 디스플레이 리스트.
        /// </summary>
        private DisplayList m_displayList = new DisplayList();
        /// <summary>
        /// Deleted by ResetGeometryDisplayList; the draw handler records only into m_displayList.
        /// </summary>
        private DisplayList m_geometryDisplayList = new DisplayList();

        /// <summary>
        /// Built by SetupContextMenu and attached to the GL control.
        /// </summary>
        private ContextMenuStrip m_contextMenu = new ContextMenuStrip();
        /// <summary>
        /// Holds the current view rotation. It is applied at the start of each draw and persisted
        /// as the Matrix setting.
        /// </summary>
        private ArcBall m_arcball = new ArcBall();
        /// <summary>
        /// Last cursor position in control pixels, updated on every mouse move. Panning uses it,
        /// and the debug overlay shows it.
        /// </summary>
        private Point2f m_mousepos;

        /// <summary>
        /// Maps mouse positions onto a virtual unit sphere over the control and turns a drag
        /// between two sphere points into a rotation. Click records the start point and the
        /// rotation so far. Each Drag then rebuilds Transform from that saved rotation, so small
        /// drag steps do not pile up error. SetBound must be called with the control size before
        /// positions are mapped.
        /// </summary>
        public class ArcBall
        {
            private float width, height;
            /// <summary>
            /// Half the control's diagonal, so every pixel inside the control lies within the unit
            /// circle after mapping.
            /// </summary>
            private float radius;
            private Point2f center;
            /// <summary>
            /// va is the sphere point at Click; vb is the current drag point.
            /// </summary>
            private Vector3d va = new Vector3d(), vb = new Vector3d();
            /// <summary>
            /// Rotation saved at the last Click; Drag composes each new rotation onto it.
            /// </summary>
            private Matrix44d lastRot = new Matrix44d();

            public Matrix44d Transform { get; set; } = new Matrix44d();

            /// <summary>
            /// Fraction of the sphere angle that is applied: 0.5 turns the view half the angle
            /// between the two sphere points.
            /// </summary>
            private double sensitivity = 0.5;

            public ArcBall()
            {
                // Both matrices start as identity, so the view starts unrotated.
                Transform.SetIdentity();
                lastRot.SetIdentity();
            }

            public void Drag(float x, float y) => Drag(new Point2f(x, y));

            public void Drag(int x, int y) => Drag(new Point2f(x, y));

            public void Click(float x, float y) => Click(new Point2f(x, y));

            public void Click(int x, int y) => Click(new Point2f(x, y));

            public void Drag(Point2f pos)
            {
                vb = MapToSphere(pos);

                // The cross product gives the rotation axis. Nearly parallel points (length under
                // 0.001) skip the update, which avoids a degenerate axis when the mouse has barely
                // moved.
                Vector3d cross = va.Cross(vb);
                if (cross.Length < 0.001)
                    return;

                // va and vb are unit vectors, so their dot product is the cosine of the angle
                // between them. Example: va (0,0,1) and vb (0.8,0,0.6) give dot 0.6 and acos ≈
                // 53.1°. Times 0.5 that is ≈ 26.6° about the axis va×vb = (0,0.8,0).
                double angle = System.Math.Acos(va.Dot(vb)) * sensitivity;
                // Builds a pure rotation with zero translation.
                Transform = Utils.CreateTransform(Utils.Rot3(cross, angle), new Matrix31d(0, 0, 0));
                // The drag rotation is multiplied on the left of the rotation saved at Click, so a
                // new drag continues from the current view instead of restarting.
                Transform = Transform * lastRot;

                return;
            }

            public void Click(Point2f pos)
            {
                // Both endpoints start at the click point, so a Drag at the same position gives a
                // zero cross product and changes nothing.
                va = MapToSphere(pos);
                vb = va;
                lastRot = Transform;
            }

            /// <summary>
            /// Called at construction and on every resize so the sphere stays centered on the
            /// control. Example 800×600: center (400,300), radius sqrt(640000+360000)/2 = 500.
            /// </summary>
            public void SetBound(float w, float h)
            {
                width = w;
                height = h;
                center.X = w / 2;
                center.Y = h / 2;
                radius = (float)System.Math.Sqrt(w * w + h * h) / 2;
            }

            private Vector3d MapToSphere(Point2f pos)
            {
                // Normalizes by the radius. With the 800×600 bounds, a click at (800,300) maps to
                // (0.8,0).
                Point2f _pos = (pos - center) / radius;
                // Y is negated because screen y grows downward while the sphere's y points up.
                Vector2f tmp = new Vector2f(_pos.X, -_pos.Y);
                // Points farther from the center than the corners are pushed onto the sphere's rim
                // at z = 0.
                if (tmp.Length > 1)
                {
                    return new Vector3d(tmp[0], tmp[1], 0.0) / tmp.Length;
                }
                else
                {
                    // Inside the circle, z is lifted onto the unit sphere: (0.8,0) gives z =
                    // sqrt(1−0.64) = 0.6.
                    return new Vector3d(tmp[0], tmp[1], System.Math.Sqrt(1 - tmp.Length * tmp.Length));
                }
            }

            public void TransformMatrix(OpenGL gl)
            {
                double[] glMatrix = new double[16];
                // Transposed before the flat copy so the 16 values arrive in the column-major
                // order glMultMatrix reads. The draw handler transposes the read-back GL matrices
                // the same way.
                Matrix44d q = Matrix44d.op_Implicit(Transform.Transpose());
                for (int i = 0; i < 16; ++i)
                    glMatrix[i] = q[i];
                // Multiplies onto the current modelview, so the caller must load the identity
                // first, as the draw handler does.
                gl.MultMatrix(glMatrix);
            }

            public Vector3d GetRPY()
            {
                // Converts the rotation part to XYZ Euler angles, then from radians to degrees for
                // the debug overlay.
                return Vector3d.op_Implicit(Utils.EuleurXYZ(Matrix33d.op_Implicit(Transform.R3)) * 180 / System.Math.PI);
            }
        }

        /// <summary>
        /// 3d 포인트클라우드 구조.
        /// </summary>
        [Browsable(false)]
        public List<GraphicItem> Items { get; set; } = new List<GraphicItem>();

        /// <summary>
        /// One point cloud or mesh with its draw color, point stride and visibility. Color applies
        /// to every vertex unless the cloud has its own colors and ShowTexture is on. Step thins
        /// only items without faces, and Visible is checked only when the display list is rebuilt.
        /// </summary>
        public class GraphicItem
        {
            public System.Drawing.Color Color { get; set; } = System.Drawing.Color.White;
            /// <summary>
            /// Stride over points; the draw handler turns 0 into 1 and caps values at 100.
            /// </summary>
            public int Step { get; set; } = 1;
            public bool Visible { get; set; } = true;

            public GraphicItem(Pointcloud obj, System.Drawing.Color color, int step = 1)
            {
                GObject = obj;
                Color = color;
                Step = step;
            }

            public Pointcloud GObject { get; set; }
        }

        /// <summary>
        /// 실린더.
        /// </summary>
        public class Cylinder
        {
            public System.Drawing.Color Color { get; set; } = System.Drawing.Color.Red;
            public float Radius { get; set; } = 1;
            public Point3f P1 { get; set; } = new Point3f(0, 0, -0.5f);
            public Point3f P2 { get; set; } = new Point3f(0, 0, 0.5f);

            public Cylinder(Point3f p1, Point3f p2, float radius, System.Drawing.Color color)
            {
                P1 = p1;
                P2 = p2;
                Radius = radius;
                Color = color;
            }

            /// <summary>
            /// Same as the point form, with the Vector3d ends converted to float points.
            /// </summary>
            public Cylinder(Vector3d p1, Vector3d p2, float radius, System.Drawing.Color color)
            {
                P1 = Utils.ToPoint3f(p1);
                P2 = Utils.ToPoint3f(p2);
                Radius = radius;
                Color = color;
            }

            /// <summary>
            /// Midpoint of the two ends.
            /// </summary>
            public Point3f Position => (P1 + P2) / 2;
        }

        /// <summary>
        /// Sphere ROI 정보.
        /// </summary>
        public class SphereROI
        {
            /// <summary>
            /// Only the RGB channels of Color are used when drawing; the transparency comes from
            /// the viewer's SphereROIOpacity.
            /// </summary>
            public float Radius { get; set; } = 1;
            public System.Drawing.Color Color { get; set; } = System.Drawing.Color.Magenta;

            public SphereROI(Point3f pos, float radius, System.Drawing.Color color)
            {
                Position = pos;
                Radius = radius;
                Color = color;
            }

            public SphereROI(Vector3d pos, float radius, System.Drawing.Color color)
            {
                // Components are narrowed from double to float.
                Position = new Point3f((float)pos[0], (float)pos[1], (float)pos[2]);
                Radius = radius;
                Color = color;
            }

            public Point3f Position { get; set; }
        }

        /// <summary>
        /// 라인 정보
        /// </summary>
        public class LineEntity
        {
            /// <summary>
            /// Lines are drawn every frame outside the display list, so adding one needs no list
            /// reset.
            /// </summary>
            public Point3f P1 { get; set; }
            public Point3f P2 { get; set; }

            public System.Drawing.Color Color { get; set; } = System.Drawing.Color.White;
        }

        /// <summary>
        /// 텍스트 정보
        /// </summary>
        public class TextEntity
        {
            /// <summary>
            /// Projected to pixels each frame through MvpMatrix, so the label follows rotation and
            /// zoom.
            /// </summary>
            public Point3f Position { get; set; }
            public bool DropShadow { get; set; }
            public string Text { get; set; } = "";

            public System.Drawing.Color Color { get; set; } = System.Drawing.Color.White;
        }

        /// <summary>
        /// 포인트 정보
        /// </summary>
        public class PointEntity
        {
            /// <summary>
            /// Drawn every frame at a fixed size of 5 pixels.
            /// </summary>
            public Point3f Position { get; set; }
            public System.Drawing.Color Color { get; set; } = System.Drawing.Color.White;
        }
        /// <summary>
        /// 포인트 정보
        /// </summary>
        public class Point2DEntity
        {
            public Point2f Position { get; set; }
            public System.Drawing.Color Color { get; set; } = System.Drawing.Color.White;
        }
        public class Line2DEntity
        {
            public Point2f P1 { get; set; }
            public Point2f P2 { get; set; }

            public System.Drawing.Color Color { get; set; } = System.Drawing.Color.White;
        }
        /// <summary>
        /// 텍스트 정보
        /// </summary>
        public class Text2DEntity
        {
            /// <summary>
            /// Position is in control pixels and is drawn as given, without projection.
            /// </summary>
            public Point2f Position { get; set; }
            public bool DropShadow { get; set; }
            public string Text { get; set; } = "";

            public System.Drawing.Color Color { get; set; } = System.Drawing.Color.White;
        }

        /// <summary>
        /// Sphere ROI.
        /// </summary>
        [Browsable(false)]
        public List<SphereROI> SphereROIs { get; set; } = new List<SphereROI>();

        /// <summary>
        /// 엔티티 리스트.
        /// </summary>
        [Browsable(false)]
        public List<LineEntity> Lines { get; set; } = new List<LineEntity>();

        /// <summary>
        /// 2d 라인 리스트.
        /// </summary>
        [Browsable(false)]
        public List<Line2DEntity> Line2Ds { get; set; } = new List<Line2DEntity>();

        /// <summary>
        /// 엔티티 리스트.
        /// </summary>
        [Browsable(false)]
        public List<PointEntity> Points { get; set; } = new List<PointEntity>();

        /// <summary>
        /// 엔티티 리스트.
        /// </summary>
        [Browsable(false)]
        public List<Point2DEntity> Point2Ds { get; set; } = new List<Point2DEntity>();

        /// <summary>
        /// 엔티티 리스트.
        /// </summary>
        [Browsable(false)]
        public List<TextEntity> Texts { get; set; } = new List<TextEntity>();

        /// <summary>
        /// 엔티티 리스트.
        /// </summary>
        [Browsable(false)]
        public List<Text2DEntity> Text2Ds { get; set; } = new List<Text2DEntity>();

        /// <summary>
        /// Rewritten on each draw from the GL projection and modelview matrices. Panning inverts
        /// it, and 3D text uses it to find pixel positions.
        /// </summary>
        [Category("Abeo"), ReadOnly(true)]
        public Matrix44f MvpMatrix { get; set; } = new Matrix44f();

        /// <summary>
        /// 줌 스케일
        /// </summary>
        [Category("Abeo")]
        public float ZoomFactor { get; set; } = 1.0f;

        /// <summary>
        /// This point is moved to the origin of the view before drawing. AutoCenter recomputes it
        /// in Add and Render, and middle-button panning shifts it.
        /// </summary>
        [Category("Abeo")]
        /// <summary>
        /// 보상점.
        /// </summary>
        public Point3f Center { get; set; } = new Point3f(0.0f, 0.0f, 0.0f);

        /// <summary>
        /// SphereROI의 투명도.
        /// </summary>
        [Category("Abeo")]
        public int SphereROIOpacity { get; set; } = 160;

        /// <summary>
        /// 텍스쳐 데이터 표시 옵션.
        /// </summary>
        [Category("Abeo")]
        public bool ShowTexture { get; set; } = true;

        /// <summary>
        /// 포인트클라우드의 중심을 자동으로 전시.
        /// </summary>
        [Category("Abeo")]
        public bool AutoCenter { get; set; } = true;

        /// <summary>
        /// Pixel size of cloud points; Alt+wheel changes it within 1..16.
        /// </summary>
        [Category("Abeo")]
        public float PointSize { get; set; } = 1;

        /// <summary>
        /// 광원 사용 여부.
        /// </summary>
        [Category("Abeo")]
        public bool EnableLightning { get; set; } = true;

        /// <summary>
        /// 포인트클라우드뷰어의 배경색.
        /// </summary>
        [Category("Abeo"), Editor(typeof(Solvator.Controls.Design.ColorPaletteEditor_<Solvator.Controls.NiceColor>), typeof(UITypeEditor))]
        public System.Drawing.Color GLBackgroundColor { get; set; } = Color.FromArgb(0, 43, 54);

        /// <summary>
        /// The constructor's fallback for Light0 is enabled with a gray diffuse of 50. Light1 and
        /// Light2 fall back to a new, disabled Lightning.
        /// </summary>
        [Category("Abeo"), TypeConverter(typeof(ExpandableObjectConverter))]
        /// <summary>
        /// 환경 광원 속성.
        /// </summary>
        public Lightning Light0 { get; set; } = new Lightning();

        [Category("Abeo"), TypeConverter(typeof(ExpandableObjectConverter))]
        /// <summary>
        /// 환경 광원 속성.
        /// </summary>
        public Lightning Light1 { get; set; } = new Lightning();

        [Category("Abeo"), TypeConverter(typeof(ExpandableObjectConverter))]
        /// <summary>
        /// 환경 광원 속성.
        /// </summary>
        public Lightning Light2 { get; set; } = new Lightning();

        /// <summary>
        /// Width for the overlay Lines only; the axes and wireframe edges use fixed widths.
        /// </summary>
        [Category("Abeo")]
        public int LineWidth { get; set; } = 2;

        /// <summary>
        /// Forms the registry key; the constructor sets it from its ID argument.
        /// </summary>
        [Browsable(false)]
        public string Identifier { get; set; } = "PointcloudView";

        /// <summary>
        /// Handlers receive the control's Graphics after the GL frame, for drawing 2D overlays.
        /// </summary>
        public delegate void GDIDrawEventHandler(object sender, Graphics g);
        public event GDIDrawEventHandler GDIDrawEvent;

        /// <summary>
        /// Settings of one OpenGL light, stored in the registry as CBOR. The lowercase members are
        /// derived arrays that serialization skips.
        /// </summary>
        [JsonSerializable]
        public class Lightning
        {
            public bool Enabled { get; set; } = false;
            [JsonSkip]
            internal float[] ambient => new float[] { Ambient.R / 255.0f, Ambient.G / 255.0f, Ambient.B / 255.0f, Ambient.A / 255.0f };
            [JsonSkip]
            internal float[] diffuse => new float[] { Diffuse.R / 255.0f, Diffuse.G / 255.0f, Diffuse.B / 255.0f, Diffuse.A / 255.0f };
            [JsonSkip]
            internal float[] specular => new float[] { Specular.R / 255.0f, Specular.G / 255.0f, Specular.B / 255.0f, Specular.A / 255.0f };
            [JsonSkip]
            internal float[] pos(Matrix44d M)
            {
                // Multiplies the stored position by M as a homogeneous point; the resulting w is
                // dropped.
                var p = Vector4d.op_Implicit(M * new Vector4d(X, Y, Z, 1));
                return new float[] {
                 (float)p[0],
                 (float)p[1],
                 (float)p[2],
                 1.0f,
                };
            }

            public Color Ambient { get; set; } = Color.Black;
            public Color Diffuse { get; set; } = Color.FromArgb(10, 10, 10);
            public Color Specular { get; set; } = Color.Black;
            /// <summary>
            /// The default position lies far out along the diagonal.
            /// </summary>
            public float X { get; set; } = 10000;
            public float Y { get; set; } = 10000;
            public float Z { get; set; } = 10000;
        }

        /// <summary>
        /// For the default identifier this gives "GLView\PointcloudView".
        /// </summary>
        private string RegKey => "GLView\\" + Identifier;

        /// <summary>
        /// Hooks mouse, resize and GL events on the given control, then restores settings from the
        /// registry. The gesture state (action, lastMousePos) lives in locals captured by the
        /// handlers, so each viewer has its own.
        /// </summary>
        public PointcloudViewer(string ID, PointcloudView glview)
        {
            m_glView = glview;

            MouseAction action = MouseAction.None;
            Point2f lastMousePos = new Point2f(0.0f, 0.0f);
            m_glView.MouseDown += (object _sender, MouseEventArgs _e) =>
            {
                // A second button pressed during a gesture is ignored until MouseUp.
                if (action == MouseAction.None)
                {
                    if (_e.Button == MouseButtons.Left)
                    {
                        action = MouseAction.Rotate;
                        m_arcball.Click(_e.X, _e.Y);
                    }
                    else if (_e.Button == MouseButtons.Middle)
                    {
                        action = MouseAction.Pan;
                        // Pan start point; movement deltas are measured from here.
                        lastMousePos = new Point2f(_e.X, _e.Y);
                    }
                }
            };
            m_glView.MouseUp += (object _sender, MouseEventArgs _e) =>
            {
                // A final drag at the release point keeps the last bit of motion.
                if (action == MouseAction.Rotate)
                    m_arcball.Drag(_e.X, _e.Y);

                // Any release ends the gesture, whichever button was let go.
                action = MouseAction.None;
                m_glView.DoRender();
            };
            m_glView.MouseMove += (object _sender, MouseEventArgs _e) =>
            {
                m_mousepos.X = (float)_e.X;
                m_mousepos.Y = (float)_e.Y;

                if (action == MouseAction.Rotate)
                {
                    m_arcball.Drag(_e.X, _e.Y);
                    m_glView.DoRender();
                }
                else if (action == MouseAction.Pan)
                {
                    // Pixel movement since the last processed move.
                    Point2f dxy = m_mousepos - lastMousePos;
                    // Converts the pixel delta to normalized device units, with x negated and y
                    // kept to account for the downward screen y. With w = 0 the vector is a
                    // direction, so the inverse MVP maps it without its translation part.
                    Matrix41f q = new Matrix41f(-dxy.X / m_glView.Width, dxy.Y / m_glView.Height, 0, 0);
                    Matrix44f invMVP = MvpMatrix.Inv();

                    Matrix41f delta = invMVP * q;

                    delta *= 100;

                    // Drawing translates by −Center, so changing Center shifts the drawn scene the
                    // opposite way.
                    Center = Center + new Point3f(delta[0], delta[1], delta[2]);

                    // The next delta starts from here, so each move applies only its own step.
                    lastMousePos.X = m_mousepos.X;
                    lastMousePos.Y = m_mousepos.Y;
                    m_glView.DoRender();
                }
            };
            m_glView.Resize += (object _sender, EventArgs _e) =>
            {
                // Keeps the arcball sphere matched to the new control size.
                m_arcball.SetBound(m_glView.Width, m_glView.Height);
                m_glView.DoRender();
            };
            m_glView.MouseWheel += (object _sender, MouseEventArgs _e) =>
            {
                // Alt+wheel resizes points and the plain wheel zooms. Any Delta that is not
                // positive counts as a step down.
                if ((Control.ModifierKeys & Keys.Alt) != 0)
                {
                    if (_e.Delta > 0)
                    {
                        PointSize += 1;
                    }
                    else
                    {
                        PointSize -= 1;
                    }

                    // Keeps point size between 1 and 16 pixels.
                    if (PointSize < 1.0f)
                        PointSize = 1.0f;
                    if (PointSize > 16.0f)
                        PointSize = 16.0f;
                }
                else
                {
                    if (_e.Delta > 0)
                    {
                        // Each notch scales by 1.1, so three notches up from 1 give 1.331. The
                        // result is clamped to 0.001..1000.
                        ZoomFactor *= 1.1f;
                    }
                    else
                    {
                        ZoomFactor /= 1.1f;
                    }

                    if (ZoomFactor < 0.001f)
                        ZoomFactor = 0.001f;
                    if (ZoomFactor > 1000)
                        ZoomFactor = 1000f;
                }

                m_glView.DoRender();
            };

            // Initial bounds from the current control size; later sizes arrive through Resize.
            m_arcball.SetBound(m_glView.Width, m_glView.Height);

            m_glView.OpenGLDraw += glControl_OpenGLDraw;
            m_glView.OpenGLInitialized += glControl_OpenGLInitialized;
            m_glView.GDIDraw += glView_GDIDraw;

            // Must be set before the registry reads below, because RegKey is built from it.
            Identifier = ID;
            // Set before the try so a font exists even if the reads fail.
            Font = new System.Drawing.Font("Consolas", 18);

            // All reads share one try. An exception in any read is logged, and that property and
            // every later one keep their current values.
            try
            {
                EnableLightning = Registry.GetBoolValue(RegKey, RegEnum.EnableLightning, true);
                Font = new System.Drawing.Font(Registry.GetStringValue(RegKey, RegEnum.FontName, "Consolas"), (float)Registry.GetDoubleValue(RegKey, RegEnum.FontSize, 18));
                // When nothing is stored, the control's own background color is used.
                GLBackgroundColor = Color.FromArgb(Registry.GetIntValue(RegKey, RegEnum.BackgroundColor, glview.GLBackgroundColor.ToArgb()));
                PointSize = (float)Registry.GetDoubleValue(RegKey, RegEnum.PointSize, 2);
                ZoomFactor = (float)Registry.GetDoubleValue(RegKey, RegEnum.ZoomFactor, 1);
                WireFrame = Registry.GetBoolValue(RegKey, RegEnum.WireFrame, false);
                // An empty byte array is the default when no matrix is stored; a null result falls
                // back to a new Matrix44d.
                m_arcball.Transform = JsonUtils.Read<Matrix44d>(Json.FromCBOR(Registry.GetByteArrayValue(RegKey, RegEnum.Matrix, new byte[0])));
                if (m_arcball.Transform == null)
                    m_arcball.Transform = new Matrix44d();
                LineWidth = Registry.GetIntValue(RegKey, RegEnum.LineWidth, 2);
                var defaultLight = new Lightning
                {
                    Ambient = Color.Black,
                    Diffuse = Color.FromArgb(50, 50, 50),
                    Specular = Color.Black,
                    X = 10000.0f,
                    Y = 10000.0f,
                    Z = 10000.0f,
                    Enabled = true
                };
                Light0 = JsonUtils.Read<Lightning>(Json.FromCBOR(Registry.GetByteArrayValue(RegKey, RegEnum.Light0, JsonUtils.ToJson(defaultLight).CBOR)));
                if (Light0 == null)
                {
                    Light0 = defaultLight;
                }
                // Light1 and Light2 pass their current values as the stored defaults, and fall
                // back to a new Lightning if the read yields null.
                Light1 = JsonUtils.Read<Lightning>(Json.FromCBOR(Registry.GetByteArrayValue(RegKey, RegEnum.Light1, JsonUtils.ToJson(Light1).CBOR)));
                if (Light1 == null)
                {
                    Light1 = new Lightning();
                }
                Light2 = JsonUtils.Read<Lightning>(Json.FromCBOR(Registry.GetByteArrayValue(RegKey, RegEnum.Light2, JsonUtils.ToJson(Light2).CBOR)));
                if (Light2 == null)
                {
                    Light2 = new Lightning();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }

            // Built after loading so the check marks show the restored values.
            SetupContextMenu();
        }

        public PointcloudViewer(PointcloudView glview) : this("PointcloudView", glview)
        {

        }

        /// <summary>
        /// Settings are also written when the finalizer runs, besides the Save view and Properties
        /// menu items.
        /// </summary>
        ~PointcloudViewer()
        {
            SaveSettingToRegistry();
        }

        /// <summary>
        /// Writes the same settings the constructor reads; failures are logged, not thrown. The
        /// font is stored only as family name and size.
        /// </summary>
        private void SaveSettingToRegistry()
        {
            try
            {
                Registry.SetValue(RegKey, RegEnum.EnableLightning, EnableLightning);
                Registry.SetValue(RegKey, RegEnum.FontName, Font.FontFamily.Name);
                Registry.SetValue(RegKey, RegEnum.FontSize, Font.Size);
                Registry.SetValue(RegKey, RegEnum.WireFrame, WireFrame);
                Registry.SetValue(RegKey, RegEnum.BackgroundColor, GLBackgroundColor.ToArgb());
                Registry.SetValue(RegKey, RegEnum.PointSize, PointSize);
                Registry.SetValue(RegKey, RegEnum.ZoomFactor, ZoomFactor);
                Registry.SetValue(RegKey, RegEnum.Matrix, JsonUtils.ToJson(m_arcball.Transform).CBOR);
                Registry.SetValue(RegKey, RegEnum.Light0, JsonUtils.ToJson(Light0).CBOR);
                Registry.SetValue(RegKey, RegEnum.Light1, JsonUtils.ToJson(Light1).CBOR);
                Registry.SetValue(RegKey, RegEnum.Light2, JsonUtils.ToJson(Light2).CBOR);
                Registry.SetValue(RegKey, RegEnum.LineWidth, LineWidth);
                Logger.Debug("[" + Identifier + "] View setting saved!");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        public void SetupContextMenu()
        {
            // Clearing first lets the menu be rebuilt without duplicate items.
            m_contextMenu.Items.Clear();

            var item_EnableLightning = new ToolStripMenuItem("Enable Lighting");
            item_EnableLightning.Name = "EnableLighting";
            item_EnableLightning.Checked = EnableLightning;
            item_EnableLightning.Click += (object o_, EventArgs e_) =>
            {
                // The check mark is toggled by hand and then copied into the property.
                item_EnableLightning.Checked = !item_EnableLightning.Checked;
                EnableLightning = item_EnableLightning.Checked;
                m_glView.Invalidate();
            };

            var item_EnableTexture = new ToolStripMenuItem("Enable Texture");
            item_EnableTexture.Name = "EnableTexture";
            item_EnableTexture.Checked = ShowTexture;
            item_EnableTexture.Click += (object o_, EventArgs e_) =>
            {
                item_EnableTexture.Checked = !item_EnableTexture.Checked;
                ShowTexture = item_EnableTexture.Checked;
                // Texture colors are recorded into the display list, so the list must be rebuilt.
                // The lighting and auto-center toggles only repaint.
                ResetDisplayList();
                m_glView.Invalidate();
            };

            var item_AutoCenter = new ToolStripMenuItem("Auto Center");
            item_AutoCenter.Name = "AutoCenter";
            item_AutoCenter.Checked = AutoCenter;
            item_AutoCenter.Click += (object o_, EventArgs e_) =>
            {
                item_AutoCenter.Checked = !item_AutoCenter.Checked;
                AutoCenter = item_AutoCenter.Checked;
                m_glView.Invalidate();
            };

            var item_SaveView = new ToolStripMenuItem("Save view");
            item_SaveView.Click += (object o_, EventArgs e_) =>
            {
                SaveSettingToRegistry();
            };

            m_contextMenu.Items.Add(item_EnableLightning);
            m_contextMenu.Items.Add(item_EnableTexture);
            m_contextMenu.Items.Add(item_AutoCenter);
            m_contextMenu.Items.Add(item_SaveView);

            var item_Properties = new ToolStripMenuItem("Properties...");
            item_Properties.Click += (object o_, EventArgs e_) =>
            {
                // Render is passed as the callback for applying edits, and settings are saved
                // right after Show returns.
                FormProperty.Show(this, () => { Render(); });

                SaveSettingToRegistry();
            };
            m_contextMenu.Items.Add(item_Properties);

            m_glView.ContextMenuStrip = m_contextMenu;
        }

        /// <summary>
        /// Empties all content lists and forces the display list to rebuild; Center and the view
        /// rotation are kept.
        /// </summary>
        public void Clear()
        {
            Items.Clear();
            ClearEntities();
            ClearSphereROI();
            ResetDisplayList();
        }

        /// <summary>
        /// Sphere ROI 클리어.
        /// </summary>
        public void ClearSphereROI()
        {
            SphereROIs.Clear();
        }

        /// <summary>
        /// 엔티티 클리어.
        /// </summary>
        public void ClearEntities()
        {
            // These entities are drawn per frame, so no list reset is needed.
            Lines.Clear();
            Line2Ds.Clear();
            Points.Clear();
            Point2Ds.Clear();
            Texts.Clear();
            Text2Ds.Clear();
        }

        private void PointcloudViewer_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The next draw rebuilds m_displayList from the current lists.
        /// </summary>
        private void ResetDisplayList()
        {
            m_displayList.Delete(m_glView.OpenGL);
        }

        private void ResetGeometryDisplayList()
        {
            m_geometryDisplayList.Delete(m_glView.OpenGL);
        }

        /// <summary>
        /// 뷰어에 포인트클라우드를 추가.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="color"></param>
        public void Add(Pointcloud obj, System.Drawing.Color color)
        {
            // Goes through AddPointcloud, so it neither resets the display list nor recenters;
            // Render does both.
            AddPointcloud(obj, color, 1);
        }

        /// <summary>
        /// Null or empty clouds are ignored.
        /// </summary>
        public void Add(Pointcloud obj, System.Drawing.Color color, int step = 1)
        {
            if (obj == null)
                return;
            if (obj.IsEmpty == true)
                return;
            if (obj.Count == 0)
                return;

            ResetDisplayList();

            // Called on each added cloud before it is stored.
            obj.CalcLimit();

            Items.Add(new GraphicItem(obj, color, step));

            if (AutoCenter)
            {
                // Unweighted mean of the item centers, whatever their point counts: clouds
                // centered at (0,0,0) and (10,0,0) give (5,0,0).
                Center = new Point3f(0, 0, 0);
                foreach (var item in Items)
                {
                    Center += item.GObject.Center;
                }
                Center /= Items.Count;
            }
        }

        public void AddPointcloud(Pointcloud obj, System.Drawing.Color color) => AddPointcloud(obj, color, 1);

        /// <summary>
        /// Runs the same checks as Add, but does not reset the display list or recenter; call
        /// Render afterwards.
        /// </summary>
        public void AddPointcloud(Pointcloud obj, System.Drawing.Color color, int step)
        {
            if (obj == null)
                return;
            if (obj.IsEmpty == true)
                return;
            if (obj.Count == 0)
                return;

            obj.CalcLimit();

            Items.Add(new GraphicItem(obj, color, step));
        }

        /// <summary>
        /// With AutoCenter on, Center becomes the mean of item centers, sphere positions, line
        /// midpoints, points and 3D texts; 2D entities do not count. The display list is then
        /// rebuilt and the control repainted.
        /// </summary>
        public void Render()
        {
            if (AutoCenter)
            {
                Center = new Point3f(0, 0, 0);
                int count = 0;
                Items.ForEach(x => { Center += x.GObject.Center; });
                count += Items.Count;
                SphereROIs.ForEach(x => { Center += x.Position; });
                count += SphereROIs.Count;
                Lines.ForEach(x => { Center += (x.P1 + x.P2) / 2; });
                count += Lines.Count;
                Points.ForEach(x => { Center += (x.Position); });
                count += Points.Count;
                Texts.ForEach(x => { Center += (x.Position); });
                count += Texts.Count;
                // With nothing to average, Center stays at the origin.
                if (count > 0)
                {
                    Center /= count;
                }
            }

            ResetDisplayList();
            m_glView.DoRender();
            m_glView.Invalidate();
        }

        /// <summary>
        /// sphere roi 추가.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="radius"></param>
        /// <param name="color"></param>
        public void AddSphereROI(Point3f position, float radius, System.Drawing.Color color)
        {
            // Spheres are recorded in the display list, so the list is reset.
            SphereROIs.Add(new SphereROI(position, radius, color));
            ResetDisplayList();
        }

        /// <summary>
        /// sphere roi 추가.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="radius"></param>
        /// <param name="color"></param>
        public void AddSphereROI(Vector3d position, float radius, System.Drawing.Color color)
        {
            SphereROIs.Add(new SphereROI(position, radius, color));
            ResetDisplayList();
        }

        /// <summary>
        /// 굵기를 가진 라인 추가.
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="radius"></param>
        /// <param name="color"></param>
        public void AddCylinder(Point3f p1, Point3f p2, float radius, System.Drawing.Color color)
        {
            // Builds a 32-sided open tube mesh (no end caps) with a ring of vertices at each end,
            // outward normals and 64 triangles, then adds it as a Pointcloud item. p1 and p2 must
            // differ, because the direction is divided by their distance.
            GObject obj = new GObject();
            // Vertex and normal images hold 64 entries: indices 0..31 form the ring at p1 and
            // 32..63 the ring at p2. The face image holds 64 triangles, two per side.
            Image img1 = new Image(new Size2i(64, 1), PixelType.POINT3f);
            Image img2 = new Image(new Size2i(64, 1), PixelType.POINT3f);
            Image img3 = new Image(new Size2i(64, 1), PixelType.POINT3i);
            // Unit axis pointing from p2 toward p1.
            var line = p1 - p2;
            line /= p2.Distance(p1);
            var line2 = -line;
            // Angular step of 2π/32 ≈ 0.196 rad (11.25°).
            double da = (2 * System.Math.PI) / 32;
            List<Vector3d> circlePointf = new List<Vector3d>();
            for (int i = 0; i < 32; ++i) // 원을 32개의 점으로 표현
            {
                circlePointf.Add(new Vector3d(radius * System.Math.Cos(i * da), radius * System.Math.Sin(i * da), 0));
            }
            Image.Point3f_PixelAccessor img1ptr_px = img1.GetPoint3fPixelAccessor();
            Image.Point3f_PixelAccessor img2ptr_px = img2.GetPoint3fPixelAccessor();
            Image.Point3i_PixelAccessor img3ptr_px = img3.GetPoint3iPixelAccessor();
            // Rotates the circle out of the xy-plane so its normal, the z axis, points along the
            // cylinder axis.
            Matrix33d Rm = Utils.RotAlign(new Vector3d(0, 0, 1), Utils.ToVector3d(line));
            Vector3d pt1 = Utils.ToVector3d(p1);
            Vector3d pt2 = Utils.ToVector3d(p2);
            int index = 0;
            for (int i = 0; i < 32; ++i)
            {
                var temp = Rm * circlePointf[i] + pt1;
                var temp2 = Utils.ToPoint3f(temp);
                img1ptr_px[index + i] = temp2;
                // The normal points from the ring's center outward through the vertex.
                img2ptr_px[index + i] = (temp2 - p1) / temp2.Distance(p1);
            }
            index += 32;
            for (int i = 0; i < 32; ++i)
            {
                var temp = Rm * circlePointf[i] + pt2;
                var temp2 = Utils.ToPoint3f(temp);
                img1ptr_px[index + i] = temp2;
                img2ptr_px[index + i] = (temp2 - p2) / temp2.Distance(p2);
            }

            int n = 0;
            for (int i = 0; i < 32; ++i)
            {
                // Two triangles per side. For i = 31 they are (31, 32, 63) and (31, 0, 32); the
                // modulo wraps the last side back to vertices 0 and 32.
                img3ptr_px[n++] = new Point3i(i, ((i + 1) % 32) + 32, i + 32);
                img3ptr_px[n++] = new Point3i(i, ((i + 1) % 32), ((i + 1) % 32) + 32);

            }

            obj.Add(new GObject.Layer("Vertex", img1));
            obj.Add(new GObject.Layer("Normal", img2));
            obj.Add(new GObject.Layer("Face", img3));

            // Resolves to the two-argument Add, so the item is stored without recentering; the
            // reset below makes it show on the next draw.
            Add(new Pointcloud(obj), color);
            ResetDisplayList();
        }

        /// <summary>
        /// Adds a square patch of the plane, reaching size units from its point on each side.
        /// </summary>
        public void AddPlane(Plane3f plane, float size, System.Drawing.Color color)
        {
            var n = plane.Normal.Unit;
            // Any vector not along the normal gives the first in-plane axis.
            var u = (System.Math.Abs(n.X) < 0.9f ? new Vector3f(1, 0, 0) : new Vector3f(0, 1, 0)).Cross(n).Unit * size;
            // v = n×u is perpendicular to both and has length size, since n is a unit vector and u
            // ⊥ n. Example: normal (0,0,1) and size 2 give u = (0,-2,0) and v = (2,0,0).
            var v = n.Cross(u);
            Image vertex = new Image(new Size2i(4, 1), PixelType.POINT3f);
            Image normal = new Image(new Size2i(4, 1), PixelType.POINT3f);
            Image face = new Image(new Size2i(2, 1), PixelType.POINT3i);
            var vptr = vertex.GetPoint3fPixelAccessor();
            var nptr = normal.GetPoint3fPixelAccessor();
            var fptr = face.GetPoint3iPixelAccessor();
            // The corners go around the square in order; with the example, corner 0 is plane.Point
            // + (-2,2,0). The two faces split it along the 0–2 diagonal.
            float[,] corners = { { -1, -1 }, { 1, -1 }, { 1, 1 }, { -1, 1 } };
            for (int i = 0; i < 4; i++)
            {
                vptr[i] = plane.Point + (u * corners[i, 0] + v * corners[i, 1]).ToPoint3f();
                // Every corner gets the same normal, so the patch shades flat.
                nptr[i] = n.ToPoint3f();
            }
            fptr[0] = new Point3i(0, 1, 2);
            fptr[1] = new Point3i(0, 2, 3);

            GObject obj = new GObject();
            obj.Add(new GObject.Layer("Vertex", vertex));
            obj.Add(new GObject.Layer("Normal", normal));
            obj.Add(new GObject.Layer("Face", face));
            // Stored through the two-argument Add, which neither recenters nor resets the display
            // list.
            Add(new Pointcloud(obj), color);
        }

        /// <summary>
        /// Named poses of the parts of a shown model (a robot's BASE, J1.., TOOL), set as it moves.
        /// Nothing loads such part models, so the poses are only kept.
        /// </summary>
        public class SceneGraph
        {
            readonly Dictionary<string, Matrix44d> _matrices = new Dictionary<string, Matrix44d>();

            /// <summary>
            /// Setting a name again replaces its earlier pose.
            /// </summary>
            public void SetMatrix(string name, Matrix44d matrix) => _matrices[name] = matrix;
        }

        [Browsable(false)]
        public SceneGraph Scene { get; } = new SceneGraph();

        /// <summary>
        /// 선분 추가.
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="color"></param>
        public void AddLine(Point3f p1, Point3f p2, System.Drawing.Color color)
        {
            // Shown on the next draw without a list reset, and counted by Render when AutoCenter
            // is on.
            Lines.Add(new LineEntity { P1 = p1, P2 = p2, Color = color });
        }

        /// <summary>
        /// 선분 추가.
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="color"></param>
        public void AddLine(Point2f p1, Point2f p2, System.Drawing.Color color)
        {
            Line2Ds.Add(new Line2DEntity { P1 = p1, P2 = p2, Color = color });
        }

        /// <summary>
        /// Point 추가.
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="color"></param>
        public void AddPoint(Point3f pos, System.Drawing.Color color)
        {
            Points.Add(new PointEntity { Position = pos, Color = color });
        }

        /// <summary>
        /// Point 추가.
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="color"></param>
        public void AddPoint(Point2f pos, System.Drawing.Color color)
        {
            Point2Ds.Add(new Point2DEntity { Position = pos, Color = color });
        }

        /// <summary>
        /// Text 추가.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="pos"></param>
        /// <param name="color"></param>
        /// <param name="drop_shadow"></param>
        public void AddText(string text, Point3f pos, System.Drawing.Color color, bool drop_shadow = false)
        {
            // Drawn each frame at the projected pixel position of pos.
            Texts.Add(new TextEntity { Text = text, Position = pos, Color = color, DropShadow = drop_shadow });
        }

        /// <summary>
        /// Text 추가.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="pos"></param>
        /// <param name="color"></param>
        /// <param name="drop_shadow"></param>
        public void AddText(string text, Point2f pos, System.Drawing.Color color, bool drop_shadow = false)
        {
            Text2Ds.Add(new Text2DEntity { Text = text, Position = pos, Color = color, DropShadow = drop_shadow });
        }

        [Category("Abeo")]
        public bool ShowDebugInfo
        {
            // The debug overlay and the control's FPS display share the DrawFPS flag.
            get => m_glView.DrawFPS;
            set { m_glView.DrawFPS = value; }
        }

        [Category("Abeo")]
        public RenderContextType OpenGLConntext => m_glView.RenderContextType;

        [Category("Abeo")]
        public int Width => m_glView.Width;

        [Category("Abeo")]
        public int Height => m_glView.Height;

        [Category("Abeo")]
        public System.Drawing.Font Font
        {
            // Shared with the control; used for GL text and the debug overlay, and persisted by
            // family and size.
            get => m_glView.Font;
            set { m_glView.Font = value; }
        }

        [Category("Abeo")]
        public bool WireFrame { get; set; } = false;

        /// <summary>
        /// Per frame: clear, set the camera, apply the arcball, set the lights, scale and recenter,
        /// draw the axes, capture the MVP, build or replay the display list, then draw overlay
        /// lines, points and texts. Any exception is logged and ends the frame at that point.
        /// </summary>
        private void glControl_OpenGLDraw(object sender, RenderEventArgs args)
        {
            try
            {
                OpenGL gl = m_glView.OpenGL;

                gl.PointSize(PointSize);

                gl.ClearColor(GLBackgroundColor.R / 255.0f, GLBackgroundColor.G / 255.0f, GLBackgroundColor.B / 255.0f, GLBackgroundColor.A / 255.0f);
                gl.Clear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);

                gl.MatrixMode(MatrixMode.Projection);
                gl.LoadIdentity();
                // 60° vertical field of view with near 1 and far 10000; geometry outside that
                // depth range after zoom is clipped.
                gl.Perspective(60, (float)m_glView.Width / (float)m_glView.Height, 1.0, 10000.0);

                // The camera placement is folded into the projection matrix, so the modelview
                // below holds only the arcball, zoom and center.
                gl.LookAt(0, 0, 100, 0, 0, 0, 0, 1, 0);

                gl.MatrixMode(MatrixMode.Modelview);
                gl.LoadIdentity();

                // Applied first in code, so it acts last on vertices: the scene is scaled and
                // moved to Center first, then rotated about it.
                m_arcball.TransformMatrix(gl);

                // Antialias codes.
                gl.Enable(OpenGL.GL_LINE_SMOOTH);
                // Source-alpha blending lets translucent sphere ROIs show what lies behind them.
                gl.Enable(OpenGL.GL_BLEND);
                gl.BlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
                gl.BlendEquation(OpenGL.GL_FUNC_ADD);
                gl.Enable(OpenGL.GL_DEPTH_TEST);
                // Lighting stays off for the axes and is enabled later only when EnableLightning
                // is set.
                gl.Disable(OpenGL.GL_LIGHTING);
                gl.Disable(OpenGL.GL_LIGHT0);
                gl.Disable(OpenGL.GL_LIGHT1);
                gl.Disable(OpenGL.GL_LIGHT2);
                // GL transforms GL_POSITION by the modelview current at the call, which here holds
                // only the arcball rotation. For a pure rotation, pre-multiplying by its inverse
                // leaves each light at its stored XYZ times ZoomFactor in eye space, so lights do
                // not turn with the model.
                Matrix44d modelMat = m_arcball.Transform.Inv() * ZoomFactor;

                // Lets glColor drive the material colors while lighting is on.
                gl.Enable(OpenGL.GL_COLOR_MATERIAL);
                if (Light0.Enabled)
                {
                    gl.Enable(OpenGL.GL_LIGHT0);

                    gl.Light(OpenGL.GL_LIGHT0, OpenGL.GL_AMBIENT, Light0.ambient);
                    gl.Light(OpenGL.GL_LIGHT0, OpenGL.GL_DIFFUSE, Light0.diffuse);
                    gl.Light(OpenGL.GL_LIGHT0, OpenGL.GL_SPECULAR, Light0.specular);
                    // X, Y and Z are passed with a fourth component of 1, which makes it a
                    // positional light.
                    gl.Light(OpenGL.GL_LIGHT0, OpenGL.GL_POSITION, Light0.pos(modelMat));
                }
                else
                {
                    gl.Disable(OpenGL.GL_LIGHT0);
                }
                if (Light1.Enabled)
                {
                    gl.Enable(OpenGL.GL_LIGHT1);

                    gl.Light(OpenGL.GL_LIGHT1, OpenGL.GL_AMBIENT, Light1.ambient);
                    gl.Light(OpenGL.GL_LIGHT1, OpenGL.GL_DIFFUSE, Light1.diffuse);
                    gl.Light(OpenGL.GL_LIGHT1, OpenGL.GL_SPECULAR, Light1.specular);
                    gl.Light(OpenGL.GL_LIGHT1, OpenGL.GL_POSITION, Light1.pos(modelMat));
                }
                else
                {
                    gl.Disable(OpenGL.GL_LIGHT1);
                }
                if (Light2.Enabled)
                {
                    gl.Enable(OpenGL.GL_LIGHT2);

                    gl.Light(OpenGL.GL_LIGHT2, OpenGL.GL_AMBIENT, Light2.ambient);
                    gl.Light(OpenGL.GL_LIGHT2, OpenGL.GL_DIFFUSE, Light2.diffuse);
                    gl.Light(OpenGL.GL_LIGHT2, OpenGL.GL_SPECULAR, Light2.specular);
                    gl.Light(OpenGL.GL_LIGHT2, OpenGL.GL_POSITION, Light2.pos(modelMat));
                }
                else
                {
                    gl.Disable(OpenGL.GL_LIGHT2);
                }

                // Together with the translate, vertex v is drawn at ZoomFactor·(v − Center) before
                // rotation.
                gl.Scale(ZoomFactor, ZoomFactor, ZoomFactor);

                gl.Translate(-Center.X, -Center.Y, -Center.Z);

                // The axes start at the world origin. Their length of 10/ZoomFactor cancels the
                // scale, so they are always 10 units long in view space; at zoom 2 that is 5 world
                // units.
                gl.LineWidth(2);
                gl.Begin(OpenGL.GL_LINES);
                gl.Color(1.0, 0.0, 0.0);
                gl.Vertex(0, 0, 0);
                gl.Vertex(10 / ZoomFactor, 0, 0);
                gl.Color(0.0, 1.0, 0.0);
                gl.Vertex(0, 0, 0);
                gl.Vertex(0, 10 / ZoomFactor, 0);
                gl.Color(0.0, 0.0, 1.0);
                gl.Vertex(0, 0, 0);
                gl.Vertex(0, 0, 10 / ZoomFactor);
                gl.End();

                if (EnableLightning == true)
                    gl.Enable(OpenGL.GL_LIGHTING);

                float[] modelMat_gl = new float[16];
                float[] projMat_gl = new float[16];

                // Read back after the scale and translate so MvpMatrix maps world points exactly
                // as they are drawn.
                gl.GetFloat(OpenGL.GL_MODELVIEW_MATRIX, modelMat_gl);
                gl.GetFloat(OpenGL.GL_PROJECTION_MATRIX, projMat_gl);

                Matrix44f m = new Matrix44f();
                Matrix44f p = new Matrix44f();

                for (int i = 0; i < 16; ++i)
                {
                    m[i] = modelMat_gl[i];
                    p[i] = projMat_gl[i];
                }
                // GL returns column-major arrays; transposing mirrors TransformMatrix so p * m is
                // the usual projection-times-modelview product.
                m = Matrix44f.op_Implicit(m.Transpose());
                p = Matrix44f.op_Implicit(p.Transpose());
                MvpMatrix = Matrix44f.op_Implicit(p * m);

                if (WireFrame)
                {
                    // Mesh edges use thin lines; LineWidth applies only to the overlay lines.
                    gl.PolygonMode(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_LINE);
                    gl.LineWidth(1);
                }
                else
                    gl.PolygonMode(OpenGL.GL_FRONT_AND_BACK, OpenGL.GL_FILL);

                // Zero means first draw or a reset; CompileAndExecute records and draws in one
                // pass.
                if (m_displayList.List == 0)
                {
                    m_displayList.Generate(gl);
                    m_displayList.New(gl, DisplayList.DisplayListMode.CompileAndExecute);

                    // Point-only items are drawn first, then sphere ROIs, then meshes. Hidden
                    // items are skipped here and stay out of the list until the next rebuild.
                    List<GraphicItem> items_withFace = new List<GraphicItem>();
                    List<GraphicItem> items_withoutFace = new List<GraphicItem>();
                    foreach (var item in Items)
                    {
                        if (item.Visible == false)
                            continue;

                        if (item.GObject.HasFace == true)
                            items_withFace.Add(item);
                        else
                            items_withoutFace.Add(item);
                    }
                    foreach (var item in items_withoutFace)
                    {
                        if (item == null)
                            continue;
                        Pointcloud obj = item.GObject;
                        if (obj == null)
                            continue;

                        if (obj.IsEmpty == true)
                            continue;

                        bool isnml = false, iscolor = false, state = false;
                        // Normals are sent only when the cloud has them and lighting is on; colors
                        // only when it has them and ShowTexture is on. Both choices are fixed into
                        // the list.
                        isnml = obj.HasNormal == false ? false : EnableLightning;
                        iscolor = obj.HasColor == false ? false : ShowTexture;
                        state = obj.HasState == false ? false : true;
                        uint size = obj.Count;

                        gl.Begin(OpenGL.GL_POINTS);

                        // The item color covers every point unless per-point colors replace it.
                        gl.Color(item.Color.R / 255.0, item.Color.G / 255.0, item.Color.B / 255.0, item.Color.A / 255.0);
                        Image.Point3f_PixelAccessor ptr = obj.VertexMat.GetPoint3fPixelAccessor();
                        Image.BGR_PixelAccessor colorptr = null;
                        Image.Point3f_PixelAccessor normalptr = null;
                        Image.Byte_PixelAccessor stateptr = null;
                        if (iscolor == true)
                            colorptr = obj.ColorMat.GetBGRPixelAccessor();
                        if (isnml == true)
                            normalptr = obj.NormalMat.GetPoint3fPixelAccessor();
                        if (state == true)
                            stateptr = obj.StateMat.GetBytePixelAccessor();

                        // Stride: 0 becomes 1 and values above 100 are capped. Step 4 over 10
                        // points draws indices 0, 4 and 8.
                        int step = item.Step;
                        if (step == 0)
                            step = 1;
                        if (step > 100)
                            step = 100;

                        for (int idx = 0; idx < size; idx += step)
                        {
                            // Points with a nonzero state byte are skipped.
                            if (state == true && stateptr[idx] > 0)
                                continue;

                            if (iscolor == true)
                            {
                                ColorRGBA rgb = colorptr[idx];
                                gl.Color(rgb.B, rgb.G, rgb.R);
                            }

                            var pt = ptr[idx];
                            gl.Vertex(pt.X, pt.Y, pt.Z);

                            if (isnml == true)
                            {
                                Point3f nml = normalptr[idx];
                                gl.Normal(nml.X, nml.Y, nml.Z);
                            }
                        }
                        gl.End();
                    }

                    foreach (var rec in SphereROIs)
                    {
                        if (rec == null)
                            continue;

                        gl.PushMatrix();
                        // Alpha comes from SphereROIOpacity: the default 160 gives about 0.63,
                        // blended with the settings above.
                        gl.Color(rec.Color.R / 255.0f, rec.Color.G / 255.0f, rec.Color.B / 255.0f, this.SphereROIOpacity / 255.0f);
                        gl.Translate(rec.Position.X, rec.Position.Y, rec.Position.Z);
                        // Drawn with 32 slices and 20 stacks.
                        gl.Sphere(gl.NewQuadric(), rec.Radius, 32, 20);
                        gl.PopMatrix();
                    }

                    foreach (var item in items_withFace)
                    {
                        if (item == null)
                            continue;
                        Pointcloud obj = item.GObject;
                        if (obj == null)
                            continue;

                        if (obj.IsEmpty == true)
                            continue;

                        bool isnml = false, iscolor = false, state = false;
                        isnml = obj.HasNormal == false ? false : EnableLightning;
                        iscolor = obj.HasColor == false ? false : ShowTexture;
                        state = obj.HasState == false ? false : true;

                        // One GL_TRIANGLES batch per mesh; each face entry holds three vertex
                        // indices.
                        gl.Begin(OpenGL.GL_TRIANGLES);

                        gl.Color(item.Color.R / 255.0, item.Color.G / 255.0, item.Color.B / 255.0, item.Color.A / 255.0);
                        Image.Point3f_PixelAccessor ptr = obj.VertexMat.GetPoint3fPixelAccessor();
                        Image.Point3i_PixelAccessor ptr_face = obj.FaceMat.GetPoint3iPixelAccessor();
                        Image.BGR_PixelAccessor colorptr = null;
                        Image.Point3f_PixelAccessor normalptr = null;
                        if (iscolor == true)
                            colorptr = obj.ColorMat.GetBGRPixelAccessor();
                        if (isnml == true)
                            normalptr = obj.NormalMat.GetPoint3fPixelAccessor();

                        // The loop runs over face entries, not vertices.
                        for (int idx = 0, n = ((Image.PixelAccessor)ptr_face).Size; idx < n; idx += 1)
                        {
                            if (iscolor == true)
                            {
                                ColorRGBA rgb = colorptr[idx];
                                gl.Color(rgb.B, rgb.G, rgb.R);
                            }

                            var face = ptr_face[idx];
                            var j = face.X;
                            var k = face.Y;
                            var l = face.Z;

                            if (isnml == true)
                            {
                                // The normal of the face's first vertex stays current for all
                                // three vertices of the triangle.
                                Point3f nml = normalptr[j];
                                gl.Normal(nml.X, nml.Y, nml.Z);
                            }

                            {
                                var pt = ptr[j];
                                gl.Vertex(pt.X, pt.Y, pt.Z);
                            }

                            {
                                var pt = ptr[k];
                                gl.Vertex(pt.X, pt.Y, pt.Z);
                            }

                            {
                                var pt = ptr[l];
                                gl.Vertex(pt.X, pt.Y, pt.Z);
                            }
                        }
                        gl.End();
                    }

                    m_displayList.End(gl);
                }
                else
                {
                    // The modelview set above still applies, so rotation, zoom and Center changes
                    // need no rebuild.
                    m_displayList.Call(gl);
                }
                // With the depth test off, overlay lines, points and text cover the scene whatever
                // their depth.
                gl.Disable(OpenGL.GL_BLEND);
                gl.Disable(OpenGL.GL_DEPTH_TEST);
                gl.Disable(OpenGL.GL_LIGHTING);

                gl.LineWidth(LineWidth);
                gl.Begin(OpenGL.GL_LINES);
                foreach (var rec in Lines)
                {
                    gl.Color(rec.Color.R, rec.Color.G, rec.Color.B);
                    gl.Vertex(rec.P1.X, rec.P1.Y, rec.P1.Z);
                    gl.Vertex(rec.P2.X, rec.P2.Y, rec.P2.Z);
                }
                gl.End();

                // Overlay points have a fixed size of 5 pixels.
                gl.PointSize(5);
                gl.Begin(OpenGL.GL_POINTS);
                foreach (var rec in Points)
                {
                    gl.Color(rec.Color.R, rec.Color.G, rec.Color.B);
                    gl.Vertex(rec.Position.X, rec.Position.Y, rec.Position.Z);
                }
                gl.End();

                string fontName = Font.FontFamily.Name;
                // The font size is truncated to whole points.
                int fontSize = (int)Font.Size;

                foreach (var rec in Texts)
                {
                    // Maps the world position through MvpMatrix into control pixels.
                    var focus = Utils.Project(MvpMatrix, rec.Position, (Size2i)m_glView.Size);

                    // The black shadow is drawn first, offset by one pixel on both axes, so the
                    // colored text lands over it.
                    if (rec.DropShadow == true)
                        gl.DrawText((int)focus.X + 1, (int)focus.Y + 1, 0, 0, 0, fontName, fontSize, rec.Text);

                    gl.DrawText((int)focus.X, (int)focus.Y, rec.Color.R, rec.Color.G, rec.Color.B, fontName, fontSize, rec.Text);
                }

                foreach (var rec in Text2Ds)
                {
                    if (rec.DropShadow == true)
                        gl.DrawText((int)rec.Position.X + 1, (int)rec.Position.Y + 1, 0, 0, 0, fontName, fontSize, rec.Text);

                    gl.DrawText((int)rec.Position.X, (int)rec.Position.Y, rec.Color.R, rec.Color.G, rec.Color.B, fontName, fontSize, rec.Text);
                }
                gl.Flush();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// 좌표계 정보 표시.(빨강-X, 초록-y, 파랑-z)
        /// </summary>
        /// <param name="name"></param>
        /// <param name="H"></param>
        public void DrawCoordinate(string name, Matrix44d H, int axis_len = 100)
        {
            // Adds a frame's axes as overlay entities. Axis ends of length axis_len are
            // transformed by H and drawn red for x, lime for y and blue for z, with the name at
            // the origin. They stay until ClearEntities.
            var pts = Utils.TransformPoints(new[] {
                    new Point3f(0, 0, 0),
                    new Point3f(axis_len, 0, 0),
                    new Point3f(0, axis_len, 0),
                    new Point3f(0, 0, axis_len),
                }, H);

            AddLine(pts[0], pts[1], System.Drawing.Color.Red);
            AddLine(pts[0], pts[2], System.Drawing.Color.Lime);
            AddLine(pts[0], pts[3], System.Drawing.Color.Blue);
            AddText(name, pts[0], System.Drawing.Color.White, true);
        }

        /// <summary>
        /// Draws a fan from (x,y) through section_count+1 rim points, from start to end angle in
        /// degrees. The rim point at angle a is (x + cos a·rad, y + sin a·rad), so 0° gives (x+rad,
        /// y); 5 sections over 90° step by 18°.
        /// </summary>
        private void DrawFan(OpenGL gl, float x, float y, float rad, float start_angle, float end_angle, System.Drawing.Color color, int section_count = 5)
        {
            gl.Color(color.R, color.G, color.B, color.A);
            gl.Begin(BeginMode.TriangleFan);
            gl.Vertex(x, y);
            float fs = (end_angle - start_angle) / section_count;
            for (int i = 0; i <= section_count; i++)
            {
                float angle = (float)((start_angle + i * fs) * System.Math.PI / 180);
                float dx = (float)System.Math.Sin(angle);
                float dy = (float)System.Math.Cos(angle);
                gl.Vertex((x + dy * rad), (y + dx * rad));
            }
            gl.End();
        }

        /// <summary>
        /// Fills a rounded rectangle in pixel coordinates. Three rectangles cover the middle and
        /// the side strips, and four quarter fans round the corners.
        /// </summary>
        private void DrawRoundedRect(OpenGL gl, Rectangle rect, int rad, System.Drawing.Color color)
        {
            gl.MatrixMode(MatrixMode.Projection);
            gl.LoadIdentity();
            gl.MatrixMode(MatrixMode.Modelview);
            gl.LoadIdentity();
            gl.Viewport(0, 0, Width, Height);
            // Top is 0 and bottom is Height, so y grows downward like control pixels.
            gl.Ortho(0.0f, Width, Height, 0.0f, -1.0f, 1.0f);
            gl.PolygonMode(FaceMode.Front, PolygonMode.Filled);
            gl.Color(color.R, color.G, color.B, color.A);
            gl.Rect(rect.Left + rad, rect.Top, rect.Right - rad, rect.Bottom);
            gl.Rect(rect.Left, rect.Top + rad, rect.Left + rad, rect.Bottom - rad);
            gl.Rect(rect.Right - rad, rect.Top + rad, rect.Right, rect.Bottom - rad);
            DrawFan(gl, rect.X + rad, rect.Y + rad, rad, -90, -180, color);
            DrawFan(gl, rect.Right - rad, rect.Y + rad, rad, 0, -90, color);
            DrawFan(gl, rect.Right - rad, rect.Bottom - rad, rad, 90, 0, color);
            DrawFan(gl, rect.X + rad, rect.Bottom - rad, rad, 180, 90, color);
            gl.PopMatrix();
            gl.MatrixMode(MatrixMode.Projection);
            gl.PopMatrix();
            gl.MatrixMode(MatrixMode.Modelview);
        }

        private void glView_GDIDraw(object sender, RenderEventArgs args)
        {
            try
            {
                if (ShowDebugInfo == true)
                {
                    Graphics g = args.Graphics;
                    System.Drawing.Font f = m_glView.Font;
                    int h = f.Height, o = 0;
                    var brush = System.Drawing.Brushes.Lime;

                    // Each debug line sits one font height below the previous one.
                    g.DrawString($"PointSize: {PointSize}", f, brush, 0.0f, (o++) * h);
                    g.DrawString($"MousePos: {m_mousepos}", f, brush, 0.0f, (o++) * h);
                    g.DrawString($"Zoom: {ZoomFactor}", f, brush, 0.0f, (o++) * h);
                    g.DrawString($"RPY: {m_arcball.GetRPY()}", f, brush, 0.0f, (o++) * h);
                }

                // Raised on every paint, whether or not debug info is on.
                GDIDrawEvent?.Invoke(this, args.Graphics);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void glControl_OpenGLInitialized(object sender, EventArgs e)
        {
            m_glView.OpenGL.Enable(OpenGL.GL_DEPTH_TEST);
        }

        /// <summary>
        /// Stores only zoom and rotation; Center and lights are not included.
        /// </summary>
        public void Write(Json node)
        {
            node["Zoom"] = (Json)ZoomFactor;
            node["Matrix"].From(m_arcball.Transform);
        }

        public void Read(Json node)
        {
            // Expects both keys that Write stores. The display list is left as is, since zoom and
            // rotation apply outside it.
            ZoomFactor = (float)node["Zoom"];
            m_arcball.Transform = node["Matrix"].To<Matrix44d>();

            m_glView.DoRender();
        }
    }
}
