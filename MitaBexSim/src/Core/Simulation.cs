/*
 * Keeps a diagram's blocks under unique names, wires their ports, and runs them cyclically on a
 * background thread. AddBlock names each block, and Connect links an output port to an input port
 * either by object or by "block.port" address. Start starts every block and launches a loop that
 * calls DoCycle and sleeps DelayMs until Stop or a newer Start ends it, while Pause and Resume
 * flip a flag checked by that loop. Write/Read and Save serialize blocks and connections as Json
 * stored in CBOR, and WriteLib/ReadLib do the same for subsystem blocks only. A subsystem refuses
 * to run.
 */
using MitaBex.Sim;
using MitaBex.Sim.Custom;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;

namespace MitaBex.Sim.Core {
  public class Simulation {
    public Dictionary<string, Block>.ValueCollection Blocks {
      get => m_blocks.Values;
    }
    public void SetIsSubSystem(bool is_subsystem) {
      this.IsSubSystem = is_subsystem;
    }
    public int CycleCount { get; protected set; } = 0;

    public double Elapsed => m_sw.Elapsed.TotalMilliseconds;

    public bool IsRunning { get; protected set; } = false;
    public bool IsPaused => m_shouldPause;
    public bool IsSubSystem { get; protected set; } = false;

    public int DelayMs { get; set; } = 10;



    Dictionary<string, Block> m_blocks = new Dictionary<string, Block>();
    public delegate void CycleCompletedEventHandler();
    public event CycleCompletedEventHandler CycleCompleted = null;

    public delegate void CycleTimeReportEventHandler(double elapsed);
    public event CycleTimeReportEventHandler CycleTimeReport = null;

    Stopwatch m_sw = new Stopwatch();

    bool m_shouldStop = false;
    bool m_shouldPause = false;
    /// <summary>
    /// Each Start increments this and its thread captures the value. A thread quits once the value
    /// differs, so a loop from an earlier Start ends even after m_shouldStop is cleared again.
    /// </summary>
    volatile int m_generation = 0;
    /// <summary>
    /// Held for each whole cycle, and the generation is checked again inside it.
    /// </summary>
    readonly object m_cycleLock = new object();

    public Simulation() {

    }

    ~Simulation() {
      Stop();
    }

    public void RemoveBlock(Block b) {
      Logger.Debug("Removing block $" + b.Name);
      b.Disconnect();
      m_blocks.Remove(b.Name);
    }

    public void AddBlock(Block b) {
      // Port blocks are allowed only in a subsystem. Types are compared by their simple Name.
      if (!IsSubSystem) {
        if (b.GetType().Name == typeof(BlockInputPort).Name || b.GetType().Name == typeof(BlockOutputPort).Name) {
          Logger.Error("Cant add block because this is not a subsystem");
          return;
        }
      }
      int i = 0;
      string name;
      while (m_blocks.ContainsKey(name = b.Name + "_" + i)) i++;

      if (b.GetType().Name == typeof(BlockInputPort).Name) {
        b.Text = string.Format("in{0}", i);
      }
      if (b.GetType().Name == typeof(BlockOutputPort).Name) {
        b.Text = string.Format("out{0}", i);
      }
      b.SetName(name);
      // The first five characters are dropped, so "BlockAdd_2" gets the label "Add_2".
      b.Label = name.Substring("Block".Length);
      m_blocks.Add(name, b);
    }

    public void Connect(string outport, string inport) {
      try {
        // Addresses have the form "block.port" and only the first two dot-separated parts are
        // used. An unknown block name throws, which is logged.
        string[] a1 = outport.Split('.');
        string[] a2 = inport.Split('.');
        var output = m_blocks[a1[0]].GetOutput(a1[1]);
        var input = m_blocks[a2[0]].GetInput(a2[1]);
        Connect(output, input);
      }
      catch (Exception e) {
        Logger.Error(e.Message);
      }
    }

    public void Connect(Port p1, Port p2) {
      try {
        //	One of ports is null!
        if (p1 == null || p2 == null) {
          Port p = (p1 != null) ? p1 : p2;
          if (p == null) return;
          if (p.IsConnected) {
            if (p.Type == PortType.Input) {
              InputPort ip = (InputPort)p;
              ip.Input.Disconnect(ip);
            }
          }
          return;
        }

        //	Both ports are ok...
        if (p1 == p2) return;
        if (p1.Parent == p2.Parent) return;

        if (p1.Type == p2.Type) {
          Logger.Error("Could not connect ports of same type");
          return;
        }

        InputPort ipt = (InputPort)((p1.Type == PortType.Input) ? p1 : p2);
        OutputPort otp = (OutputPort)((p1.Type == PortType.Output) ? p1 : p2);

        otp.Connect(ipt);
      }
      catch (Exception e) {
        Logger.Error(e.Message);
      }
    }

