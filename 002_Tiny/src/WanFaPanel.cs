/*
 * Fills four text slots from a WanFaData record handed over through OnData and closes on its
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class WanFaPanel : BaseView
{
    public Button btnClose;
    public WanFaData data;
    public override void Start()
    {
        base.Start();
        GetButton("Image_BG/Button_Close", OnCloseBtnClicked);
        // Null or empty strings leave the prefab's text in place. data is read here, so it must be
        // set before Start runs.
        if (!string.IsNullOrEmpty(data.strMode))
        {
            transform.Find("Image_BG/Image_1/Text_Content").GetComponent<Text>().text = data.strMode;
        }
        if (!string.IsNullOrEmpty(data.strZiMo))
        {
            transform.Find("Image_BG/Image_2/Text_Content").GetComponent<Text>().text =  data.strZiMo;
        }
        if (!string.IsNullOrEmpty(data.strFenDing))
        {
            transform.Find("Image_BG/Image_3/Text_Content").GetComponent<Text>().text =  data.strFenDing;
        }
        if (!string.IsNullOrEmpty(data.strModeR))
        {
            transform.Find("Image_BG/Image_4/Text_Content").GetComponent<Text>().text =  data.strModeR;
        }
    }

    public void OnCloseBtnClicked()
    {
        OnDestroy();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    public override void OnData(object data)
    {
        // A direct cast, so data of any other type throws.
        this.data = (WanFaData)data;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
