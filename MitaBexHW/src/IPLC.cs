using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace MitaBex.HW
{
    /// <summary>
    /// A PLC reached over the network: digital I/O words, named memory blocks, and a polling thread that reports
    /// bit and block changes (PLCBase holds the members). The memory block and the event delegates are nested, as
    /// the PLC classes name them IPLC.X or import them with "using static".
    /// </summary>
    public interface IPLC
    {
        delegate void BitChangedEventHandler(PinInfo pin, bool old_value, bool new_value);
        delegate void ConnectedEventHandler(string info);
        delegate void DisconnectedEventHandler();
        delegate void MemoryBlockChangedEventHandler(MemoryBlock block);

        /// <summary>
        /// A run of PLC memory starting at BaseAddress (in the PLC's own notation, e.g. "D100", "WM2000", "DB1.DBB0"),
        /// Length bytes long. Monitored blocks are read by the polling thread. Data always holds Length bytes.
        /// </summary>
        [JsonSerializable]
        public class MemoryBlock
        {
            byte[] _data = new byte[0];

            public string Name { get; set; } = "Block";
            public string BaseAddress { get; set; } = "";
            public int Length { get; set; } = 2;
            public bool Monitoring { get; set; } = false;

            [JsonSkip, Browsable(false)]
            public byte[] Data
            {
                get
                {
                    if (_data.Length != Length) Array.Resize(ref _data, System.Math.Max(0, Length));
                    return _data;
                }
                set => SetData(value);
            }

            [JsonSkip]
            public byte this[int index]
            {
                get => Data[index];
                set => Data[index] = value;
            }

            public MemoryBlock() { }

            public MemoryBlock(string name, string base_address, int length, bool monitoring = false)
            {
                Name = name;
                BaseAddress = base_address;
                Length = length;
                Monitoring = monitoring;
            }

            /// <summary>
            /// Copies Length bytes (fewer if src ends first) from src at offset into Data; true when any byte
            /// changed.
            /// </summary>
            public bool SetData(byte[] src, int offset = 0)
            {
                var data = Data;
                bool changed = false;
                int n = System.Math.Min(data.Length, src.Length - offset);
                for (int i = 0; i < n; i++)
                {
                    if (data[i] != src[offset + i])
                    {
                        data[i] = src[offset + i];
                        changed = true;
                    }
                }
                return changed;
            }

            public MemoryBlock Clone()
            {
                var b = new MemoryBlock(Name, BaseAddress, Length, Monitoring);
                b.SetData(Data);
                return b;
            }

            /// <summary>The bytes in hex, e.g. "01-A0-FF".</summary>
            [JsonSkip, Browsable(false)]
            public string Contents => BitConverter.ToString(Data);

            /// <summary>The bytes as ASCII text, with '.' for bytes that don't print.</summary>
            [JsonSkip, Browsable(false)]
            public string StringContents => new string(Data.Select(b => b >= 0x20 && b < 0x7F ? (char)b : '.').ToArray());

            public override string ToString() => $"{Name} [{BaseAddress}, {Length} bytes]";
        }
    }
}
