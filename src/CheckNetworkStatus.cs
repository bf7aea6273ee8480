/*
 * Reports the machine's Internet connection state through the WinINet call
 * InternetGetConnectedState and checks whether a list of hosts answers ICMP ping.
 * LocalConnectionStatus turns the native flag word into a CheckResult that holds a success flag
 * and a status message. GarnozoPing pings hosts one after another and counts the failures. The two
 * methods share no state and can be called in any order.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;

public class CheckNetworkStatus 
{
	/// <summary>
	/// 检查系统是否建立了Internet连接
	/// </summary>
	/// <param name="dwFlag"></param>
	/// <param name="dwReserved"></param>
	/// <returns></returns>
	[DllImport("winInet.dll", EntryPoint = "InternetGetConnectedState")]
	private static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);

	/// <summary>
	/// 数字表示意义见文档：http://msdn.microsoft.com/en-us/library/aa384702(VS.85).aspx
	/// </summary>
	public const int INTERNET_CONNECTION_MODEM = 1;
	public const int INTERNET_CONNECTION_LAN = 2;
	public const int INTERNET_CONNECTION_PROXY = 4;
	private const int INTERNET_RAS_INSTALLED = 8;
	public const int INTERNET_CONNECTION_OFFLINE = 20;
	public const int INTERNET_CONNECTION_CONFIGURED = 0x40;

	/// <summary>
	/// Tests the flags in a fixed order: modem, LAN, proxy, then configured. The first bit that is
	/// set decides the result, so status 0x42 (LAN plus configured) gets the LAN message with
	/// isSuccess true. A word with only the configured bit returns isSuccess false with a message,
	/// and a word with none of these bits returns false with empty info.
	/// </summary>
	public static CheckResult LocalConnectionStatus() {
		CheckResult result;
		result.isSuccess = false;
		result.info = string.Empty;
		int status = 0;
		// A false return from the native call is reported as a local connection failure, and the
		// flag word is not examined.
		if (!InternetGetConnectedState(ref status, 0)) {

			result.info =  "本地连接错误： 请检查网线连接";
			result.isSuccess = false;
			return result;
		}

		//local connection status dectetion start
		if ((status & INTERNET_CONNECTION_MODEM) != 0) {

			result.info = "猫桥接入网络";
			result.isSuccess = true;
			return result;
			
		} else if ((status & INTERNET_CONNECTION_LAN) != 0) {
			
			result.info = "已经连接";
			result.isSuccess = true;
			return result;

		} else if ((status & INTERNET_CONNECTION_PROXY) != 0) {
			
			result.info = "代理服务器接入";
			result.isSuccess = true;
			return result;

		} else if ((status & INTERNET_CONNECTION_CONFIGURED) != 0) {
			
			result.info = "本地配置已配置连接可能不可用";
			
			return result;
			
		} else {
			return result;
		}
		//local connection status dectetion end
	}

	/// <summary>
	/// Sends one blocking ping per entry, in array order, with a single Ping object. Each reply
	/// other than Success makes the result false and adds one to errorCount, so three hosts with
	/// one timeout give false and 1. Any exception ends the loop and sets errorCount to
	/// urls.Length, which replaces the partial count. An empty array returns true and 0.
	/// </summary>
	public static bool GarnozoPing(string[] urls,out int errorCount ) {
		bool result = true;
		System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
		errorCount = 0;
		try {
			for (int i = 0; i < urls.Length; i++) {
                
				PingReply reply = ping.Send(urls[i]);
				if (reply!= null && reply.Status != IPStatus.Success) {
					result = false;
					errorCount += 1;
				}

				if (reply != null) {
					Debug.Log("Ping 地址：<" + urls[i] + ">------状态：" + reply.Status);
				}
			}


		} catch {
			result = false;
			errorCount = urls.Length;
		}

		return result;
	}
}
