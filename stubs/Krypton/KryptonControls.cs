// Stand-in for ComponentFactory.Krypton.Toolkit (not served): KryptonButton, KryptonLabel,
// KryptonComboBox, KryptonListBox and KryptonSplitContainer as the WinForms controls they extend,
// with the members the project calls.
using System.ComponentModel;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>The content values of a button or label; Text is the control's text.</summary>
    public class ContentValues
    {
        readonly Control _owner;

        internal ContentValues(Control owner)
        {
            _owner = owner;
        }

        public string Text { get => _owner.Text; set => _owner.Text = value; }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ContentValues(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ContentValues Values { get; }
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            Values = new ContentValues(this);
            AutoSize = true;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ContentValues Values { get; }
    }

    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonListBox : ListBox
    {
    }

    /// <summary>A panel of a KryptonSplitContainer; it fills its side of the split.</summary>
    public class KryptonSplitterPanel : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A SplitContainer whose two sides are KryptonSplitterPanels.</summary>
    public class KryptonSplitContainer : SplitContainer, ISupportInitialize
    {
        public KryptonSplitContainer()
        {
            base.Panel1.Controls.Add(Panel1);
            base.Panel2.Controls.Add(Panel2);
        }

        public new KryptonSplitterPanel Panel1 { get; } = new KryptonSplitterPanel { Dock = DockStyle.Fill };
        public new KryptonSplitterPanel Panel2 { get; } = new KryptonSplitterPanel { Dock = DockStyle.Fill };

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
