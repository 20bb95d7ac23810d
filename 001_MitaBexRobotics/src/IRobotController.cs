namespace MitaBex.Robotics
{
    public delegate void RobotConnectedEventhandler();
    public delegate void RobotDisconnectedEventHandler();
    /// <summary>
    /// Raised with a pose a robot reported (Hi5DataListener.PoseReceivedEvent).
    /// </summary>
    public delegate void RobotEventHandler(RobotPoseEventArgs args);

    /// <summary>
    /// What every robot client offers: the link and the moves in Cartesian poses.
    /// RobotControllerBase implements it.
    /// </summary>
    public interface IRobotController
    {
        bool IsConnected { get; }
        bool Connect();
        void Disconnect();
        RobotPoseEx GetCurrentPose();
        void MoveL(RobotPoseEx pose);
        void MoveJ(RobotPoseEx pose);
    }
}
