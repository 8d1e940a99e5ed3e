// Stand-in for an internet time server (NTP, RFC 2030) that NetworkTime asks: a local UDP server on 127.0.0.1 that
// answers each 48-byte client request with the machine's clock. The host starts it on a free port and points the
// game at it through the GAME_NTP_SERVER environment variable (host:port).
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TimeServer
{
    public static class NtpServer
    {
        static readonly object gate = new object();
        static UdpClient udp;

        /// <summary>Starts the server once per process on a free port; returns "127.0.0.1:port".</summary>
        public static string Start()
        {
            lock (gate)
            {
                if (udp == null)
                {
                    udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
                    new Thread(Serve) { IsBackground = true, Name = "NtpServer" }.Start();
                }
                return "127.0.0.1:" + ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            }
        }

        static void Serve()
        {
            var from = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                byte[] request;
                try { request = udp.Receive(ref from); }
                catch (SocketException) { continue; }
                if (request.Length < 48 || (request[0] & 7) != 3) continue; // client mode only
                var reply = new byte[48];
                reply[0] = 0x1C; // LeapIndicator 0, VersionNum 3, Mode 4 (server)
                reply[1] = 1;    // stratum 1: the reference clock is the machine's own
                Array.Copy(request, 40, reply, 24, 8); // originate = the client's transmit timestamp
                Write(reply, 16, DateTime.UtcNow); // reference
                Write(reply, 32, DateTime.UtcNow); // receive
                Write(reply, 40, DateTime.UtcNow); // transmit
                try { udp.Send(reply, reply.Length, from); }
                catch (SocketException) { }
            }
        }

        /// <summary>An NTP timestamp, big-endian: seconds since 1900-01-01 UTC, then the 32-bit fraction.</summary>
        static void Write(byte[] data, int at, DateTime utc)
        {
            long ticks = (utc - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks;
            ulong seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
            ulong fraction = (ulong)(ticks % TimeSpan.TicksPerSecond) * 0x100000000UL / TimeSpan.TicksPerSecond;
            ulong value = seconds << 32 | fraction;
            for (int i = 0; i < 8; i++) data[at + i] = (byte)(value >> (56 - 8 * i));
        }
    }
}
