/*
 * Event data that carries one IP address string, fixed at construction.
 */
using System;

namespace VelteRia.CalneLix{
    public class DisConnectedArgs : EventArgs{
        public string IpAddress { get; }

        public DisConnectedArgs(string ipAddress) : base() {
            IpAddress = ipAddress;
        }
    }
}
