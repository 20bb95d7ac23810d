/*
 * Connects cameras and scanners from JSON settings and tunes GigE bandwidth for cameras that share
 * a subnet. `ConnectScanner(info_file)` runs `ConnectScanner_` to open the camera and projector,
 * then `ApplyScannerProfile` to load a profile read back from the scanner itself. The other
 * `ConnectScanner` and `ApplyScannerSetting` take the profile from a settings node laid out as
 * signature, then Profiles, then profile name. Each scanner path ends with `OptimizeBandwidth`,
 * with packet size and reserve read from the registry.
 */
using MitaBex;
using MitaBex.MV;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace MitaBex.HW
{

    public class Utils
    {
        public static CameraDevice ConnectCamera(Json setting)
        {
            // A node without Type yields null rather than throwing; an unknown Type name makes
            // `Enum.Parse` throw.
            if (!setting.Contains("Type"))
                return null;
            CameraType type = (CameraType)Enum.Parse(typeof(CameraType), (string)setting["Type"]);
            CameraDevice c = new CameraDevice(type);
            DeviceInfo info = new DeviceInfo();
            info.Read(setting["DeviceInfo"]);
            if (!c.Connect(info))
            {
                throw new Exception($"Failed to connect to camera [{info.ToString()}].\nCheck if:\n-Camera is not attached?\n-Camera is currently in use?");
            }
            // Settings are applied only after a successful connect, then `Invalidate` is called.
            c.Read(setting);
            c.Invalidate();
            return c;
        }

        public static CameraDevice[] ConnectCameraArray(Json setting)
        {
            if (!setting.IsArray)
                throw new Exception("Invalid json input");
            int cnt = setting.Count;
            CameraDevice[] result = new CameraDevice[cnt];
            for (int i = 0; i < cnt; i++)
            {
                // A node without Type leaves a null entry; any connection exception aborts the
                // whole array.
                result[i] = ConnectCamera(setting[i]);
            }
            return result;
        }


        public static Dictionary<string, List<DeviceInfo>> GroupGigECameras(DeviceInfo[] gige_devs)
        {
            Dictionary<string, List<DeviceInfo>> group = new Dictionary<string, List<DeviceInfo>>();

            foreach (DeviceInfo dev in gige_devs)
            {
                string ip = (string)dev.GetString("IP");
                string[] ipsets = ip.Split('.');
                string signature = ipsets[0] + "." + ipsets[1] + "." + ipsets[2] + ".1";
                if (!group.ContainsKey(signature))
                {
                    group.Add(signature, new List<DeviceInfo>());
                }
                group[signature].Add(dev);
            }
            return group;
        }

        public static void OptimizeBandwidth(params CameraDevice[] cams)
        {
            // Registry defaults are a 9000 packet size and a 10 percent reserve when the values
            // are absent.
            OptimizeBandwidth(cams, Registry.GetIntValue("NetworkOptimizer", "PacketSize", 9000), Registry.GetIntValue("NetworkOptimizer", "ReservePecent", 10));
        }

        public static void OptimizeBandwidth(CameraDevice[] cams, int packet_size, float reserve_percent)
        {

            Dictionary<string, List<CameraDevice>> nets = new Dictionary<string, List<CameraDevice>>();
            foreach (var c in cams)
            {
                // One non-Basler camera stops the call before any camera is changed, because
                // grouping finishes before any settings are written.
                if (c.Type != CameraType.Basler) {
                    Logger.Warn("Failed to optimize bandwidth. Only support Basler GigE camera");
                    return;
                }
                string ip = (string)c.DeviceInfo.GetString("IP");
                string[] ipsets = ip.Split('.');
                string signature = ipsets[0] + "." + ipsets[1] + "." + ipsets[2] + ".1";
                if (!nets.ContainsKey(signature))
                {
                    nets.Add(signature, new List<CameraDevice>());
                }
                nets[signature].Add(c);
            }

            // With packet 9000 and reserve 10: inter-packet delay 9000 * 1.1 = 9900, frame step
            // 9000 * 1.05 = 9450, truncated to int.
            int interpackdelay = (int)(packet_size * (1.0f + reserve_percent / 100.0f));
            int txdelay = (int)(packet_size * (1.0f + reserve_percent * 0.5 / 100.0f));
            //for each network.
            foreach (var n in nets)
            {
                int ch_per_gev = n.Value.Count;
                Logger.Debug($"Network [{n.Key}]: {ch_per_gev} cameras");

                int time = 0;
                foreach (var c in n.Value)
                {
                    Logger.Debug($"Optimizing [{c.DeviceInfo.Description}]...");
                    c.PacketSize = packet_size;
                    // A lone camera gets only the reserve share, 9900 * 10 / 100 = 990; with three
                    // cameras each gets 9900 * 2 = 19800 so the others' packets fit in the gaps.
                    c.InterPacketDelay = ch_per_gev == 1 ? (int)(interpackdelay * reserve_percent / 100.0) : interpackdelay * (ch_per_gev - 1);
                    // Frame delays stagger within a subnet, 0, 9450 and 18900 for three cameras,
                    // so their frames do not start at once; `time` restarts at 0 for each subnet.
                    c.FrameTransmissionDelay = time;
                    time = time + txdelay;
                    // BandwidthReserve is set to 10 whatever `reserve_percent` was passed.
                    c.BandwidthReserve = 10;
                    c.BandwidthReserve = 10;
                    c.Invalidate();
                }
            }
        }


        public static void SaveCameraArraySetting(CameraDevice[] cams, string filename)
        {
            // An empty filename skips saving without error.
            if (filename == "")
                return;
            Json json = new Json();
            json.Write(cams);
            json.Save(filename);
        }


        public static SolvatorScan ConnectScanner(Json json_node, string signature, string profile)
        {
            Logger.Info("Connecting to scanner [" + signature + "]...");
            if (json_node == null)
                throw new Exception("Invalid setting data.");
            if (!json_node.Contains(signature))
                throw new Exception("Scanner signature not found! Please connect manually");
            // Settings are looked up as node[signature]["Profiles"][profile]; a missing signature
            // or profile throws with a hint to connect by hand.
            var profiles = json_node[signature]["Profiles"];
            if (!profiles.Contains(profile))
                throw new Exception("Scanner profile not found! Please connect manually");

            var scanner_node = profiles[profile];

            var cinfo = new DeviceInfo();
            cinfo.Read(scanner_node["Camera"]["DeviceInfo"]);
            var pinfo = new DeviceInfo();
            pinfo.Read(scanner_node["Projector"]["DeviceInfo"]);

            // Device types are fixed: a Basler camera and a DLPLCC4500 projector.
            var cam = new CameraDevice(CameraType.Basler);
            if (!cam.Connect(cinfo))
                throw new Exception("Failed to connect to camera: \n" + cinfo.ToString());



            ProjectorDevice prj = new ProjectorDevice(ProjectorType.DLPLCC4500);
            if (!prj.Connect(pinfo))
                throw new Exception("Failed to connect to projector: \n" + pinfo.ToString());


            var scan = new SolvatorScan();
            scan.Connect(cam, prj);
            if (!scan.IsConnected)
                throw new Exception("Failed to connect to scanner " + scan.Signature + "!");

            // The profile is read only after the scanner reports connected, and bandwidth is tuned
            // after that.
            scan.Read(scanner_node);
            Logger.Debug($"Optimizing camera bandwidth...");
            // Registry keys here are per scanner signature, each with defaults 9000 and 10.
            OptimizeBandwidth(new CameraDevice[] { cam },
            Registry.GetIntValue("Scanner\\" + scan.Signature + "\\PacketSize", 9000),
            Registry.GetIntValue("Scanner\\" + scan.Signature + "\\BandwidthReserve", 10));
            // Auto reconnect is turned off once the camera is set up.
            cam.EnableAutoReconnect = false;

            Logger.Info("Scanner connected! (" + scan.Signature + ")");
            return scan;
        }

        // apply scanner 
        public static void ApplyScannerSetting(SolvatorScan scanner, Json json_node, string profile)
        {
            if (scanner == null)
                throw new Exception("Scanner is null.");
            if (!scanner.IsConnected)
                throw new Exception("Scanner is not connected!");
            string signature = scanner.Signature;

            Logger.Info("Applying setting for scanner [" + signature + "]...");
            if (json_node == null || json_node.IsNull)
                throw new Exception("Invalid setting data.");
            if (!json_node.Contains(signature))
                throw new Exception("Scanner signature not found! Please connect manually");
            var profiles = json_node[signature]["Profiles"];
            if (!profiles.Contains(profile))
                throw new Exception("Scanner profile not found! Please connect manually");

            var scanner_node = profiles[profile];

            scanner.Read(scanner_node);
            Logger.Debug($"Optimizing camera bandwidth...");
            // Unlike the connect paths, these registry keys are shared under "Scanner\Camera" and
            // not per signature.
            OptimizeBandwidth(new CameraDevice[] { scanner.Camera },
            Registry.GetIntValue("Scanner\\Camera\\PacketSize", 9000),
            Registry.GetIntValue("Scanner\\Camera\\BandwidthReserve", 10));
        }

        /// <summary>
        /// Connect scanner based on json.
        /// </summary>
        /// <param name="scanner_info"></param>
        /// <returns></returns>
        internal static SolvatorScan ConnectScanner_(Json scanner_info)
        {
            if (scanner_info == null || scanner_info.IsNull)
                throw new Exception("Invalid Scanner info!");
            var cam_info = scanner_info["CameraInfo"];
            var prj_info = scanner_info["ProjectorInfo"];
            if (cam_info == null || cam_info.IsNull)
                throw new Exception("Invalid Scanner.CameraInfo!");
            if (prj_info == null || prj_info.IsNull)
                throw new Exception("Invalid Scanner.ProjectorInfo!");

            var cam = new CameraDevice(CameraType.Basler);
            ProjectorDevice prj = new ProjectorDevice(ProjectorType.DLPLCC4500);

            // Device info is loaded into the new devices before `Connect()` is called without
            // arguments.
            cam.DeviceInfo.Read(cam_info);
            prj.DeviceInfo.Read(prj_info);

            Logger.Debug("Connecting to camera device...");
            // Results of the two `Connect()` calls are not checked here; the `IsConnected` test
            // after `scan.Connect` is what raises a failure.
            cam.Connect();
            Logger.Debug("Connecting to projector device...");
            prj.Connect();


            var scan = new SolvatorScan();
            scan.Connect(cam, prj);
            if (!scan.IsConnected)
                throw new Exception("Failed to connect to scanner " + scan.Signature + "!");

            Logger.Debug($"Optimizing camera bandwidth...");
            OptimizeBandwidth(new CameraDevice[] { cam },
            Registry.GetIntValue("Scanner\\" + scan.Signature + "\\PacketSize", 9000),
            Registry.GetIntValue("Scanner\\" + scan.Signature + "\\BandwidthReserve", 10));
            cam.EnableAutoReconnect = false;

            Logger.Info("Scanner connected! (" + scan.Signature + ")");
            return scan;
        }
        /// <summary>
        /// Connect profile of an scanner. use internally after connect_scanner
        /// </summary>
        /// <param name="scanner"></param>
        /// <param name="profile_name"></param>
        public static void ApplyScannerProfile(SolvatorScan scanner, string profile_name)
        {
            if (scanner == null || !scanner.IsConnected)
                throw new Exception("Scanner is not connected!");
            Logger.Debug("Reading config file from scanner [" + scanner.Signature + "] ...");
            Json config = null;
            // Up to five read attempts; each exception is logged and retried, and the first
            // attempt that does not throw ends the loop.
            for (int i = 0; i < 5; i++)
            {
                try { config = scanner.ReadData(); }
                catch (Exception e)
                {
                    Logger.Error(e.Message);
                    continue;
                }
                break;
            }

            // Both five failures and a read that returned null end here.
            if (config == null)
                throw new Exception("Failed to read calib data from scanner");

            Logger.Debug("Applying scanner configuration...");
            // The profile comes from the config stored in the scanner, not from a local file.
            var profile_node = config["Profiles"][profile_name];
            scanner.Read(profile_node);
            Logger.Debug("OK");
        }


        /// <summary>
        /// Connect scanner from previously saved infofile
        /// default: using "Default" profile
        /// </summary>
        /// <param name="info_file"></param>
        /// <returns></returns>
        public static SolvatorScan ConnectScanner(string info_file, string profile = "Default")
        {
            // The whole info file is logged at debug level before connecting.
            var json = Json.ReadFromFile(info_file);
            Logger.Debug(json.ToString());
            SolvatorScan scanner = ConnectScanner_(json);
            // Checked again after `ConnectScanner_` before the profile is applied.
            if (!scanner.IsConnected)
                throw new Exception("Failed to connect to scanner " + scanner.Signature);
            ApplyScannerProfile(scanner, profile);
            return scanner;
        }

        /// <summary>
        /// Async version of connect scanner
        /// </summary>
        /// <param name="info_file"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        public static async Task<SolvatorScan> ConnectScannerAsync(string info_file, string profile = "Default")
        {
            // With no await, the whole connection runs on the calling thread and a finished task
            // is returned.
            return Utils.ConnectScanner(info_file, profile);
        }
    }
}
