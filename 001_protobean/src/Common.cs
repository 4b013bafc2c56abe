/*
 * Holds mutable static settings and numeric code constants shared across the game, plus helpers:
 * platform detection, asset paths forwarded to Util, parsing of bracketed integer lists, a fixed
 * byte swap, MAC address lookup and a random numeric identifier. Every member is static or const,
 * so nothing here needs an instance and every change is visible game-wide.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net.NetworkInformation;

public class Common
{
	public static string server_ip = "http://game.example:8721/";
	public static string share_ip = "http://share.example/u3dqp/";
	public static string SHARE_KEY = "YOUR_SHARE_KEY";
	public static int SEX = 1;
	public static Font msyh = null;
	public static Material msyhMt = null;
	public const int SCREEN_HEIGHT = 640;

	public static int DEVICE_IOS = 1;
	public static int DEVICE_IOS_ROOT = 2;
	public static int DEVICE_ANDROID = 3;
	public static int DEVICE_IPAD = 4;
	public static int DEVICE_IPAD_ROOT = 5;
	public static int DEVICE_PC = 6;
	public static int DEVICE_WEB = 7;

	public static int NETMODE_WIFI = 1;
	public static int NETMODE_2G = 2;
	public static int NETMODE_3G = 3;
	public static int NETMODE_4G = 4;
	public static int NETMODE_ETHERNET = 5;

	public static int ANSER_CODE_SUCCESS = 0;
	public static int ANSER_CODE_FAIL = 1;
	public static int ANSER_CODE_WRONG_FORMAT = 2;
	public static int ANSER_CODE_SERVER_EXCEPTION = 3;
	public static int ANSER_CODE_DATABASE_QUEST = 4;
	public static int ANSER_CODE_SERVER_OVERFLOW = 5;
	public static int ANSER_CODE_UNREACH = 8;
	public static int ANSER_CODE_ACCOUNT_BINDED = 9;

	public static int NOTICE_SYSTEM = 0;
	public static int NOTICE_ACTIVITY = 1;

	public static int ROOM_CARD = 1;
	public static int TICK_CARD = 4;
	public static int HORM = 7;

	public static int GIFT_FLOWER = 1;
	public static int GIFT_EGG = 2;
	public static int GIFT_CAR = 3;
	public static int GIFT_SHIP = 4;
	public static int GIFT_HELICOPTER = 5;
	public static int GIFT_VILLA = 6;
	public static int GIFT_ISLAND = 7;

	public static int ROOM_TYPE_XUE_ZHAN_DAO_DI = 1;
	public static int ROOM_TYPE_XUE_LIU_CHEN_HE = 2;

	public static int ROOM_PLAY_HUAN_SAN_ZHANG = 0;
	public static int ROOM_PLAY_HU_JIAO_ZHUAN_YI = 1;
	public static int ROOM_PLAY_DAI_YAO_JIU = 2;
	public static int ROOM_PLAY_TIAN_DI_HU = 3;


	static int slowTime = 1;
	public static int GAME_FRAME = 30;
	public static bool IS_RELOGIN = false;
	public static bool IS_RECONNECTING = false;
	public static float PING_TIME = 0;

	/// <summary>
	/// Both arrays hold ten entries, so an index valid in one is valid in the other.
	/// </summary>
	public static string[] wordlist = new string[] { "快点撒，等的我急死了", "要的牌不来，不要的常来", "你的牌打得太好了~", "还让不让我摸牌了", "牌从身边过，不如摸一个", "哎哟，一不小心就胡牌了", "只要不放炮，宁可不下叫", "马裤儿衣服都输的没得了", "来来来，互相伤害", "各位要小心了，我要放大招啦" };
	public static string[] wordsoundlist = new string[] { "kuaidian", "paibulai", "dadehao", "rangbumopai", "paicongshenbianguo", "aiyaya", "bufangpao", "makuer", "huxiangshanghai", "geweixiaoxin" };

	/// <summary>
	/// The x scale of UIGameObject, or 1 while it is unset.
	/// </summary>
	public static float UI_SCALE
	{
		get
		{
			if (UIGameObject != null)
				return UIGameObject.transform.localScale.x;
			return 1;
		}
	}
	public static GameObject UIGameObject;

	public static string GetAssetsPath(string path)
	{
		return Util.GetAssetsPath(path);
	}


	public static string GetAssetsPathSuffix(string path)
	{
		return Util.GetAssetsPathSuffix(path);
	}


	/// <summary>
	/// Only Android, iPhone and the Windows editor are told apart; any other platform, the Windows
	/// player included, reports DEVICE_ANDROID.
	/// </summary>
	public static int GetDeviceType()
	{
		if (RuntimePlatform.Android == Application.platform)
		{
			return DEVICE_ANDROID;
		}
		else if (RuntimePlatform.IPhonePlayer == Application.platform)
		{
			return DEVICE_IOS;
		}
		else if (RuntimePlatform.WindowsEditor == Application.platform)
		{
			return DEVICE_PC;
		}
		return DEVICE_ANDROID;
	}

	public static int GetNetMode()
	{
		// Always ETHERNET; the other NETMODE values are never returned here.
		return NETMODE_ETHERNET;
	}

	public static int SLOW_TIMES
	{
		get
		{
			return slowTime;
		}

		set
		{
			// Zero or negative is clamped to 1, e.g. setting -3 stores 1, so the getter is always
			// at least 1.
			if (value <= 0)
			{
				slowTime = 1;
			}
			else
			{
				slowTime = value;
			}
		}
	}
	public static void ClearScene()
	{
		GameObject nsObj = null;

		nsObj = GameObject.Find("EventSystem");
		GameObject.Destroy(nsObj);

		nsObj = GameObject.Find("HeartMananager");
		GameObject.Destroy(nsObj);

		nsObj = GameObject.Find("CanvasDebug");
		GameObject.Destroy(nsObj);

		nsObj = GameObject.Find("UiCanvas");
		GameObject.Destroy(nsObj);

		nsObj = GameObject.Find("Main Camera");
		GameObject.Destroy(nsObj);
	}

	/// <summary>
	/// Copies the input, then swaps bytes 0 to 9 with the byte at (i + 10) * num, num doubling at
	/// each even i: 0 with 20, 1 with 22, 2 with 48, 3 with 52, up to 8 with 576 and 9 with 608.
	/// The input must hold at least 609 bytes. Targets never overlap the first ten or each other,
	/// so applying it twice restores the input.
	/// </summary>
	public static byte[] handleBundleByte(byte[] content)
	{
		byte[] con = new byte[content.Length];
		Array.Copy(content, con, content.Length);
		int num = 1;
		for (int i = 0; i < 10; i++)
		{
			if (i % 2 == 0)
			{
				num *= 2;
			}
			byte tem = con[i];
			con[i] = con[(i + 10) * num];
			con[(i + 10) * num] = tem;
		}
		return con;
	}

	public static bool IS_ANDROID
	{
		get { return Application.platform == RuntimePlatform.Android; }
	}
	public static bool IS_IOS
	{
		get { return Application.platform == RuntimePlatform.IPhonePlayer; }
	}
	public static bool IS_MOBILE
	{
		get { return IS_IOS || IS_ANDROID; }
	}
	public static bool IS_PC
	{
		// True only for the Windows player, not the editor that GetDeviceType maps to DEVICE_PC.
		get { return Application.platform == RuntimePlatform.WindowsPlayer; }
	}

	/// <summary>
	/// Strips [ ] { } and splits on commas; empty pieces become 0, e.g. "[1,,3]" gives 1,0,3 and ""
	/// gives a single 0. A non-numeric piece makes int.Parse throw.
	/// </summary>
	public static List<int> GetIexArr(string str)
	{
		List<int> arr = new List<int>();
		string[] ss = str.Replace("[", "").Replace("]", "").Replace("{", "").Replace("}", "").Split(',');
		for (int i = 0; i < ss.Length; ++i)
		{
			if (!String.IsNullOrEmpty(ss[i]))
				arr.Add(int.Parse(ss[i]));
			else
				arr.Add(0);
		}
		return arr;
	}

	/// <summary>
	/// Prefers the adapter whose Description is "en0"; otherwise keeps the first non-empty address
	/// found, and returns empty when there are no adapters.
	/// </summary>
	public static string GetMacAddress()
	{
		// 一、获得NetworkInterface列表
		string mac = "";
		NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();

		foreach (NetworkInterface adapter in interfaces)
		{
			if (adapter.Description == "en0")
			{
				mac = adapter.GetPhysicalAddress().ToString();
				break;
			}
			else if (mac == "")
			{
				mac = adapter.GetPhysicalAddress().ToString();
			}
		}
		return mac;
	}


	public static string GetRandomImei()
	{
		// The int overload of Random.Range excludes its top, so results run from 460031234510000
		// to 460031234599999.
		return (460031234500000L + UnityEngine.Random.Range(10000, 100000)).ToString();
	}
}
