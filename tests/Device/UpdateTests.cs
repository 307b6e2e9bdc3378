/*
 * Tests the update check and the firmware download against a Python update service. StartService
 * launches the service on a folder of files and an FTP port found by FreePort, and waits until it
 * reports ready. The first test runs CheckUASUpdate against a silent listener and then against the
 * service; the second downloads files by FTP directly and through DeviceUpdate.Download. Each
 * service process is killed in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UltraWave_Suite.Base_Classes.XML;
using UltraWave_Suite.Device.Update;
using Xunit;

namespace Suite.Tests.Device
{
    /// <summary>
    /// The update check and the firmware download against the stand-in update service
    /// (stubs/UpdateServer), which listens where App.config's UpdateServiceUrl points.
    /// </summary>
    public class UpdateTests
    {
        private static Process StartService(string Root, int FtpPort)
        {
            // The script path is resolved four folders up from the test binaries.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/UpdateServer/update_server.py"));
            ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3", "\"" + script + "\" \"" + Root + "\" --ftp-port " + FtpPort);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            Process service = Process.Start(start);
            // Blocks until the service prints ready, so no request is sent before it listens.
            Assert.Equal("ready", service.StandardOutput.ReadLine());
            return service;
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 lets the OS pick a free port; the listener is stopped so the service can bind
            // it.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "suite-update-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void TheUpdateCheckStopsWhenAskedAndCompletesWithTheServiceMessage()
        {
            // A service that takes the request and never answers: the check ends when asked.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 8021);
            // ReuseAddress lets the port be bound again soon after an earlier run closed it.
            silent.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            silent.Start();
            ManualResetEvent stop = new ManualResetEvent(false);
            // A non-null start value tells a check that never ran apart from one that returned
            // null.
            string result = "not run";
            Thread check = new Thread(() => result = DeviceUpdate.CheckUASUpdate(stop));
            check.Start();
            // After half a second the check must still be blocked on the silent listener.
            Thread.Sleep(500);
            Assert.True(check.IsAlive);
            stop.Set();
            Assert.True(check.Join(2000));
            // A check stopped by the event returns null.
            Assert.Null(result);
            silent.Stop();

            string root = NewFolder();
            Directory.CreateDirectory(Path.Combine(root, "suite"));
            // The service answers the check from this version file, so its 99.0 must appear in the
            // result.
            File.WriteAllText(Path.Combine(root, "suite", "version.txt"), "99.0");
            Process service = StartService(root, FreePort());
            try
            {
                Assert.Contains("99.0", DeviceUpdate.CheckUASUpdate(new ManualResetEvent(false)));
            }
            finally
            {
                service.Kill();
                service.WaitForExit();
            }
        }

        [Fact]
        public void TheFirmwareDownloadBringsTheFilesTheServiceNames()
        {
            string root = NewFolder();
            // The fixed seed makes the file sizes and bytes the same on every run.
            Random random = new Random(7);
            string[] files = { "mk2/sdt270app.r20300", "mk2/uImage.r2011", "mk2/sdt270mk2.bit.rev69", "mk2/programs/calibserver.rev1052", "mk2/lib/empty.so" };
            foreach (string name in files)
            {
                // Each file except the .so gets between 70000 and 70999 random bytes; the .so is
                // empty, so an empty download is covered too.
                byte[] data = new byte[name.EndsWith(".so") ? 0 : 70000 + random.Next(1000)];
                random.NextBytes(data);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, name)));
                File.WriteAllBytes(Path.Combine(root, name), data);
            }
            int ftpPort = FreePort();
            Process service = StartService(root, ftpPort);
            try
            {
                // A connection that was aborted once downloads again.
                FtpConnection ftp = new FtpConnection(p => { }, (min, max, value) => { });
                ftp.SetupFTPParameters("127.0.0.1:" + ftpPort, "update", "update");
                // Aborting before any transfer must not keep the next download from succeeding.
                ftp.Abort();
                ftp.DownloadFile("mk2", Path.Combine(NewFolder(), "uImage"), "uImage.r2011");
                Assert.True(ftp.p_Success);

                // The device reports firmware 20289, kernel 2010 and FPGA 69, while the service
                // holds r20300, r2011 and rev69. So firmware and kernel are newer and come down,
                // and the FPGA image stays null.
                XMLDeviceInfo device = new XMLDeviceInfo { p_PCBIssue = "9", p_firmwareVersion = "20289", p_kernelVersion = "2010", p_fpgaVersion = "69" };
                string local = NewFolder();
                DeviceUpdate update = DeviceUpdate.Download(device, local, p => { }, (min, max, value) => { });

                Assert.Null(update.p_Fpga);
                Assert.Equal(Path.Combine(local, "sdt270app.r20300"), update.p_Firmware);
                Assert.Equal(Path.Combine(local, "uImage.r2011"), update.p_Kernel);
                Assert.Equal("calibserver.rev1052", update.p_Programs[0].p_fileName);
                Assert.Equal("empty.so", update.p_Libs[0].p_fileName);
                foreach (string name in new[] { "mk2/sdt270app.r20300", "mk2/uImage.r2011", "mk2/programs/calibserver.rev1052", "mk2/lib/empty.so" })
                {
                    // Service subfolders are flattened: each file lands in the local folder under
                    // its bare name and must match byte for byte.
                    Assert.Equal(File.ReadAllBytes(Path.Combine(root, name)), File.ReadAllBytes(Path.Combine(local, Path.GetFileName(name))));
                }
            }
            finally
            {
                service.Kill();
                service.WaitForExit();
            }
        }
    }
}
