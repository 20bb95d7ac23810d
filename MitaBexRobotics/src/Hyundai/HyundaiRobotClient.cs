/*
 * Subclasses the base client, changing nothing except passing "HuyndaiRobot" to its constructor.
 */
namespace MitaBex.Robotics.Hyundai
{
    public class HyundaiRobotClient : Huyndai.HuyndaiRobotClient
    {
        public HyundaiRobotClient():base("HuyndaiRobot")
        {

        }
    }

}
