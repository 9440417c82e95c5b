/*
 * Drives one lighting screen of a given width and height. It keeps the screen's mode, LED colour,
 * rotation and animation name in an INI file chosen by size. It plays either a saved animation
 * file or a live effect onto the device. StartPlay calls Stop first, then either loops the frames
 * of a loaded .ani file on a thread-pool thread or builds an AnimationRealtime whose WriteData
 * event feeds frames back. Every frame passes through WriteData, which fits the frame to the
 * screen size, rotates it and sends it with Index. The worker thread clears _openAni on exit, and
 * Stop waits for that.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.IO;
using MIVEVOHelpLib;
using CydaTro.Animation;

namespace CydaTro
{
    static class UUIDHelp
    {
        /// <summary>
        /// Turns the first four bytes into eight upper-case hex digits. For example, {0x0A, 0xFF,
        /// 0x01, 0x10} gives "0AFF0110". With fewer than four bytes it returns an empty string, and
        /// bytes past the fourth are ignored.
        /// </summary>
        public static string ToUUIDString(this byte[] uuid)
        {
            if (uuid.Length < 4)
            {
                return "";
            }
            string str = "";
            for (int i = 0; i < 4; i++)
            {
                str += uuid[i].ToString("X2");
            }
            return str;
        }
        /// <summary>
        /// Same as the overload above but starting at index, so it needs index + 4 bytes. For
        /// example, index 2 on a six-byte array reads bytes 2 to 5.
        /// </summary>
        public static string ToUUIDString(this byte[] uuid, int index)
        {
            if (uuid.Length < index + 4)
            {
                return "";
            }
            string str = "";
            for (int i = 0; i < 4; i++)
            {
                str += uuid[i + index].ToString("X2");
            }
            return str;
        }
        /// <summary>
        /// Maps the LedColor numbers 1 to 7 to red, green, yellow, blue, magenta, cyan and white.
        /// Any other value, including 0, gives fully transparent black.
        /// </summary>
        public static Color IntToColor(int index)
        {
            if (index == 1)
            {
                return Color.FromArgb(255, 0, 0);
            }
            else if (index == 2)
            {
                return Color.FromArgb(0, 255, 0);
            }
            else if (index == 3)
            {
                return Color.FromArgb(255, 255, 0);
            }
            else if (index == 4)
            {
                return Color.FromArgb(0, 0, 255);
            }
            else if (index == 5)
            {
                return Color.FromArgb(255, 0, 255);
            }
            else if (index == 6)
            {
                return Color.FromArgb(0, 255, 255);
            }
            else if (index == 7)
            {
                return Color.FromArgb(255, 255, 255);
            }
            return Color.FromArgb(0, 0, 0, 0);
        }
    }
    /// <summary>
    /// Settings are loaded once in the constructor. Setters write back only while IsSave is true,
    /// and Save writes all four keys at once.
    /// </summary>
    public class ProductCooler : IDisposable
    {
        int width;
        int height;
        /// <summary>
        /// Only the first four bytes of the constructor's array are kept here, and they form UUID.
        /// </summary>
        byte[] uuid = new byte[4];
        /// <summary>
        /// Defaults used when the config file lacks a key. LedColor 1 is red in IntToColor.
        /// </summary>
        int _mode = 4;
        int _ledColor = 1;
        int _rotationAngle = 0;
        public int Index
        {
            get;
            set;
        }
        /// <summary>
        /// While this is false, property setters change only memory, and nothing reaches the file
        /// until Save is called.
        /// </summary>
        public bool IsSave = false;
        public string ConfigPath
        {
            // The file depends only on the screen size, so coolers of the same size read and write
            // the same settings. For example, width 100 and height 8 give
            // config\product_100_008.ini under the application folder.
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "product_" + width.ToString("000") + "_" + height.ToString("000") + ".ini");
            }
        }
        public string Section
        {
            get
            {
                return "config";
            }
        }
        public string UUID
        {
            get
            {
                return uuid.ToUUIDString();
            }
        }
        public int Width
        {
            get
            {
                return width;
            }
        }
        public int Height
        {
            get
            {
                return height;
            }
        }

        /// <summary>
        /// Write failures are swallowed, so a setter or Save does not throw because the file could
        /// not be written.
        /// </summary>
        void WriteValue(string key, string value)
        {
            try
            {
                ReadWriteINI.WriteIniData(Section, key, value, ConfigPath);
            }
            catch (Exception ex)
            {
            }
        }
        void WriteValue(string key, int value)
        {
            try
            {
                ReadWriteINI.WriteIniData(Section, key, value.ToString(), ConfigPath);
            }
            catch (Exception ex)
            {
            }
        }
        string ReadValue(string key, string defValue)
        {
            try
            {
                return ReadWriteINI.ReadIniData(Section, key, defValue, ConfigPath);
            }
            catch (Exception ex)
            {
            }
            return defValue;
        }
        /// <summary>
        /// A missing key returns the default. A present but non-numeric value makes int.TryParse
        /// set the result to 0, so the caller gets 0 rather than defValue.
        /// </summary>
        int ReadValue(string key, int defValue)
        {
            try
            {
                int.TryParse(ReadWriteINI.ReadIniData(Section, key, defValue.ToString(), ConfigPath), out  defValue);
                return defValue;
            }
            catch (Exception ex)
            {
            }
            return defValue;
        }
        public string FullAnimationName
        {
            get
            {
                // An empty name means no file. Otherwise the name gets the .ani extension inside
                // the size-specific folder from AnimationFrame.GetLocalPath.
                if (string.IsNullOrEmpty(_animationName))
                {
                    return "";
                }
                return Path.Combine(AnimationFrame.GetLocalPath(height, width), _animationName + ".ani");
            }
        }
        string _animationName = "";
        public string AnimationName
        {
            get
            {
                return _animationName;
            }
            set
            {
                // Equal values return early, so an unchanged assignment causes no file write. The
                // other setters below follow the same pattern.
                if (_animationName == value)
                {
                    return;
                }
                _animationName = value;
                if (IsSave)
                {
                    WriteValue("AnimationName", _animationName);
                }
            }
        }
        public int Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                if (_mode == value)
                {
                    return;
                }
                _mode = value;
                if (IsSave)
                {
                    WriteValue("Mode", _mode);
                }
            }
        }
        public int RotationAngle
        {
            get
            {
                return _rotationAngle;
            }
            set
            {
                if (_rotationAngle == value)
                {
                    return;
                }
                _rotationAngle = value;
                if (IsSave)
                {
                    WriteValue("RotationAngle", value);
                }
            }
        }
        public int LedColor
        {
            get
            {
                return _ledColor;
            }
            set
            {
                if (_ledColor == value)
                {
                    return;
                }
                _ledColor = value;
                if (IsSave)
                {
                    WriteValue("LedColor", _ledColor);
                }
            }
        }
        /// <summary>
        /// Array.Copy throws if uuid has fewer than four bytes, so the array must hold at least
        /// four. Settings are read before any property is used.
        /// </summary>
        public ProductCooler(int width, int height, byte[] uuid)
        {
            Array.Copy(uuid, 0, this.uuid, 0, 4);
            this.width = width;
            this.height = height;
            ReadConfig();
        }
        /// <summary>
        /// Builds a fresh height-by-width grid, rows first, so the device always gets a full frame.
        /// Null input gives an all-transparent frame, and shorter or longer input is padded or
        /// clipped. For example, four rows of 120 on a 100 by 8 screen keep columns 0 to 99 of rows
        /// 0 to 3 and leave rows 4 to 7 transparent. Any exception, including one from the device
        /// call, is swallowed.
        /// </summary>
        public void WriteData(Color[][] colors)
        {
            try
            {
                Color[][] dirColors;
                Color defColor = Color.FromArgb(0, 0, 0, 0);
                if (colors == null)
                {
                    dirColors = new Color[height][];
                    for (int i = 0; i < height; i++)
                    {
                        dirColors[i] = new Color[width];
                        for (int j = 0; j < width; j++)
                        {
                            dirColors[i][j] = defColor;
                        }
                    }
                }
                else
                {
                    dirColors = new Color[height][];
                    for (int i = 0; i < height; i++)
                    {
                        dirColors[i] = new Color[width];
                        if (i < colors.Length)
                        {
                            for (int j = 0; j < width; j++)
                            {
                                if (j < colors[i].Length)
                                {
                                    dirColors[i][j] = colors[i][j];
                                }
                                else
                                {
                                    dirColors[i][j] = defColor;
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0; j < width; j++)
                            {
                                dirColors[i][j] = defColor;
                            }
                        }
                    }
                }
                // RotationAngle 1, 2 and 3 select quarter, half and three-quarter turns. A value
                // of 0 or any other value sends the grid unrotated.
                if (RotationAngle == 1)
                {
                    dirColors = AnimationFrame.Rotate90(dirColors);
                }
                else if (RotationAngle == 2)
                {
                    dirColors = AnimationFrame.Rotate180(dirColors);
                }
                else if (RotationAngle == 3)
                {
                    dirColors = AnimationFrame.Rotate270(dirColors);
                }
                // Both the playback thread and the live effect's WriteData event call this method,
                // so it can run on threads other than the one that called StartPlay.
                DeviceInfoHelp.DirPlayOneFrame(Index, dirColors);
            }
            catch (Exception ex)
            {
            }
        }
        //播放动画
        AnimationFrame _openAni;
        AnimationRealtime _openAniReal;
        /// <summary>
        /// Runs on the thread-pool thread queued by StartPlay. It loops the frames of _openAni
        /// until isPlay goes false or _openAni becomes null.
        /// </summary>
        void thread_playAni(object obj)
        {
            try
            {
                if (_openAni == null || _openAni.FrameCount() < 1)
                {
                    throw new Exception("无效文件");
                }
                int curFrame = 0;
                // The delay is read once, before the loop. It is passed to Thread.Sleep and so
                // counts in milliseconds.
                int speed = _openAni.speed;
                while (isPlay)
                {
                    if (_openAni == null)
                    {
                        break;
                    }
                    // Wraps to the first frame after the last one, so the animation repeats. For
                    // example, with 3 play frames the order is 0, 1, 2, 0, and so on.
                    if (curFrame >= _openAni.PlayFrameCount())
                    {
                        curFrame = 0;
                    }
                    WriteData(_openAni.GetPlayFrame(curFrame++, 0));
                    if (speed < 50)
                    {
                        System.Threading.Thread.Sleep(speed);
                    }
                    else
                    {
                        // Long delays are slept in slices of at most 50 ms so that a Stop is
                        // noticed quickly. For example, speed 120 sleeps 50, 50 and 20 ms, unless
                        // isPlay turns false between slices.
                        int slept = 0;
                        while (isPlay && slept < speed)
                        {
                            int slice = speed - slept > 50 ? 50 : speed - slept;
                            System.Threading.Thread.Sleep(slice);
                            slept += slice;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Clearing _openAni on every exit path is what releases Stop, which waits until it
                // is null.
                if (_openAni != null)
                {
                    _openAni = null;
                }
            }
        }
        bool isPlay = false;
        public void StartPlay()
        {
            try
            {
                // A previous file or live playback is ended before a new one starts.
                Stop();
                // Mode 1 plays the saved animation named by AnimationName. Every other mode is
                // handed to AnimationRealtime with the LED colour from IntToColor.
                if (Mode == 1)
                {
                    // With no animation chosen, the method returns without setting isPlay.
                    if (string.IsNullOrEmpty(AnimationName))
                    {
                        return;
                    }
                    _openAni = AnimationFrame.LoadFile(FullAnimationName);
                    if (_openAni != null)
                    {
                        try
                        {
                            // Set before queuing: a worker that starts at once must see it true.
                            isPlay = true;
                            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(thread_playAni));
                        }
                        catch (Exception ex)
                        {
                            _openAni = null;
                            throw ex;
                        }
                    }
                }
                else
                {
                    _openAniReal = new AnimationRealtime(Mode, height, width, UUIDHelp.IntToColor(LedColor));
                    if (_openAniReal != null)
                    {
                        // The live effect pushes its frames through WriteData, so size fitting and
                        // rotation apply to it as well.
                        _openAniReal.WriteData += WriteData;
                        _openAniReal.Play();
                    }
                    else
                    {
                        return;
                    }
                }
                isPlay = true;
            }
            catch (Exception ex)
            {

                // Any failure while starting tears down whatever was already started.
                Stop();
            }
        }
        /// <summary>
        /// Blocks the caller until the playback thread has left its loop, polling every 50 ms. It
        /// then disposes and drops any live effect. With nothing playing, it returns at once.
        /// </summary>
        public void Stop()
        {
            if (isPlay)
            {
                isPlay = false;
            }
            while (_openAni != null)
            {
                System.Threading.Thread.Sleep(50);
            }
            if (_openAniReal != null)
            {
                _openAniReal.Dispose();
                _openAniReal = null;
            }
        }
        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Assigns the fields directly instead of through the setters, so loading does not trigger
        /// a write even when IsSave is true. The current field values serve as defaults for missing
        /// keys.
        /// </summary>
        void ReadConfig()
        {
            try
            {
                _mode = ReadValue("Mode", _mode);
                _ledColor = ReadValue("LedColor", _ledColor);
                _rotationAngle = ReadValue("RotationAngle", _rotationAngle);
                _animationName = ReadValue("AnimationName", AnimationName);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Writes all four keys whatever IsSave is, and each write swallows its own errors.
        /// </summary>
        public void Save()
        {
            try
            {
                WriteValue("AnimationName", AnimationName);
                WriteValue("Mode", Mode);
                WriteValue("LedColor", LedColor);
                WriteValue("RotationAngle", _rotationAngle);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Produces one compact JSON line. For example, a 100 by 8 screen with default settings
        /// gives {"name":"fanPro","AnimationName":"","Mode":4,"RotationAngle":0,"LedColor":1}. Only
        /// 24 by 24 and 100 by 8 screens get a non-empty name.
        /// </summary>
        public string ToJson()
        {
            JObject json = new JObject();
            //机型名称
            if (width == 24 && height == 24)
            {
                json.Add("name", "waterPro");
            }
            else if (width == 100 && height == 8)
            {
                json.Add("name", "fanPro");
            }
            else
            {
                json.Add("name", "");
            }
            //当前动画
            json.Add("AnimationName", AnimationName);
            //模式
            json.Add("Mode", Mode);
            //角度
            json.Add("RotationAngle", RotationAngle);
            //彩灯颜色
            json.Add("LedColor", LedColor);
            return json.ToString(Formatting.None);
        }
    }
}
