/*
 * Collects, as public static strings, the resource paths used to find UI prefabs, fonts, audio and
 * icon bundles. Most UI entries are ROOT_URL plus a folder or file name, built when the class is
 * first used. The fields are not readonly, so a runtime assignment changes what later readers get.
 */
using UnityEngine;

public class UIConst {
    //公共资源
  
    public static string ROOT_URL = "ui/prefabs/";
    public static string MANIFEST_RES_URL = "StreamingAssets";
    /// <summary>
    /// This is the ending that several entries below already include and that the bare ROOT_URL
    /// plus name entries lack.
    /// </summary>
    public static string ASSETBUNDLE_SUFFIX = ".assetbundle";
    /// <summary>
    /// Static initializers run in text order, so ROOT_URL must stay above every field that adds it.
    /// This one resolves to "ui/prefabs/loginPanel/LoginPanel". If ROOT_URL moved below, those
    /// fields would see null and lose the prefix.
    /// </summary>
    public static string LOGIN_PANEL = ROOT_URL + "loginPanel/LoginPanel";
    public static string ROOT_EFFRT_URL = "effect/";
    public static string FONTS_MSYH= "fonts/msyh.assetbundle";
    public static string FONTS_URL= "fonts/font.assetbundle";
    public static string COMMON_RES = ROOT_URL + "common.assetbundle";
    public static string UIPREFABS_RES_URL = ROOT_URL + "uiprefabs.assetbundle";
    public static string COMMON_AUDIO_URL = "audio/common.assetbundle";
    public static string SC_AUDIO_URL = "audio/sc.assetbundle";
    /// <summary>
    /// This entry carries the .assetbundle suffix. POP_WINDOW_SMALL_PANEL names the same path
    /// without it, as the other ROOT_URL plus name entries do.
    /// </summary>
    public static string POPWINDOWSMALLPANEL = "ui/prefabs/popwindowsmallpanel.assetbundle";
    public static string ICON_GOODS_RES_URL = "Icon/goods.assetbundle";
    public static string ICON_MASK_RES_URL = "Icon/mask.assetbundle";
    public static string JOIN_ROOM_RES_URL = ROOT_URL + "joinroom";
    public static string CREATE_ROOM_RES_URL = ROOT_URL + "createroom";
    public static string ROOM_MENT_RES_URL = ROOT_URL + "roommenu";
	public static string ROOM_RECORD_RES_URL = ROOT_URL + "RecordVoicePanel";
    public static string ROLE_INFO_RES_URL = ROOT_URL + "roleinfo";
    public static string MYROOM_INFO_RES_URL = ROOT_URL + "myroom";
    public static string SETTING_RES_URL = ROOT_URL + "setting";
    public static string LOBBY_SETTING_RES_URL = ROOT_URL + "lobbysetting";
    public static string HELP_RES_URL = ROOT_URL + "help";
    public static string FONT_UI_URL= "fonts/allfonts.assetbundle";
    public static string HU_PAI_URL = ROOT_URL + "hupaitip";
    public static string ZHAN_JI_URL = ROOT_URL + "zhanji";
    public static string ZHAN_JI_LIUSHUI_URL = ROOT_URL + "liushui";
    public static string PRIVATE_ROOM_URL = ROOT_URL + "privateroom";
    public static string SHARE_WECHAT = ROOT_URL + "sharepoppanel";

	public static string MESSAGE_BOX=ROOT_URL+"messagebox";

	public static string SHOP_PANEL = ROOT_URL + "shoppanel";
	public static string MAIL_PANEL = ROOT_URL + "mailpanel";
	public static string TUI_JIAN_MA = ROOT_URL + "tuijianmapanel";

	public static string TOTAL_JIE_SUAN_PANEL = ROOT_URL + "totaljisuanpanel";

	public static string POP_WINDOW_SMALL_PANEL=ROOT_URL+"popwindowsmallpanel";

	public static string ANNOUNCE_PANEL=ROOT_URL+"announcepanel";



	public static string HUA_FEI_RANK_PANEL=ROOT_URL+"huafeisaipanel";

	public static string ROOM_WANFA_PANEL=ROOT_URL+"wanfapanel";

    public static string REALNAME_IDENTIFY_PANEL = ROOT_URL + "identifypanel";





}
