/*
 * Base class for PLC drivers. It keeps the DIbits and DObits shadows and builds bit-level DO
 * writes on top of the whole-word WriteDO. Derived classes supply the connection, word reads and
 * writes, memory blocks, polling control and events.
 */
using MitaBex.Settings;
using System;
using System.Collections.Generic;

namespace MitaBex.HW
{
    public abstract class PLCBase : IPLC
    {
        public abstract PinMap PinMap { get; set; }
        public SettingObject Setting { get; protected set; }

        public virtual bool IsConnected { get; protected set; } = false;
        public string Name { get; protected set; }

        #region DI Reading related

        /// <summary>
        /// Both shadows default to 16 bits. Derived classes may replace them, but WriteDOBit
        /// accepts only 2 or 4 output bytes.
        /// </summary>
        public BitField DIbits { get; protected set; } = new BitField(16);
        public BitField DObits { get; protected set; } = new BitField(16);

        /// <summary>
        /// Read a boolean value from PLC.DI.
        /// </summary>
        /// <param name="bit_index">Bit position in PLC memory. Must specified explicitly</param>
        /// <returns>bool value at specified bit position</returns>
        public bool ReadBit(int bit_index)
        {
            // Reads the whole DI word on each call; for example, bit 10 is tested with the mask
            // 0x400.
            uint dimValue = ReadDI();
            return (dimValue & (1 << bit_index)) != 0;
        }
        #endregion
        #region DO Writing related
        /// <summary>
        /// Write boolean value to PLC.DO.
        /// </summary>
        /// <param name="bit_index">Bit position in PLC memory. Must be specified explicitly</param>
        /// <param name="value">value to assign to specified bit position</param>
        public void WriteDOBit(int bit_index, bool value)
        {
            // The shadow is changed first, which may raise its BitChanged, and then the whole word
            // is sent, so the other outputs are rewritten with their shadow values. BitConverter
            // combines the bytes in machine byte order. Any other byte count throws after the
            // shadow has already changed.
            DObits[bit_index] = value;
            switch (DObits.ByteCount)
            {
                case 2:
                    WriteDO(BitConverter.ToUInt16(DObits.Data, 0));
                    return;
                case 4:
                    WriteDO(BitConverter.ToUInt32(DObits.Data, 0));
                    return;
                default:
                    throw new Exception($"PLC[{Name}] Invalid output bit count. Only support 16 or 32 bits");
            }
        }

        public void WriteDOBit(PinInfo pin, bool value)
        {
            // Only DO pins are accepted, and the pin's Index is used as the bit position.
            if (pin.Function != PinFunc.DO)
                throw new Exception($"PLC[{Name}] Invalid PIN function (required DO pin)");
            WriteDOBit(pin.Index, value);
        }

        #endregion

        protected PLCBase() { }

        #region Methods that MUST implement
        public abstract bool Connect();
        public abstract void Disconnect();

        public abstract List<IPLC.MemoryBlock> MemoryBlocks { get; }
        public abstract uint ReadDI();
        public abstract void ReadBlock(IPLC.MemoryBlock block);
        public abstract void WriteBlock(IPLC.MemoryBlock block);
        public abstract void WriteDO(uint values);
        public abstract bool Start();
        public abstract void Stop();
        public abstract void Pause();
        public abstract void Resume();
        public abstract void WaitUntilPaused();
        public abstract void Invalidate();
        #endregion

        /// <summary>
        /// Throws with the PLC name when IsConnected is false.
        /// </summary>
        public void AssertConnected()
        {
            if (!IsConnected)
            {
                throw new Exception($"PLC[{Name}] not connected");
            }
        }

        #region Event
        public abstract event IPLC.BitChangedEventHandler BitChangedEvent;
        public abstract event IPLC.ConnectedEventHandler ConnectedEvent;
        public abstract event IPLC.DisconnectedEventHandler DisconnectedEvent;
        public abstract event IPLC.MemoryBlockChangedEventHandler MemoryBlockChangedEvent;
        #endregion
    }
}
