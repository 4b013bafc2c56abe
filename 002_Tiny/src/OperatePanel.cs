/*
 * Shows the claim buttons a player can use after a server prompt, sends the chosen claim through
 * RoomController.mySelf and then hides itself. ShowOperateBtns turns the list of wait actions into
 * visible Hu, Gang and Peng buttons and records the tile of every Gang action. A Gang click then
 * either sends the single tile straight away or replaces the button row with a row of tile buttons
 * built from a prefab, one per offered tile. The buttons and the tile sprite table are looked up
 * on first need and reused afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OperatePanel : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake to the most recently awakened instance.
    /// </summary>
    public static OperatePanel operatePanel;

    /// <summary>
    /// Holds the Hu, Gang and Peng buttons in that order, which must match allValues in
    /// ShowOperateBtns because both are indexed by the same i.
    /// </summary>
    private GameObject[] btns;
    private GameObject gangViewNode;
    /// <summary>
    /// Tile values of every Gang action from the last ShowOperateBtns call, in the order received;
    /// index k feeds tile button k.
    /// </summary>
    private List<int> gangValueList = new List<int>();

    private void Awake()
    {
        operatePanel = this;
    }

    // Use this for initialization
    void Start()
    {
        InitBtns();
    }

    /// <summary>
    /// 显示操作按钮
    /// </summary>
    public void ShowOperateBtns(List<protobean.ProWaitActionBean> operateValues)
    {
		// InitBtns also runs here because this can be called right after the component is added,
		// before its Start has run; the null check in InitBtns makes any second call a no-op.
		InitBtns();
		gangValueList.Clear();
        //1.获得的所有按钮
        List<OperateValue> arrValues = new List<OperateValue>();
        for (int i = 0; i < operateValues.Count; i++)
        {
            OperateValue type = (OperateValue)operateValues[i].WaitActionType;
            arrValues.Add(type);
            if (type == OperateValue.kOpeGang)
            {
                gangValueList.Add(operateValues[i].WaitActionCard);
            }
            Debug.Log("----------------OperateValue----------" + operateValues[i].WaitActionType);
        }

        //2.所有的可能按钮
        List<OperateValue> allValues = new List<OperateValue>
        {
            OperateValue.kOpeHu,
            OperateValue.kOpeGang,
            OperateValue.kOpePeng
        };
        //遍历所有可能，显示需要（获得）的操作按钮
        int x = 0;
        for (int i = 0; i < allValues.Count; i++)
        {
            if (arrValues.Contains(allValues[i]))
            {
                // Each shown button sits 150 further left, so with Hu and Peng offered, Hu lands
                // at x = -150, Gang is hidden and Peng lands at -300.
                x -= 150;
                btns[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x, 0);
                btns[i].SetActive(true);
            }
            else
            {
                btns[i].SetActive(false);
            }
        }

        //设定杠按钮
        btns[0].transform.parent.gameObject.SetActive(true);
        gangViewNode.SetActive(false);
    }

    public void HideOperatePanel()
    {
        gameObject.SetActive(false);
    }

    public void InitBtns()
    {
        // Ensures listeners are added only once; without this guard each call would add another
        // AddListener, and one click would send several requests.
        if (btns != null) return;
        btns = new GameObject[3];
        btns[0] = transform.Find("Btns/Btn_Hu").gameObject;
        btns[0].GetComponent<Button>().onClick.AddListener(OnOperateHuClicked);
        btns[1] = transform.Find("Btns/Btn_Gang").gameObject;
        btns[1].GetComponent<Button>().onClick.AddListener(OnOperateGangClicked);
        btns[2] = transform.Find("Btns/Btn_Peng").gameObject;
        btns[2].GetComponent<Button>().onClick.AddListener(OnOperatePengClicked);
        transform.Find("Btns/Btn_Pass").GetComponent<Button>().onClick.AddListener(OnOperatePassClicked);
        gangViewNode = transform.Find("Image_GangView").gameObject;
    }

    public void OnOperatePassClicked()
    {
        Debug.Log("OnOperatePass");
        RoomController.mySelf.RequestCancelOperate();
        HideOperatePanel();
    }

    public void OnOperatePengClicked()
    {
        Debug.Log("OnOperatePengClicked");
        RoomController.mySelf.RequestOperatePeng();
        HideOperatePanel();
    }

    /// <summary>
    /// 杠按钮被点击。如果只有一个杠选择则不弹出备选卡，直接进行杠操作。备选杠多个时需重设备选杠位置，弹出背景图
    /// </summary>
    public void OnOperateGangClicked()
    {
        if (gangValueList.Count > 1)
        {
            btns[0].transform.parent.gameObject.SetActive(false);
            InitMJSprites();
            Tools.RemoveAndDestroyAllChildren(gangViewNode.transform);
            // The tile row widens by 100 per tile, e.g. 300 for three tiles.
            gangViewNode.GetComponent<RectTransform>().sizeDelta = new Vector2(100 * gangValueList.Count, 130);
            // X positions per tile: two tiles sit at -50 and 50, and three sit at -100, 0 and 100;
            // slots beyond the tile count are not read.
            float[] modelPoses = new float[] { -50, 50, 0, 0, 0, 0, 0 };
            float[] modelPoses3 = new float[] { -100, 0, 100, 0, 0, 0, 0 };
            float[] resultPoses = null;
            if (gangValueList.Count == 3)
            {
                resultPoses = modelPoses3;
            }
            else
            {
                resultPoses = modelPoses;
            }
            UnityEngine.Events.UnityAction[] array = new UnityEngine.Events.UnityAction[3] {
                                            OnGangViewButtonClicked0,
                                            OnGangViewButtonClicked1,
                                            OnGangViewButtonClicked2};
            for (int i = 0; i < gangValueList.Count; i++)
            {
                GameObject instance = Instantiate(Resources.Load("Prefabs/Room/Button_GangView", typeof(GameObject)), gangViewNode.transform) as GameObject;
                // The sprite key is the tile value as two uppercase hex digits, e.g. value 17
                // gives "ui_mjs_0x11".
                instance.transform.Find("Image_Value").GetComponent<Image>().sprite = mjSprites[string.Format("ui_mjs_0x{0:X2}", gangValueList[i])];
                instance.transform.Find("Image_Value").GetComponent<Image>().SetNativeSize();
                // Tile button i is wired to the handler that sends gangValueList[i].
                instance.GetComponent<Button>().onClick.AddListener(array[i]);
                instance.GetComponent<RectTransform>().anchoredPosition = new Vector2(resultPoses[i], -5);
            }
            gangViewNode.SetActive(true);
            btns[0].transform.parent.gameObject.SetActive(false);
        }
        else if (gangValueList.Count > 0)
        {
            Debug.Log("OnOperateGangClicked" + gangValueList[0]);
            RoomController.mySelf.RequestOperateGang(gangValueList[0]);
            HideOperatePanel();
        }
        else
        {
            Debug.Log("OnOperateGangClicked");
            // With no Gang tile recorded, the request still goes out, carrying 0 as the tile.
            RoomController.mySelf.RequestOperateGang(0);
            HideOperatePanel();
        }
    }

    public void OnOperateHuClicked()
    {
        Debug.Log("OnOperateHuClicked");
        RoomController.mySelf.RequestOperateHu();
        HideOperatePanel();
    }

    /// <summary>
    /// The tile buttons hide the panel after sending, as the claim buttons do. A tile button whose
    /// index is at or past the end of gangValueList throws when clicked.
    /// </summary>
    public void OnGangViewButtonClicked0()
    {
        if (gangValueList != null)
        {
            RoomController.mySelf.RequestOperateGang(gangValueList[0]);
            HideOperatePanel();
        }

    }


    public void OnGangViewButtonClicked1()
    {
        if (gangValueList != null)
        {
            RoomController.mySelf.RequestOperateGang(gangValueList[1]);
            HideOperatePanel();
        }
    }

    public void OnGangViewButtonClicked2()
    {
        if (gangValueList != null)
        {
            RoomController.mySelf.RequestOperateGang(gangValueList[2]);
            HideOperatePanel();
        }
    }

    private Dictionary<string, Sprite> mjSprites;
    /// <summary>
    /// 初始化字符与Sprite的对应字典
    /// </summary>
    public void InitMJSprites()
    {
        if (mjSprites != null) return;
        mjSprites = new Dictionary<string, Sprite>();
        Object[] sprites = Resources.LoadAll("Textures/Room/ui_mjs");
        // Starts at index 1, so the first object returned by LoadAll is left out; every later one
        // is keyed by its name, and a repeated name would make Add throw.
        for (int i = 1; i < sprites.Length; i++)
        {
            Sprite sprite = sprites[i] as Sprite;
            mjSprites.Add(sprite.name, sprite);
        }
    }


}
