/*
 * Kinds of data that ports and blocks can carry.
 */
namespace MitaBex.Sim.Core
{
    public enum DataType { Any, Bool, Int, Float, Number, String, Image, Pointcloud, Mat }
}
