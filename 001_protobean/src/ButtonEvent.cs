/*
 * Click cooldown: while isClick is false, Update counts the delay down each frame and sets isClick
 * back to true once it reaches zero.
 */
using UnityEngine;

// 按钮点击冷却
public class ButtonEvent : MonoBehaviour
{
	private float _delayClickTime = 0.5f;
	private bool _isClick = true;

	public float delayClickTime {
		set {
			_delayClickTime = value;
		}
	}

	public bool isClick {
		get {
			return _isClick;
		}
		set {
			_isClick = value;
		}
	}

	void Update () {
		if (!_isClick) {
			if (_delayClickTime <= 0f) {
				_isClick = true;
			} else {
				_isClick = false;
			}
			_delayClickTime -= Time.deltaTime;
		}
	}
}
