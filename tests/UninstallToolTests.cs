/*
 * Runs UninstallTool.exe under mono as a child process and checks what it writes to standard
 * output. With no argument it must print nothing; with a product code in braces it must print the
 * uninstall-start line and the failure line.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace MatrixScreen.Tests
{
    public class UninstallToolTests
    {
        static string Run(string args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "UninstallTool.exe") + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true
            };
            using (var p = Process.Start(info))
            {
                // Standard input is closed at once, so any read from it sees end of input instead
                // of waiting.
                p.StandardInput.Close();
                var output = p.StandardOutput.ReadToEnd();
                // ReadToEnd has already waited for the output to close. WaitForExit then waits at
                // most 30 seconds for the process to exit.
                p.WaitForExit(30000);
                return output;
            }
        }

        [Fact]
        public void NoArgumentReturnsAtOnceAndProductCodeReportsTheFailureWithoutWindows()
        {
            Assert.Equal("", Run(""));
            var output = Run("{00000000-0000-0000-0000-000000000000}");
            Assert.Contains("正在卸载软件...", output);
            Assert.Contains("卸载失败:", output);
        }
    }
}
