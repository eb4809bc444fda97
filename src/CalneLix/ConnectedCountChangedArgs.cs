/*
 * Event data that carries a single integer count, fixed once constructed.
 */
using System;

namespace VelteRia.CalneLix{
    public class ConnectedCountChangedArgs : EventArgs{
        public int Count { get; }

        public ConnectedCountChangedArgs(int count) : base() {
            Count = count;
        }
    }
}
