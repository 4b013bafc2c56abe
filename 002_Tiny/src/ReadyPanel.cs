using UnityEngine;

/// <summary>
/// Ready button panel. The click sends only the request. The panel stays up until it is hidden
/// elsewhere.
/// </summary>
public class ReadyPanel : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 准备按钮点击。发送请求到服务器。
    /// </summary>
    public void OnReadyBtnClicked()
    {
        RoomController.mySelf.RequestReady();
    }
}
