using UnityEngine.UI;

/// <summary>
/// The scroll view BaseView.GetHScrollRect adds; it scrolls as a ScrollRect does.
/// </summary>
public class HScrollRect : ScrollRect
{
}
