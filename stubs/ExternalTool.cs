// Shared by the stand-ins in this folder: runs one of Debian's command-line tools and fails as
// the replaced library would when the tool fails.
namespace Stubs
{
    using System;
    using System.Diagnostics;

    internal static class ExternalTool
    {
        /// <summary>
        /// Runs fileName with the given arguments and returns what it printed; a tool that cannot
        /// start or exits with an error throws.
        /// </summary>
        public static string Run(string fileName, params string[] arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(fileName, string.Join(" ", Array.ConvertAll(arguments, a => "\"" + a + "\"")));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            using (Process process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(fileName + " failed: " + error.Result);
                }
                return output;
            }
        }
    }
}
