/*
 * A Graphic that draws nothing but still catches clicks.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 空图片，唯一作用为接收点击，用于点击空白区域实现关闭界面等等的操作
/// </summary>
public class EmptyGraphic : Graphic
{
	protected override void OnPopulateMesh(VertexHelper vh)
	{
		vh.Clear();
	}
}
