/*
 * Talks to a Siemens S7 PLC through S7.Net and keeps its settings under a path taken from the
 * constructor's name. Every settings change runs Invalidate, which checks the input and output bit
 * counts, sizes the DIbits and DObits images and copies the poll interval. After Connect, Start
 * runs a polling thread that reads the inputs and every monitored memory block each interval,
 * reconnecting when AutoReconnect allows. Bit changes in either image come back as BitChangedEvent
 * with the mapped PinInfo. Block and IO transfers and Invalidate share one lock, so the polling
 * thread and callers take turns.
 */
using MitaBex.HW.PLC;
using MitaBex.Settings;
using MitaBex.Utils;
using S7.Net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace MitaBex.HW.PLC
{
  /// <summary>
  /// MitaBex Controller for communicating with a Siemens compatible PLCs
  /// </summary>
  public class PlcSiemens : PLCBase
  {
    #region EVENTS
    public override event IPLC.BitChangedEventHandler BitChangedEvent;
    public override event IPLC.ConnectedEventHandler ConnectedEvent;
    public override event IPLC.DisconnectedEventHandler DisconnectedEvent;
    public override event IPLC.MemoryBlockChangedEventHandler MemoryBlockChangedEvent;
    #endregion

    #region INHERITED PROPERTIES
    public override List<IPLC.MemoryBlock> MemoryBlocks => _p.MemoryBlocks;
    /// <summary>
    /// The setter stores into the setting's Value, so a value that is not a PinMap stores null; the
    /// getter reads back through the same setting.
    /// </summary>
    public override PinMap PinMap { get => _p.PinMap; set => _p.PinMap.Value = value as PinMap; }
    #endregion

    #region SETTINGS
    public class MySetting : SettingObject
    {
      public Property_<bool> Debug { get; } = new Property_<bool>(false, WriteProtectionType.None, "");
      public Property_<int>  PollInterval { get; } = new Property_<int>(100, WriteProtectionType.ReadOnly, "");
      public Property_<bool> AutoReconnect { get; } = new Property_<bool>(true, WriteProtectionType.ReadOnly, "");
      #region CONNECTION
      public Property_<string> IP { get; } = new Property_<string>("192.168.1.100", "CONNECTION", WriteProtectionType.ReadOnly);
      public Property_<CpuType> CpuType { get; } = new Property_<CpuType>(S7.Net.CpuType.S7300, "CONNECTION", WriteProtectionType.ReadOnly);
      public Property_<short> RackID { get; } = new Property_<short>(0, "CONNECTION", WriteProtectionType.ReadOnly);
      public Property_<short> CPUSlot { get; } = new Property_<short>(2, "CONNECTION", WriteProtectionType.ReadOnly);
      #endregion
      #region IO

      #region INPUT
      public Property_<string> InputAddress { get; } = new Property_<string>("IB4", "IO.INPUT", WriteProtectionType.ReadOnly);
      public Property_<int> InputCount { get; } = new Property_<int>(32, "IO.INPUT", WriteProtectionType.ReadOnly);
      #endregion
      #region OUTPUT
      public Property_<string> OutputAddress { get; } = new Property_<string>("QB8", "IO.OUTPUT", WriteProtectionType.ReadOnly);
      public Property_<int> OutputCount { get; } = new Property_<int>(32, "IO.OUTPUT", WriteProtectionType.ReadOnly);
      #endregion
      #region PIN_MAP
      public Property_<PinMap> PinMap { get; } = new Property_<PinMap>(new PinMap(), "IO", typeof(PinMapEditor), WriteProtectionType.ReadOnly);
      #endregion
      #region MEMORY_BLOCK
      public Property_<List<IPLC.MemoryBlock>> MemoryBlocks { get; } = new Property_<List<IPLC.MemoryBlock>>(new List<IPLC.MemoryBlock>(), "IO", typeof(MemoryBlockListEditor), WriteProtectionType.ReadOnly);
      #endregion

      #endregion
      public MySetting(string path = "Siemens")
      {
        Serializer = new RegistrySerializer(path);
      }
    }
    private MySetting _p => Setting as MySetting;
    #endregion

    /// <summary>
    /// Check if the PLC is connected.
    /// </summary>
    public override bool IsConnected => _plc != null && _plc.IsConnected;

    /// <summary>
    /// Check if the polling thread is running.
    /// </summary>
    public ThreadSafeFlag Started { get; protected set; } = new ThreadSafeFlag(false);

    /// <summary>
    /// Check if the thread is paused.
    /// </summary>
    public ThreadSafeFlag Paused { get; protected set; } = new ThreadSafeFlag(false);

    private Plc _plc;             //<! Class to communicate with Siemens PLCs
    private Thread pollThread;    //<! Thread for polling the PLC
    private ThreadSafeFlag shouldStop = new ThreadSafeFlag(false); //<! true if we should terminate the poll thread
    private ThreadSafeFlag shouldPause = new ThreadSafeFlag(false); //<! true if we should pause the poll thread

    /// <summary>
    /// Copy of the PollInterval setting, taken by Invalidate; the poll loop reads this field, clamped to at least
    /// 1 ms.
    /// </summary>
    private ThreadSafeFlag PollInterval = new ThreadSafeFlag(100);

    public PlcSiemens(string name = "Siemens S7")
    {
      // The name serves both as the path given to the settings serializer and as the Name shown in
      // log lines and in the ConnectedEvent text.
      Setting = new MySetting(name);
      Name = name;

      // when Setting changes, we invalidate everything and set up
      // the addressing correctly
      Setting.PropertyChangedEvent += Setting_PropertyChangedEvent;

      // Pins not found in PinMap are still reported, with a placeholder PinInfo labelled N/A and
      // Unmapped pin.
      DIbits.BitChanged += (pin_id, old_value, new_value) =>
      {
        BitChangedEvent?.Invoke(
          PinMap[PinFunc.DI, pin_id] is PinInfo p ? p : new PinInfo(PinFunc.DI, pin_id, "N/A", "Unmapped pin"),
          old_value,
          new_value
        );
      };

      DObits.BitChanged += (pin_id, old_value, new_value) =>
      {
        BitChangedEvent?.Invoke(
          PinMap[PinFunc.DO, pin_id] is PinInfo p? p : new PinInfo(PinFunc.DO, pin_id, "N/A", "Unmapped pin"),
          old_value,
          new_value
        );
      };

      // Runs Invalidate once for the loaded values; an InputCount or OutputCount that is not a
      // multiple of 16 makes the constructor throw.
      Setting_PropertyChangedEvent(null, null);
    }
    /// <summary>
    /// Refreshes the IO setting by calling Invalidate()
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Setting_PropertyChangedEvent(object sender, Property e)
    {
      Invalidate();
    }

    private object locker = new object(); //<! For locking the access to the PLC.

    /// <inheritdoc/>
    public override bool Connect()
    {
      try
      {
        // Disconnect stops the polling thread only when the PLC was connected, so a thread left
        // running while disconnected keeps running.
        Disconnect();
        bool success = _Connect();
        if (!success) Logger.Error($"PLC[{Name}] Failed to connect!");
        return success;
      }
      catch (Exception e)
      {
        Logger.Error(e.Message);
      }
      return false;
    }
    
    private bool _Connect()
    {
      try
      {
        // Each attempt builds a new Plc object with 1000 ms read and write timeouts; the previous
        // one is closed first.
        _plc?.Close();
        _plc = new Plc((CpuType)_p.CpuType, _p.IP, (short)_p.RackID, (short)_p.CPUSlot);
        _plc.ReadTimeout = 1000;
        _plc.WriteTimeout = 1000;
        Logger.Debug($"PLC[{Name}] Connecting to {_p.IP}...");
        // When the ping fails within 500 ms, Open is skipped, IsConnected stays false and the
        // method returns false without raising ConnectedEvent.
        if (NetUtils.PingHost(_p.IP, 500)) // check whether the IP is reachable to avoid waiting until timeout
          _plc.Open();
        if (_plc.IsConnected)
          ConnectedEvent?.Invoke($"PLC[{Name}]({(string)_p.IP})");
        return _plc.IsConnected;
      }
      catch(Exception e)
      {
        Logger.Error(e.Message);
      }
      return false;
    }

    /// <inheritdoc/>
    public override void Disconnect()
    {
      try
      {
        // Returning here also skips DisconnectedEvent, so it fires only after a live connection is
        // closed or when closing throws.
        if (!IsConnected) return;
        // The polling thread is stopped before the Plc object is released, so it cannot read
        // through a closed connection.
        Stop();
        _plc?.Close();
        _plc = null;
        Logger.Debug($"PLC[{Name}] disconnected");
      }
      catch(Exception e)
      {
        Logger.Error(e.Message);
      }
      DisconnectedEvent?.Invoke();
    }

    /// <inheritdoc />
    public override void ReadBlock(IPLC.MemoryBlock block)
    {
      AssertConnected();

      lock (locker)
      {
        var addr = new PLCAddress(block.BaseAddress);
        // block.Length is passed as the count of VarType elements starting at StartByte of the
        // parsed base address; Invalidate checks that this is a Byte address but only logs a
        // mismatch.
        object result = _plc.Read(addr.DataType, addr.DbNumber, addr.StartByte, addr.VarType, block.Length);

        bool changed = false;
        if (result.GetType() == typeof(byte))
        {// when only one byte is returned
          changed = block.SetData(new byte[] { (byte)result });
        }
        else
          changed = block.SetData((byte[])result);
        // MemoryBlockChangedEvent is raised only when SetData reports new contents, so unchanged
        // polls stay silent.
        if (changed)
          MemoryBlockChangedEvent?.Invoke(block.Clone());
        if (_p.Debug)
          Logger.Debug($"PLC[{Name}] PLC->PC [{block.Name}]: {block.Contents} ({block.StringContents})");
      }
    }

    /// <inheritdoc />
    public override void WriteBlock(IPLC.MemoryBlock block)
    {
      AssertConnected();

      lock (locker)
      {
        var addr = new PLCAddress(block.BaseAddress);
        _plc.Write(addr.DataType, addr.DbNumber, addr.StartByte, block.Data);
        if (_p.Debug)
          Logger.Debug($"PLC[{Name}] PC->PLC [{block.Name}]: {block.Contents} ({block.StringContents})");
      }
    }

    /// <inheritdoc/>
    public override uint ReadDI()
    {
      AssertConnected();

      lock (locker)
      {
        var addr = new PLCAddress(_p.InputAddress);
        // Reads InputCount / 8 bytes; the value returned is the first 4 of them (zero-padded) in
        // host byte order, e.g. 01-00-00-00 gives 1 on little-endian.
        object result = _plc.Read(addr.DataType, addr.DbNumber, addr.StartByte, addr.VarType, DIbits.ByteCount);
        var buffer = (byte[])result;
        DIbits.Data = buffer;
        if (_p.Debug)
          Logger.Debug($"PLC[{Name}] PLC->PC [{_p.InputAddress}]: {BitConverter.ToString(buffer)}");
        // With InputCount 16 the buffer has 2 bytes, the padding makes 6 and ToUInt32 reads the
        // first 4; with 64 inputs only the first 32 reach the return value, though all 8 bytes
        // were assigned to DIbits.
        return BitConverter.ToUInt32(buffer.Concat(new byte[4]).ToArray(), 0);
      }
    }

    /// <inheritdoc/>
    public override void WriteDO(uint values)
    {
      AssertConnected();

      lock (locker)
      {
        // The uint carries 32 bits, laid out by GetBytes as 4 bytes in host byte order.
        DObits.Data = BitConverter.GetBytes(values);
        var addr = new PLCAddress(_p.OutputAddress);
        // The bit image holds OutputCount / 8 bytes, so no byte past the outputs is written.
        byte[] buffer = DObits.Data;
        _plc.Write(addr.DataType, addr.DbNumber, addr.StartByte, buffer);
        if (_p.Debug)
          Logger.Debug($"PLC[{Name}] PC->PLC [{_p.OutputAddress}]: {BitConverter.ToString(buffer)}");
      }
    }

    /// <inheritdoc/>
    public override bool Start()
    {
      // Calling Start while the thread runs only logs a warning and reports success.
      if (Started)
      { Logger.Warn($"PLC[{Name}] Already connected"); return true; }
      Stop();

      // A previous Stop leaves shouldStop set, so both flags are cleared before the new thread can
      // read them.
      shouldStop.Set(false);
      shouldPause.Set(false);
      Logger.Debug($"PLC[{Name}] Starting polling thread...");
      pollThread = new Thread(() =>
      {
        while (true)
        {
          try
          {
            if (shouldStop) break;
            // While disconnected, DisconnectedEvent is raised on every pass; with AutoReconnect
            // off the thread ends, otherwise it retries every 5 seconds.
            if (!IsConnected)
            {
              DisconnectedEvent?.Invoke();
              if (!_p.AutoReconnect) break;
              Logger.Debug($"PLC[{Name}] Trying to reconnect to {_p.IP}...");
              if (!_Connect())
              {
                Logger.Error($"PLC[{Name}] Failed to connect!");
                Thread.Sleep(5000);
                continue;
              }
            }

            bool stopWhilePaused = false;
            // Paused is set from inside this loop, which is what WaitUntilPaused waits for, and
            // shouldStop is still honoured while paused.
            while (shouldPause)
            {
              Logger.Debug($"PLC[{Name}] Polling thread paused.");
              if (shouldStop) { stopWhilePaused = true; break; }
              Paused.Set(true);
              Thread.Sleep(10);
            }
            if (stopWhilePaused) break;

            // Paused stays true after Resume until this pass, so callers see the resume only once
            // polling actually continues.
            if (Paused)
            {
              Paused.Set(false);
              Logger.Debug($"PLC[{Name}] Polling thread resumed.");
            }

            // An exception here skips the Sleep below, so the next pass, including the connection
            // check, starts at once.
            ReadDI();
            foreach (var block in MemoryBlocks)
              if (block.Monitoring)
                ReadBlock(block);
            Thread.Sleep(System.Math.Max(1, PollInterval)); // poll delay
          }
          catch (IOException e)
          {
            Logger.Error($"PLC[{Name}] connection lost");
            Logger.Error(e.Message);
          }
          catch (Exception e)
          {
            Logger.Error(e.Message);
          }
        }
        // Clearing Started is the thread's last act, and Stop waits on it.
        Started.Set(false);
      });
      // Both are set before Start: a thread that exits at once clears Started last, and the
      // priority of an ended thread cannot be set.
      Started.Set(true);
      pollThread.Priority = ThreadPriority.Highest;
      pollThread.Start();
      Logger.Info($"PLC[{Name}] polling thread started.");
      return true;
    }

    /// <inheritdoc/>
    public override void Stop()
    {
      if (!Started) return;
      Logger.Debug($"PLC[{Name}] Stopping polling thread...");
      // Stop must not be called from the polling thread: it would wait on Started, which only that
      // thread clears.
      shouldStop.Set(true);
      while (Started)
        Thread.Sleep(50);
      pollThread?.Join();
      Logger.Debug($"PLC[{Name}] Polling thread terminated!");
    }

    /// <inheritdoc/>
    public override void Pause()
    {
      // Only requests the pause; the thread notices it at the start of its next pass, after the
      // current reads and sleep.
      shouldPause.Set(true);
    }

    /// <inheritdoc/>
    public override void Resume()
    {
      shouldPause.Set(false);
    }

    /// <inheritdoc/>
    public override void WaitUntilPaused()
    {
      // Spins until the polling thread sets Paused, so it blocks for as long as no running thread
      // has reached its pause loop.
      while (!Paused)
        Thread.Sleep(50);
    }
    
    /// <summary>
    /// Forces the address to be of certain data types.
    /// 
    /// <para>This function is used by the Invalidate() internally.</para>
    /// </summary>
    /// <param name="addr_str">Address in string format.</param>
    /// <param name="data_type">Data type to be forced.</param>
    private void _ForceDataType(string addr_str, VarType data_type)
    {
      // A parse failure is rethrown with the offending address in the message, dropping the
      // original exception.
      PLCAddress addr = null;
      try { addr = new PLCAddress(addr_str); }
      catch (Exception)
      {
        throw new Exception($"PLC[{Name}] Invalid PLC address: {addr_str}");
      }
      // Only the VarType is checked; DataType, DB number and start byte are logged but not
      // constrained.
      if (addr.VarType != data_type)
        throw new Exception($"PLC[{Name}] Address must be {data_type.ToString()}");
      Logger.Debug($"PLC[{Name}] Address [{addr_str}]: \nDataType={addr.DataType}\nVarType={addr.VarType}\nDBNum={addr.DbNumber}\nStartByte={addr.StartByte}\nBitNum={addr.BitNumber}\n");
    }

    /// <summary>
    /// Refreshes the IO setting.
    /// </summary>
    public override void Invalidate()
    {
      // Holding the lock keeps a read or write from running while the byte counts and poll
      // interval change.
      lock (locker)
      {
        // Input
        if (_p.InputCount % 16 != 0)
          throw new Exception($"PLC[{Name}] InputCount must be multiples of 16");
        // A multiple of 16 gives an even byte count, e.g. 32 inputs give 4 bytes.
        DIbits.ByteCount = _p.InputCount / 8;

        // Output
        if (_p.OutputCount % 16 != 0)
          throw new Exception($"PLC[{Name}] OutputCount must be multiples of 16");
        DObits.ByteCount = _p.OutputCount / 8;
        // The polling thread picks up the new interval at its next sleep without restarting.
        PollInterval.Set((int)_p.PollInterval);
        
        // Address errors are only logged, so one bad address neither stops the other checks nor
        // makes Invalidate throw; only the count checks above throw.
        try { _ForceDataType(_p.InputAddress, VarType.Byte); }
        catch (Exception e) { Logger.Error(e.Message); }
        try { _ForceDataType(_p.OutputAddress, VarType.Byte); }
        catch (Exception e) { Logger.Error(e.Message); }

        // Mem blocks
        foreach (var block in MemoryBlocks)
        {
          try { _ForceDataType(block.BaseAddress, VarType.Byte); }
          catch (Exception e) { Logger.Error(e.Message); }
        }
      }
    }
  }
}
