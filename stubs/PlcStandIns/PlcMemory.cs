// Part of the PLC server stand-ins (see Program.cs): the memory areas of one stand-in PLC.
using System;
using System.Collections.Generic;

namespace PlcStandIns
{
    /// <summary>
    /// Named byte areas (e.g. "X", "D", "WM", "I", "DB1"), created zero-filled on first use. Bit n of an area is
    /// bit n%8 of byte n/8. Every access locks the whole memory, so the servers and the test or console that
    /// flips inputs never see half-written data.
    /// </summary>
    public class PlcMemory
    {
        readonly Dictionary<string, byte[]> _areas = new Dictionary<string, byte[]>();
        public int AreaSize { get; }

        public PlcMemory(int areaSize = 65536)
        {
            AreaSize = areaSize;
        }

        byte[] Area(string name)
        {
            if (!_areas.TryGetValue(name, out var a))
                _areas[name] = a = new byte[AreaSize];
            return a;
        }

        /// <summary>False when the range leaves the area.</summary>
        public bool InRange(int offset, int count) => offset >= 0 && count >= 0 && offset + count <= AreaSize;

        public byte[] Read(string area, int offset, int count)
        {
            lock (this)
            {
                var r = new byte[count];
                Array.Copy(Area(area), offset, r, 0, count);
                return r;
            }
        }

        public void Write(string area, int offset, byte[] data, int dataOffset = 0, int count = -1)
        {
            if (count < 0) count = data.Length - dataOffset;
            lock (this) Array.Copy(data, dataOffset, Area(area), offset, count);
        }

        public bool GetBit(string area, int bit)
        {
            lock (this) return (Area(area)[bit / 8] >> (bit % 8) & 1) != 0;
        }

        public void SetBit(string area, int bit, bool value)
        {
            lock (this)
            {
                var a = Area(area);
                if (value) a[bit / 8] |= (byte)(1 << (bit % 8));
                else a[bit / 8] &= (byte)~(1 << (bit % 8));
            }
        }
    }
}
