/*
 * Decodes the byte buffers the device reports into modes, online flags and per-unit records, and
 * flattens a colour grid into an RGB frame for direct playback. Each reader is an extension on the
 * raw buffer and never throws. A bad length, null input or failing index turns into -1, false,
 * null or 0. Two layouts are read. Unit records are 8 bytes starting at offset 3, read by
 * GetDeviceInfo and the light, width, height and fan-speed readers. Screen records are 8 bytes
 * starting at offset 2, read by GetScreenPixel.
 */
using System;

namespace CydaTro
{
    /// <summary>
    /// 设备信息解析
    /// </summary>
    public static class DeviceInfoHelp
    {
        /// <summary>
        /// 获取设备工作模式
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns>-1 error 0:散热板模式 1.控制器模式</returns>
        public static int GetFanMode(this byte[] deviceInfo)
        {
            // A null buffer throws inside the try and is reported as -1, the same as a buffer
            // shorter than 3 bytes.
            try
            {
                if (deviceInfo.Length < 3)
                {
                    return -1;
                }
                // Only bit 0 of byte 2 is read; e.g. byte 2 = 0x03 gives 1, 0x02 gives 0.
                int fanMode = deviceInfo[2] & 0x01;
                //bit0:调速器 0:散热板模式 1 调速器模式
                return fanMode;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 获取设备灯光模式
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns>-1 error 0:人体感应模式 1.常亮模式</returns>
        public static int GetRGBMode(this byte[] deviceInfo)
        {
            try
            {
                if (deviceInfo.Length < 3)
                {
                    return -1;
                }
                // Only bit 1 of byte 2 is read; e.g. byte 2 = 0x02 gives 1, 0x01 gives 0.
                int rgbMode = (deviceInfo[2] >> 1) & 0x01;
                //bit1: 0：人体感应模式 1： 常亮模式
                return rgbMode;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 获取设备上下线
        /// </summary>
        /// <param name="deviceInfo">设备列表位流</param>
        /// <param name="index">序号,[0,13]</param>
        /// <returns></returns>
        public static bool GetDeviceState(this byte[] deviceInfo, int index)
        {
            try
            {
                if (index < 0 || index >= 14)
                {
                    return false;
                }
                if (deviceInfo == null)
                {
                    return false;
                }
                // Bytes 0 and 1 form a 16-bit big-endian mask with byte 1 as the low bits, and bit
                // n marks unit n; e.g. bytes 0x00, 0x05 mean units 0 and 2 are online. A buffer
                // shorter than 2 bytes throws and yields false.
                if (((deviceInfo[1] | (deviceInfo[0] << 8)) >> index & 0x1) == 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 获取设备详细热件信息
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static byte[] GetDeviceInfo(this byte[] deviceInfo, int index)
        {
            try
            {
                // Unit records are 8 bytes each after a 3-byte header, so index 2 copies bytes 19
                // to 26 and needs a buffer of at least 27 bytes.
                int start = index * 8 + 3;
                if (deviceInfo.Length < start + 8)
                {
                    return null;
                }
                byte[] rs = new byte[8];
                Array.Copy(deviceInfo, start, rs, 0, rs.Length);
                return rs;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static byte GetDeviceLight(this byte[] deviceInfo, int index)
        {
            try
            {
                // Reads byte 0 of the unit record.
                int offset = index * 8 + 3;
                if (deviceInfo.Length <= offset)
                {
                    return 0;
                }
                return deviceInfo[offset];
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static byte GetDeviceHeight(this byte[] deviceInfo, int index)
        {
            try
            {
                // Reads byte 5 of the unit record (index*8+3+5); for index 0 that is byte 8.
                int offset = index * 8 + 8;
                if (deviceInfo.Length <= offset)
                {
                    return 0;
                }
                return deviceInfo[offset];
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static byte GetDeviceWidth(this byte[] deviceInfo, int index)
        {
            try
            {
                // Reads byte 4 of the unit record (index*8+3+4).
                int offset = index * 8 + 7;
                if (deviceInfo.Length <= offset)
                {
                    return 0;
                }
                return deviceInfo[offset];
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int GetDeviceFanSpeed(this byte[] deviceInfo, int index)
        {
            try
            {
                // Reads bytes 6 and 7 of the unit record as a big-endian value; e.g. 0x05, 0xDC
                // give 1500.
                int offset = index * 8 + 9;
                if (deviceInfo.Length <= offset + 1)
                {
                    return 0;
                }
                return (deviceInfo[offset] << 8) | deviceInfo[offset + 1];
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static bool GetScreenPixel(this byte[] bytes, int index, out int type, out int width,
            out int height, out byte[] uuid)
        {
            // Screen records start at index*8+2, one byte earlier than unit records, so index 1
            // reads bytes 10 to 17 and needs 18 bytes.
            int pos = index * 8 + 2;
            if (bytes == null || bytes.Length < pos + 8)
            {
                // Every out parameter is still assigned on failure, with uuid as four zero bytes,
                // because out parameters must be set on every return path.
                width = 0;
                height = 0;
                uuid = new byte[4];
                Array.Clear(uuid, 0, 4);
                type = 0;
                return false;
            }
            width = (bytes[pos] << 8) | bytes[pos + 1];
            height = (bytes[pos + 2] << 8) | bytes[pos + 3];
            uuid = new byte[4];
            // type is taken from the low bit of the first uuid byte, so type and uuid overlap.
            Array.Copy(bytes, pos + 4, uuid, 0, 4);
            type = bytes[pos + 4] & 0x01;

            // A zero width or height returns false even though the out values have already been
            // filled from the buffer.
            if (width == 0 || height == 0)
            {
                return false;
            }
            return true;
        }

        public static void DirPlayOneFrame(int index, System.Drawing.Color[][] colors)
        {
            try
            {
                int offset = 0;
                // The buffer size assumes every row is as long as row 0; e.g. 2 rows of 3 colours
                // give 18 bytes. A row shorter than row 0 throws, and the whole frame is dropped
                // silently.
                byte[] pBuff = new byte[colors.Length * colors[0].Length * 3];

                for (int i = 0; i < colors.Length; i++)
                {
                    for (int j = 0; j < colors[0].Length; j++)
                    {
                        // Fully transparent colours are sent as black, whatever their RGB values.
                        if (colors[i][j].A == 0)
                        {
                            pBuff[offset++] = 0;
                            pBuff[offset++] = 0;
                            pBuff[offset++] = 0;
                        }
                        else
                        {
                            pBuff[offset++] = colors[i][j].R;
                            pBuff[offset++] = colors[i][j].G;
                            pBuff[offset++] = colors[i][j].B;
                        }
                    }
                }
                // The device number passed on is index plus one.
                global::JalriRen.DllWrapper.DirPlayOneFrame((uint)(index + 1), pBuff, (uint)pBuff.Length);
            }
            catch (Exception)
            {
            }
        }
    }
}
