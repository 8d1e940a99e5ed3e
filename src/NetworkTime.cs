using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
 
public class NetworkTime: BaseSingleton<NetworkTime>{

    // GAME_NTP_SERVER (host:port), when set, takes the place of the host list below (e.g. a local time server).
    protected static string[] TimeServerSetting = Environment.GetEnvironmentVariable("GAME_NTP_SERVER")?.Split(':');
    protected static int TimeServerPort = TimeServerSetting != null ? int.Parse(TimeServerSetting[1]) : 123;
    protected static string[] TimeServerHost = TimeServerSetting != null ? new[] { TimeServerSetting[0] } : new string[] { "ntp7.aliyun.com", "time.windows.com", "time.nist.gov", "time.apple.com", "time.asia.apple.com", "pool.ntp.org", "time.google.com", "time.cloudflare.com", "time.hko.hk", "ntp.nict.jp", "time.nist.gov", "ntp.tuna.tsinghua.edu.cn", "ntp.neu.edu.cn", "ntp.nc.u-tokyo.ac.jp", "ntp.ix.ru" };

    private long ntpTimestamp = 0;
    public DateTime NtpDateTime { get; private set; }
    private float gameTime = 0;

    private Action<DateTime> ntpRecv;
    /// <summary>
    /// Callbacks accumulate across calls and are never removed, so each later success invokes every
    /// callback registered so far. gameTime marks the base from which GetDays and GetSeconds
    /// advance NtpDateTime.
    /// </summary>
    public void GetNetworkTime(Action<DateTime> callback, bool isAsync)
    {
        gameTime = Time.realtimeSinceStartup;
        if(callback != null)
        {
            ntpRecv += callback;
        }
        if (isAsync)
        {
            GetNetworkTimeAsync();
        }
        else
        {
            GetNetworkTime();
        }
    }

