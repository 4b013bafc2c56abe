/*
 * A panel whose only behavior is a close button at bg/close; its handler calls OnDestroy, which
 * only forwards to BaseView.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivateRoomCtrl:BaseView {

    private Button close;

    public override void Start()
    {
        base.Start();
        close = GetButton("bg/close", OnClose);

    }

    private void OnClose()
    {
        OnDestroy();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
