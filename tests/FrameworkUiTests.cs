/*
 * Checks the framework's UI helpers: a BaseView subclass wiring a button, tab toggles and a scroll
 * view; the tree menu; pointer and drag listeners with a click cooldown; the dim mask; table
 * clicks; grey-out and the per-texture material cache; and two components created by type name
 * through Player.Logic. Objects are built with Make, which reuses any existing object on a slash
 * path, so later steps can reach earlier objects by GameObject.Find. Clicks and drags go through
 * EngineHost. A frame is run first wherever new components have to start before they are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// A screen as the game's screens are: a BaseView on a prefab's root, wiring its children.
public class FrameworkProbeView : BaseView
{
    public int okClicks;
    /// <summary>
    /// Each tab change is recorded as name=state, in firing order.
    /// </summary>
    public List<string> tabs = new List<string>();

    /// <summary>
    /// Must run after the panel's children exist, because each Get call looks its child up by path
    /// under this view. After wiring, the ok button also carries ButtonEffect and an AudioSource.
    /// </summary>
    public void Wire()
    {
        GetButton("ok", () => okClicks++);
        foreach (string tab in new[] { "tabs/one", "tabs/two" })
        {
            // Each tab gets an HToggle belonging to the tabs object's group, with Checkmark as its
            // mark and Label as its text.
            AddHToggle(GetGameObject(tab), GetGameObject("tabs"), "Checkmark", "Label");
            // The listener receives the new state and the toggle's object.
            GetGameObject(tab).GetComponent<HToggle>().onValueChanged.AddListener((on, go) => tabs.Add(go.name + "=" + on));
        }
        // Makes scroll an HScrollRect whose content and vertical scrollbar are its ContentText and
        // Scrollbar children, as asserted later.
        GetHScrollRect("scroll");
    }
}

public class FrameworkUiTests
{
    /// <summary>
    /// Walks the slash path, finding the first part by name and each later part under the previous
    /// object. Missing parts are created and parented along the way. So Make("panel/tabs") after
    /// Make("panel/tabs/one/Checkmark") returns the same tabs object, and components are added only
    /// when absent.
    /// </summary>
    static GameObject Make(string path, params Type[] components)
    {
        GameObject go = null;
        foreach (string part in path.Split('/'))
        {
            Transform found = go == null ? GameObject.Find(part)?.transform : go.transform.Find(part);
            GameObject next = found != null ? found.gameObject : new GameObject(part);
            // With worldPositionStays false, the new child keeps its local transform values.
            if (found == null && go != null) next.transform.SetParent(go.transform, false);
            go = next;
        }
        foreach (Type t in components) if (go.GetComponent(t) == null) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Each of r, g and b must lie within 0.001 of v, so for v = 0.4 values from 0.399 to 0.401
    /// pass.
    /// </summary>
    static void Grey(float v, Color c) => Assert.All(new[] { c.r, c.g, c.b }, x => Assert.InRange(x, v - 0.001f, v + 0.001f));

    static Image Picture(string path, string texture)
    {
        Image image = Make(path, typeof(Image)).GetComponent<Image>();
        // The suffix in the texture name (png or etc) is what picks the material kind in the grey
        // and colour checks.
        image.sprite = Resources.Load<Sprite>("ui/" + texture);
        return image;
    }

    [Fact]
    public void BaseView_WiresButtonsTabsAndScrollView()
    {
        FrameworkNetTests.Scene();
        Make("panel/ok");
        foreach (string tab in new[] { "one", "two" }) { Make("panel/tabs/" + tab + "/Checkmark", typeof(Image)); Make("panel/tabs/" + tab + "/Label", typeof(Text)); }
        // With isTabList set, clicking a tab that is already on leaves it on.
        Make("panel/tabs", typeof(HToggleGroup)).GetComponent<HToggleGroup>().isTabList = true;
        Make("panel/scroll/ContentText");
        Make("panel/scroll/Scrollbar", typeof(Scrollbar));
        FrameworkProbeView view = Make("panel").AddComponent<FrameworkProbeView>();
        view.Wire();
        // The frame lets the new components start before any click is simulated.
        EngineHost.Frame();

        EngineHost.Click("panel/ok");
        Assert.Equal(1, view.okClicks);
        Assert.NotNull(GameObject.Find("panel/ok").GetComponent<ButtonEffect>());
        Assert.NotNull(GameObject.Find("panel/ok").GetComponent<AudioSource>()); // the click sound

        HToggle one = GameObject.Find("panel/tabs/one").GetComponent<HToggle>(), two = GameObject.Find("panel/tabs/two").GetComponent<HToggle>();
        EngineHost.Click("panel/tabs/one");
        EngineHost.Click("panel/tabs/two");
        EngineHost.Click("panel/tabs/two"); // a tab already on stays on
        Assert.False(one.isOn);
        Assert.True(two.isOn);
        // GameObject.Find skips inactive objects, so the off tab's Checkmark must be hidden.
        Assert.False(GameObject.Find("panel/tabs/one/Checkmark") != null);
        Assert.Equal(new[] { "one=True", "two=True" }, view.tabs);
        Assert.Equal(new Color(1, 1, 1), two.label.color);
        // The selected label turns white; the unselected one gets 186, 215, 255 out of 255.
        Assert.Equal(new Color(186 / 255f, 215 / 255f, 1), one.label.color);

        // A toggle moved to another group leaves its old one; a toggle outside a group switches on.
        one.group = Make("panel/other", typeof(HToggleGroup)).GetComponent<HToggleGroup>();
        one.isOn = true;
        two.isOn = false;
        EngineHost.Click("panel/tabs/two");
        Assert.True(one.isOn && two.isOn);
        // lone belongs to no group; the frame lets it start before it is clicked on.
        HToggle lone = Make("panel/lone", typeof(HToggle)).GetComponent<HToggle>();
        EngineHost.Frame();
        EngineHost.Click("panel/lone");
        Assert.True(lone.isOn);

        HScrollRect scroll = GameObject.Find("panel/scroll").GetComponent<HScrollRect>();
        Assert.Same(GameObject.Find("panel/scroll/ContentText").transform, scroll.content);
        Assert.Same(GameObject.Find("panel/scroll/Scrollbar").GetComponent<Scrollbar>(), scroll.verticalScrollbar);

        // The child count is read only after a frame has run.
        view.RemoveAllChild(GameObject.Find("panel/tabs"));
        EngineHost.Frame();
        Assert.Equal(0, GameObject.Find("panel/tabs").transform.childCount);
    }

    [Fact]
    public void TreeMenu_BuildsChildNodes_OpensOnClick_AndKeepsOneSelection()
    {
        FrameworkNetTests.Scene();
        GameObject root = Make("tree/childList");
        // Make returns the deepest object, childList, so the tree root is fetched again by name.
        root = GameObject.Find("tree");
        HTreeMain main = root.AddComponent<HTreeMain>();
        main.data = new HTreeData("root", 20, 200, 0);
        // The node holds bg, choose, name and childList children; the tree builds its child nodes
        // under childList.
        GameObject node = Make("tree/childList/rules", typeof(LayoutElement));
        Make("tree/childList/rules/bg", typeof(Image));
        Make("tree/childList/rules/choose", typeof(Image));
        Make("tree/childList/rules/name", typeof(Text));
        Make("tree/childList/rules/childList");
        // itemList hands HTreeMain its top-level node objects.
        main.itemList = new List<GameObject> { node };
        var picked = new List<string>();
        HTreeData data = new HTreeData("rules", 20, 200, 40) { childList = new List<HTreeData>() };
        foreach (string name in new[] { "basic", "scoring" })
            data.childList.Add(new HTreeData(name, 18, 200, 30) { ClickCallBack = d => picked.Add(d.name) });
        data.ClickCallBack = d => picked.Add(d.name);
        node.AddComponent<HTree>().data = data;
        // After this frame each childList entry has a hidden node object, named after it and
        // showing its name as text.
        EngineHost.Frame();

        GameObject scoring = node.transform.Find("childList/scoring").gameObject;
        Assert.Equal("scoring", scoring.transform.Find("name").GetComponent<Text>().text);
        Assert.False(scoring.activeSelf);

        // Clicking the node shows its children and sets main.nowItemHeight to 100.
        EngineHost.Click(node);
        Assert.True(scoring.activeSelf);
        Assert.Equal(100, main.nowItemHeight);
        // Its callback runs after the parent's, the selection moves from the parent to this child,
        // and its index is 1, its place in childList.
        EngineHost.Click(scoring);
        Assert.Equal(new[] { "rules", "scoring" }, picked);
        Assert.False(data.isChoose);
        Assert.True(data.childList[1].isChoose);
        Assert.Equal(1, data.childList[1].index);
    }

    [Fact]
    public void Pointer_Listeners_ClickCooldown_Drag_Mask_AndRaycastClick()
    {
        FrameworkNetTests.Scene();
        var log = new List<string>();
        GameObject btn = Make("ui/btn", typeof(EmptyGraphic));
        // With a 0.5 s cooldown, a second click inside it still logs down and up but not click.
        EventTriggerListener listener = EventTriggerListener.Get(btn, "", 0.5f);
        listener.onClick = go => log.Add("click");
        listener.onDown = go => log.Add("down");
        listener.onUp = go => log.Add("up");
        EngineHost.Click(btn);
        EngineHost.Click(btn); // within the cooldown: swallowed
        EngineHost.Wait(0.6f);
        EngineHost.Click(btn);
        // That gives eight entries: three for the first click, two for the swallowed one and three
        // after the 0.6 s wait.
        Assert.Equal(new[] { "down", "up", "click", "down", "up", "down", "up", "click" }, log);

        log.Clear();
        EventDragListener drag = EventDragListener.Get(Make("ui/card"));
        drag.onBeginDrag = e => log.Add("begin");
        drag.onDrag = e => log.Add("drag");
        // Logs the end position's y, which must be 120 once the drag is over.
        drag.onEndDrag = e => log.Add("end " + e.position.y);
        EngineHost.Drag(GameObject.Find("ui/card"), 0, 120);
        Assert.Equal("begin", log.First());
        Assert.Contains("drag", log);
        Assert.Equal("end 120", log.Last());

        log.Clear();
        // Both registrations on one object fire in order, and the second gets its data object 3.
        UGUIButtonEvent.OnClick(Make("ui/plain"), () => log.Add("plain"));
        UGUIButtonEvent.OnClick(GameObject.Find("ui/plain"), o => log.Add("data " + o), (object)3);
        EngineHost.Click("ui/plain");
        Assert.Equal(new[] { "plain", "data 3" }, log);

        HMask mask = Make("ui/dialog").AddComponent<HMask>();
        // The dim becomes the dialog's first child, an image with alpha 180 out of 255.
        GameObject dim = mask.GetMaskOb();
        Assert.Same(dim.transform, GameObject.Find("ui/dialog").transform.GetChild(0));
        Assert.Equal(180, ((Color32)dim.GetComponent<Image>().color).a);
        int closes = 0;
        mask.RunClick = go => closes++;
        EngineHost.Click(dim);
        mask.SetClickFlag(true);
        EngineHost.Click(dim);
        // Over the two clicks, one before and one after SetClickFlag(true), RunClick runs once.
        Assert.Equal(1, closes);
        mask.setShowMask(false);
        Assert.False(dim.activeSelf);

        // A TDClick instance is created before its static Click and RemoveClick are used.
        new GameObject("TDClick").AddComponent<TDClick>();
        int tableClicks = 0;
        GameObject table = Make("Zhuo");
        TDClick.Click(table, () => tableClicks++);
        EngineHost.Click(table);
        // After RemoveClick the table's clicks are no longer counted.
        TDClick.RemoveClick(table);
        EngineHost.Click(table);
        Assert.Equal(1, tableClicks);
    }

    [Fact]
    public void GreyOut_AndMaterialsByTextureKind()
    {
        FrameworkNetTests.Scene();
        Image png = Picture("btn/icon", "icon_png");
        Image etc = Picture("btn/back", "back_etc");
        Text label = Make("btn/Text", typeof(Text)).GetComponent<Text>();
        label.color = new Color(0.9f, 0.3f, 0f);
        Shadow outline = label.gameObject.AddComponent<Outline>();
        outline.effectColor = new Color(0.3f, 0.6f, 0.9f);

        GamePool.SetGrayMaterial(etc); // each kind of material is kept apart for one texture
        // Grey gives the png image MyShaderGray and the etc image MyHalfShaderGray. Text and
        // outline become the mean of their channels: (0.9+0.3+0)/3 = 0.4 and (0.3+0.6+0.9)/3 =
        // 0.6.
        UIGray.SetGrayState(GameObject.Find("btn"), true);
        Assert.Equal("MyShaderGray(Clone)", png.material.name);
        Assert.Equal("MyHalfShaderGray(Clone)", etc.material.name);
        Grey(0.4f, label.color);
        Grey(0.6f, outline.effectColor);

        // Turning grey off restores both colours exactly, clears png's material and gives the etc
        // image HALF.
        UIGray.SetGrayState(GameObject.Find("btn"), false);
        Assert.Null(png.material);
        Assert.Equal("HALF(Clone)", etc.material.name);
        Assert.Equal(new Color(0.9f, 0.3f, 0f), label.color);
        Assert.Equal(new Color(0.3f, 0.6f, 0.9f), outline.effectColor);

        // Sets a ChangeImgColor material tinted with that colour; a later call retints it, and an
        // etc image gets the Half variant.
        GamePool.SetChangeImgColor(png, new Color32(255, 0, 0, 255));
        Assert.Equal("ChangeImgColor(Clone)", png.material.name);
        Assert.Equal(Color.red, png.material.color);
        GamePool.SetChangeImgColor(png, new Color32(0, 0, 255, 255));
        Assert.Equal(new Color(0, 0, 1), png.material.color);
        GamePool.SetChangeImgColor(etc, new Color32(0, 0, 255, 255));
        Assert.Equal("ChangeImgColorHalf(Clone)", etc.material.name);

        Texture2D alpha = new Texture2D { name = "tiles_alpha" };
        // One material is kept per texture, with the texture under _AlphaTex; the same object
        // comes back until DestroyMaterial drops it.
        Material etcMat = GamePool.GetETCMaterial(alpha);
        Assert.Same(etcMat, GamePool.GetETCMaterial(alpha));
        Assert.Same(alpha, etcMat.GetTexture("_AlphaTex"));
        Assert.Equal("ColorUIETC(Clone)", GamePool.GetColorETCMaterial(alpha).name);
        Assert.Equal("UIETC(Clone)", GamePool.GetETCMaterial(etc.sprite.texture).name);
        GamePool.DestroyMaterial(alpha);
        Assert.NotSame(etcMat, GamePool.GetETCMaterial(alpha));
        // A png texture gets the default sprite shader and no half material.
        Assert.Equal("Sprites-Default", GamePool.GetBaShader(png.sprite.texture).name);
        Assert.Null(GamePool.GetHalfMaterial(png.sprite));

        MeshRenderer table = Make("Zhuo", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        Shader pink = table.material.shader;
        // The renderer ends up with a different shader object of the same name.
        FixSharder.FixSharders();
        Assert.NotSame(pink, table.material.shader);
        Assert.Equal(pink.name, table.material.shader.name);
    }

    [Fact]
    public void GameComponentsPlacedByScenes_DoTheirJobs()
    {
        Game.Start();
        GameObject coins = new GameObject("coins");
        // CoinNum is added by type name. SetCoinNum(-120) builds one Image child per glyph:
        // sub_num_10 for the sign, then 1, 2 and 0.
        Component coinNum = coins.AddComponent(Player.Logic("CoinNum"));
        Player.Logic("CoinNum").GetMethod("SetCoinNum").Invoke(coinNum, new object[] { -120 });
        Assert.Equal(new[] { "sub_num_10", "sub_num_1", "sub_num_2", "sub_num_0" },
            Enumerable.Range(0, coins.transform.childCount).Select(i => coins.transform.GetChild(i).GetComponent<Image>().sprite.name));

        // The model's asset is defined with the two state names the animator must end on.
        EngineHost.DefineAsset("Model/lobby/player", "idle02", "idle03");
        GameObject model = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Model/lobby/player"));
        model.AddComponent(Player.Logic("LobbyPlayerAnim"));
        EngineHost.Frame();
        model.SendMessage("OnPlayerIdleAnimEvent", null); // the idle clip's animation event
        AnimatorStateInfo state = model.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        // Either idle state passes, as the test does not fix which one is chosen.
        Assert.True(state.IsName("idle02") || state.IsName("idle03"));
    }
}
