/*
 * Drives a serial-port light controller whose settings supply the port name, baud rate and display
 * name; a change to the port name or baud rate reconnects at once. Connect closes and reopens a
 * single SerialPort that is reused across calls. The channel commands send framed text only while
 * that port is open, and they log failures rather than throw them.
 */
using System;
using System.IO.Ports;

namespace MitaBex.HW.LightController
{
  public class NoatechLightController : ILightController
  {
    public event ILightController.StatusChangedEventHandler ConnectedEvent;
    public event ILightController.StatusChangedEventHandler DisconnectedEvent;

    public Settings.SettingObject Setting { get; } = new MySetting();

    #region SETTINGS
    public class MySetting : Settings.SettingObject
    {
      public Settings.Property_<string> PortName { get; } = new Settings.Property_<string>("COM1", "CONNECTION", Settings.WriteProtectionType.ReadOnly);
      public Settings.Property_<int> BaudRate { get; } = new Settings.Property_<int>(19200, "CONNECTION", Settings.WriteProtectionType.ReadOnly);
      public Settings.Property_<string> Name { get; } = new Settings.Property_<string>("NOATECH_LC", "GENERAL", Settings.WriteProtectionType.None);
    }
    #endregion

    private SerialPort _sp;

    public NoatechLightController()
    {
      // Subscribing here makes every later PortName or BaudRate change reopen the port; changes to
      // other properties are ignored.
      Setting.PropertyChangedEvent += Settings_PropertyChangedEvent;
    }

    private void Settings_PropertyChangedEvent(object sender, Settings.Property e)
    {
      try
      {
        if (e.Name == "PortName" || e.Name == "BaudRate")
          Connect();
      }
      catch(Exception ex)
      {
        Logger.Error(ex.Message);
      }
    }

    public bool Connect()
    {
      try
      {
        // Closing first matters because SerialPort refuses a new PortName while it is open; this
        // call also raises DisconnectedEvent even when nothing was open.
        Disconnect();
        Logger.Debug($"[{Name}] Connecting...");
        // The same SerialPort object is kept across reconnects; only the first call creates it.
        _sp = _sp ?? new SerialPort();
        _sp.PortName = (string)((MySetting)Setting).PortName;
        _sp.BaudRate = (int)((MySetting)Setting).BaudRate;
        _sp.Open();
        if (_sp.IsOpen)
        {
          Logger.Info($"[{Name}] Connected.");
          ConnectedEvent?.Invoke(this);
        }
        else
          Logger.Error($"[{Name}] Failed to connect.");
        return _sp.IsOpen;
      }
      catch (Exception e)
      {
        Logger.Error(e.Message);
      }
      return false;
    }
    public string Name => (string)((MySetting)Setting).Name;

    public bool Disconnect()
    {
      try
      {
        Logger.Debug($"[{Name}] Disconnecting...");
        _sp?.Close();
        DisconnectedEvent?.Invoke(this);
        return true;
      }
      catch(Exception e)
      {
        Logger.Error(e.Message);
      }
      return false;
    }

    public bool Connected => _sp != null && _sp.IsOpen;

    /// <summary>
    /// Frames the command text between a leading 0x02 byte and a trailing 0x03 byte and writes it
    /// to the port; callers check Connected first.
    /// </summary>
    private void SendCmd_(string cmd)
    {
      var pb = new Net.PacketBuilder(Net.PacketBuilder.Endian.Big);
      pb.AppendByte(0x02);
      pb.AppendString(cmd);
      pb.AppendByte(0x03);
      pb.Send(_sp);
    }

    /// <summary>
    /// Enable or disable channel.
    /// </summary>
    /// <param name="channel"></param>
    public void SetEnable(int channel, bool enable)
    {
      try
      {
        Logger.Debug($"[{Name}] Setting CH{channel} = {(enable? "ON":"OFF")}...");
        if (!Connected)
          throw new Exception($"Device not connected!");
        // Discards any bytes already waiting in the receive buffer before the command is sent; no
        // reply is read afterwards.
        _sp.ReadExisting();
        // For example, turning channel 2 on sends the text CCH21.
        SendCmd_($"CCH{channel}{(enable ? 1 : 0)}");
        Logger.Debug($"[{Name}] OK");
      }
      catch(Exception e)
      {
        Logger.Error($"[{Name}] Failed to set chanel.");
        Logger.Error(e.Message);
      }
    }

    /// <param name="channel">0-2</param>
    /// <param name="percent">0-100</param>
    public void SetValue(int channel, int percent)
    {
      try
      {
        if (percent < 0) percent = 0;
        if (percent > 100) percent = 100;

        // Scales 0-100 to 0-255 with integer division, e.g. 50 gives 12750/100 = 127 and 5 gives
        // 12; ToString("000") pads to three digits, so channel 1 at 5% sends WCH1012.
        int v = percent * 255 / 100;

        Logger.Debug($"[{Name}] Setting CH{channel}.Value = {percent}%...");
        if (!Connected)
          throw new Exception($"Device not connected!");
        _sp.ReadExisting();
        SendCmd_($"WCH{channel}{v.ToString("000")}");
        Logger.Debug($"[{Name}] OK");
      }
      catch(Exception e)
      {
        Logger.Error($"[{Name}] Failed to set chanel value.");
        Logger.Error(e.Message);
      }
    }
  }
}
