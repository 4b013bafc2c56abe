/*
 * A room chat picker with a faces tab and a phrases tab. Start adds a faint backdrop that hides
 * the panel when clicked. It builds 26 face buttons in a grid and one button for each
 * Common.wordlist entry, and wires four animated-face buttons with ids 51 to 54. Each pick sends a
 * chat id through RoomMenuDataLogic.ins.SendRoomChat and hides the panel. Faces send 1 to 26 and
 * phrases send 27 onward; both ids are read back from the button's object name. A toggle group
 * keeps the tabs exclusive.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomChatCtrl : BaseView
{
    GameObject face;
    GameObject word;
    GameObject container;
    ToggleGroup tg;
    Toggle faceTog;
    Toggle wordTog;
    GameObject wordContainer;
    /// <summary>
    /// Start
    /// </summary>
    public override void Start()
    {
        GameObject blk = new GameObject("black");
        Image bg = blk.AddComponent<Image>();
        bg.transform.SetParent(transform);
        // As the first sibling, the backdrop draws under the panel content. Its 4000 by 2000 size
        // catches clicks outside the panel, and its alpha is 20 out of 255.
        bg.transform.SetAsFirstSibling();
        bg.rectTransform.sizeDelta = new Vector2(4000, 2000);
        bg.color = new Color32(0, 0, 0,20);
        EventTriggerListener.Get(blk).onClick = HandleBlack;
        face = GetGameObject("faceicon", "");
        word = GetGameObject("wordicon", "");
        container = GetGameObject("faceicon/ScrollView/Viewport/Content", "");
        tg = GetGameObject("tog", "").AddComponent<ToggleGroup>();
        faceTog = GetToggle("tog/facetog");
        wordTog = GetToggle("tog/wordtog");
        faceTog.group = wordTog.group = tg;
        faceTog.isOn = true;
        faceTog.onValueChanged.AddListener(OnTogChange);
        int posX = -185;                                                //向左偏移出 *
        int posY = 434;                                                  //向下偏移出
        for (int a = 1; a < 27; a++)
        {

            GameObject faceObj = Instantiate(ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "faceicon") as GameObject);
            faceObj.name = "faceicon" + a;
            Image icon = faceObj.GetComponent<Image>();
            icon.transform.SetParent(container.transform);
            ABManager.ins.SetModuleIcon(icon, uiData.shortAssetbundle, "faceicon" + a);
            // The grid has four columns, 130 apart. For face a=6, column (5%4)=1 and row 5/4=1, so
            // x = -185+130 = -55 and y = 434-130 = 304.
            icon.rectTransform.anchoredPosition = new Vector3(posX + ((a - 1) % 4) * 130, posY - ((a - 1) / 4) * 130, 0);
            icon.rectTransform.localScale = new Vector3(1, 1, 1);
            Button b = faceObj.GetComponent<Button>();
            ButtonEffect be = faceObj.GetComponent<ButtonEffect>();
            if (be == null)
            {
                faceObj.AddComponent<ButtonEffect>();
            }
            b.onClick.AddListener(delegate    //添加按钮监听事件
            {
                HandleClick(faceObj);
            });
        }
        RectTransform rt = container.GetComponent<RectTransform>();
        if (rt != null)
        {
            // The content height is fixed at 1000, whatever the count. The 26 faces fill seven
            // rows.
            rt.sizeDelta = new Vector2(513, 1000);
        }

        wordContainer = GetGameObject("wordicon/ScrollView/Viewport/Content", "");
        posY = 424;
        for (int cnt = 0; cnt < Common.wordlist.Length; cnt++)
        {
            GameObject wordObj = Instantiate(ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "worditem") as GameObject);
            // Phrase names are offset by 27 so their ids follow the faces: the first phrase is
            // "worditem27" and sends 27.
            wordObj.name = "worditem" + (cnt + 27);
            Text wordTxt = wordObj.transform.Find("wordtxt").gameObject.GetComponent<Text>();
            wordTxt.text = Common.wordlist[cnt];
            wordObj.transform.SetParent(wordContainer.transform);
            RectTransform _rtemp = wordObj.GetComponent<RectTransform>();
            // Phrase rows are 80 apart, so the third phrase sits at y = 424-160 = 264.
            _rtemp.anchoredPosition = new Vector3(1.3f, posY - cnt * 80f, 0);
            Button b = wordObj.GetComponent<Button>();
            ButtonEffect be = wordObj.GetComponent<ButtonEffect>();
            if (be == null)
            {
                wordObj.AddComponent<ButtonEffect>();
            }
            b.onClick.AddListener(delegate    //添加按钮监听事件
            {
                HandleClick(wordObj);
            });
        }

        //表情动画
        for (int i = 51; i < 55; i++)
        {
            // This copies the loop variable, so each lambda keeps its own id. A for-loop variable
            // is shared across iterations, and capturing i directly would make every button send
            // 55.
            int id = i;
            UnityEngine.Events.UnityAction act = () =>
            {
                HandlerAnimChat(id);
            };
            GetButton("faceicon/shouAnim/Button_Anim_" + id, act, false, true);
        }
        // Sets the starting view. faceTog was turned on above, so faces show first.
        OnTogChange(true);
    }
    public void HandleClick(GameObject souce)
    {
        string chatId = souce.name;
        // Both prefixes are stripped before parsing: "faceicon12" gives 12 and "worditem30" gives
        // 30. A name with anything else left over makes int.Parse throw.
        chatId = chatId.Replace("faceicon", "").Replace("worditem","");
        int id = int.Parse(chatId);
        RoomMenuDataLogic.ins.SendRoomChat(id);
        gameObject.SetActive(false);
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    public void HandlerAnimChat(int id)
    {
        RoomMenuDataLogic.ins.SendRoomChat(id);
        gameObject.SetActive(false);
    }

    void OnTogChange(bool value)
    {
        // The value argument is ignored and the state of wordTog decides. Only faceTog has the
        // listener, but the group switches it off whenever the word tab is picked, so both tab
        // changes reach here.
        if (wordTog.isOn)
        {
            word.SetActive(true);
            face.SetActive(false);
        }
        else
        {
            word.SetActive(false);
            face.SetActive(true);
        }
    }

    void HandleBlack(GameObject source)
    {
        // The backdrop only hides the panel; no chat is sent.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// OnDestroy
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
