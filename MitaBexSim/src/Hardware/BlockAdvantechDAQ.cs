/*
 * Source block that reads a device's digital inputs through AdvantechDaq and publishes them as one
 * Int value. Start connects using DeviceId and only logs a failure, so Execute then keeps
 * reporting the device as not initialized. Each Execute packs the bytes read into a 64-bit integer
 * and notifies the output.
 */
using MitaBex.HW;
using MitaBex.Sim.Core;
using System;

namespace MitaBex.Sim.Hardware
{
    public class BlockAdvantechDAQ : BlockSingleOutputSourceBase
    {
        AdvantechDaq m_daq = new AdvantechDaq();

        public int DeviceId { get; set; } = 0;

        public BlockAdvantechDAQ() : base(DataType.Int)
        {
            Out.Text = "DI";
            Text = "AdvantechDAQ";
            ShowLabel = false;
            ShowPortText = true;
            CalcGeometry(false, false);
        }

        /// <summary>
        /// Both counts read as 0 while no device is connected.
        /// </summary>
        public int DOBitCount => m_daq.IsConnected ? m_daq.DOBitCount : 0;
        public int DIBitCount => m_daq.IsConnected ? m_daq.DIBitCount : 0;

        public override void Start()
        {
            if (!m_daq.Connect(DeviceId))
                Logger.Error($"Failed to connect to AdvantechDAQ#{DeviceId}");
        }

        public override void Execute()
        {
            if (!m_daq.IsConnected)
            {
                SetStatusError($"Device not initialized");
                return;
            }

            Tic();
            SetStatusOK();

            byte[] data = m_daq.ReadDI();
            Int64 di = 0;
            // Byte i fills bits 8i to 8i+7, so bytes {0x01, 0x02} give 0x0201, which is 513.
            for (int i = 0; i < data.Length; ++i)
            {
                di |= (Int64)data[i] << (i * 8);
            }

            Out.Data.IntValue = di;
            Toc();

            Out.NotifyAll();
        }
    }
}