    public Block GetBlock(string name) {
      return m_blocks[name];
    }

    public Block GetBlockAtPos(PointF p) {
      foreach (var b in Blocks)
        if (b.SelectionRect.Contains(p)) {
          return b;
        }
      return null;
    }

    public void ClearSelection() {
      foreach (var b in Blocks) b.Selected = false;
    }

    public void SelectAll() {
      foreach (var b in Blocks) b.Selected = true;
    }

    public List<Block> GetBlockInside(RectangleF rect) {
      var lst = new List<Block>();
      foreach (var b in Blocks) {
        // A block counts only if its bound lies wholly inside the rect.
        if (rect.Contains(b.Bound)) lst.Add(b);
      }
      return lst;
    }

    public void CloneBlocks(List<Block> blks, float dx, float dy) {
      Logger.Debug($"Clonning {blks.Count} blocks...");
      var kv = new Dictionary<string, string>();
      // The caller's list is sorted in place so that clones are named in name order. kv maps each
      // original name to its clone's name.
      blks.Sort((x, y) => x.Name.CompareTo(y.Name));
      foreach (var blk in blks) {
        var nblk = blk.MakeClone();
        AddBlock(nblk);
        kv.Add(blk.Name, nblk.Name);
        nblk.RelocateRel(dx, dy);
      }

      foreach (var b in blks) {
        foreach (var ip in b.Inputs) {
          // An input whose source was cloned too is linked to the clone's output; otherwise it is
          // linked to the original source. Outgoing links to blocks that were not cloned are not
          // copied.
          string tip = ip.Address.Replace(ip.Parent.Name, kv[ip.Parent.Name]);  //	Destination name
          if (ip.IsConnected) {
            string tout = "";//	Source name
            if (kv.ContainsKey(ip.Input.Parent.Name))
              tout = ip.Input.Address.Replace(ip.Input.Parent.Name, kv[ip.Input.Parent.Name]);
            else
              tout = ip.Input.Address;
            Connect(tout, tip);
          }
        }
      }
    }


    public List<BlockInputPort> GetInputPortBlocks() {
      List<BlockInputPort> lst = new List<BlockInputPort>();
      foreach (var b in Blocks) {
        if (b.GetType().Name == typeof(BlockInputPort).Name) {
          // When two port blocks share a Text, the first one met is kept and later ones are logged
          // and skipped.
          if (lst.Find(x => x.GetType().Name == typeof(BlockInputPort).Name && x.Text == b.Text) != null) {
            Logger.Error("Duplicated input port name: " + b.Text);
            continue;
          }
          lst.Add((BlockInputPort)b);
        }
      }
      return lst;
    }

    public List<BlockOutputPort> GetOutputPortBlocks() {
      List<BlockOutputPort> lst = new List<BlockOutputPort>();
      foreach (var b in Blocks) {
        if (b.GetType().Name == typeof(BlockOutputPort).Name) {
          if (lst.Find(x => x.GetType().Name == typeof(BlockOutputPort).Name && x.Text == b.Text) != null) {
            Logger.Error("Duplicated output port name: " + b.Text);
            continue;
          }
          lst.Add((BlockOutputPort)b);
        }
      }
      return lst;
    }

    public void Start() {
      if (IsSubSystem) {
        Logger.Warn("Cant run subsystem");
        return;
      }

      // Calling Start while paused only resumes the existing loop.
      if (IsPaused) {
        Resume();
        return;
      }

      if (IsRunning) {
        Logger.Warn("Simulation is running");
        return;
      }

      Logger.Debug("Starting simulation...");
      CycleCount = 0;

      foreach (Block b in Blocks) {
        b.Selected = false;
        b.Start();
      }

      m_sw.Restart();

      m_shouldPause = false;
      m_shouldStop = false;
      int gen = ++m_generation;

      new Thread(new ThreadStart(() => {
        Stopwatch sw2 = new Stopwatch();
        while (true) {
          // While paused the loop keeps running but skips cycles and sleeping.
          if (m_shouldStop || gen != m_generation) {
            Logger.Debug("Simulation stopped.");
            break;
          }

          if (!m_shouldPause) {
            sw2.Restart();
            lock (m_cycleLock) {
              // After a newer Start, continue goes back to the top, where the generation test ends
              // this thread.
              if (gen != m_generation) continue;
              DoCycle();
            }
            // Raised on the worker thread with this cycle's duration in milliseconds.
            CycleTimeReport?.Invoke(sw2.Elapsed.TotalMilliseconds);
            Thread.Sleep(DelayMs);
          }
        }
      })).Start();

      IsRunning = true;
    }

