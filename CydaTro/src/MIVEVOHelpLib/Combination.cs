/*
 * One command between the client (HardwareData) and the service (UdpUtil), one UDP datagram each:
 *
 *   offset  size  field
 *   0       2     Cmd, the CommandNo value, big-endian
 *   2       1     cmdType, the CommandDirection value (0 request, 1 response)
 *   3       4     n, the byte count of Data, big-endian; -1 (FF FF FF FF) when Data is null
 *   7       n     Data
 *
 * e.g. the status query is 00 01 00 00 00 00 00 and its answer 00 01 01 00 00 00 04 "true".
 * The service answers a request with the same Cmd, cmdType Response and its own Data; what Data
 * holds for each command is noted at the CommandNo members (text is UTF-8).
 */
using System;
using System.Net;

namespace MIVEVOHelpLib
{
    public enum CommandNo
    {
        /// <summary>请求: 无 / 应答: "true"</summary>
        IF_DEVICE_STATUS_READ = 1,
        /// <summary>请求: 无 / 应答: JSON 数组, 每项为 DataItem.ToJson(), 静态数据</summary>
        IF_SYSTEM_SENSOR_DATA_READ = 2,
        CMD_HardwareData_Static = IF_SYSTEM_SENSOR_DATA_READ,
        静态数据 = IF_SYSTEM_SENSOR_DATA_READ,
        /// <summary>请求: 无 / 应答: JSON 数组, 每项为 DataItem.ToJson(), 运行数据</summary>
        IF_SYSTEM_SUB_RUN_DATA_READ = 3,
        CMD_HardwareData_Run = IF_SYSTEM_SUB_RUN_DATA_READ,
        运行数据 = IF_SYSTEM_SUB_RUN_DATA_READ,
        /// <summary>请求: 无 / 应答: 设备在线信息 (CheckOnlineDevice 的 115 字节)</summary>
        IF_DEVICE_INFO_READ = 4,
        /// <summary>请求: 无 / 应答: 屏幕信息 (GetDevices 的 100 字节)</summary>
        IF_DEVICE_INFO_READ_2 = 5,
        /// <summary>请求: 通道 Mask 十进制文本 / 应答: 1 字节, 0 成功 1 失败</summary>
        IF_REFRESH_TIME_WRITE = 6,
        /// <summary>请求: 通道 Mask 十进制文本 / 应答: 1 字节, 0 成功 1 失败</summary>
        IF_DEVICE_START_WRITE = 7,
        /// <summary>请求: "通道,通道|风扇模式,温度0,转速0,温度1,转速1" / 应答: 1 字节, 0 成功 1 失败</summary>
        IF_FANPRO_CURVE_WRITE = 8,
        /// <summary>请求: "通道Mask,Base64(11 字节灯光模式)" / 应答: 1 字节, 0 成功 1 失败</summary>
        IF_DEVIE_LEDRING_MODE_WRITE = 9,
        /// <summary>请求: 通道号十进制文本 / 应答: 21 字节通道信息</summary>
        IF_SET_ALL_CHANNEL_INFO_READ = 10,
        /// <summary>请求: "0断开或1连接,序号" / 应答: 1 字节, 0 成功 1 失败</summary>
        IF_SET_ALL_CHANNEL_CONNECT_OR_DISCONNECT = 11,
        /// <summary>请求: "通道Mask,Base64(10 字节显示参数)" / 应答: 1 字节, 0 成功 1 失败</summary>
        IF_DEVIE_SET_ALL_DISPLAY_INFO = 12,
        /// <summary>请求: JSON {products:[{No,RotationAngle}],mode,animationName,light,speed,color} / 应答: 首字节 0 成功 1 数据错误</summary>
        IF_CPU_SCREEN_INFO_WRITE = 13,
        /// <summary>请求: 1 字节温度模式 / 应答: 1 字节 0</summary>
        IF_CPU_SCREEN_TEMPERATURE_WRITE = 14,
        /// <summary>请求: ProductCooler.ToJson() 的 JSON / 应答: 数据错误时首字节 1, 否则无应答</summary>
        IF_PRODUCT_UPDATE = 15,
        /// <summary>请求: 动画文件全路径 / 应答: 1 字节 0</summary>
        IF_ANIMATION_UPDATE = 16
    }

    public enum CommandDirection
    {
        Request = 0,
        Response = 1
    }

    public interface ICombination
    {
        CommandNo Cmd { get; set; }
        CommandDirection cmdType { get; set; }
        byte[] Data { get; set; }
        EndPoint remoteEP { get; set; }
    }

    public class Combination : ICombination
    {
        private const int HeadSize = 7;

        public Combination(CommandNo cmd, CommandDirection cmdType, byte[] data)
        {
            Cmd = cmd;
            this.cmdType = cmdType;
            Data = data;
        }

        public CommandNo Cmd { get; set; }
        public CommandDirection cmdType { get; set; }
        public byte[] Data { get; set; }
        public EndPoint remoteEP { get; set; }

        public static byte[] ToBytes(ICombination command)
        {
            int length = command.Data == null ? 0 : command.Data.Length;
            byte[] bytes = new byte[HeadSize + length];
            bytes[0] = (byte)((int)command.Cmd >> 8);
            bytes[1] = (byte)command.Cmd;
            bytes[2] = (byte)command.cmdType;
            int n = command.Data == null ? -1 : length;
            bytes[3] = (byte)(n >> 24);
            bytes[4] = (byte)(n >> 16);
            bytes[5] = (byte)(n >> 8);
            bytes[6] = (byte)n;
            if (length > 0)
            {
                Array.Copy(command.Data, 0, bytes, HeadSize, length);
            }
            return bytes;
        }

        /// <summary>
        /// null when the datagram is shorter than its header says.
        /// </summary>
        public static Combination Parse(byte[] bytes, int count, EndPoint remoteEP)
        {
            if (count < HeadSize)
            {
                return null;
            }
            int n = (bytes[3] << 24) | (bytes[4] << 16) | (bytes[5] << 8) | bytes[6];
            if (n > count - HeadSize)
            {
                return null;
            }
            byte[] data = null;
            if (n >= 0)
            {
                data = new byte[n];
                Array.Copy(bytes, HeadSize, data, 0, n);
            }
            Combination command = new Combination((CommandNo)((bytes[0] << 8) | bytes[1]), (CommandDirection)bytes[2], data);
            command.remoteEP = remoteEP;
            return command;
        }
    }
}
