/*
 * Which role a block plays: source or sink.
 */
namespace MitaBex.Sim.Core
{
    public enum BlockType { Source, Sink }
}
