/*
 * Holds a device's pin list and answers lookups by function with index or name, builds DataTables
 * of the pins of one function for display, and saves or restores the list as a JSON array. Every
 * lookup, table and the sort work on the same `_pinList` that `Pins` hands out directly, so
 * changes made through `Pins` show up everywhere.
 */
using MitaBex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace MitaBex.HW
{
    public class PinMap : IJsonSerializable
    {

        /// <summary>
        /// Backing list for all pins; `Pins` returns this same list rather than a copy.
        /// </summary>
        private List<PinInfo> _pinList = new List<PinInfo>();
        public List<PinInfo> Pins { get { return _pinList; } }

        public void Sort()
        {
            // Orders by Function first, then Index, while Index stays below 1000: a with Function
            // 1, Index 3 against b with Function 2, Index 0 gives 1003 - 2000 = -997, so a comes
            // first.
            _pinList.Sort((a, b) =>
            {
                return (int)a.Function * 1000 + a.Index - (int)b.Function * 1000 - b.Index;
            });
        }

        /// <summary>
        /// Each indexer returns the first matching pin, or the element type's default when none
        /// match, so callers must handle a missing pin.
        /// </summary>
        public PinInfo this[PinFunc func, int index] => _pinList.Find(x => x.Function == func && x.Index == index);
        public PinInfo this[PinFunc func, string name] => _pinList.Find(x => x.Function == func && x.Name == name);
        /// <summary>
        /// Enum keys are matched by their `ToString()` name against `Name`, not by numeric value.
        /// </summary>
        public PinInfo this[PinFunc func, Enum key] => _pinList.Find(x => x.Function == func && x.Name == key.ToString());
        public PinInfo this[string name] => _pinList.Find(x => x.Name == name);
        public PinInfo this[Enum key] => _pinList.Find(x => x.Name == key.ToString());

        /// <summary>
        /// Input and output shortcuts are the `PinFunc.DI` and `PinFunc.DO` forms of the indexers
        /// above.
        /// </summary>
        public PinInfo GetInputPin(int idx) => this[PinFunc.DI, idx];
        public PinInfo GetInputPin(string name) => this[PinFunc.DI, name];
        public PinInfo GetInputPin(Enum key) => this[PinFunc.DI, key.ToString()];

        public PinInfo GetOutputPin(int idx) => this[PinFunc.DO, idx];
        public PinInfo GetOutputPin(string name) => this[PinFunc.DO, name];
        public PinInfo GetOutputPin(Enum key) => this[PinFunc.DO, key.ToString()];


        /// <summary>
        /// Rows follow list order, so calling `Sort` first gives rows ordered by Index.
        /// </summary>
        public DataTable GetPinTable(PinFunc func)
        {
            DataTable list = new DataTable();
            list.Columns.Add("Pin", typeof(int));
            list.Columns.Add("Name", typeof(string));
            list.Columns.Add("Desc", typeof(string));
            var pins = _pinList.FindAll(x => x.Function == func);
            foreach (var p in pins)
            {
                list.Rows.Add(p.Index, p.Name, p.Text);
            }
            return list;
        }

        public DataTable GetDispPinTable(PinFunc func)
        {
            DataTable list = new DataTable();
            list.Columns.Add("Pin", typeof(int));
            list.Columns.Add("Desc", typeof(string));
            var pins = _pinList.FindAll(x => x.Function == func);
            foreach (var p in pins)
            {
                // An empty Text falls back to Name so the Desc column always shows a label.
                list.Rows.Add(p.Index, p.Text == "" ? p.Name : p.Text);
            }
            return list;
        }

        public void Add(PinInfo pin)
        {
            _pinList.Add(pin);
        }

        public void Clear()
        {
            _pinList.Clear();
        }

        public void AddRange(params PinInfo[] pins)
        {
            _pinList.AddRange(pins);
        }

        public void RemoveAt(int idx)
        {
            _pinList.RemoveAt(idx);
        }

        public PinInfo[] ToArray()
        {
            return _pinList.ToArray();
        }

        public void Write(Json node)
        {
            node.FromArray<PinInfo>(_pinList.ToArray());
        }

        public void Read(Json node)
        {
            // Clearing first makes Read replace the pins rather than add to them.
            _pinList.Clear();
            _pinList.AddRange(node.ToArray<PinInfo>());
        }
    }
}
