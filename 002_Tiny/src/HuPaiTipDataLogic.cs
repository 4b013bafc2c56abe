/*
 * A lazily created singleton that caches the sprites of one Resources atlas by name and looks up a
 * tile sprite from its number. InitMJSprites must run before GetMjSprite, which reads the
 * dictionary directly.
 */
using System.Collections.Generic;
using UnityEngine;
public class HuPaiTipDataLogic
{
    private const string MAHAJONGS_ATLAS = "Textures/Room/ui_mjs";

    //ui字典
    private Dictionary<string, Sprite> mjSprites;

    private static HuPaiTipDataLogic instance;

    private HuPaiTipDataLogic() { }

    public static HuPaiTipDataLogic ins
    {
        get
        {
            if (instance == null)
            {
                instance = new HuPaiTipDataLogic();
            }
            return instance;
        }
    }

    /// <summary>
    /// 初始化麻将精灵字典
    /// </summary>
    public void InitMJSprites()
    {
        if (mjSprites != null)
            return;
        mjSprites = new Dictionary<string, Sprite>();
        Object[] sprites = Resources.LoadAll(MAHAJONGS_ATLAS);
        // Index 0 of the loaded objects is skipped, and each later object is keyed by its name; a
        // repeated name keeps the last object.
        for (int i = 1; i < sprites.Length; ++i)
        {
            Sprite sprite = sprites[i] as Sprite;
            mjSprites[sprite.name] = sprite;
        }
    }


    /// <summary>
    /// 获取麻将自图词。
    /// </summary>
    /// <returns>麻将精灵，找不到时为null</returns>
    /// <param name="mj">Mj.</param>
    public Sprite GetMjSprite(int mj)
    {
        // The number is written as two uppercase hex digits, so 5 becomes "ui_mjs_0x05" and 26
        // becomes "ui_mjs_0x1A".
        string key = string.Format("ui_mjs_0x{0:X2}", mj);
        if (mjSprites.ContainsKey(key))
        {
            return mjSprites[key];
        }
        return null;
    }
}
