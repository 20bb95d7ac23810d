/*
 * Decodes a controller status reply into flags. Two integers, read as bit masks, back the boolean
 * properties. FillStatusDict then copies each flag into the base dictionary under a name, so the
 * base indexer and ToString can see them. Bit 0x1 of Data2 has no property.
 */
using System;

namespace MitaBex.Robotics.Yaskawa
{
    public class YaskawaStatus : RobotStatus
    {
        public int Data1 { get; protected set; }
        public int Data2 { get; protected set; }
        public bool Step => (Data1 & 0x1) != 0;
        public bool OneCycle => (Data1 & 0x2) != 0;
        public bool Auto => (Data1 & 0x4) != 0;
        public bool Running => (Data1 & 0x8) != 0;
        public bool SafetySpeedOperation => (Data1 & 0x10) != 0;
        public bool Teach => (Data1 & 0x20) != 0;
        public bool Play => (Data1 & 0x40) != 0;
        public bool CommandRemote => (Data1 & 0x80) != 0;
        public bool HoldPendant => (Data2 & 0x2) != 0;
        public bool HoldExternal => (Data2 & 0x4) != 0;
        public bool HoldCommand => (Data2 & 0x8) != 0;
        public bool Alarm => (Data2 & 0x10) != 0;
        public bool Error => (Data2 & 0x20) != 0;
        public bool ServorON => (Data2 & 0x40) != 0;

        /// <summary>
        /// Expects "data1,data2". For example, "200,66" gives Data1 200, which sets Running, Play
        /// and CommandRemote, and Data2 66, which sets HoldPendant and ServorON. On a parse failure
        /// the error is logged and the dictionary stays empty.
        /// </summary>
        public YaskawaStatus(string stats)
        {
            try
            {
                string[] parts = stats.Split(',');
                Data1 = int.Parse(parts[0]);
                Data2 = int.Parse(parts[1]);
                FillStatusDict();
            }
            catch(Exception)
            {
                Logger.Error("Failed to parse status string (" + stats + ")");
            }
        }

        public YaskawaStatus(int data1, int data2)
        {
            Data1 = data1;
            Data2 = data2;
            FillStatusDict();
        }

        /// <summary>
        /// Clears the dictionary first so that a refill never keeps stale entries. The ServorON
        /// flag is stored under the key "ServoON".
        /// </summary>
        void FillStatusDict()
        {
            this.status.Clear();

            this["Step"] = Step;
            this["OneCycle"] = OneCycle;
            this["Auto"] = Auto;
            this["Running"] = Running;
            this["SafetySpeedOperation"] = SafetySpeedOperation;
            this["Teach"] = Teach;
            this["Play"] = Play;
            this["CommandRemote"] = CommandRemote;
            this["HoldPendant"] = HoldPendant;
            this["HoldExternal"] = HoldExternal;
            this["HoldCommand"] = HoldCommand;
            this["Alarm"] = Alarm;
            this["Error"] = Error;
            this["ServoON"] = ServorON;
        }
    }
}
