/*
 * Help panel with four tabs. Toggles in one runtime ToggleGroup choose which of four scroll views
 * is visible. Start shows the rule tab and hides the others, then attaches one shared handler to
 * every toggle.
 */
using UnityEngine;
using UnityEngine.UI;


public class HelpCtrl : BaseView
{
    Button close;
    Toggle rule,fan, jiesuan, maima;
    ToggleGroup tg;
    ScrollRect ruleView, fanView, jiesuanView, maimaView;

    public override void Start()
    {
        close = GetButton("bg/close",OnClose  ,true);

        GameObject go = GetGameObject("toggroup");
        tg = go.AddComponent<ToggleGroup>();
        rule = GetToggle("toggroup/rule", true);
        fan = GetToggle("toggroup/fan", true);
        jiesuan = GetToggle("toggroup/jiesuan", true);
        maima = GetToggle("toggroup/maima", true);
        rule.group = fan.group = jiesuan.group = maima.group = tg;
        rule.isOn = true;
        fan.isOn = jiesuan.isOn = maima.isOn = false;

        ruleView = GetScrollRect("view/ruleview");
        fanView = GetScrollRect("view/fanview");
        jiesuanView = GetScrollRect("view/jiesuanview");
        maimaView = GetScrollRect("view/maimaview");

        fanView.gameObject.SetActive(false);
        jiesuanView.gameObject.SetActive(false);
        maimaView.gameObject.SetActive(false);
        

        // Listeners are added after the initial isOn and view setup, so that setup fires no
        // handler.
        rule.onValueChanged.AddListener(OnToggleChange);
        fan.onValueChanged.AddListener(OnToggleChange);
        jiesuan.onValueChanged.AddListener(OnToggleChange);
        maima.onValueChanged.AddListener(OnToggleChange);
    }

    /// <summary>
    /// Ignores value and recomputes from all four toggles, so the off event of the old tab and the
    /// on event of the new one both end in the same view. If none of the first three is on,
    /// maimaView is shown.
    /// </summary>
    private void OnToggleChange(bool value)
    {

        ruleView.gameObject.SetActive(false);
        fanView.gameObject.SetActive(false);
        jiesuanView.gameObject.SetActive(false);
        maimaView.gameObject.SetActive(false);
        if(rule.isOn)
        {
            ruleView.gameObject.SetActive(true);

        }else if(fan.isOn)
        {
            fanView.gameObject.SetActive(true);
        }else if(jiesuan.isOn)
        {
            jiesuanView.gameObject.SetActive(true);
        }else
        {
            maimaView.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Calls this.OnDestroy directly, which only forwards to BaseView.OnDestroy, then plays the
    /// button sound.
    /// </summary>
    private void OnClose()
    {
        this.OnDestroy();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        
    }
}
