using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ELRITRA;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CubeTapeManager3.Tests
{
    /// <summary>
    /// Puts the stand-in device (stubs/CubeTapeDevice) on a pseudo-terminal named COM1 in the
    /// current folder, where the program's default CommPort setting finds it. The modem-line
    /// library must be preloaded into the test run (see README). Each instance starts a device
    /// with its starting memory.
    /// </summary>
    sealed class StandInDevice : IDisposable
    {
        public const string Port = "COM1";
        private readonly Process _socat;

        static StandInDevice()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        public StandInDevice()
        {
            STXETX_Prot.GetProt().Close();
            File.Delete(Port);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CubeTapeDevice.exe");
            _socat = Process.Start(new ProcessStartInfo("socat", string.Format("PTY,link={0},raw,echo=0 \"EXEC:mono {1}\"", Port, exe)) { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(Port); i++)
            {
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            STXETX_Prot.GetProt().Close();
            try { _socat.Kill(); _socat.WaitForExit(2000); } catch (InvalidOperationException) { }
            File.Delete(Port);
        }
    }
}
