/*
 * Runs a shop panel with two tabs that share one scroll list. Turning a tab on rebuilds the list
 * from LobbyDataLogic's product cache, or fetches the cache through GetGoodsProducts first when it
 * is empty. Gem items start a payment in BuyGemsByPid: on iPhone through an order request and then
 * Apple pay, elsewhere through a web pay call. Prop items open a quantity popup whose count and
 * total price feed BuyPropCo, which writes the returned prop, gem and coin values into
 * RoleManager's roleInfo. The gem label is read from roleInfo on start and on each REFRESH_YUANBAO
 * event, and that listener is removed in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LitJson;
using System;

class ShopPanelCtrl : BaseView
{
	private Button closeBtn;
	private Button addGemBtn;
	private Text moneyText;

	private Transform scrollContent;
	private Toggle yuanbaoToggle;
	private Toggle daojuToggle;

	private RawImage roleImage;

	private GameObject yuanbaoTemplate;
	private GameObject daojuTemplate;

	/// <summary>
	/// Set by OnData when the passed data is a Texture.
	/// </summary>
	private Texture roleTexture;

    /// <summary>
    /// Quantity in the prop popup. BuyProductsByPid resets it to 0 and then the Add handler raises
    /// it to 1, and the Minus handler never leaves it below 1.
    /// </summary>
    private int buyPropNum = 1;
    private GameObject buyPropPopWindow;
    private Button btnPropMinus;
    private Button btnPropAdd;
    private Button btnPropBuy;
    private Button btnPropClose;
    private Text propTitleText;
    private Text propNumText;
    private Text propDescText;
    private Text propPriceText;
    /// <summary>
    /// Product shown in the prop popup. The quantity handlers read its price and BuyPropCo reads
    /// its pid, so BuyProductsByPid must set it before the popup is used.
    /// </summary>
    private S2CGetProducts theSelectedPropProduct;

    private GameObject buyYuanBaoPopWindow;
    private Button btnYuanBaoClose;
    private Button btnWechatPay;
    private Button btnAlipayPay;
    private string yuanbaoPid;

    public override void Start()
    {
        // Zeroing both offsets puts the rect's edges exactly on its anchors, so with stretched
        // anchors the panel fills its parent.
        GetComponent<RectTransform>().offsetMax = Vector2.zero;
        GetComponent<RectTransform>().offsetMin = Vector2.zero;

        closeBtn = GetButton("Image_Bg/Button_Close", OnCloseBtnClicked);
        addGemBtn = GetButton("Image_Bg/Image_ShopWindow/moneybg/addmoney", OnAddGemBtnClicked);

        moneyText = GetText("Image_Bg/Image_ShopWindow/moneybg/moneytxt");

        scrollContent = transform.Find("Image_Bg/Image_ShopWindow/Scroll View/Viewport/Content");
        yuanbaoToggle = GetToggle("Image_Bg/Image_ShopWindow/ToggleGroup/Toggle_YuanBao");
        yuanbaoToggle.onValueChanged.AddListener(OnToggleYuanBaoValueChanged);
        daojuToggle = GetToggle("Image_Bg/Image_ShopWindow/ToggleGroup/Toggle_DaoJu");
        daojuToggle.onValueChanged.AddListener(OnToggleDaoJuValueChanged);

        roleImage = transform.Find("Image_Bg/Image_Role").GetComponent<RawImage>();


        buyPropPopWindow = GetGameObject("BuyPropPopWindow");
        btnPropMinus = GetButton("BuyPropPopWindow/Image_BG/Button_Minus", OnBtnPropMinusClicked);
        btnPropAdd = GetButton("BuyPropPopWindow/Image_BG/Button_Add", OnBtnPropAddClicked);
        btnPropClose = GetButton("BuyPropPopWindow/Image_BG/Button_Close", OnBtnPropCloseClicked);
        btnPropBuy = GetButton("BuyPropPopWindow/Image_BG/Button_Buy", OnBtnPropBuyClicked);
        propNumText = GetText("BuyPropPopWindow/Image_BG/Text_Num");
        propTitleText = GetText("BuyPropPopWindow/Image_BG/Text_Title");
        propDescText = GetText("BuyPropPopWindow/Image_BG/Text_Desc");
        propPriceText = GetText("BuyPropPopWindow/Image_BG/Text_Price");

        buyYuanBaoPopWindow = GetGameObject("BuyYuanBaoPopWindow");
        btnYuanBaoClose = GetButton("BuyYuanBaoPopWindow/Image_Bg/Button_Close", OnBtnYuanBaoCloseClicked);
        btnWechatPay = GetButton("BuyYuanBaoPopWindow/Image_Bg/Button_Wechat", OnBtnWechatClicked);
        btnAlipayPay = GetButton("BuyYuanBaoPopWindow/Image_Bg/Button_Alipay", OnBtnAlipayClicked);

        // 加载人物纹理
        string path = "Model/player/Textures/PlayerRenderTexture2";
        // Sex values below 2 pick render texture 2 and every other value picks texture 1; the
        // RawImage then shows the chosen render texture.
        if (RoleManager.ins.roleInfo.sex < 2)
        {
            path = "Model/player/Textures/PlayerRenderTexture2";
        }
        else
        {
            path = "Model/player/Textures/PlayerRenderTexture1";
        }
        roleImage.texture = Resources.Load<RenderTexture>(path);

        // 初始化商城
        OnToggleYuanBaoValueChanged(true);
        RefreshGemNum();
        // Subscribed here and removed in OnDestroy, so the gem label follows later changes to
        // roleInfo.gem that are announced by this event.
        EC.AddListener(EventList.REFRESH_YUANBAO, RefreshGemNum);
    }

    /// <summary>
    /// Keeps the data only when it is a Texture; null or any other type leaves roleTexture
    /// unchanged.
    /// </summary>
    public override void OnData(object data)
    {
        base.OnData(data);
        if (data != null)
        {
            Texture texture = data as Texture;
            if (texture != null)
            {
                roleTexture = texture;
            }
        }
    }

    #region "远程调用
    /// <summary>
    /// Posts uid, token and cid as UTF-8 JSON to the products endpoint while a loading indicator
    /// covers this panel. A cid of 4 replaces the cached gem list and a cid of 2 the cached prop
    /// list, each followed by a rebuild of the scroll list. Any other cid, or a reply without a
    /// products key, changes nothing. A request error is shown as a tip, and the loading indicator
    /// is hidden after both branches.
    /// </summary>
    private IEnumerator GetGoodsProducts(int cid)
    {
        UIManager.ins.ShowLoading(transform);
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        dataHash.Add("cid", cid.ToString());
        dataHash.Add("rc4", "false");
        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
        WWW www = new WWW(Common.server_ip + PhpConst.GET_PRODUCTS, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("products"))
            {
                if (cid == 4)
                {
                    // Cleared before the refill so that a repeated fetch does not duplicate items.
                    LobbyDataLogic.Instance.productsGem.Clear();
                    foreach (JsonData item in jd["products"])
                    {
                        LobbyDataLogic.Instance.productsGem.Add(JsonMapper.ToObject<S2CGetProducts>(item.ToJson()));
                    }
                    InitYuanBaoItems();
                }else if (cid == 2)
                {
                    LobbyDataLogic.Instance.productsProp.Clear();
                    foreach (JsonData item in jd["products"])
                    {
                        LobbyDataLogic.Instance.productsProp.Add(JsonMapper.ToObject<S2CGetProducts>(item.ToJson()));
                    }
                    InitDaoJuItems();
                }
            }
        }
        else
        {
            ShowMsgTip(www.error, 1.0f);
        }
        UIManager.ins.HideLoading();
    }
    #endregion

    /// <summary>
    /// Rebuilds the scroll list from the cached gem products. With an empty cache it returns before
    /// clearing, so any items already showing stay in place.
    /// </summary>
    public void InitYuanBaoItems()
    {
        if (LobbyDataLogic.Instance.productsGem.Count < 1)
        {
            return;
        }
            // Destroy is deferred to the end of the frame, so childCount stays fixed during this
            // loop and every old child is removed; until then the new items sit beside the old
            // ones.
            for (int i = 0; i < scrollContent.childCount; i++)
            {
                Destroy(scrollContent.GetChild(i).gameObject);
            }

            // The item prefab is loaded once from the view's asset bundle and reused by both tabs.
            if (yuanbaoTemplate == null)
            {
                yuanbaoTemplate = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "shopitem") as GameObject;
            }
            for (int i = 0; i < LobbyDataLogic.Instance.productsGem.Count; i++)
            {
                GameObject itemG = Instantiate<GameObject>(yuanbaoTemplate, scrollContent);
                itemG.transform.Find("Image_BG/Text_Title").GetComponent<Text>().text = LobbyDataLogic.Instance.productsGem[i].name;
                // showStats must parse as an integer or int.Parse throws. For example, 0 hides the
                // tag, 1 keeps the prefab's tag image, and 2 swaps in the img_tip_youhui texture
                // wrapped as a sprite with a centered pivot.
                var showstate = int.Parse(LobbyDataLogic.Instance.productsGem[i].showStats);
                if (showstate > 0)
                {
                    if (showstate > 1)
                    {
                        Texture2D stSp = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "img_tip_youhui") as Texture2D;
                        itemG.transform.Find("Image_BG/Image_Tag").GetComponent<Image>().sprite = Sprite.Create(stSp, new Rect(0, 0, stSp.width, stSp.height), new Vector2(0.5f,0.5f));
                    }
                }
                else
                {
                    itemG.transform.Find("Image_BG/Image_Tag").gameObject.SetActive(false);
                }
                itemG.transform.Find("Image_BG/Button_Buy/Text").GetComponent<Text>().text = "¥" + LobbyDataLogic.Instance.productsGem[i].price;
                // Only the first six items get their own image, img_yuanbao0 to img_yuanbao5; the
                // seventh and later items keep the prefab's image.
                if (i < 6)
                {
                    itemG.transform.Find("Image_BG/Image_Goods").GetComponent<Image>().sprite = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "img_yuanbao"+i) as Sprite;
                }
                // A per-iteration copy of i is needed because the for variable is shared by all
                // iterations; capturing it directly would give every button the final Count. The
                // list is indexed at click time, so a button buys whatever product sits at that
                // position when it is clicked.
                int index = i;
                UnityAction buy = delegate () {
                    BuyGemsByPid(LobbyDataLogic.Instance.productsGem[index]);
                };
                itemG.transform.Find("Image_BG").GetComponent<Button>().onClick.AddListener(buy);
            }

    }
    /// <summary>
    /// Does the same rebuild as the gem list, but for the cached prop products. Every item gets one
    /// shared sprite, and the price is followed by a fixed suffix instead of a currency sign.
    /// </summary>
    public void InitDaoJuItems()
    {
        if (LobbyDataLogic.Instance.productsProp.Count < 1)
        {
            return;
        }
        for (int i = 0; i < scrollContent.childCount; i++)
        {
            Destroy(scrollContent.GetChild(i).gameObject);
        }

        if (yuanbaoTemplate == null)
        {
            yuanbaoTemplate = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "shopitem") as GameObject;
        }
        for (int i = 0; i < LobbyDataLogic.Instance.productsProp.Count; i++)
        {
            GameObject itemG = Instantiate<GameObject>(yuanbaoTemplate, scrollContent);
            itemG.transform.Find("Image_BG/Text_Title").GetComponent<Text>().text = LobbyDataLogic.Instance.productsProp[i].name;

            Sprite s = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "img_laba") as Sprite;
            itemG.transform.Find("Image_BG/Image_Goods").GetComponent<Image>().sprite = s;

            var showstate = int.Parse(LobbyDataLogic.Instance.productsProp[i].showStats);
            if (showstate > 0)
            {
                if (showstate > 1)
                {
                    Texture2D stSp = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "img_tip_youhui") as Texture2D;
                    itemG.transform.Find("Image_BG/Image_Tag").GetComponent<Image>().sprite = Sprite.Create(stSp, new Rect(0, 0, stSp.width, stSp.height), new Vector2(0.5f,0.5f)) ;
                }
            }
            else
            {
                itemG.transform.Find("Image_BG/Image_Tag").gameObject.SetActive(false);
            }
            itemG.transform.Find("Image_BG/Button_Buy/Text").GetComponent<Text>().text = LobbyDataLogic.Instance.productsProp[i].price + "元宝";
            // Captures the product object itself, so a click opens the popup for the item as it
            // was when the list was built, even if the cache is refilled later.
            S2CGetProducts product = LobbyDataLogic.Instance.productsProp[i];
            UnityAction buy = delegate () {
                BuyProductsByPid(product);
            };
            itemG.transform.Find("Image_BG").GetComponent<Button>().onClick.AddListener(buy);
        }
    }

    /// <summary>
    /// Starts a payment for one gem product. It refuses with a lobby message when the player has no
    /// inviter code or when ConfigManager's isOpenPay is false. Otherwise it packs product and
    /// player fields into a string dictionary. On iPhone that dictionary goes to GetOrderId to get
    /// an order first; on other platforms it is sent as JSON to App2UnityController.StartWebPay.
    /// </summary>
    public void BuyGemsByPid(S2CGetProducts products)
    {
        if (string.IsNullOrEmpty(RoleManager.ins.roleInfo.inviterProCode))
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "无法购买商品，请先绑定邀请码！");
            return;
        }
        if (ConfigManager.ins.isOpenPay == false)
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "暂时无法购买商品，请联系客服！");
            return;
        }
        Debug.Log("Button_Buy" + products.pid);

        Dictionary<string, string> j = new Dictionary<string, string>();
        j.Add("proId", products.pid);
        j.Add("pid", products.pid);
        j.Add("productName", products.name);
        j.Add("productDesc", "元宝");
        j.Add("realAmount", products.price);
        j.Add("playerId", RoleManager.ins.roleInfo.uid.ToString());
        j.Add("accessToken", RoleManager.ins.roleInfo.token);
        j.Add("payType", "AUTO");
		
		if(Application.platform==RuntimePlatform.IPhonePlayer)
		{
			StartCoroutine(GetOrderId(j));
		}
		else
		{
			App2UnityController.instance.StartWebPay(JsonMapper.ToJson(j));
		}
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    /// <summary>
    /// Adds uid, token and unionid to the caller's dictionary and posts it to the pay-order
    /// endpoint. Dictionary.Add throws on an existing key, so the dictionary must not already hold
    /// these three keys. Only a result of "0" hands the raw response text to StartApplePay. Any
    /// other result shows its msg if there is one, and request errors are shown as a tip.
    /// </summary>
    private IEnumerator GetOrderId(Dictionary<string, string> jsonDic)
    {
        jsonDic.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        jsonDic.Add("token", RoleManager.ins.roleInfo.token);
        // Uses the inviter code when it has at least one character, otherwise the fixed code
        // 100001.
        jsonDic.Add("unionid", RoleManager.ins.roleInfo.inviterProCode.Length>0?RoleManager.ins.roleInfo.inviterProCode:"100001");
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(JsonMapper.ToJson(jsonDic));
        WWW www = new WWW(Common.server_ip + PhpConst.GET_PAY_ORDER, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                if (jd["result"].ToString() == "0")
                {
                    App2UnityController.instance.StartApplePay(www.text);
                }
                else if (jd.Keys.Contains("msg"))
                {
                    ShowMsgTip(jd["msg"].ToString());
                }
            }
        }
        else
        {
            ShowMsgTip(www.error, 1.0f);
        }
    }
    /// <summary>
    /// Both pay buttons only close the popup, through OnBtnYuanBaoCloseClicked.
    /// </summary>
    public void OnBtnWechatClicked()
    {
        OnBtnYuanBaoCloseClicked();
    }

    public void OnBtnAlipayClicked()
    {
        OnBtnYuanBaoCloseClicked();
    }

    /// <summary>
    /// Posts a purchase of quantity 1 for the given pid to the gem purchase endpoint. It copies any
    /// returned gem count into roleInfo and shows any returned msg.
    /// </summary>
    private IEnumerator BuyYuanBaoCo(string pid)
    {
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        dataHash.Add("pid", pid);
        dataHash.Add("number", "1");
        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
        WWW www = new WWW(Common.server_ip + PhpConst.BUY_GEMS, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("gem"))
            {
                RoleManager.ins.roleInfo.gem = int.Parse(jd["gem"].ToString());
            }
            if (jd.Keys.Contains("msg"))
            {
                ShowMsgTip(jd["msg"].ToString(), 1.0f);
            }
        }
        else
        {
            ShowMsgTip(www.error, 1.0f);
        }
    }

    public void OnBtnYuanBaoCloseClicked()
    {
        if (buyYuanBaoPopWindow != null)
        {
            buyYuanBaoPopWindow.SetActive(false);
        }
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    /// <summary>
    /// Opens the quantity popup for a prop. Setting the count to 0 and then calling the Add handler
    /// leaves it at 1 and fills the count and price texts in one place. With a unit price of 30,
    /// the popup opens showing 1 and 30. If the popup object was not found, only the selection is
    /// stored.
    /// </summary>
    public void BuyProductsByPid(S2CGetProducts product)
    {
        theSelectedPropProduct = product;
        buyPropNum = 0;
        if(buyPropPopWindow == null)
        {
            return;
        }
        OnBtnPropAddClicked();
        propTitleText.text = theSelectedPropProduct.name;
        propDescText.text = theSelectedPropProduct.description;
        buyPropPopWindow.SetActive(true);
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    /// <summary>
    /// Shows roleInfo.gem as it stands; nothing is fetched.
    /// </summary>
    public void RefreshGemNum()
    {
        moneyText.text = RoleManager.ins.roleInfo.gem.ToString();
    }

    /// <summary>
    /// Turning the toggle on fires its change handler, which shows the gem list. If the toggle is
    /// already on, Unity raises no change and nothing happens.
    /// </summary>
    public void OnAddGemBtnClicked()
    {
        yuanbaoToggle.isOn = true;
    }

    /// <summary>
    /// Acts only when the toggle turns on, because turning off fires this handler too.
    /// SetAsLastSibling makes this toggle draw over its siblings. A non-empty cache is reused; an
    /// empty one triggers a fetch with cid 4.
    /// </summary>
    public void OnToggleYuanBaoValueChanged(bool isOn)
    {
        if (!isOn)
        {
            return;
        }
        yuanbaoToggle.transform.SetAsLastSibling();

        if (LobbyDataLogic.Instance.productsGem.Count > 0)
        {
            InitYuanBaoItems();
        }
        else
        {
            StartCoroutine(GetGoodsProducts(4));
        }
    }

    public void OnToggleDaoJuValueChanged(bool isOn)
    {
        if (!isOn)
        {
            return;
        }
        daojuToggle.transform.SetAsLastSibling();
        // An empty cache fetches with cid 2, so a server that returns no props is asked again on
        // every switch to this tab.
        if (LobbyDataLogic.Instance.productsProp.Count > 0)
        {
            InitDaoJuItems();
        }
        else
        {
            StartCoroutine(GetGoodsProducts(2));
        }
    }
    #region "buyprop"
    /// <summary>
    /// The count has no upper bound. The total is the unit price times the count: a price of 25 and
    /// a count of 3 shows 75. int.Parse throws if the price is not an integer string.
    /// </summary>
    public void OnBtnPropAddClicked()
    {
        buyPropNum++;
        propNumText.text = buyPropNum.ToString();
        propPriceText.text = (int.Parse(theSelectedPropProduct.price) * buyPropNum).ToString()+"元宝";
    }

    /// <summary>
    /// Decrements but clamps at 1, so this handler never offers a count of zero.
    /// </summary>
    public void OnBtnPropMinusClicked()
    {
        buyPropNum--;
        if (buyPropNum < 1)
        {
            buyPropNum = 1;
        }
        propNumText.text = buyPropNum.ToString();
        propPriceText.text = (int.Parse(theSelectedPropProduct.price) * buyPropNum).ToString() + "元宝";
    }
    /// <summary>
    /// StartCoroutine runs BuyPropCo up to its first yield at once, so the request is built with
    /// the current count and product before the popup closes.
    /// </summary>
    public void OnBtnPropBuyClicked()
    {
        StartCoroutine(BuyPropCo(buyPropNum.ToString()));
        OnBtnPropCloseClicked();
    }
    /// <summary>
    /// Posts the pid and quantity to the prop purchase endpoint. On success it overwrites
    /// roleInfo's prop data, gem and coin with whichever of those keys the reply holds, then shows
    /// its msg. A failed request changes nothing and shows nothing.
    /// </summary>
    private IEnumerator BuyPropCo(string num)
    {
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        dataHash.Add("pid", theSelectedPropProduct.pid);
        dataHash.Add("number", num);
        dataHash.Add("rc4", "false");
        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
        WWW www = new WWW(Common.server_ip + PhpConst.BUY_PRODUCTS, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("prop"))
            {
                RoleManager.ins.roleInfo.prop = JsonHelper.Decode<PropData>(jd["prop"].ToJson());
            }
            if (jd.Keys.Contains("gem"))
            {
                RoleManager.ins.roleInfo.gem = int.Parse(jd["gem"].ToString());
            }
            if (jd.Keys.Contains("coin"))
            {
                RoleManager.ins.roleInfo.coin = int.Parse(jd["coin"].ToString());
            }
            if (jd.Keys.Contains("msg"))
            {
                ShowMsgTip(jd["msg"].ToString(), 1.0f);
            }
        }
    }
    public void OnBtnPropCloseClicked()
    {
        buyPropPopWindow.SetActive(false);
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }
    #endregion
    /// <summary>
    /// Calls OnDestroy directly, which first removes the event listener and then runs BaseView's
    /// OnDestroy.
    /// </summary>
    public void OnCloseBtnClicked()
    {
        OnDestroy();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    public override void OnDestroy()
    {
        EC.RemoveListener(EventList.REFRESH_YUANBAO, RefreshGemNum);
        base.OnDestroy();
    }

    /// <summary>
    /// Shows a tip over this panel for the given number of seconds, and an empty message shows
    /// nothing. An existing child named TipMsgPanel is reused; otherwise one is loaded from
    /// Resources. The new panel is renamed because Instantiate appends (Clone) to its name, and the
    /// lookup above searches for the plain name. Each call schedules the panel's destruction after
    /// the given time.
    /// </summary>
    public void ShowMsgTip(string content, float time = 1f)
    {
        if (content.Length < 1)
        {
            return;
        }
        Transform msgPanel = transform.Find("TipMsgPanel");
        GameObject tPanel = null;
        if (msgPanel == null)
        {
            tPanel = Instantiate(Resources.Load("Prefabs/Room/TipMsgPanel", typeof(GameObject)), transform) as GameObject;
            msgPanel = tPanel.transform;
            tPanel.name = "TipMsgPanel";
        }
        else
        {
            tPanel = msgPanel.gameObject;
        }
        msgPanel.Find("Text").GetComponent<Text>().text = content;
        Destroy(tPanel, time);
    }
}
