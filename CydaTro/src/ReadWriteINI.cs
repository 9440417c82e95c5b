/*
 * Reads and writes key=value settings under bracketed section headers in a text file, one entry
 * per line. Both directions load the whole file into a list of lines, find the section header with
 * FindSectionIndex, and scan the lines below it with GetValue until the next header. A write
 * changes the list and rewrites the entire file in place, and reads and writes share one static
 * lock so calls within the process do not interleave. Every failure is absorbed: reads fall back
 * to the supplied default and writes return false.
 */
using System;
using System.Collections.Generic;
using MIVEVOHelpLib;
using System.IO;

namespace CydaTro
{
    public class ReadWriteINI
    {
        /// <summary>
        /// Process-wide lock shared by reads and writes. Other processes are held off only by the
        /// FileShare modes used when the file is opened.
        /// </summary>
        private static object lockObj = new object();
        public static string DefaultPath
        {
            get
            {
                // Resolves to config.ini in the application's base directory. This class never
                // uses it itself; callers pass it in as iniFilePath.
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");
            }
        }
        /// <summary>
        /// Returns the name inside a header line, so "[net]" gives "net", and returns null for any
        /// other line. Lines are not trimmed, so " [net]" and "[net] " are not headers; "[]" fails
        /// the length check and "[a]b]" fails the inner bracket check.
        /// </summary>
        private static string GetSection(string line)
        {
            try
            {
                if (string.IsNullOrEmpty(line))
                    return null;
                if (line.Length < 3)
                    return null;
                if (line[0] != '[' || line[line.Length - 1] != ']')
                    return null;
                string section = line.Substring(1, line.Length - 2);
                if (section.IndexOf('[') >= 0 || section.IndexOf(']') >= 0)
                    return null;
                return section;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Matches a line that starts with exactly the key followed by '=', case-sensitive and
        /// without trimming. With key "port", "port=80" gives "80" and "port=" gives "", while
        /// "port = 80" and "Port=80" fail. A line equal to the key itself makes line[key.Length]
        /// throw, and the catch turns that into false.
        /// </summary>
        private static bool GetValue(string line, string key, out string value)
        {
            value = "";
            try
            {
                if (string.IsNullOrEmpty(key))
                    return false;
                if (key[key.Length - 1] == '=')
                    return false;
                if (string.IsNullOrEmpty(line))
                    return false;
                if (line.Length < key.Length)
                    return false;
                for (int i = 0; i < key.Length; i++)
                {
                    if (line[i] != key[i])
                        return false;
                }
                if (line[key.Length] != '=')
                    return false;
                value = line.Substring(key.Length + 1);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the first matching header, so a duplicated section is only ever read and written
        /// at its first occurrence.
        /// </summary>
        private static int FindSectionIndex(List<string> list, string section)
        {
            try
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (GetSection(list[i]) == section)
                        return i;
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Truncating also moves the stream position to 0, so the rewrite starts at the beginning
        /// even though reading left the position at the end. Disposing the writer closes fs as
        /// well, so this must be the last use of the stream.
        /// </summary>
        private static void WriteLines(List<string> list, FileStream fs)
        {
            fs.SetLength(0);
            using (StreamWriter sw = new StreamWriter(fs))
            {
                foreach (string line in list)
                {
                    sw.Write(line + "\r\n");
                }
            }
        }
        /// <summary>
        /// Opens or creates the file and allows other processes only read access while it rewrites.
        /// An existing key has its line replaced. A new key in an existing section is inserted just
        /// before the next header, or appended at the end. A new section gets its header and the
        /// pair appended at the end. For example, with lines "[a]", "x=1", "[b]", writing key y
        /// with value 2 in section a gives "[a]", "x=1", "y=2", "[b]".
        /// </summary>
        private static bool WritePrivateProfileString(string section, string key, string val, string filePath)
        {
            try
            {
                lock (lockObj)
                {
                    using (FileStream fs = File.Open(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))
                    {
                        List<string> list = new List<string>();
                        using (StreamReader reader = new StreamReader(fs))
                        {
                            string line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                list.Add(line);
                            }
                            int index = FindSectionIndex(list, section);
                            if (index == -1)
                            {
                                list.Add(string.Format("[{0}]", section));
                                list.Add(string.Format("{0}={1}", key, val));
                                WriteLines(list, fs);
                                return true;
                            }
                            string value;
                            // Scanning stops at the first later header, so a key of the same name
                            // in another section is never touched.
                            for (int i = index + 1; i < list.Count; i++)
                            {
                                if (GetValue(list[i], key, out value))
                                {
                                    list[i] = string.Format("{0}={1}", key, val);
                                    WriteLines(list, fs);
                                    return true;
                                }
                                if (GetSection(list[i]) != null)
                                {
                                    list.Insert(i, string.Format("{0}={1}", key, val));
                                    WriteLines(list, fs);
                                    return true;
                                }
                            }
                            list.Add(string.Format("{0}={1}", key, val));
                            WriteLines(list, fs);
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Only the file read happens under the lock; the parsing works on the private copy of the
        /// lines. A missing file, a missing section, or a key not found before the next header all
        /// return def.
        /// </summary>
        private static string GetPrivateProfileString(string section, string key, string def, string filePath)
        {
            try
            {
                List<string> list = new List<string>();
                lock (lockObj)
                {
                    if (File.Exists(filePath))
                    {
                        // FileShare.ReadWrite lets this read proceed while another process holds
                        // the file open for writing.
                        using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            using (StreamReader reader = new StreamReader(fs))
                            {
                                string line;
                                while ((line = reader.ReadLine()) != null)
                                {
                                    list.Add(line);
                                }
                            }
                        }
                    }
                }
                int index = FindSectionIndex(list, section);
                if (index < 0)
                    return def;
                string value;
                for (int i = index + 1; i < list.Count; i++)
                {
                    if (GetValue(list[i], key, out value))
                        return value;
                    if (GetSection(list[i]) != null)
                        return def;
                }
                return def;
            }
            catch (Exception)
            {
                return def;
            }
        }
        /// <summary>
        /// ini文件读相应的Section 的Key的字符串(有可能返回空字符串)
        /// </summary>
        public static string ReadIniData(string Section, string Key, string NoText, string iniFilePath)
        {
            try
            {
                // GetPrivateProfileString already maps its failures to the default, so this catch
                // only adds a second layer.
                return GetPrivateProfileString(Section, Key, NoText, iniFilePath);
            }
            catch
            {
                return NoText;
            }
        }
        /// <summary>
        /// ini文件写相应的Section 的Key的字符串
        /// </summary>
        public static bool WriteIniData(string Section, string Key, string Value, string iniFilePath)
        {
            try
            {
                return WritePrivateProfileString(Section, Key, Value, iniFilePath);
            }
            catch
            {
                return false;
            }
        }
    }
}
