using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// The group HToggles register with: at most one of them is on at a time.
/// </summary>
public class HToggleGroup : UIBehaviour
{
    /// <summary>
    /// Set for a tab list: clicking the tab that is already on does nothing.
    /// </summary>
    public bool isTabList = false;

    private List<HToggle> m_Toggles = new List<HToggle>();

    public void RegisterToggle(HToggle toggle)
    {
        if (!m_Toggles.Contains(toggle))
            m_Toggles.Add(toggle);
    }

    public void UnregisterToggle(HToggle toggle)
    {
        m_Toggles.Remove(toggle);
    }

    /// <summary>
    /// Turns every other toggle of the group off, silently.
    /// </summary>
    public void NotifyToggleOn(HToggle toggle)
    {
        for (int i = 0; i < m_Toggles.Count; i++)
        {
            if (m_Toggles[i] != toggle && m_Toggles[i].isOn)
                m_Toggles[i].SetUnChoose();
        }
    }

    public bool AnyTogglesOn()
    {
        return m_Toggles.Find(x => x.isOn) != null;
    }
}
