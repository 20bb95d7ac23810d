/*
 * Which side of a connection a port is on.
 */
namespace MitaBex.Sim.Core
{
    public enum PortType { Input, Output }
}
