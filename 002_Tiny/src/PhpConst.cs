/// <summary>
/// Holds relative paths of the server's HTTP endpoints, each labelled by the Chinese comment above
/// it. Controllers append a path to Common.server_ip and post a JSON or prepared byte body to the
/// result. The mail panel does this with GET_MAILS, DELETE_MAILS and GET_MAILS_REWARD, and the room
/// views with GET_ROOM_LIST_URL and DIS_MISS_ROOM_URL. Each field is a public static string that is
/// not readonly, so any code can reassign a path at runtime, and every request built from it
/// afterwards uses the new value.
/// </summary>
public class PhpConst
{
	//----------新的地址----------
	//检查更新
	public static string UPGRADE_URL = "operation/version_upgrade";
	//注册
	public static string REGISTER_URL = "account/create/createAccount";
	//游客注册
	public static string REGISTER_GUEST_URL = "account/create/createGuest";
    //登陆
    public static string LOGIN_URL = "account/login";
    //游客登陆
    public static string GUEST_LOGIN_URL = "account/guestLogin";
    //修改密码
    public static string MODIFY_PW_URL = "account/modify_pw";
	//获取验证码
	public static string CAPTCHA_URL = "account/createCaptcha";
    //绑定手机号
    public static string SET_PHONE_URL = "account/setPhone";
    //获取手机验证码 
    public static string SEND_SMS_URL = "account/sendSms";
	//忘记密码
	public static string FORGET_PWD_URL = "account/forgetPwd";

	//获取房间
	public static string GET_ROOM_URL = "account/forgetPwd";
	//创建房间
	public static string CREATE_ROOM_URL = "proom/createroom";
	//查询房间列表
	public static string GET_ROOM_LIST_URL = "proom/getMyRoomList";
	//查询当前房间
	public static string GET_CURRENT_ROOM_URL = "proom/getCurrentRoom";
	//分享成功加房卡
	public static string GET_SHARE_SUCCESS_URL = "share/share/share_success";
	//发送语音到服务器
	public static string SEND_VOICE_TO_SERVER = "voice/upload_voice";
	//从服务器下载语音
	public static string DOWNLOAD_VOICE_FROM_SERVER = "voice/download_voice";
	//解散房间
	public static string DIS_MISS_ROOM_URL = "proom/dismiss";
	//获取游戏服务器IP
	public static string GET_GAMEPORT_URL = "game/getGamePort";

	//购买房卡
    public static string BUY_GEMS = "mall/buy_gems";

    //购买道具
    public static string BUY_PRODUCTS = "mall/buy_products";

	//role信息
	public static string ROLE_INFO_URL = "account/get_uinfo";

	//战绩
	public static string FIGHT_RECORD = "account/record";

    //获取道具和宝箱 
    public static string GET_PRODUCTS = "mall/get_products";

    //获取邮件
    public static string GET_MAILS = "mail/get_mails";

    //删除邮件
    public static string DELETE_MAILS = "mail/del_mail";

    //收取邮件附件
    public static string GET_MAILS_REWARD = "mail/get_reward";

    //获取个人信息数据(包括绑定)
    public static string GET_MYSELF_INFO = "account/get_myself_info";

    //获取相应权限
    public static string GET_CONFIG = "account/config";

    //填写推广员
    public static string SET_PROMOTION_CODE = "account/setPromotionCode";

    //生成二维码
    public static string CREATE_QRCODE = "share/share/createQuickMark";

    //删除战绩记录
    public static string DELETE_ZHANJI_RECORD = "account/record/del_record";

    //获取广播公告
    public static string GET_ANNOUNCE_MSG = "activity/get_announcement";

    //获取战绩回放
    public static string GET_ZHAN_JI_HUI_FAN = "account/record/playback_data";

    //获取话费抽奖信息
    public static string GET_TELFEE_AWARD_RULE = "mall/telfee_exchange/telfee_game_award";

    //获取玩家排行
    public static string GET_TELFEE_RANK = "mall/telfee_exchange/telfee_rank";

    //获取兑换列表
    public static string GET_TELFEE_EXCHANGE = "mall/telfee_exchange";

    //苹果订单生成
    public static string GET_PAY_ORDER = "pay/iosOrder";

    //苹果发货请求
    public static string REQUEST_DELIVER_GOODS = "pay/iosPay";

    //实名认证
    public static string REALNAME_IDENTITY = "account/realName/index";
}
