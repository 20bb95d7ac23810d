using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Abeo.Controls.Common
{
    /// <summary>
    /// Edits a list of objects: a titled list with add and remove buttons and, beside it, a
    /// property grid for the selected object. Add creates an object of ObjectType (or of the
    /// list's item type) and raises ItemAddedEvent; selecting raises ItemSelectedEvent.
    /// The list is held as a copy: GetObjectList returns the edited list.
    /// </summary>
    public class ObjectListControl : UserControl
    {
        public delegate void ItemAddedEventHandler(ObjectListControl sender, object obj);
        public delegate void ItemSelectedEventHandler(ObjectListControl sender, object obj);

        public event ItemAddedEventHandler ItemAddedEvent;
        public event ItemSelectedEventHandler ItemSelectedEvent;

        readonly Label _title = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft, AutoEllipsis = true };
        readonly FlatButton _btAdd = new FlatButton { Text = "+", Dock = DockStyle.Right, Width = 32 };
        readonly FlatButton _btRemove = new FlatButton { Text = "−", Dock = DockStyle.Right, Width = 32 };
        readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, IntegralHeight = false };
        readonly PropertyGrid _grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
        readonly SplitContainer _split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Vertical };
        Type _itemType;
        bool _addVisible = true;

        public ObjectListControl()
        {
            var bar = new Panel { Dock = DockStyle.Top, Height = 32 };
            bar.Controls.Add(_title);
            bar.Controls.Add(_btAdd);
            bar.Controls.Add(_btRemove);
            _split.Panel1.Controls.Add(_list);
            _split.Panel1.Controls.Add(bar);
            _split.Panel2.Controls.Add(_grid);
            Controls.Add(_split);
            _btAdd.Click += (s, e) => AddNewItem();
            _btRemove.Click += (s, e) => { if (_list.SelectedItem != null) RemoveItem(_list.SelectedItem); };
            _list.SelectedIndexChanged += (s, e) => OnSelectionChanged();
            _list.DoubleClick += (s, e) => { EditSelected(); if (_list.SelectedItem != null) OnItemDoubleClick(_list.SelectedItem); };
            _grid.PropertyValueChanged += (s, e) => RefreshItemTexts();
        }

        #region Properties
        [Category("Appearance")] public string Title { get => _title.Text; set => _title.Text = value; }

        /// <summary>Type of the objects Add creates; null takes the item type of the list set.</summary>
        [Browsable(false)] public Type ObjectType { get; set; }

        [Category("Appearance")] public Orientation Orientation { get => _split.Orientation; set => _split.Orientation = value; }

        [Category("Appearance")]
        public bool PropertyVisible
        {
            get => !_split.Panel2Collapsed;
            set => _split.Panel2Collapsed = !value;
        }

        [Category("Behavior")] public bool ObjectEditOnDoubleClick { get; set; }

        /// <summary>The list has no file of its own: Path and the save/load flags keep the designer's values.</summary>
        [Category("Behavior")] public string Path { get; set; } = "";
        [Category("Behavior")] public bool SaveButtonVisible { get; set; }
        [Category("Behavior")] public bool LoadButtonVisible { get; set; }

        protected bool AddButtonVisible { get => _addVisible; set => _btAdd.Visible = _addVisible = value; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get => _list.SelectedIndex;
            set => _list.SelectedIndex = value < _list.Items.Count ? value : -1;
        }

        [Browsable(false)] public int Count => _list.Items.Count;
        #endregion

        /// <summary>Shows a copy of list; its item type is what Add creates unless ObjectType is set.</summary>
        public void SetObjectList<T>(List<T> list)
        {
            _itemType = typeof(T);
            _list.BeginUpdate();
            _list.Items.Clear();
            if (list != null) _list.Items.AddRange(list.Cast<object>().ToArray());
            _list.EndUpdate();
            OnSelectionChanged();
        }

        public List<T> GetObjectList<T>() => _list.Items.Cast<T>().ToList();

        public void RemoveItem(object obj)
        {
            int i = _list.Items.IndexOf(obj);
            if (i < 0) return;
            _list.TopIndex = 0; // Mono's ListBox keeps a scrolled TopIndex after RemoveAt and paints rows past the end
            _list.Items.RemoveAt(i);
            if (_list.Items.Count > 0) _list.SelectedIndex = System.Math.Min(i, _list.Items.Count - 1);
            else OnSelectionChanged();
            OnItemRemoved(obj);
        }

        /// <summary>Creates and appends a new object, selects it, then raises ItemAddedEvent.</summary>
        void AddNewItem()
        {
            var type = ObjectType ?? _itemType;
            if (type == null) return;
            var obj = Activator.CreateInstance(type);
            _list.Items.Add(obj);
            _list.SelectedItem = obj;
            OnItemAdded(obj);
        }

        /// <summary>Redraws the list and re-reads each item's text.</summary>
        public override void Refresh()
        {
            RefreshItemTexts();
            base.Refresh();
        }

        void RefreshItemTexts()
        {
            for (int i = 0; i < _list.Items.Count; i++) _list.Items[i] = _list.Items[i];
            _grid.Refresh();
        }

        void OnSelectionChanged()
        {
            _grid.SelectedObject = _list.SelectedItem;
            if (_list.SelectedItem != null) OnItemSelected(_list.SelectedItem);
        }

        void EditSelected()
        {
            if (!ObjectEditOnDoubleClick || _list.SelectedItem == null) return;
            using (var dlg = new MitaBex.Dialogs.FormObjectProperty(_list.SelectedItem, _list.SelectedItem.ToString()))
                dlg.ShowDialog(this);
            RefreshItemTexts();
        }

        protected virtual void OnItemAdded(object obj) => ItemAddedEvent?.Invoke(this, obj);

        protected virtual void OnItemSelected(object obj) => ItemSelectedEvent?.Invoke(this, obj);

        protected virtual void OnItemDoubleClick(object obj) { }

        protected virtual void OnItemRemoved(object obj) { }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            _list.BackColor = BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            _list.ForeColor = ForeColor;
        }
    }
}
