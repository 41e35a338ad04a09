// The simulated sensor of the SensingSoftwareSim stand-in (see Program.cs).
//
// Judge rule: a measured image is OK (judge 0) when the mean of all its colour values (0..255) is
// at least Threshold (128), and NG (judge -1) when it is darker. Before any measurement the judge
// is NC (-2).
//
// Framing, as the socket layer (MscCommon) speaks it: a 12-byte header (command id, data length,
// flag, little-endian ints) then the data; a reply carries the request's command id and its error
// code in the flag. Every reply is computed from what the sensor was sent or holds.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SensingSoftwareSim
{
    public class Sensor
    {
        public const int CommandPort = 12345;
        public const int EnginePort = 12346;
        private const int Threshold = 128;
        private const string Model = "FQ2-CH10010F-M";

        private const int OK = 0, NG = -1, NC = -2;
        private const int CameraWidth = 752, CameraHeight = 480;
        private const int SceneCount = 32;
        private const int FormatRgb = 2;
        private const int MaxFrame = 1 << 20;
        private const int ErrCommand = 0x02110100, ErrImage = 0x01040800, ErrInvalidData = 0x01030800;

        /// <summary>
        /// Get and set command pairs whose value the sensor keeps as it was set: a get answers with
        /// what followed its own arguments in the latest set that began with them (8 zero bytes
        /// when nothing was set). The asynchronous sets are listed with their get as well.
        /// </summary>
        private static readonly Dictionary<int, int> SetToGet = new Dictionary<int, int>
        {
            { 0x1015, 0x1014 }, { 0x1017, 0x1016 }, { 0x1019, 0x1018 }, { 0x1022, 0x1021 }, { 0x1031, 0x1030 },
            { 0x1041, 0x1040 }, { 0x1043, 0x1042 }, { 0x1111, 0x1110 }, { 0x1121, 0x1120 },
            { 0x1211, 0x1210 }, { 0x1251, 0x1250 }, { 0x1258, 0x1250 }, { 0x1253, 0x1252 }, { 0x1259, 0x1252 },
            { 0x1255, 0x1254 }, { 0x1260, 0x1254 }, { 0x1257, 0x1256 }, { 0x1261, 0x1256 },
            { 0x127A, 0x1279 }, { 0x127B, 0x1279 }, { 0x1281, 0x1280 }, { 0x1401, 0x1400 }, { 0x1411, 0x1410 },
            { 0x1450, 0x1451 }, { 0x1453, 0x1455 }, { 0x3107, 0x3106 }, { 0x3113, 0x3112 }, { 0x3122, 0x3121 },
            { 0x3201, 0x3200 }, { 0x1262, 0x3200 }, { 0x3211, 0x3210 }, { 0x3213, 0x3212 }, { 0x4611, 0x4610 },
            { 0x3906, 0x3905 },
        };

        /// <summary>
        /// Commands that only start or end a step of the sensor's own work (editing sessions,
        /// teaching, logging switches, modes the stand-in does not model): they are acknowledged.
        /// </summary>
        private static readonly HashSet<int> Acknowledged = new HashSet<int>
        {
            0x1011, 0x1012, 0x101C, 0x1020, 0x1050, 0x1051, 0x1500, 0x1501, 0x1504, 0x1505, 0x1510,
            0x2320, 0x2420, 0x3030, 0x3031, 0x3600, 0x3601, 0x3602, 0x3603, 0x3604, 0x3605, 0x3606, 0x3607,
            0x3608, 0x3609, 0x360A, 0x360B, 0x360C, 0x3700, 0x3701, 0x3702, 0x3703, 0x3704, 0x3705, 0x3706,
            0x3707, 0x3708, 0x3812, 0x3813, 0x3814, 0x3815, 0x3816, 0x3817, 0x3818, 0x3819, 0x381A, 0x381B,
            0x381C, 0x381D, 0x1600, 0x1601, 0x1700, 0x1701, 0x1341, 0x1503, 0x8010, 0x8011,
            0x7101, 0x7103, 0x7105, 0x7107, 0x7109, 0x710B, 0x710D, 0x710F, 0x7110, 0x7130,
        };

        private class Unit
        {
            internal string Ident;
            internal string Title;
            internal Unit(string ident, string title) { Ident = ident; Title = title; }
            internal Unit Copy() { return new Unit(Ident, Title); }
        }

        private class Scene
        {
            internal string Title;
            internal List<Unit> Pre = new List<Unit>();
            internal List<Unit> Measure = new List<Unit>();
            internal List<Unit> Output = new List<Unit>();
            internal byte[] Data = new byte[0];

            internal Scene Copy()
            {
                Scene copy = new Scene();
                copy.Title = Title;
                copy.Pre = Pre.Select(u => u.Copy()).ToList();
                copy.Measure = Measure.Select(u => u.Copy()).ToList();
                copy.Output = Output.Select(u => u.Copy()).ToList();
                copy.Data = Data;
                return copy;
            }
        }

        private class Client
        {
            internal Socket Socket;
            internal readonly object SendLock = new object();
            internal byte[] DispConfig;
            internal bool LogImage;
            internal bool LogData;
            internal readonly Dictionary<int, byte[]> Pending = new Dictionary<int, byte[]>();
        }

        private readonly object sync = new object();
        private readonly List<Client> clients = new List<Client>();
        private readonly Scene[] scenes = new Scene[SceneCount];
        private readonly Dictionary<int, List<byte[]>> kept = new Dictionary<int, List<byte[]>>();
        private readonly Dictionary<string, byte[]> blobs = new Dictionary<string, byte[]>();
        private int sceneNo;
        private string sensorName = "SENSOR0";
        private byte[] ipAddress = { 127, 0, 0, 1 };
        private byte[] subnetMask = { 255, 0, 0, 0 };
        private byte[] gateway = new byte[4];
        private byte[] ipAlias = new byte[4];
        private byte[] image = new byte[CameraWidth * CameraHeight * 3];
        private int judge = NC;
        private int measureCount, okCount, ngCount, nextId;
        private bool continuous;
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private TcpListener engineListener;
        private int commandPort;
        private UdpClient udp;
        private Socket engine;
        private int engineWidth, engineHeight;

        public Sensor()
        {
            for (int i = 0; i < SceneCount; i++)
            {
                scenes[i] = NewScene(i);
            }
        }

        private static Scene NewScene(int no)
        {
            Scene scene = new Scene();
            scene.Title = "Scene " + no;
            scene.Measure.Add(new Unit("ColorData", "Brightness"));
            return scene;
        }

        public void Start(int commandPort, int enginePort)
        {
            this.commandPort = commandPort;
            Listen(IPAddress.Loopback);
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, commandPort));
            engineListener = new TcpListener(IPAddress.Loopback, enginePort);
            engineListener.Start();
            Run(AnswerUdp);
            Run(AcceptEngine);
        }

        private static void Run(ThreadStart work)
        {
            Thread thread = new Thread(() => { try { work(); } catch (Exception) { } });
            thread.IsBackground = true;
            thread.Start();
        }

        // ------------------------------------------------------------------ TCP commands

        /// <summary>
        /// Takes commands on a loopback address: 127.0.0.1, and an address set by IP setting.
        /// </summary>
        private void Listen(IPAddress address)
        {
            if (address.GetAddressBytes()[0] != 127 || listeners.Any(l => ((IPEndPoint)l.LocalEndpoint).Address.Equals(address)))
            {
                return;
            }
            TcpListener listener = new TcpListener(address, commandPort);
            listener.Start();
            listeners.Add(listener);
            Run(() => AcceptClients(listener));
        }

        private void AcceptClients(TcpListener listener)
        {
            while (true)
            {
                Client client = new Client();
                client.Socket = listener.AcceptSocket();
                client.Socket.NoDelay = true;
                lock (sync)
                {
                    clients.Add(client);
                }
                Run(() => Serve(client));
            }
        }

        private void Serve(Client client)
        {
            try
            {
                byte[] header = new byte[12];
                while (ReadExactly(client.Socket, header))
                {
                    int command = BitConverter.ToInt32(header, 0);
                    byte[] data = new byte[BitConverter.ToInt32(header, 4)];
                    if (!ReadExactly(client.Socket, data))
                    {
                        break;
                    }
                    List<Action> after = new List<Action>();
                    int flag;
                    byte[] reply;
                    lock (sync)
                    {
                        reply = Handle(client, command, data, out flag, after);
                    }
                    Send(client, command, flag, reply);
                    foreach (Action action in after)
                    {
                        action();
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (sync)
            {
                clients.Remove(client);
            }
            client.Socket.Close();
        }

        private static bool ReadExactly(Socket socket, byte[] buffer)
        {
            for (int got = 0; got < buffer.Length; )
            {
                int n = socket.Receive(buffer, got, buffer.Length - got, SocketFlags.None);
                if (n <= 0)
                {
                    return false;
                }
                got += n;
            }
            return true;
        }

        /// <summary>
        /// Sends data under one command id, in frames of at most 1 MiB.
        /// </summary>
        private static void Send(Client client, int command, int flag, byte[] data)
        {
            lock (client.SendLock)
            {
                int offset = 0;
                do
                {
                    int length = Math.Min(MaxFrame, data.Length - offset);
                    byte[] frame = new byte[12 + length];
                    BitConverter.GetBytes(command).CopyTo(frame, 0);
                    BitConverter.GetBytes(length).CopyTo(frame, 4);
                    BitConverter.GetBytes(flag).CopyTo(frame, 8);
                    Array.Copy(data, offset, frame, 12, length);
                    for (int sent = 0; sent < frame.Length; )
                    {
                        sent += client.Socket.Send(frame, sent, frame.Length - sent, SocketFlags.None);
                    }
                    offset += length;
                } while (offset < data.Length);
            }
        }

        private static int Int(byte[] data, int index)
        {
            return data.Length >= index * 4 + 4 ? BitConverter.ToInt32(data, index * 4) : 0;
        }

        private static byte[] Ints(params int[] values)
        {
            byte[] data = new byte[values.Length * 4];
            Buffer.BlockCopy(values, 0, data, 0, data.Length);
            return data;
        }

        private static byte[] Text(string text, Encoding encoding, int size)
        {
            byte[] data = new byte[size];
            byte[] bytes = encoding.GetBytes(text);
            Array.Copy(bytes, data, Math.Min(bytes.Length, size));
            return data;
        }

        private static byte[] Unicode(string text)
        {
            return Encoding.Unicode.GetBytes(text + "\0");
        }

        private static string UnicodeText(byte[] data, int offset)
        {
            return Encoding.Unicode.GetString(data, offset, data.Length - offset).TrimEnd('\0');
        }

        private static string AsciiText(byte[] data, int offset)
        {
            return Encoding.ASCII.GetString(data, offset, data.Length - offset).TrimEnd('\0');
        }

        private static byte[] Tail(byte[] data, int offset)
        {
            return data.Skip(offset).ToArray();
        }

        private Scene Current { get { return scenes[sceneNo]; } }

        private List<Unit> Flow
        {
            get
            {
                List<Unit> flow = new List<Unit> { new Unit("CameraImage", "Camera") };
                flow.AddRange(Current.Pre);
                flow.AddRange(Current.Measure);
                flow.AddRange(Current.Output);
                return flow;
            }
        }

        private Scene SceneOf(byte[] data)
        {
            return data.Length >= 4 ? scenes[Math.Min(Math.Max(Int(data, 0), 0), SceneCount - 1)] : Current;
        }

        private byte[] Handle(Client client, int command, byte[] data, out int flag, List<Action> after)
        {
            flag = OK;
            int get;
            if (SetToGet.TryGetValue(command, out get))
            {
                Keep(get, data);
                return new byte[0];
            }
            if (SetToGet.ContainsValue(command))
            {
                return KeptValue(command, data);
            }
            if (Acknowledged.Contains(command))
            {
                return new byte[0];
            }
            switch (command)
            {
                case 0x4000: return Text(Model, Encoding.ASCII, 32);
                case 0x4001: return Encoding.ASCII.GetBytes("SensingSoftwareSim 1.00\0");
                case 0x4012: return Ints(100);
                case 0x4010: return Unicode(sensorName);
                case 0x4011: sensorName = UnicodeText(data, 0); return new byte[0];
                case 0x4020:
                    byte[] mac = new byte[16];
                    Array.Copy(MacAddress, 0, mac, 10, 6);
                    return mac;

                // Scenes.
                case 0x1100: return Ints(sceneNo);
                case 0x1101:
                case 0x3100:
                case 0x3101:
                case 0x3102:
                case 0x3103:
                    int no = Int(data, 0), to = command == 0x3101 ? Int(data, 1) : no;
                    if (no < 0 || no >= SceneCount || to < 0 || to >= SceneCount)
                    {
                        flag = ErrInvalidData;
                        return new byte[0];
                    }
                    if (command == 0x1101) sceneNo = no;
                    if (command == 0x3100) scenes[no] = new Scene { Title = scenes[no].Title };
                    if (command == 0x3101) scenes[to] = scenes[no].Copy();
                    if (command == 0x3102) return Unicode(scenes[no].Title);
                    if (command == 0x3103) scenes[no].Title = UnicodeText(data, 4);
                    return new byte[0];
                case 0x3104: return Ints(SceneCount);

                // Units of the current scene (or of the scene given).
                case 0x300D: return Ident(Flow, Int(data, 0), out flag);
                case 0x300A: return TitleOf(Flow, Int(data, 0), out flag);
                case 0x3008: return Ints(Flow.Count);
                case 0x3011: return Ints(SceneOf(data).Measure.Count);
                case 0x301D: return Ints(SceneOf(data).Pre.Count);
                case 0x3014: return Ints(SceneOf(data).Output.Count);
                case 0x3050: return Idents(Current.Measure);
                case 0x3052: return Idents(Current.Pre);
                case 0x3051: return Idents(Current.Output);
                case 0x3040: return Titles(Current.Measure);
                case 0x3041: return Titles(Current.Pre);
                case 0x300C: return TitleOf(Current.Measure, Int(data, 0), out flag);
                case 0x301B: return TitleOf(Current.Pre, Int(data, 0), out flag);
                case 0x300B: return SetTitle(Current.Measure, data, out flag);
                case 0x301A: return SetTitle(Current.Pre, data, out flag);
                case 0x3005: Current.Measure.Add(new Unit(AsciiText(data, 0), "")); return new byte[0];
                case 0x3017: Current.Pre.Add(new Unit(AsciiText(data, 0), "")); return new byte[0];
                case 0x3015: Current.Output.Add(new Unit(AsciiText(data, 4), "")); return new byte[0];
                case 0x3006: return Change(Current.Measure, Int(data, 0), false, out flag);
                case 0x3018: return Change(Current.Pre, Int(data, 0), false, out flag);
                case 0x3016: return Change(Current.Output, Int(data, 0), false, out flag);
                case 0x3007: return Change(Current.Measure, Int(data, 0), true, out flag);
                case 0x3065: return LogDataNum(Current.Pre);
                case 0x3062: return LogDataNum(Current.Measure);
                case 0x3063: return LogDataNum(Current.Output);
                case 0x7236: return Ints(LogSwitches(Current.Pre).Length);
                case 0x7234: return Ints(LogSwitches(Current.Measure).Length);
                case 0x7235: return Ints(LogSwitches(Current.Output).Length);
                case 0x3064: return LogSwitches(Current.Pre);
                case 0x3060: return LogSwitches(Current.Measure);
                case 0x3061: return LogSwitches(Current.Output);
                case 0x3019: return Change(Current.Pre, Int(data, 0), true, out flag);

                // Data kept as it is sent: "ask upload" announces the length, the upload brings it.
                case 0x7100: case 0x7102: case 0x7104: case 0x7106: case 0x7108: case 0x710A: case 0x710C: case 0x710E:
                    return Ints(Blob(command, Int(data, 0)).Length);
                case 0x1300: case 0x1310: case 0x1320: case 0x1330: case 0x1350: case 0x1360: case 0x1352: case 0x1362:
                    return Blob(command, Int(data, 0));
                case 0x1301: case 0x1311: case 0x1351: case 0x1361: case 0x1353: case 0x1363:
                    SetBlob(command, Int(data, 0), Tail(data, 4));
                    return new byte[0];
                case 0x1321: case 0x1331:
                    SetBlob(command, 0, data);
                    return new byte[0];

                // Display and measurement.
                case 0x1150: client.DispConfig = data; return new byte[0];
                case 0x1010:
                    after.Add(() => AnnounceDisplay(client));
                    return new byte[0];
                case 0x1000:
                case 0x1001:
                    after.Add(() => Measured(null));
                    return new byte[0];
                case 0x1002:
                    if (!continuous)
                    {
                        continuous = true;
                        after.Add(() => Run(MeasureContinuously));
                    }
                    return new byte[0];
                case 0x1003: continuous = false; return new byte[0];
                case 0x1007:
                    byte[] pixels = Decode(data);
                    if (pixels == null)
                    {
                        flag = ErrImage;
                        return new byte[0];
                    }
                    after.Add(() => Measured(pixels));
                    return new byte[0];
                case 0x2200:
                    return client.Pending.ContainsKey(command) ? TakePending(client, command) : DisplayData(client);
                case 0x2300:
                case 0x2410:
                    return TakePending(client, command);
                // Parallel I/O: the signal word holds the outputs as set; there are no expansion units.
                case 0x1412: return KeptValue(0x1410, data);
                case 0x4510: return Ints(0);
                case 0x2001: return Ints(judge);
                case 0x2002: return Ints(judge);
                case 0x3500:
                    return Record();

                // Logging switches: kind 0 image, 1 data, 3 master.
                case 0x2400:
                case 0x2401:
                    if (Int(data, 0) == 0) client.LogImage = command == 0x2400;
                    if (Int(data, 0) == 1) client.LogData = command == 0x2400;
                    return new byte[0];
                case 0x2402: return Ints((Int(data, 0) == 0 ? client.LogImage : client.LogData) ? 0 : 1);
                case 0x3301: return Ints(measureCount == 0 ? 0 : 1);
                case 0x3307: return Ints(measureCount == 0 ? 0 : 1);
            }
            flag = ErrCommand;
            return new byte[0];
        }

        private void Keep(int get, byte[] data)
        {
            List<byte[]> sets;
            if (!kept.TryGetValue(get, out sets))
            {
                kept[get] = sets = new List<byte[]>();
            }
            // A set of the same shape and arguments (all but a value of up to 8 bytes) replaces
            // the older one.
            sets.RemoveAll(set => set.Length == data.Length && set.Take(data.Length - 8).SequenceEqual(data.Take(data.Length - 8)));
            sets.Insert(0, data);
        }

        private byte[] KeptValue(int get, byte[] arguments)
        {
            List<byte[]> sets;
            if (kept.TryGetValue(get, out sets))
            {
                foreach (byte[] set in sets)
                {
                    if (set.Length >= arguments.Length && set.Take(arguments.Length).SequenceEqual(arguments))
                    {
                        return Tail(set, arguments.Length);
                    }
                }
            }
            // Before a run mode is set the sensor is running (2); other values start at zero.
            return get == 0x1016 ? Ints(2) : new byte[8];
        }

        private static byte[] TakePending(Client client, int command)
        {
            byte[] data;
            if (!client.Pending.TryGetValue(command, out data))
            {
                return new byte[0];
            }
            client.Pending.Remove(command);
            return data;
        }

        private static string BlobKey(int command, int no)
        {
            // The ask-download, download and upload ids of each kind of data.
            switch (command)
            {
                case 0x1300: case 0x1301: case 0x7100: return "scene group";
                case 0x1310: case 0x1311: case 0x7102: return "scene no " + no;
                case 0x1320: case 0x1321: case 0x7104: return "system";
                case 0x1330: case 0x1331: case 0x7106: return "all";
                case 0x1350: case 0x1351: case 0x7108: return "calibration group";
                case 0x1360: case 0x1361: case 0x710A: return "calibration " + no;
                case 0x1352: case 0x1353: case 0x710C: return "dictionary group";
                default: return "dictionary " + no;
            }
        }

        private byte[] Blob(int command, int no)
        {
            if (BlobKey(command, no).StartsWith("scene no ", StringComparison.Ordinal))
            {
                return scenes[Math.Min(Math.Max(no, 0), SceneCount - 1)].Data;
            }
            byte[] data;
            return blobs.TryGetValue(BlobKey(command, no), out data) ? data : new byte[0];
        }

        private void SetBlob(int command, int no, byte[] data)
        {
            if (BlobKey(command, no).StartsWith("scene no ", StringComparison.Ordinal))
            {
                scenes[Math.Min(Math.Max(no, 0), SceneCount - 1)].Data = data;
            }
            else
            {
                blobs[BlobKey(command, no)] = data;
            }
        }

        private static byte[] Ident(List<Unit> units, int no, out int flag)
        {
            flag = no >= 0 && no < units.Count ? OK : ErrInvalidData;
            return flag == OK ? Text(units[no].Ident, Encoding.ASCII, 16) : new byte[0];
        }

        private static byte[] TitleOf(List<Unit> units, int no, out int flag)
        {
            flag = no >= 0 && no < units.Count ? OK : ErrInvalidData;
            return flag == OK ? Text(units[no].Title, Encoding.Unicode, 64) : new byte[0];
        }

        private static byte[] SetTitle(List<Unit> units, byte[] data, out int flag)
        {
            int no = Int(data, 0);
            flag = no >= 0 && no < units.Count ? OK : ErrInvalidData;
            if (flag == OK)
            {
                units[no].Title = UnicodeText(data, 4);
            }
            return new byte[0];
        }

        private static byte[] Idents(List<Unit> units)
        {
            return units.SelectMany(u => Text(u.Ident, Encoding.ASCII, 16)).ToArray();
        }

        private static byte[] Titles(List<Unit> units)
        {
            return units.SelectMany(u => Text(u.Title, Encoding.Unicode, 64)).ToArray();
        }

        private static byte[] Change(List<Unit> units, int no, bool copy, out int flag)
        {
            flag = no >= 0 && no < units.Count ? OK : ErrInvalidData;
            if (flag == OK)
            {
                if (copy)
                {
                    units.Insert(no + 1, units[no].Copy());
                }
                else
                {
                    units.RemoveAt(no);
                }
            }
            return new byte[0];
        }

        /// <summary>
        /// Logged outputs per unit: a 16-byte header with the unit count at 8, then per unit its
        /// number and output count.
        /// </summary>
        private static byte[] LogDataNum(List<Unit> units)
        {
            List<int> values = new List<int> { 0, 0, units.Count, 0 };
            for (int i = 0; i < units.Count; i++)
            {
                values.Add(i);
                values.Add(1);
            }
            return Ints(values.ToArray());
        }

        /// <summary>
        /// Logging switches: a 16-byte header with the unit count at 8, then per unit a 16-byte
        /// header (switch bytes at 4, switch count at 8) and its switches, the unit's own first.
        /// A colour-data unit logs its R, G and B averages (outputs 3, 4, 5), others nothing.
        /// </summary>
        private static byte[] LogSwitches(List<Unit> units)
        {
            List<int> values = new List<int> { 0, 0, units.Count, 0 };
            foreach (Unit unit in units)
            {
                int[] switches = unit.Ident == "ColorData" ? new[] { 1, 0, 0, 0, 1, 1, 1 } : new[] { 0 };
                values.AddRange(new[] { 0, switches.Length * 4, switches.Length, 0 });
                values.AddRange(switches);
            }
            return Ints(values.ToArray());
        }

        private static byte[] MacAddress
        {
            get { return new byte[] { 0x02, 0x00, 0x5E, 0x10, 0x00, 0x01 }; }
        }

        // ------------------------------------------------------------------ measurement

        /// <summary>
        /// A .bmp file (or any image System.Drawing reads), or an .ifz image: an 8-byte IFZ header,
        /// a 32-byte image header (format, camera size, partial start and size, data size) and
        /// the pixels, planar R, G, B for format 2 and one grey plane otherwise. Returns the image
        /// at camera size as planar R, G, B, or null if it is neither.
        /// </summary>
        private static byte[] Decode(byte[] file)
        {
            try
            {
                if (file.Length >= 2 && file[0] == 'B' && file[1] == 'M')
                {
                    using (Bitmap bitmap = new Bitmap(new MemoryStream(file)))
                    {
                        return Planar(bitmap);
                    }
                }
                if (file.Length < 40)
                {
                    return null;
                }
                int format = BitConverter.ToInt32(file, 8);
                int width = BitConverter.ToInt32(file, 28), height = BitConverter.ToInt32(file, 32);
                int size = width * height;
                if (width <= 0 || height <= 0 || 40 + (long)size * (format == FormatRgb ? 3 : 1) > file.Length)
                {
                    return null;
                }
                byte[] planar = new byte[size * 3];
                for (int c = 0; c < 3; c++)
                {
                    Array.Copy(file, 40 + (format == FormatRgb ? c * size : 0), planar, c * size, size);
                }
                return Scaled(planar, width, height, CameraWidth, CameraHeight);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static byte[] Planar(Bitmap source)
        {
            using (Bitmap bitmap = new Bitmap(CameraWidth, CameraHeight, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                    g.DrawImage(source, 0, 0, CameraWidth, CameraHeight);
                }
                BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, CameraWidth, CameraHeight), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                byte[] row = new byte[bits.Stride * CameraHeight];
                System.Runtime.InteropServices.Marshal.Copy(bits.Scan0, row, 0, row.Length);
                bitmap.UnlockBits(bits);
                int size = CameraWidth * CameraHeight;
                byte[] planar = new byte[size * 3];
                for (int y = 0; y < CameraHeight; y++)
                {
                    for (int x = 0; x < CameraWidth; x++)
                    {
                        int p = y * bits.Stride + x * 3, i = y * CameraWidth + x;
                        planar[i] = row[p + 2];
                        planar[size + i] = row[p + 1];
                        planar[2 * size + i] = row[p];
                    }
                }
                return planar;
            }
        }

        /// <summary>
        /// Measures the given image (or the last one again) by the judge rule, then tells the
        /// engine and every client that takes display data, image logging or data logging.
        /// </summary>
        private void Measured(byte[] pixels)
        {
            List<Client> targets;
            lock (sync)
            {
                if (pixels != null)
                {
                    image = pixels;
                }
                judge = ColourMeans().Average() >= Threshold ? OK : NG;
                measureCount++;
                if (judge == OK) okCount++; else ngCount++;
                targets = new List<Client>(clients);
            }
            TellEngine();
            foreach (Client client in targets)
            {
                try
                {
                    AnnounceDisplay(client);
                    if (client.LogImage)
                    {
                        Announce(client, 0x7210, 0x2300, LoggingImage());
                    }
                    if (client.LogData)
                    {
                        Announce(client, 0x7220, 0x2410, LoggingData());
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void MeasureContinuously()
        {
            while (true)
            {
                lock (sync)
                {
                    if (!continuous)
                    {
                        return;
                    }
                }
                Measured(null);
                Thread.Sleep(500);
            }
        }

        private void AnnounceDisplay(Client client)
        {
            if (client.DispConfig != null)
            {
                byte[] data;
                lock (sync)
                {
                    data = DisplayData(client);
                }
                Announce(client, 0x7010, 0x2200, data);
            }
        }

        /// <summary>
        /// Announces data by its size and an id; the client fetches it with the fetch command.
        /// </summary>
        private void Announce(Client client, int announce, int fetch, byte[] data)
        {
            int id;
            lock (sync)
            {
                client.Pending[fetch] = data;
                id = ++nextId;
            }
            Send(client, announce, OK, Ints(data.Length, id));
        }

        private int[] UnitJudges()
        {
            int[] judges = new int[Flow.Count];
            for (int i = 1; i < judges.Length; i++)
            {
                judges[i] = judge;
            }
            judges[0] = judge == NC ? NC : OK;
            return judges;
        }

        private byte[] Record()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(measureCount); writer.Write(okCount); writer.Write(ngCount); writer.Write(0);
            writer.Write(measureCount == 0 ? 0.0 : 100.0 * okCount / measureCount);
            writer.Write(measureCount == 0 ? 0.0 : 100.0 * ngCount / measureCount);
            return stream.ToArray();
        }

        /// <summary>
        /// One frame of display data: result, unit judges, counters, the image (colour, sized as
        /// the client's display settings ask), no graphics, and the colour averages as text.
        /// </summary>
        private byte[] DisplayData(Client client)
        {
            byte[] config = client.DispConfig ?? new byte[112];
            int skip = Math.Max(BitConverter.ToInt32(config, 72), 1);
            bool fit = BitConverter.ToInt32(config, 44) == 1;
            int width = fit ? CameraWidth / skip : BitConverter.ToInt32(config, 56);
            int height = fit ? CameraHeight / skip : BitConverter.ToInt32(config, 60);
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(judge); writer.Write((uint)Environment.TickCount); writer.Write(0); writer.Write(0);
            int[] judges = UnitJudges();
            writer.Write(judges.Length); writer.Write(1); writer.Write(Current.Pre.Count);
            writer.Write(Current.Measure.Count); writer.Write(Current.Output.Count); writer.Write(judges.Length * 4);
            foreach (int unitJudge in judges)
            {
                writer.Write(unitJudge);
            }
            writer.Write(Record());
            byte[] pixels = Scaled(image, CameraWidth, CameraHeight, width, height);
            writer.Write((byte)0); writer.Write((byte)1); writer.Write((ushort)FormatRgb);
            writer.Write(width * height * 3); writer.Write(pixels.Length); writer.Write(8);
            writer.Write(pixels);
            writer.Write(8); writer.Write(0);
            byte[] text = Averages();
            writer.Write((byte)0); writer.Write((byte)1); writer.Write((ushort)0); writer.Write(text.Length);
            writer.Write(text);
            return stream.ToArray();
        }

        private double[] ColourMeans()
        {
            int size = CameraWidth * CameraHeight;
            double[] means = new double[3];
            for (int c = 0; c < 3; c++)
            {
                long sum = 0;
                for (int i = c * size; i < (c + 1) * size; i++)
                {
                    sum += image[i];
                }
                means[c] = (double)sum / size;
            }
            return means;
        }

        /// <summary>
        /// Text data: the R, G and B averages as reals, under the colour-data result indices 5, 6, 7.
        /// </summary>
        private byte[] Averages()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            double[] means = ColourMeans();
            writer.Write(8 + 24 * 3); writer.Write(3);
            for (int c = 0; c < 3; c++)
            {
                writer.Write(1); writer.Write(5 + c); writer.Write(judge); writer.Write(0);
                writer.Write(means[c]);
            }
            return stream.ToArray();
        }

        private static byte[] Scaled(byte[] planar, int width, int height, int toWidth, int toHeight)
        {
            byte[] scaled = new byte[toWidth * toHeight * 3];
            for (int c = 0; c < 3; c++)
            {
                for (int y = 0; y < toHeight; y++)
                {
                    for (int x = 0; x < toWidth; x++)
                    {
                        scaled[c * toWidth * toHeight + y * toWidth + x] =
                            planar[c * width * height + (y * height / toHeight) * width + x * width / toWidth];
                    }
                }
            }
            return scaled;
        }

        /// <summary>
        /// The logged image: a logging header (scene, judge, measurement id, one image) and the
        /// image as .ifz, planar colour.
        /// </summary>
        private byte[] LoggingImage()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            lock (sync)
            {
                writer.Write(sceneNo); writer.Write(judge); writer.Write((double)measureCount); writer.Write(1);
                writer.Write(0); writer.Write(0); writer.Write(0);
                writer.Write(0x465A49); writer.Write(0);
                writer.Write(FormatRgb); writer.Write(CameraWidth); writer.Write(CameraHeight);
                writer.Write(0); writer.Write(0); writer.Write(CameraWidth); writer.Write(CameraHeight);
                writer.Write(32 + image.Length);
                writer.Write(image);
            }
            return stream.ToArray();
        }

        /// <summary>
        /// The logged data: a logging header (scene, judge, measurement id, record count) and,
        /// for each colour-data measure unit, one record per colour average (reference numbers 5,
        /// 6, 7), as the logging switches say.
        /// </summary>
        private byte[] LoggingData()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            lock (sync)
            {
                double[] means = ColourMeans();
                List<int> units = Enumerable.Range(0, Current.Measure.Count).Where(i => Current.Measure[i].Ident == "ColorData").ToList();
                writer.Write(sceneNo); writer.Write(judge); writer.Write((double)measureCount);
                writer.Write(0); writer.Write(units.Count * 3); writer.Write(1); writer.Write(0);
                foreach (int unit in units)
                {
                    for (int c = 0; c < 3; c++)
                    {
                        writer.Write(unit); writer.Write(5 + c); writer.Write(means[c]);
                    }
                }
            }
            return stream.ToArray();
        }

        // ------------------------------------------------------------------ touch-screen engine

        private void AcceptEngine()
        {
            while (true)
            {
                Socket socket = engineListener.AcceptSocket();
                byte[] hello = new byte[8];
                if (!ReadExactly(socket, hello))
                {
                    socket.Close();
                    continue;
                }
                lock (sync)
                {
                    engine = socket;
                    engineWidth = BitConverter.ToInt32(hello, 0);
                    engineHeight = BitConverter.ToInt32(hello, 4);
                }
            }
        }

        /// <summary>
        /// Tells the engine the judge and the image at its screen size, as R, G, B rows.
        /// </summary>
        private void TellEngine()
        {
            lock (sync)
            {
                if (engine == null)
                {
                    return;
                }
                byte[] planar = Scaled(image, CameraWidth, CameraHeight, engineWidth, engineHeight);
                int size = engineWidth * engineHeight;
                byte[] message = new byte[4 + size * 3];
                BitConverter.GetBytes(judge).CopyTo(message, 0);
                for (int i = 0; i < size; i++)
                {
                    message[4 + i * 3] = planar[i];
                    message[5 + i * 3] = planar[size + i];
                    message[6 + i * 3] = planar[2 * size + i];
                }
                try
                {
                    engine.Send(message);
                }
                catch (Exception)
                {
                    engine = null;
                }
            }
        }

        // ------------------------------------------------------------------ UDP search and IP setting

        /// <summary>
        /// Search (0x0100) is answered with 0x0101: ip, subnet mask, gateway, auto-connect flag,
        /// port, the MAC as text at packet offset 52, name (UTF-16), model and software version
        /// (main, sub, patch at offset 168). IP setting (0x0110, 0x0130) for this sensor's MAC
        /// takes the new address and is answered with the request id + 1; alias setting (0x0120)
        /// is answered with 0x0121 and the alias at offset 44.
        /// </summary>
        private void AnswerUdp()
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] packet = udp.Receive(ref from);
                if (packet.Length < 12)
                {
                    continue;
                }
                int command = BitConverter.ToInt32(packet, 0);
                byte[] reply = new byte[180];
                lock (sync)
                {
                    string macText = BitConverter.ToString(MacAddress).ToLowerInvariant();
                    if (command == 0x0100)
                    {
                        ipAddress.CopyTo(reply, 12);
                        subnetMask.CopyTo(reply, 16);
                        gateway.CopyTo(reply, 20);
                        BitConverter.GetBytes(1).CopyTo(reply, 24);
                        BitConverter.GetBytes(CommandPort).CopyTo(reply, 28);
                        Encoding.ASCII.GetBytes(macText).CopyTo(reply, 52);
                        Text(sensorName, Encoding.Unicode, 32).CopyTo(reply, 72);
                        Text(Model, Encoding.ASCII, 32).CopyTo(reply, 104);
                        Ints(1, 190, 0).CopyTo(reply, 168);
                    }
                    else if ((command == 0x0110 || command == 0x0130) && packet.Length >= 52
                             && Encoding.ASCII.GetString(packet, 12, 17) == macText)
                    {
                        Array.Copy(packet, 32, ipAddress, 0, 4);
                        Array.Copy(packet, 36, subnetMask, 0, 4);
                        Array.Copy(packet, 40, gateway, 0, 4);
                        Listen(new IPAddress(ipAddress));
                    }
                    else if (command == 0x0120 && packet.Length >= 32
                             && packet.Skip(20).Take(6).SequenceEqual(MacAddress))
                    {
                        Array.Copy(packet, 28, ipAlias, 0, 4);
                        ipAlias.CopyTo(reply, 44);
                    }
                    else
                    {
                        continue;
                    }
                }
                BitConverter.GetBytes(command + 1).CopyTo(reply, 0);
                BitConverter.GetBytes(reply.Length - 12).CopyTo(reply, 4);
                udp.Send(reply, reply.Length, from);
            }
        }
    }
}
