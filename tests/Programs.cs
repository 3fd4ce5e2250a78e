/*
 * Runs built programs from the test output folder as child processes under mono and gives tests
 * unique temporary folders. Run returns the exit code and both output streams, and kills the child
 * if it does not end in time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Runs the programs in bin/ the way a user does: as a process under Mono.
    /// </summary>
    internal static class Programs
    {
        public static readonly string BinDir = AppDomain.CurrentDomain.BaseDirectory;

        public static string TempDir()
        {
            // The GUID makes each folder unique; nothing here deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "gardaria-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Runs bin/<paramref name="exe"/> with the given arguments and environment and waits for it.</summary>
        public static Result Run(string exe, string args, IDictionary<string, string> env = null, int timeoutMs = 60000)
        {
            // The program's path is quoted so that a folder containing spaces stays one argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(BinDir, exe) + "\" " + args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            // The caller's variables are applied after this one, so they can replace it.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (env != null)
                foreach (KeyValuePair<string, string> pair in env)
                    info.EnvironmentVariables[pair.Key] = pair.Value;
            using (Process process = Process.Start(info))
            {
                // Standard error is read asynchronously while standard output is read to the end,
                // so a child that fills either pipe cannot block the other read.
                var stderr = process.StandardError.ReadToEndAsync();
                string stdout = process.StandardOutput.ReadToEnd();
                // ReadToEnd returns only when the output ends, so the timeout counts from that
                // point.
                if (!process.WaitForExit(timeoutMs))
                {
                    process.Kill();
                    throw new TimeoutException(exe + " did not end");
                }
                return new Result { ExitCode = process.ExitCode, Out = stdout, Err = stderr.Result };
            }
        }

        public class Result
        {
            public int ExitCode;
            public string Out;
            public string Err;
            /// <summary>
            /// Gives a readable assertion message with the exit code and both streams.
            /// </summary>
            public override string ToString() { return "exit " + ExitCode + "\n" + Out + "\n" + Err; }
        }
    }
}
