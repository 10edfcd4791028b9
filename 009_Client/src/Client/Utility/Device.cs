/*
 * A plain record of a device's name, type, reference folder and identifier.
 */
using System;

namespace Client.Utility
{
    public class Device
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string RefFolder { get; set; }
        public string ID { get; set; }
    }
}
