/*
 * Blocks until a file under the folder named by the single argument changes, then exits; any other
 * argument count prints usage. The watcher's handler runs off the main thread and sets a shared
 * static flag, which Main polls once a second. Setup errors, such as a missing folder, print their
 * message and end the program.
 */
using System;
using System.IO;
using System.Threading;

namespace MakeStarter
{
    class Program
    {
        /// <summary>
        /// Written by OnChanged and read by the polling loop in Main.
        /// </summary>
        static bool quit = false;
        static void Main(string[] args)
        {
            if (args.Length != 1)
                 usage();
            else
            {
                FileSystemWatcher watcher = new FileSystemWatcher();
                string current = Directory.GetCurrentDirectory();
                try
                {
                    // A relative argument resolves against the current directory; if the argument
                    // is absolute, Path.Combine returns it unchanged.
                    watcher.Path = Path.Combine(current, args[0]);
                    watcher.Changed += new FileSystemEventHandler(OnChanged);

                    watcher.IncludeSubdirectories = true;
                    // No events are raised until this is set, so it comes after the handler and
                    // options are configured.
                    watcher.EnableRaisingEvents = true;

                    while (!quit)
                    {
                        // The one-second sleep means exit can lag the change by up to a second.
                        Thread.Sleep(1000);
                    }
                }
                catch(Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        private static void OnChanged(object sender, FileSystemEventArgs e)
        {
            // Only Changed is subscribed, so Created, Deleted and Renamed events never set the
            // flag.
            quit = true;
        }

        private static void usage()
        {
            Console.WriteLine("Usage MakeStarter 'foldername' \r\n" +
            "Will halt until some file chamged changed in folder");
        }
    }
}
