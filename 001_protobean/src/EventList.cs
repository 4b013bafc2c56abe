/*
 * Holds message names as static strings, each equal to its field name, in the form that EC's
 * AddListener, dispatch and RemoveListener take as message keys. Because matching is by string
 * value, a listener and a sender agree only if they use the same name.
 */
using UnityEngine;

public class EventList
{
	/// <summary>
	/// These fields are static but not readonly, so reassigning one at runtime changes the key for
	/// any code that reads it afterwards.
	/// </summary>
	public static string SET_ROOM_NUM = "SET_ROOM_NUM";//房间数据量
	public static string SET_WIFI_RATE = "SET_WIFI_RATE";//wifi更新
	public static string SET_POWER = "SET_POWER";//电量更新
	public static string REQUESTLOGOUTROOM   = "REQUESTLOGOUTROOM";//退出房间

	public static string SHOW_HU_PAI = "SHOW_HU_PAI";//显示胡牌信息
	public static string SHOW_HU_PAI_BUTTON = "SHOW_HU_PAI_BUTTON";//显示胡牌信息按钮
	public static string PAI_CLICK_SHOW_HUPAI = "PAI_CLICK_SHOW_HUPAI";//牌被点击之后

	public static string REFRESH_MESSAGE_BOX_CONTENT = "REFRESH_MESSAGE_BOX_CONTENT";//刷新消息面板的展示内容

	public static string REFRESH_LABA = "REFRESH_LABA";//刷新喇叭

	public static string LOBBY_SHOW_MSG = "LOBBY_SHOW_MSG";//大厅界面打开提示信息

	public static string ROOM_SHOW_MSG = "ROOM_SHOW_MSG";//打开房间之后打开提示信息

	public static string REFRESH_ALARM_TIP = "REFRESH_ALARM_TIP";//刷新提示栏

	public static string REFRESH_YUANBAO = "REFRESH_YUANBAO";//刷新元宝

	public static string CHECK_TUIGUANGMA = "CHECK_TUIGUANGMA";//检验推广码

	public static string LOBBY_MAIL_RED_DOT = "LOBBY_MAIL_RED_DOT"; // 邮件红点

	public static string ROOM_SHOW_HU_PAI_TI_SHI = "ROOM_SHOW_HU_PAI_TI_SHI";//房间内显示胡牌提示

	public static string ROOM_HIDE_HU_PAI_TI_SHI = "ROOM_HIDE_HU_PAI_TI_SHI";//房间内关闭胡牌提示

	public static string ROOM_HU_Tip_BTN_CLICKED = "ROOM_HU_Tip_BTN_CLICKED";//房间内点击胡牌折扣按钮。
}
