/*
 * Static helpers that load images, convert temperature strings, and list or create folders. The
 * file helpers return null, an empty array or false instead of throwing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MatrixScreen.Class
{
    class GlobalClass
    {
        public static Form frmWindow;

        /// <summary>
        /// Opens the file read-only with FileShare.ReadWrite, so it can be loaded while another
        /// process has it open for writing. A missing or unreadable file gives null. The bitmap
        /// returned is a copy, so it does not depend on the stream that is closed here.
        /// </summary>
        public static Bitmap LoadBitmap(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    throw new Exception("图片不存在");
                }
                using (FileStream fs = File.Open(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                using (Bitmap bmp = new Bitmap(fs))
                {
                    return new Bitmap(bmp);
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        #region 温度转换
        /// <summary>
        /// 摄氏度转华氏度
        /// </summary>
        /// <param name="temperatureCelsius">摄氏度</param>
        /// <returns>华氏度</returns>
        public static double CelsiusToFahrenheit(string temperatureCelsius)
        {
            //华氏度 = 摄氏度 × 9 / 5 + 32
            double f = (double.Parse(temperatureCelsius) * 9 / 5) + 32;
            // The text is parsed with double.Parse in the current culture and nothing catches the
            // error, so bad text throws. Example: "100" gives 212.
            return f;
        }

        /// <summary>
        /// 华氏度转摄氏度
        /// </summary>
        /// <param name="temperatureFahrenheit">华氏度</param>
        /// <returns>摄氏度</returns>
        public static double FahrenheitToCelsius(string temperatureFahrenheit)
        {
            //摄氏度 = (华氏度 - 32) × 5 / 9
            double c = (double.Parse(temperatureFahrenheit) - 32) * 5 / 9;
            // Example: "212" gives 100, and "-40" gives -40.
            return c;
        }
        #endregion
        #region 文件夹操作
        public static FileInfo[] GetDirectoryFiles(string path, string searchPattern)
        {
            try
            {
                DirectoryInfo d = new DirectoryInfo(path);
                return d.GetFiles(searchPattern);
            }
            catch
            {
                // Any error, such as a missing folder, yields an empty array, so callers cannot
                // tell an error from an empty folder.
                return new FileInfo[] { };
            }
        }

        public static FileInfo[] GetDirectoryFiles(string path)
        {
            try
            {
                DirectoryInfo d = new DirectoryInfo(path);
                return d.GetFiles();
            }
            catch
            {
                return new FileInfo[] { };
            }
        }

        /// <summary>
        /// Creates missing ancestors first through recursion. For a\b\c with only a present, the
        /// inner call makes b and then c is made. Returns true when the folder already exists or
        /// was created, and false when creation throws.
        /// </summary>
        public static bool CreatDirectory(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    return true;
                }
                string parentPath = Path.GetDirectoryName(path);
                if (!Directory.Exists(parentPath))
                {
                    CreatDirectory(parentPath);
                }
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion
    }
}
