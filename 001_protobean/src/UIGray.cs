/*
 * Turns a UI hierarchy grey and back again. SetGray swaps image materials through GamePool and
 * replaces Text and Shadow colours with grey ones, saving each original colour in two
 * dictionaries. CancelGray restores the materials and the saved colours, then empties both
 * dictionaries. SetGrayState adds the component on demand, so callers need only a GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 给UI添加灰白效果的类
/// 挂载在要添加这个效果的gameObject身上
/// </summary>
public class UIGray : MonoBehaviour
{
    /// <summary>
    /// 阴影集合
    /// </summary>
    Dictionary<Shadow, Color> shadowContainer = new Dictionary<Shadow, Color>();

    /// <summary>
    /// 文字集合
    /// </summary>
    Dictionary<Text, Color> txtContainer = new Dictionary<Text, Color>();

    /// <summary>
    /// 设置灰白状态
    /// true为变灰色,false为变正常
    /// </summary>
    /// <param name="go"></param>
    /// <param name="isGray"></param>
    /// <param name="includeChildren">UIGray脚本是否包含在children中</param>
    public static void SetGrayState(GameObject go, bool isGray, bool includeChildren = true)
    {
        // Reuses an existing UIGray so that colours saved by an earlier SetGray are still there
        // for CancelGray.
        UIGray uiGray = go.GetComponent<UIGray>();
        if (uiGray == null)
            uiGray = go.AddComponent<UIGray>();

        if (isGray)
            uiGray.SetGray(includeChildren);
        else
            uiGray.CancelGray();
    }

    /// <summary>
    /// 设置灰白效果
    /// </summary>
    /// <param name="includeChildren"></param>
    public void SetGray(bool includeChildren = true)
    {
        // With includeChildren, the true argument makes inactive children count as well. Without
        // it, only components on this GameObject are changed.
        Image[] images = includeChildren ? GetComponentsInChildren<Image>(true) : GetComponents<Image>();
        foreach (Image image in images)
        {
            GamePool.SetHalfGrayMaterial(image);
        }

        Text[] ts = includeChildren ? GetComponentsInChildren<Text>(true) : GetComponents<Text>();
        foreach (Text text in ts)
        {
            // Only the first greying saves a colour, so calling SetGray twice does not replace the
            // stored original with its grey version.
            if (!txtContainer.ContainsKey(text))
            {
                txtContainer.Add(text, text.color);
                text.color = GetGrayColor(text.color);
            }

            Shadow[] shadows = text.GetComponents<Shadow>();
            if (shadows != null)
            {
                foreach (Shadow shadow in shadows)
                {
                    if (!shadowContainer.ContainsKey(shadow))
                    {
                        shadowContainer.Add(shadow, shadow.effectColor);
                        shadow.effectColor = GetGrayColor(shadow.effectColor);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 取消灰白效果
    /// </summary>
    public void CancelGray()
    {
        // Always walks this object and all children, inactive ones included, whatever
        // includeChildren was passed to SetGray.
        Image[] images = GetComponentsInChildren<Image>(true);
        foreach (Image image in images)
        {
            GamePool.SetHalfMaterial(image);
            // SetHalfMaterial restores only "etc" textures; a "png" one, greyed with the grey
            // material, gets the default back.
            if (image.sprite != null && image.sprite.texture != null
                && image.sprite.texture.name.IndexOf("etc") == -1
                && image.sprite.texture.name.IndexOf("png") != -1)
            {
                image.material = null;
            }
        }

        if (txtContainer != null && txtContainer.Count > 0)
        {
            foreach (var key in txtContainer)
            {
                // Unity's null check also reports a destroyed Text as null, so entries whose
                // object was destroyed while grey are skipped.
                if (key.Key != null)
                {
                    key.Key.color = key.Value;
                }
            }
            txtContainer.Clear();
        }

        if (shadowContainer != null && shadowContainer.Count > 0)
        {
            foreach (var key in shadowContainer)
            {
                if (key.Key != null)
                {
                    key.Key.effectColor = key.Value;
                }
            }

            shadowContainer.Clear();
        }
    }

    private Color GetGrayColor(Color c)
    {
        // Plain mean of the three channels, with alpha kept: (1, 0.5, 0, 0.8) becomes (0.5, 0.5,
        // 0.5, 0.8).
        float average = (c.r + c.g + c.b) / 3f;

        return new Color(average, average, average, c.a);
    }
}
