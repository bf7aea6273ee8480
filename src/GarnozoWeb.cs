/*
 * Checks network access in two ways: through the wininet InternetGetConnectedState call, which
 * reports a connected result plus connection-type bits, and through an ICMP ping to a host. Both
 * connection checks log a warning when offline, and the private variant also logs which connection
 * type it found; the ping returns false on any failure. All logging goes through Print and PrintR,
 * which wrap Debug.Log.
 */
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using UnityEngine;

public class GarnozoWeb
{
    /// <summary>
    /// Binds to the Windows wininet library, so these checks work only on Windows; dwFlag receives
    /// the connection-type bits.
    /// </summary>
    [DllImport("winInet.dll")]
    private static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);

    void Start()
    {
        //判断是否能上外网
        GarnozoPing("www.netcheck.example");
    }


    //windows检测是否能联网
    public static bool IsConnectedInternets()
    {
        int flag = 0;
        //判断是否联网
        if (!InternetGetConnectedState(ref flag, 0))
        {
            PrintR("当前没有联网，请您先联网后再进行操作！");
            // INTERNET_CONNECTION_OFFLINE is a combination of two flag bits. Either way the method returns false, so it
            // only decides whether the warning is logged.
            if ((flag & CheckNetworkStatus.INTERNET_CONNECTION_OFFLINE) != 0)
            {
                Debug.LogWarning("本地系统处于脱机模式。");
                return false;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    //windows检测是否能联网
    static bool IsConnectedInternet()
    {
        int flag = 0;
        //判断是否联网
        if (!InternetGetConnectedState(ref flag, 0))
        {
            PrintR("当前没有联网，请您先联网后再进行操作！");
            if ((flag & CheckNetworkStatus.INTERNET_CONNECTION_OFFLINE) != 0)
            {
                Debug.LogWarning("本地系统处于脱机模式。");
                return false;
            }
            else
            {
                return false;
            }
        }
        else
        {
            // Tests the types in the order modem, LAN, proxy, configured and returns on the first
            // match; with both the LAN and proxy bits set, only LAN is logged, and a connected
            // result with none of these bits returns false.
            if ((flag & CheckNetworkStatus.INTERNET_CONNECTION_MODEM) != 0)
            {
                Print("调制解调器上网。");
                return true;
            }
            if ((flag & CheckNetworkStatus.INTERNET_CONNECTION_LAN) != 0)
            {
                Print("网卡上网。");
                return true;
            }
            if ((flag & CheckNetworkStatus.INTERNET_CONNECTION_PROXY) != 0)
            {
                Print("代理服务器上网。");
                return true;
            }
            //64	虽然可以联网，但可能链接也可能不连接。
            if ((flag & CheckNetworkStatus.INTERNET_CONNECTION_CONFIGURED) != 0)
            {
                Print("虽然可以联网，但可能链接也可能不连接。");
                return true;
            }
            return false;
        }
    }
    public static void Print(string str)
    {
        Debug.Log(str);
    }
    public static void PrintR(string str)
    {
        Debug.Log("Garnozo 警告输出" + str);
    }
    //检测是否能上外网
    public static bool GarnozoPing(string url)
    {
        bool pingable = true;
        System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
        try
        {
            PingReply reply = pingSender.Send(url);
            // A non-success status such as a timeout gives false, while a null reply leaves
            // pingable true; Send blocks the caller until a reply or timeout.
            if (reply != null && (reply.Status != IPStatus.Success))
            {
                pingable = false;
            }
            if (reply != null)
            {
                Print("Ping 网址：<" + url + ">------状态：" + reply.Status);
            }
        }
        catch
        {
            // Any exception, such as a host name that cannot be resolved, counts as not reachable.
            pingable = false;
        }
        return pingable;
    }
}
