/*
 * Holds one sensor's identity and network settings as plain strings, with no parsing or
 * validation, plus a flag for automatic IP setting.
 */
using System;
using System.Net;
using System.Runtime.CompilerServices;

namespace Omron.FQDotNet
{
    public class SensorInfoView
    {
        public string Mac { get; set; }

        public string Name { get; set; }

        public string IPAddress { get; set; }

        public string SubnetMask { get; set; }

        public string DefaultGateway { get; set; }

        public string Version { get; set; }

        public string Model { get; set; }

        public bool IPSettingAuto { get; set; }
    }
}
