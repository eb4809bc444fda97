/*
 * Event data that carries one IP address string, set once when constructed.
 */
using System;

namespace VelteRia.CalneLix{
    public class ConnectionSuccessfullArgs : EventArgs{
        public string IpAddress { get; }

        public ConnectionSuccessfullArgs(string ipAddress) : base() {
            IpAddress = ipAddress;
        }
    }
}
