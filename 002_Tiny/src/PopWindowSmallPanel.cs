/*
 * A confirm dialog. Start wires the close, OK and cancel buttons. OnInitInfo fills the title,
 * message and captions and stores the callbacks. OK and cancel each run their stored callback, if
 * there is one, and then close the panel through OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopWindowSmallPanel : BaseView
{

    System.Action okActionFunc;
    System.Action cancelActionFunc;

    /// <summary>
    /// Start
    /// </summary>
    public override void Start()
    {
        GetButton("Image_BG/Button_Close", OnBtnCloseClicked, true, true);
        GetButton("Image_BG/Button_OK", OnBtnOKClicked, true, true);
        GetButton("Image_BG/Button_Cancel", OnBtnCancelClicked, true, true);
    }

    public void OnInitInfo(string content,Action okAction,string okBtnString,Action cancelAction = null, string cancelBtnString=null,string title="提示")
    {
        transform.Find("Image_BG/Text_Title").GetComponent<Text>().text = title;
        transform.Find("Image_BG/Text_Content").GetComponent<Text>().text = content;
        transform.Find("Image_BG/Button_OK/Text").GetComponent<Text>().text = okBtnString;
        okActionFunc = okAction;
        cancelActionFunc = cancelAction;
        // With no cancel callback, the panel shows a single centred OK button. The cancel caption
        // is only written when a callback is given.
        if (cancelAction == null)
        {
            //cancel action为空，修改按钮居中与隐藏取消按钮
            transform.Find("Image_BG/Button_OK").GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            transform.Find("Image_BG/Button_Cancel").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("Image_BG/Button_Cancel/Text").GetComponent<Text>().text = cancelBtnString;
        }
    }

    public void OnBtnCloseClicked()
    {
        // Closing with the close button runs neither callback.
        OnDestroy();
    }

    public void OnBtnOKClicked()
    {
        if(okActionFunc != null)
        {
            // The callback runs before the panel is destroyed, so the panel still exists while it
            // runs.
            okActionFunc();
        }
        OnBtnCloseClicked();
    }
    public void OnBtnCancelClicked()
    {
        if (cancelActionFunc != null)
        {
            cancelActionFunc();
        }
        OnBtnCloseClicked();
    }

    /// <summary>
    /// OnDestroy
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
