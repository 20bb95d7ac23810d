using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Abeo.Controls.Common
{
    /// <summary>
    /// The list-only form of ObjectListControl, with the older member names: no property grid,
    /// Add shown only with AutoAddItem, and events whose sender is the ObjectListBox.
    /// </summary>
    public class ObjectListBox : ObjectListControl
    {
        public new delegate void ItemAddedEventHandler(ObjectListBox sender, object obj);
        public new delegate void ItemSelectedEventHandler(ObjectListBox sender, object obj);
        public delegate void ItemClearedEventHandler(ObjectListBox sender);

        public new event ItemAddedEventHandler ItemAddedEvent;
        public new event ItemSelectedEventHandler ItemSelectedEvent;
        public event ItemSelectedEventHandler ItemDoubleClickEvent;
        public event ItemSelectedEventHandler ItemRemovedEvent;
        /// <summary>Raised when removing leaves the list empty.</summary>
        public event ItemClearedEventHandler ItemClearedEvent;

        public ObjectListBox()
        {
            PropertyVisible = false;
            AddButtonVisible = false;
        }

        [Category("Behavior")] public bool AutoAddItem { get => AddButtonVisible; set => AddButtonVisible = value; }

        public void SetObjectList_<T>(List<T> list) => SetObjectList(list);

        public List<T> GetObjectList_<T>() => GetObjectList<T>();

        /// <summary>With confirm, the user is asked first.</summary>
        public void RemoveItem(object obj, bool confirm)
        {
            if (confirm && MessageBox.Show(this, "Remove " + obj + "?", Title, MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            RemoveItem(obj);
        }

        protected override void OnItemAdded(object obj) => ItemAddedEvent?.Invoke(this, obj);

        protected override void OnItemSelected(object obj) => ItemSelectedEvent?.Invoke(this, obj);

        protected override void OnItemDoubleClick(object obj) => ItemDoubleClickEvent?.Invoke(this, obj);

        protected override void OnItemRemoved(object obj)
        {
            ItemRemovedEvent?.Invoke(this, obj);
            if (Count == 0) ItemClearedEvent?.Invoke(this);
        }
    }
}
