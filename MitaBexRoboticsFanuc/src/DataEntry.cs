/*
 * Describes one block of robot data for the bridge service to track. GetCommand gives the argument
 * text that Connect sends after "ADD_ENTRY ", and ToString gives a readable label for editor
 * lists. Both switch on Type and use only the fields that kind needs.
 */
using System;

namespace MitaBex.Robotics.Fanuc
{
    public enum DataType { None, CurrentPose, CurrentPoseUF, PoseRegister, PoseXyzwprRegister, IntRegister, RealRegister, StringRegister }
    [JsonSerializable]
    public class DataEntry
    {
        /// <summary>
        /// None gives an empty command and the label "NONE".
        /// </summary>
        public DataType Type { get; set; } = DataType.None;
        /// <summary>
        /// Used only by the pose kinds, in both the command and the label.
        /// </summary>
        public int Group { get; set; } = 1;
        /// <summary>
        /// Used only by CurrentPoseUF.
        /// </summary>
        public int UF { get; set; } = -1;
        /// <summary>
        /// StartIndex and EndIndex are passed through unchecked, so their order and range are left
        /// to the service.
        /// </summary>
        public int StartIndex { get; set; } = 1;
        public int EndIndex { get; set; } = 1;

        /// <summary>
        /// Example: PoseRegister with Group 1, StartIndex 3 and EndIndex 5 gives "POS_REG 1 3 5".
        /// The register kinds omit Group, so IntRegister over 3..5 gives "INT_REG 3 5".
        /// </summary>
        public string GetCommand()
        {
            switch (Type)
            {
                case DataType.CurrentPose:
                    return $"CRR_POS {Group}";
                case DataType.CurrentPoseUF:
                    return $"CRR_POS_UF {Group} {UF}";
                case DataType.PoseRegister:
                    return $"POS_REG {Group} {StartIndex} {EndIndex}";
                case DataType.PoseXyzwprRegister:
                    return $"POS_REG_XYZWPR {Group} {StartIndex} {EndIndex}";
                case DataType.IntRegister:
                    return $"INT_REG {StartIndex} {EndIndex}";
                case DataType.RealRegister:
                    return $"REAL_REG {StartIndex} {EndIndex}";
                case DataType.StringRegister:
                    return $"STR_REG {StartIndex} {EndIndex}";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Same example as GetCommand: "POS_REG(G=1, R=[3, 5])".
        /// </summary>
        public override string ToString()
        {
            switch (Type)
            {
                case DataType.CurrentPose:
                    return $"CRR_POS(G={Group})";
                case DataType.CurrentPoseUF:
                    return $"CRR_POS_UF(G={Group}, UF={UF})";
                case DataType.PoseRegister:
                    return $"POS_REG(G={Group}, R=[{StartIndex}, {EndIndex}])";
                case DataType.PoseXyzwprRegister:
                    return $"POS_REG_XYZWPR(G={Group}, R=[{StartIndex}, {EndIndex}])";
                case DataType.IntRegister:
                    return $"INT_REG(R=[{StartIndex}, {EndIndex}])";
                case DataType.RealRegister:
                    return $"REAL_REG(R=[{StartIndex}, {EndIndex}])";
                case DataType.StringRegister:
                    return $"STR_REG(R=[{StartIndex}, {EndIndex}])";
                default:
                    return "NONE";
            }
        }
    }
}
