using S7.Net;
using System;
using System.Text.RegularExpressions;

namespace MitaBex.HW.PLC
{
    /// <summary>
    /// A Siemens S7 address in text form, split into what S7.Net's Read and Write take:
    /// "IB4", "QW8", "MD10" (inputs, outputs, flags; B/W/D = byte, word, double word), "I0.1" (a bit),
    /// "DB1.DBB0", "DB1.DBW2", "DB1.DBD4", "DB1.DBX0.1" (data block 1).
    /// </summary>
    public class PLCAddress
    {
        public DataType DataType { get; }
        public int DbNumber { get; }
        public int StartByte { get; }
        public int BitNumber { get; } = -1;
        public VarType VarType { get; }

        static readonly Regex _area = new Regex(@"^([IQM])([BWD]?)(\d+)(?:\.([0-7]))?$");
        static readonly Regex _db = new Regex(@"^DB(\d+)\.DB([BWDX])(\d+)(?:\.([0-7]))?$");

        public PLCAddress(string address)
        {
            var a = (address ?? "").Trim().ToUpperInvariant();
            Match m;
            string size;
            if ((m = _db.Match(a)).Success)
            {
                DataType = DataType.DataBlock;
                DbNumber = int.Parse(m.Groups[1].Value);
                size = m.Groups[2].Value == "X" ? "" : m.Groups[2].Value;
            }
            else if ((m = _area.Match(a)).Success)
            {
                DataType = m.Groups[1].Value == "I" ? DataType.Input : m.Groups[1].Value == "Q" ? DataType.Output : DataType.Memory;
                size = m.Groups[2].Value;
            }
            else
                throw new ArgumentException($"Invalid S7 address: {address}");

            StartByte = int.Parse(m.Groups[3].Value);
            bool bit = size == "";
            if (bit != m.Groups[4].Success)
                throw new ArgumentException($"Invalid S7 address: {address}");
            if (bit) BitNumber = int.Parse(m.Groups[4].Value);
            VarType = bit ? VarType.Bit : size == "B" ? VarType.Byte : size == "W" ? VarType.Word : VarType.DWord;
        }
    }
}
