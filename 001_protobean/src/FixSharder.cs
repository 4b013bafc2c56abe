/*
 * Reassigns every active renderer's shaders to whatever Shader.Find returns for the same shader
 * name.
 */
using UnityEngine;

public class FixSharder {

    public static  void FixSharders()
    {
        Renderer[] items = UnityEngine.Object.FindObjectsOfType<Renderer>();
        for (int i = 0; i < items.Length; ++i)
        {
            ApplyShader(items[i]);
        }
    }

    private static void ApplyShader(Renderer item)
    {
        Material[] mats = item.sharedMaterials;
        // With one material, item.material makes a per-renderer copy before its shader is
        // replaced; with several, the shared materials themselves are changed, which affects every
        // renderer using them.
        if (mats.Length == 1)
        {
            item.material.shader = Shader.Find(item.material.shader.name);
        }
        else
        {
            string[] shadersName = new string[mats.Length];
            for (int i = 0; i < mats.Length; ++i)
            {
                shadersName[i] = mats[i].shader.name;
            }

            for (int i = 0; i < mats.Length; ++i)
            {
                mats[i].shader = Shader.Find(shadersName[i]);
            }
        }
    }

}
