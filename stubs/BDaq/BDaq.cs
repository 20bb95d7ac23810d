// Stand-in for Advantech DAQNavi (Automation.BDaq), the Windows driver of the DIO cards. Only the members that
// MitaBex.HW.AdvantechDaq calls are here. Each device number is a card with PortCount DI and DO ports whose
// states live in memory (DeviceStore): DO written reads back, and DI is set from outside with DeviceStore.SetDI.
using System;
using System.Collections.Generic;

namespace Automation.BDaq
{
    public enum ErrorCode
    {
        Success = 0,
        ErrorDeviceNotExist = -1,
        ErrorParamOutOfRange = -2,
    }

    /// <summary>Port states of every stand-in card, by device number.</summary>
    public static class DeviceStore
    {
        /// <summary>Ports per direction of each card (DAQ_PORTS overrides it).</summary>
        public static int PortCount = int.TryParse(Environment.GetEnvironmentVariable("DAQ_PORTS"), out var n) ? n : 4;

        internal class Card { public byte[] DI, DO; }
        static readonly Dictionary<int, Card> _cards = new Dictionary<int, Card>();

        /// <summary>
        /// Any device number reaching here gets a zeroed card on first use, whereas DAQNavi only
        /// opens devices installed on the machine.
        /// </summary>
        internal static Card Get(int device)
        {
            lock (_cards)
            {
                if (!_cards.TryGetValue(device, out var c))
                    _cards[device] = c = new Card { DI = new byte[PortCount], DO = new byte[PortCount] };
                return c;
            }
        }

        /// <summary>Sets a DI port of a card, as the wiring outside the card would.</summary>
        public static void SetDI(int device, int port, byte value)
        {
            var c = Get(device);
            lock (c) c.DI[port] = value;
        }

        public static void SetDIBit(int device, int bit, bool value)
        {
            var c = Get(device);
            lock (c)
            {
                if (value) c.DI[bit / 8] |= (byte)(1 << (bit % 8));
                else c.DI[bit / 8] &= (byte)~(1 << (bit % 8));
            }
        }

        public static byte GetDO(int device, int port)
        {
            var c = Get(device);
            lock (c) return c.DO[port];
        }
    }

    public class DeviceInformation
    {
        public int DeviceNumber { get; set; }
        /// <summary>
        /// A fixed text built from the number, where DAQNavi reports the installed device's own
        /// name.
        /// </summary>
        public string Description => $"StandIn DIO card,BID#{DeviceNumber}";

        public DeviceInformation(int deviceNumber)
        {
            DeviceNumber = deviceNumber;
        }

        public override string ToString() => $"DeviceNumber={DeviceNumber}, Description={Description}";
    }

    public class DioFeatures
    {
        public int PortCount { get; internal set; }
    }

    /// <summary>Common part of the DI and DO controls.</summary>
    public abstract class DioCtrlBase
    {
        DeviceInformation _dev;
        internal DeviceStore.Card Card;

        public DeviceInformation SelectedDevice
        {
            get => _dev;
            set
            {
                _dev = value;
                Card = value != null && value.DeviceNumber >= 0 ? DeviceStore.Get(value.DeviceNumber) : null;
                // Every card has the same port count, taken from DAQ_PORTS or 4, instead of the
                // count of the card model as in DAQNavi.
                Features.PortCount = Card == null ? 0 : DeviceStore.PortCount;
            }
        }

        public bool Initialized => Card != null;
        public DioFeatures Features { get; } = new DioFeatures();

        protected abstract byte[] Ports { get; }

        protected ErrorCode ReadPorts(int start, int count, byte[] data)
        {
            if (!Initialized) return ErrorCode.ErrorDeviceNotExist;
            if (start < 0 || count < 0 || start + count > Features.PortCount || data == null || data.Length < count)
                return ErrorCode.ErrorParamOutOfRange;
            lock (Card) Array.Copy(Ports, start, data, 0, count);
            return ErrorCode.Success;
        }

        public ErrorCode Read(int port, out byte data)
        {
            var buf = new byte[1];
            var err = ReadPorts(port, 1, buf);
            data = buf[0];
            return err;
        }

        public ErrorCode Read(int startPort, int portCount, byte[] data) => ReadPorts(startPort, portCount, data);

        public ErrorCode ReadBit(int port, int bit, out byte data)
        {
            data = 0;
            if (bit < 0 || bit > 7) return ErrorCode.ErrorParamOutOfRange;
            var err = Read(port, out byte v);
            data = (byte)((v >> bit) & 1);
            return err;
        }
    }

    public class InstantDiCtrl : DioCtrlBase
    {
        protected override byte[] Ports => Card.DI;
    }

    public class InstantDoCtrl : DioCtrlBase
    {
        protected override byte[] Ports => Card.DO;

        public ErrorCode Write(int startPort, int portCount, byte[] data)
        {
            if (!Initialized) return ErrorCode.ErrorDeviceNotExist;
            if (startPort < 0 || portCount < 0 || startPort + portCount > Features.PortCount || data == null || data.Length < portCount)
                return ErrorCode.ErrorParamOutOfRange;
            lock (Card) Array.Copy(data, 0, Card.DO, startPort, portCount);
            return ErrorCode.Success;
        }

        public ErrorCode Write(int port, byte data) => Write(port, 1, new[] { data });

        public ErrorCode WriteBit(int port, int bit, byte data)
        {
            if (!Initialized) return ErrorCode.ErrorDeviceNotExist;
            if (port < 0 || port >= Features.PortCount || bit < 0 || bit > 7) return ErrorCode.ErrorParamOutOfRange;
            lock (Card)
            {
                if (data != 0) Card.DO[port] |= (byte)(1 << bit);
                else Card.DO[port] &= (byte)~(1 << bit);
            }
            return ErrorCode.Success;
        }
    }
}
