/*
 * Holds a connection's type, port number and address.
 */
using System;

namespace Obbera.DB {
    public struct Obbera350Connection {
        public Obbera350ConnectionType Type;
        public int Port;
        public int Address;
    }
}