    public void Stop() {
      if (IsSubSystem) return;
      // Only sets flags. The worker thread exits at its next check and may still be finishing a
      // cycle.
      m_shouldStop = true;
      m_shouldPause = false;
      foreach (Block b in Blocks) {
        b.Stop();
      }
      IsRunning = false;
    }

    public void Pause() {
      if (IsSubSystem) return;
      m_sw.Stop();
      foreach (Block b in Blocks) {
        b.Pause();
      }
      m_shouldPause = true;
      Logger.Debug("Simulation paused.");
    }

    public void Resume() {
      if (IsSubSystem) return;
      Logger.Debug("Resumming simulation...");
      m_sw.Start();
      foreach (Block b in Blocks) {
        b.Resume();
      }
      m_shouldPause = false;
    }

    /// <summary>
    /// Resets every block, then executes only the Source blocks. An exception is logged, and
    /// CycleCompleted still fires either way.
    /// </summary>
    public void DoCycle() {
      {
        CycleCount++;
        try {
          // All Blocks -> Start Cycle
          foreach (Block b in Blocks) {
            b.Reset();
          }
          // All Sources -> Propagate signal

          foreach (Block b in Blocks) if (b.Type == BlockType.Source)
              b.Execute();
        }
        catch (Exception e) {
          Logger.Error(e.Message + "\n" + e.StackTrace);
        }
        CycleCompleted?.Invoke();
      }
    }
    /// <summary>
    /// Only subsystem blocks are written, at consecutive indexes, under a flag that ReadLib
    /// requires.
    /// </summary>
    public void WriteLib(string filename) {
      var node = new Json();
      node["IsLib"] = (Json)true;
      var blks = node["Blocks"];
      int n = 0;
      foreach (var b in Blocks) {
        if (b.GetType().Name == typeof(BlockSubSystem).Name) {
          b.Write(blks[n++]);
        }
      }
      System.IO.File.WriteAllBytes(filename, Json.ToCBOR(node));
    }

    public static List<Block> ReadLib(string filename) {
      var node = Json.FromCBOR(System.IO.File.ReadAllBytes(filename));
      // A missing flag reads as false and is rejected.
      if (!node["IsLib"].GetBool(false)) throw new Exception("Invalid library format");
      var serblks = node["Blocks"].ToArray<BlockSerilalzier>();
      List<Block> blks = new List<Block>();
      foreach (var b in serblks) {
        if (b.Block.GetType().Name == typeof(BlockSubSystem).Name) {
          ((BlockSubSystem)b.Block).Build();
        }
        blks.Add(b.Block);
      }
      return blks;
    }

    public void Write(Json node) {
      var blks = node["Blocks"];
      int n = 0;
      foreach (var b in Blocks) {
        b.Write(blks[n++]);
      }
      var cons = node["Connections"];
      n = 0;
      // Writes one Src/Dest address pair for each output-to-input link, walking each output's
      // Outputs list.
      foreach (var b in Blocks) {
        foreach (var op in b.Outputs) {
          foreach (var ip in op.Outputs) {
            var cc = cons[n++];
            cc["Src"] = (Json)op.Address;
            cc["Dest"] = (Json)ip.Address;
          }
        }
      }
    }

    public void Save(string filename) {
      var node = new Json();
      Write(node);
      System.IO.File.WriteAllBytes(filename, Json.ToCBOR(node));
    }

    public void Read(Json node) {
      var blks = node["Blocks"].ToArray<BlockSerilalzier>();
      var cons = node["Connections"].ToArray<ConnectionSerializer>();
      // Replaces the whole block set. Names from the file are used as keys without AddBlock's
      // renaming, so a duplicate name throws. Bad connection addresses are logged by Connect and
      // skipped.
      m_blocks.Clear();
      foreach (var b in blks) m_blocks.Add(b.Block.Name, b.Block);
      foreach (var c in cons) Connect(c.Src, c.Dest);
    }

    public void Read(string filename) {
      Json node = Json.FromCBOR(System.IO.File.ReadAllBytes(filename));
      Read(node);
    }
  }
}
