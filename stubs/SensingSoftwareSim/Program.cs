// Stand-in for the simulated sensor process (SensingSoftwareSim.exe) that the simulator window
// starts beside itself with its own process id. It is a device, so it is not rebuilt: this plain
// stand-in answers the sensor protocol on loopback (TCP 12345 for commands, UDP 12345 for sensor
// search and IP setting), keeps what it is sent and sends it back, measures the images it is
// given, feeds the touch-screen engine stand-in (TCP 12346), and exits when its parent does.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace SensingSoftwareSim
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Sensor sensor = new Sensor();
            sensor.Start(Sensor.CommandPort, Sensor.EnginePort);
            int parent = 0;
            if (args.Length == 0 || !int.TryParse(args[0], out parent))
            {
                Thread.Sleep(Timeout.Infinite);
            }
            while (IsRunning(parent))
            {
                Thread.Sleep(500);
            }
            Environment.Exit(0);
        }

        private static bool IsRunning(int processId)
        {
            try
            {
                if (Process.GetProcessById(processId).HasExited)
                {
                    return false;
                }
                // A parent that has ended but is not reaped yet is a zombie (state Z): it has
                // exited too, though Mono does not say so.
                string stat = "/proc/" + processId + "/stat";
                return !File.Exists(stat) || File.ReadAllText(stat).Split(')')[1].Trim()[0] != 'Z';
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
