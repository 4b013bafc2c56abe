/*
 * Share popup. Start wires the share, close and QR buttons and starts a coroutine that asks the
 * server for a QR code image for the current user. The two share buttons pass a fixed title, text
 * and invitation link to the native side. The QR button swaps to a second panel that shows the
 * same image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Text;

public class SharePopPanelCtrl : BaseView
{
    private Image imageFirstQrCode;
    private Button imageSecendQrCode;
    private GameObject firstPanel;
    public override void Start()
    {
        this.GetButton("FirstPanel/Button_Friends", OnBtnShareWechatFriendsClicked);
        this.GetButton("FirstPanel/Button_Moments", OnBtnShareWechatMomentsClicked);
        this.GetButton("FirstPanel/Button_Close", OnBtnShareClosedClicked, false);
        this.GetButton("FirstPanel/Button_QRCode", OnBtnQRCodeClicked);

        imageFirstQrCode = this.GetImage("FirstPanel/Button_QRCode");
        imageSecendQrCode = this.GetButton("SecendPanel/Button",OnBtnShareClosedClicked,false);
        firstPanel = GetGameObject("FirstPanel");
        CheckQRCode();
    }

    /// <summary>
    /// 检查二维码，如果二维码拿不到url地址就不添加
    /// </summary>
    public void CheckQRCode()
    {
        this.StartCoroutine(CreateQrCodeCo());
    }
    IEnumerator CreateQrCodeCo() {
        // The body is a JSON object of uid and token sent as UTF-8 bytes; a WWW with a body is
        // sent as a POST.
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);

        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = Encoding.UTF8.GetBytes(json);

        WWW www = new WWW(Common.server_ip + PhpConst.CREATE_QRCODE, postBytes);

        // Resumes once the request has completed or failed.
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);

            // Only the presence of "result" is checked, not its value; the image is loaded only
            // when "imgUrl" is also present and non-empty.
            if (jd.Keys.Contains("result"))
            {
                if (jd.Keys.Contains("imgUrl"))
                {
                    string url = jd["imgUrl"].ToString();
                    if (!string.IsNullOrEmpty(url))
                    {
                        AsyncImageDownload.Instance.SetAsyncImage(url, imageFirstQrCode);
                    }
                }
            }

        }
        else
        {
            // On a network error the text is shown as a lobby message, and nothing here changes
            // the QR image's sprite.
            EC.dispatch(EventList.LOBBY_SHOW_MSG, www.error);
        }
    }
    public void OnBtnQRCodeClicked() {
        firstPanel.SetActive(false);
        // Copies whatever sprite the first image holds at the moment of the tap.
        imageSecendQrCode.GetComponent<Image>().sprite = imageFirstQrCode.sprite;
        imageSecendQrCode.transform.parent.gameObject.SetActive(true);

        Image image = GetImage("black");
        if (image != null)
        {
            // Makes the "black" backdrop close the popup when tapped, if that child exists.
            image.gameObject.AddComponent<Button>().onClick.AddListener(OnBtnShareClosedClicked);
        }
    }

    public void OnBtnShareWechatFriendsClicked()
    {
        App2UnityController.instance.SendWechatInvitation("开心麻将", "正宗四川麻将，特色买马玩法，足不出户约局。房已开好，等你来战！", Common.share_ip + "share/invitation.php");
    }


    public void OnBtnShareWechatMomentsClicked()
    {
        App2UnityController.instance.SendWechatMoments("开心麻将", "正宗四川麻将，特色买马玩法，足不出户约局。房已开好，等你来战！", Common.share_ip + "share/invitation.php");
    }

    public void OnBtnShareClosedClicked()
    {
        this.OnDestroy();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }



    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
