/*
 * Draws an integer as a row of number sprites made children of this object, using the add_ set
 * when the value is zero or more and the sub_ set when it is negative. The set's last sprite is
 * placed first, then one image for each entry that Tools.IntToInts returns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CoinNum : MonoBehaviour
{

    //这是用在加法计算的图片
    public static string[] addNumImages = { "add_num_0", "add_num_1", "add_num_2", "add_num_3", "add_num_4", "add_num_5", "add_num_6", "add_num_7", "add_num_8", "add_num_9","add_num_10" };
    //这是用在减法计算的图片
    public static string[] subNumImages = { "sub_num_0", "sub_num_1", "sub_num_2", "sub_num_3", "sub_num_4", "sub_num_5", "sub_num_6", "sub_num_7", "sub_num_8", "sub_num_9","sub_num_10" };
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Pressing A shows a fixed sample value.
        if (Input.GetKeyDown(KeyCode.A))
        {
            SetCoinNum(123654);
        }
    }

    /// <summary>
    /// 设置数字
    /// </summary>
    /// <param name="num"></param>
    public void SetCoinNum(int num)
    {
        List<int> numList = Tools.IntToInts(num);//数字拆分
		RectTransform rect = this.GetComponent<RectTransform>();
		string[] nums = addNumImages;
		if(num<0)
		{
			nums = subNumImages;
		}
        
       
        // Each image moves width on by its own xMax both before and after it is placed, so with a
        // centred pivot its centre lands half its width past the previous edge.
        float width = rect.rect.xMax;
		GameObject go = new GameObject("Image_Coin");
		go.AddComponent<Image>().sprite = Resources.Load("Textures/Room/"+ nums[ nums.Length-1 ], typeof(Sprite)) as Sprite;
		go.GetComponent<Image>().SetNativeSize();
		go.transform.parent= transform;
		go.GetComponent<RectTransform>().localScale = Vector3.one;
		width += go.GetComponent<RectTransform>().rect.xMax;
		go.GetComponent<RectTransform>().anchoredPosition = new Vector2 (0+width, -4.5f);
		width += go.GetComponent<RectTransform>().rect.xMax;

        for (int i = 0; i < numList.Count; i++)
        {
            GameObject _go = new GameObject("Image_Coin");

			// Each entry indexes the set directly, so 3 loads add_num_3 or sub_num_3.
			_go.AddComponent<Image>().sprite = Resources.Load("Textures/Room/" + nums[  numList[i] ], typeof(Sprite)) as Sprite;
			_go.GetComponent<Image>().SetNativeSize();

			_go.transform.parent= transform;
			_go.GetComponent<RectTransform>().localScale = Vector3.one;
			width += _go.GetComponent<RectTransform>().rect.xMax;
			_go.GetComponent<RectTransform>().anchoredPosition = new Vector2 (0 + width, -4.5f);
			width += _go.GetComponent<RectTransform>().rect.xMax;
        }


    }
    
}
