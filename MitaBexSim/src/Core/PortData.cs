/*
 * Holds one value carried by a block port, tagged with a DataType. SetType resets Data to that
 * type's default, and every typed accessor checks the tag and throws on a mismatch. The Int and
 * Float accessors convert between long and double. IsCompatibleWith decides which declared types
 * may be paired with this port.
 */
using MitaBex.MV;
using MitaBex.Sim;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace MitaBex.Sim.Core {
  public class PortData {
    public object Data { get; protected set; } = null;
    public DataType Type { get; protected set; } = DataType.Any;

    public PortData(DataType type) {
      SetType(type);
    }

    public bool IsNumber => Type == DataType.Number || Type == DataType.Int || Type == DataType.Float;

    /// <summary>
    /// Any on either side matches, and so does an equal type. Int or Float also accept Number, but
    /// not the reverse: a Number port queried with Int returns false.
    /// </summary>
    public bool IsCompatibleWith(DataType type) {
      if (Type == DataType.Any) return true;
      if (type == Type || type == DataType.Any) return true;
      if (Type == DataType.Int && type == DataType.Number) return true;
      if (Type == DataType.Float && type == DataType.Number) return true;
      return false;
    }

    public void SetType(DataType type) {
      this.Type = type;
      // Any, and types without a case here such as Number, keep whatever Data already held.
      switch (type) {
        case DataType.Any:
          break;
        case DataType.Bool:
          Data = false;
          break;
        case DataType.Int:
          // Int is boxed as long and Float as double, and the getters unbox with exactly those
          // types, so these defaults must match.
          Data = 0L;
          break;
        case DataType.Float:
          Data = 0.0d;
          break;
        case DataType.String:
          Data = "";
          break;
        case DataType.Image:
          Data = null;
          break;
        case DataType.Pointcloud:
          Data = null;
          break;
      }
    }


    public bool BoolValue {
      get {
        if (Type == DataType.Bool) return (bool)Data;
        throw new Exception("Data is not Bool");
      }
      set {
        if (Type == DataType.Bool) Data = value;
        else throw new Exception("Data is not Bool");
      }
    }

    public long IntValue {
      get {
        if (Type == DataType.Int) return (long)Data;
        else if (Type == DataType.Float) return (long)(double)Data;
        throw new Exception("Data is not compatible with int");
      }
      set {
        if (Type == DataType.Int) Data = value;
        else if (Type == DataType.Float) Data = (double)value;
        else throw new Exception("Data is not compatible with int");
      }
    }

    public double FloatValue {
      get {
        if (Type == DataType.Float) return (double)Data;
        else if (Type == DataType.Int) return (long)Data;
        throw new Exception("Data is not compatible with float");
      }
      set {
        if (Type == DataType.Float) Data = value;
        else if (Type == DataType.Int) Data = (long)value;
        else throw new Exception("Data is not compatible with float");
      }
    }

    public string StringValue {
      get {
        if (Type == DataType.String) return (string)Data;
        throw new Exception("Data is not string");
      }
      set {
        if (Type == DataType.String) Data = (string)value;
        else throw new Exception("Data is not string");
      }
    }

    public Image Image {
      get {
        if (Type == DataType.Image) {
          // A missing image is created on first read, so this getter does not return null.
          if (Data == null) Data = new MV.Image();
          return (Image)Data;
        }
        throw new Exception("Data is not Mat");
      }
      set {
        if (Type == DataType.Image) Data = value;
        else throw new Exception("Data is not Mat");
      }
    }

    public Pointcloud Pointcloud {
      get {
        if (Type == DataType.Pointcloud) return (Pointcloud)Data;
        throw new Exception("Data is not Pointcloud");
      }
      set {
        if (Type == DataType.Pointcloud) Data = value;
        else throw new Exception("Data is not Pointcloud");
      }
    }

    public override string ToString() {
      if (Type == DataType.Any) return "Any";
      else if (Type == DataType.Image) return Image.ToString();
      else return Data?.ToString() ?? "";
    }
  }
}