    /// <summary>
    /// Blocking. Tries each host in order and stops at the first reply. A failure falls back to
    /// local clock time, but that fallback leaves ntpTimestamp unset, so IsConnected stays false.
    /// </summary>
    protected void GetNetworkTime()
    {
        foreach(var host in TimeServerHost)
        {
            try
            {
                byte[] ntpData = new byte[48]; // RFC 2030
                // 0x1B sets the first byte of a client request; the reply overwrites the same
                // buffer.
                ntpData[0] = 0x1B; // LeapIndicator = 0 (no warning), VersionNum = 3 (IPv4 only), Mode = 3 (Client Mode)
                IPEndPoint ipEndPoint = new IPEndPoint(Dns.GetHostEntry(host).AddressList[0], TimeServerPort);
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                try
                {
                    socket.ReceiveTimeout = 5000;
                    socket.Connect(ipEndPoint);
                    socket.Send(ntpData);
                    socket.Receive(ntpData);
                }
                finally
                {
                    socket.Close();
                }

                long ntpTimestamp = ParseTimestamp(ntpData);
                UpdateTimestamp(ntpTimestamp);
                break;
            }
            catch
            {
                TimeSpan timeOffset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.UtcNow);
                NtpDateTime =  DateTime.UtcNow + timeOffset;
                continue;
            }
        }
    }

    /// <summary>
    /// Walks the host list through chained callbacks. Each failure calls this with the next index,
    /// and it stops silently after the last host.
    /// </summary>
    protected void GetNetworkTimeAsync(int i = 0)
    {
        if (i >= TimeServerHost.Length)
        {
            return;
        } 
        var ar = Dns.BeginGetHostEntry(TimeServerHost[i], HostEntryAsync, i);
    }

    void HostEntryAsync(IAsyncResult ar)
    {
        try
        {
            var end = Dns.EndGetHostEntry(ar);
            IPEndPoint ipEndPoint = new IPEndPoint(end.AddressList[0], TimeServerPort);
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.ReceiveTimeout = 5000;
            socket.BeginConnect(ipEndPoint, ConnectAsync, new StateObject
            {
                socket = socket,
                host = (int)ar.AsyncState,
            });
        }
        catch (System.Exception ex)
        {
            Debug.LogErrorFormat("GetHostEntryAsync {0}", ex.Message);
            GetNetworkTimeAsync((int)ar.AsyncState + 1);
        }
    }
    void ConnectAsync(IAsyncResult ar)
    {
        StateObject state = ar.AsyncState as StateObject;
        try
        {
            state.socket.EndConnect(ar);
            state.socket.Send(state.data);
            // The request goes out through a blocking Send; the reply arrives in ReceiveCallBack.
            var recvAr = state.socket.BeginReceive(state.data, 0, state.data.Length, 0, ReceiveCallBack, ar.AsyncState);
            ThreadPool.RegisterWaitForSingleObject(recvAr.AsyncWaitHandle, (s, timedOut) => { if (timedOut) state.socket.Close(); }, null, 5000, true);
        }
        catch (System.Exception ex)
        {
            Debug.LogErrorFormat("ConnectAsync {0}", ex.Message);
            state.socket.Close();
            GetNetworkTimeAsync(state.host + 1);
        }
    }

    void SendCallBack(IAsyncResult ar)
    {
        StateObject state = ar.AsyncState as StateObject;
        try
        {
            state.socket.EndSend(ar);
        }
        catch (System.Exception ex)
        {
            Debug.LogErrorFormat("SendCallBack {0}", ex.Message);
            state.socket.Close();
            GetNetworkTimeAsync(state.host + 1);
        }
    }

    void ReceiveCallBack(IAsyncResult ar)
    {
        StateObject state = ar.AsyncState as StateObject;
        try
        {
            int recv = state.socket.EndReceive(ar);
            if (recv > 0)
            {
                long ntpTimestamp = ParseTimestamp(state.data);
                DateTime dt = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ntpTimestamp);
                UpdateTimestamp(ntpTimestamp);
                state.PrintUsedTime();
            }
        }
        catch (Exception ex)
        {
            Debug.LogErrorFormat("ReceiveCallBack {0}", ex.Message);
            // The socket is still closed below after moving on to the next host.
            GetNetworkTimeAsync(state.host + 1);
        }
        if (state.socket!=null)
        {
            state.socket.Close();
        }
    }

    long ParseTimestamp(byte[] data)
    {
        // The transmit timestamp is read big-endian from bytes 40-47: whole seconds since 1900,
        // then a 32-bit fraction.
        ulong ntpSeconds = (ulong)data[40] << 24 | (ulong)data[41] << 16 | (ulong)data[42] << 8 | (ulong)data[43];
        ulong ntpSecondsFraction = (ulong)data[44] << 24 | (ulong)data[45] << 16 | (ulong)data[46] << 8 | (ulong)data[47];
        // The fraction is converted to milliseconds, e.g. 0x80000000 gives 500 ms.
        return (long)ntpSeconds*1000 + (long)(ntpSecondsFraction * 1000 / 0x100000000L);
    }
    /// <summary>
    /// Converts to local time using the UTC offset at that instant, then notifies every registered
    /// callback.
    /// </summary>
    void UpdateTimestamp(long data)
    {
        ntpTimestamp = data;
        DateTime results = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ntpTimestamp);
        TimeSpan timeOffset = TimeZone.CurrentTimeZone.GetUtcOffset(results);
        NtpDateTime = results + timeOffset;
        if(ntpRecv != null)
        {
            ntpRecv(NtpDateTime);
        }
    }

    /// <summary>
    /// Advances NtpDateTime by the real time elapsed since the last sync before comparing. Within
    /// the same year it is a day-of-year difference and can be negative; across years it is at
    /// least 1.
    /// </summary>
    public int GetDays(DateTime dt)
    {
        float curTime = Time.realtimeSinceStartup;
        float addTime = curTime - gameTime;
        NtpDateTime = NtpDateTime.AddSeconds(addTime);
        gameTime = curTime;
        if (NtpDateTime.Year > dt.Year)
        {
            return Mathf.Max(1, Mathf.RoundToInt((float)(NtpDateTime - dt).TotalDays));
        }
        else
        {
            return NtpDateTime.DayOfYear - dt.DayOfYear;
        }
    }
    /// <summary>
    /// Returns -1 when no server has answered. Otherwise it gives the seconds from now until the
    /// unix timestamp in local time, and the result is negative if that time is already past.
    /// </summary>
    public double GetSeconds(long timestamp)
    {
        if (!IsConnected())
        {
            return -1;
        }
        float curTime = Time.realtimeSinceStartup;
        float addTime = curTime - gameTime;
        NtpDateTime = NtpDateTime.AddSeconds(addTime);
        gameTime = curTime;
        var dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(timestamp);
        return (dt - NtpDateTime).TotalSeconds;
    }
    public bool IsConnected()
    {
        return ntpTimestamp > 0;
    }

    public class StateObject
    {
        public Socket socket;
        public int host;
        public byte[] data;
        public StateObject()
        {
            data = new byte[48];
            data[0] = 0x1B; // LeapIndicator = 0 (no warning), VersionNum = 3 (IPv4 only), Mode = 3 (Client Mode)
        }
        public void PrintUsedTime()
        {
        }
    }
}
