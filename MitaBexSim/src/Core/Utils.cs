/*
 * Scans the executing assembly once for Block subclasses and caches them by full name. CreateBlock
 * instantiates from that cache and returns a comment block naming any unknown type.
 */
using MitaBex.HW;
using MitaBex.MV;
using MitaBex.Sim.Custom;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MitaBex.Sim.Core {
  public static class Utils {
    private static Dictionary<string, Type> BlockTypes { get; set; } = new Dictionary<string, Type>();

    public static Dictionary<string, Type> GetBlockTypes() {
      if (BlockTypes.Count == 0) {
        Type[] types = System.Reflection.Assembly.GetExecutingAssembly().GetTypes();
        Type btype = typeof(Block);
        foreach (Type t in types) {
          if (t.IsSubclassOf(btype))
            BlockTypes.Add(t.FullName, t);
        }
      }
      return BlockTypes;
    }
    public static Block CreateBlock(string fullname) {
      // Reads the cache directly, so it relies on GetBlockTypes having filled it first; before
      // that, every name is unknown.
      if (BlockTypes.ContainsKey(fullname)) {
        return (Block)Activator.CreateInstance(BlockTypes[fullname]);
      }
      else {
        Logger.Error("Unknown block: " + fullname);
        return new BlockComment("Unknown type: " + fullname);
      }
    }
  }
}
