// Stand-in for WMI (System.Management), which is a Windows service and which Mono does not
// implement. It holds only what Partners.Licence calls: new ManagementObject(path) and
// Properties[name].Value, for Win32_LogicalDisk's VolumeSerialNumber. The serial is read from
// the file system: the id (f_fsid of statvfs) of the volume that holds the root, folded into
// eight upper-case hex digits, the way Windows shows a volume serial.
using System.Collections.Generic;
using Mono.Unix.Native;

namespace System.Management
{
    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public class ManagementObject
    {
        public Dictionary<string, PropertyData> Properties { get; } = new Dictionary<string, PropertyData>();

        // path: Win32_LogicalDisk="C:". Linux has one root, so the drive is not looked at.
        public ManagementObject(string path)
        {
            Statvfs volume;
            if (Syscall.statvfs("/", out volume) != 0)
                throw new InvalidOperationException("statvfs: " + Stdlib.GetLastError());
            uint serial = (uint)(volume.f_fsid ^ (volume.f_fsid >> 32));
            Properties["VolumeSerialNumber"] = new PropertyData { Value = serial.ToString("X8") };
        }
    }
}
