/*
 * Hides its GameObject once the set time has passed, then removes only this timer component.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 买马自动消失面板
/// </summary>
public class MaiMaPanel : MonoBehaviour
{
    private void Start()
    {

    }

    /// <summary>
    /// second starts above the default limit of 5, so without StartTimer the object hides on its
    /// first Update.
    /// </summary>
    private float second = 30;
    private float secondTimeLine = 5;

    private void Update()
    {
        second += Time.deltaTime;
        if (second > secondTimeLine)
        {
            gameObject.SetActive(false);
            second = 0;
			Destroy(this);
        }
    }

    public void StartTimer(int sec)
    {
        secondTimeLine = sec;
        second = 0;
    }
}
