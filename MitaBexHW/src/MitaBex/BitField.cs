/*
 * Keeps a fixed number of bits in a byte array and raises BitChanged once for each bit whose value
 * actually changes, whether it is set through the indexer, as a whole byte with SetByte, or as
 * many bytes through Data. Bit n lives in byte n / 8 at position n % 8.
 */
using System;


namespace MitaBex
{
    public class BitField
    {
        byte[] data;

        /// <summary>
        /// The getter returns the live array, so writes into it change bits without raising events.
        /// The setter copies only as many bytes as both sides have: extra input bytes are ignored,
        /// and a shorter input leaves the remaining bytes as they were.
        /// </summary>
        public byte[] Data
        {
            get
            {
                return data;
            }
            set
            {
                int copylength = System.Math.Min(ByteCount, value.Length);
                for (int i = 0; i < copylength; ++i)
                {
                    SetByte(i, value[i]);
                }
            }
        }

        public int Length
        {
            get; private set;
        } = 16;

        public event OnBitChanged BitChanged;
        public delegate void OnBitChanged(int index, bool old_value, bool new_value);

        /// <summary>
        /// For example, an old byte of 0x05 and a new byte of 0x06 raise bit 0 true to false, then
        /// bit 1 false to true. Events fire before the byte is stored, so handlers that read the
        /// field still see the old byte.
        /// </summary>
        public void SetByte(int byteid, byte value)
        {
            byte old_value = data[byteid];
            byte new_value = value;

            if (old_value != new_value)
            {
                for (int i = 0; i < 8; ++i)
                {
                    bool a = GetBit(old_value, i);
                    bool b = GetBit(new_value, i);
                    if (a != b)
                        BitChanged?.Invoke(byteid * 8 + i, a, b);
                }
                data[byteid] = value;
            }
        }

        public static void SetBit(ref byte data, int b)
        {
            data |= (byte)(1 << b);
        }

        public static void ClearBit(ref byte data, int b)
        {
            data &= (byte)(~(1 << b));
        }

        public static bool GetBit(byte data, int b)
        {
            return ((data >> b) & 0x1) != 0;
        }

        public int ByteCount
        {
            get
            {
                // Rounds up: a length of 12 bits needs 2 bytes.
                return Length / 8 + ((Length % 8 > 0) ? 1 : 0);
            }
            set
            {
                // The setter makes Length a whole number of bytes and keeps the leading old bytes.
                Length = value * 8;
                byte[] old_data = data;
                data = new byte[value];
                Array.Copy(old_data, data, System.Math.Min(old_data.Length, data.Length));
            }
        }


        /// <summary>
        /// Index 10 reads or writes byte 1, bit 2. Writing a value the bit already has raises
        /// nothing.
        /// </summary>
        public bool this[int index]
        {
            get
            {
                int byte_ind = index / 8;
                int bit_ind = index % 8;
                return GetBit(data[byte_ind], bit_ind);
            }
            set
            {
                int byte_ind = index / 8;
                int bit_ind = index % 8;
                bool old_value = GetBit(data[byte_ind], bit_ind);
                if (old_value != value)
                {
                    if (value)
                        SetBit(ref data[byte_ind], bit_ind);
                    else
                        ClearBit(ref data[byte_ind], bit_ind);

                    BitChanged?.Invoke(index, old_value, value);
                }
            }
        }

        public BitField(int length)
        {
            Length = length;
            data = new byte[ByteCount];
        }
    }
}
