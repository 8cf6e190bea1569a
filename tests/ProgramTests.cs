/*
 * Tests the built program end to end by running it with dotnet in a chosen working folder and
 * checking its standard output or whether it has exited. The watch test builds a temporary folder
 * with a nested file and expects the program to keep running until that file is written again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace MakeStarter
{
    public class ProgramTests
    {
        // Runs the built program in its own process, in folder, as a user starts it.
        static Process Start(string folder, params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", args) { WorkingDirectory = folder, RedirectStandardOutput = true };
            // The dll path goes at index 0 so dotnet runs it and the test's arguments follow it.
            info.ArgumentList.Insert(0, Path.Combine(AppContext.BaseDirectory, "MakeStarter.dll"));
            return Process.Start(info);
        }

        [Fact]
        public void WithoutOneArgumentPrintsUsage()
        {
            Assert.StartsWith("Usage MakeStarter", Start(Path.GetTempPath()).StandardOutput.ReadToEnd());
        }

        [Fact]
        public void MissingFolderPrintsTheError()
        {
            Assert.Contains("does not exist", Start(Path.GetTempPath(), "no-such-folder").StandardOutput.ReadToEnd());
        }

        [Fact]
        public void ExitsOnlyOnceAFileInASubfolderChanges()
        {
            DirectoryInfo folder = Directory.CreateTempSubdirectory();
            string file = Path.Combine(folder.CreateSubdirectory("watched/sub").FullName, "file.txt");
            File.WriteAllText(file, "old");
            Process process = Start(folder.FullName, "watched");
            try
            {
                // This gives the process time to start before the first check.
                Thread.Sleep(3000);
                Assert.False(process.HasExited);
                File.Delete(file);
                // The assertion after this wait requires that deleting the file does not end the
                // process.
                Thread.Sleep(2000);
                Assert.False(process.HasExited);
                File.WriteAllText(file, "new");
                Assert.True(process.WaitForExit(5000));
            }
            finally
            {
                // Stops the process if an assertion failed while it was still running.
                process.Kill();
            }
        }
    }
}
