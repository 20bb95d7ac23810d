namespace MitaBex.Robotics
{
    public delegate void RobotConnectedEventhandler();
    public delegate void RobotDisconnectedEventHandler();
    /// <summary>
    /// Raised with a pose a robot reported (Hi5DataListener.PoseReceivedEvent).
    /// </summary>
    public delegate void RobotEventHandler(RobotPoseEventArgs args);

    /// <summary>
    /// The robot clients' common type, implemented by RobotControllerBase.
    /// </summary>
    public interface IRobotController
    {
    }
}
