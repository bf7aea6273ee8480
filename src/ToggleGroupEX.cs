using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the enabled toggles of a group and ignores repeat registration; notifyToggle sets every
/// other member to false, which raises each one's value event even if it was already off.
/// </summary>
public class ToggleGroupEX : MonoBehaviour {
    private List<ToggleEX> _toggleExes = new List<ToggleEX>();

    public  void registerToggle(ToggleEX toggleEx)
    {
        if (_toggleExes.Contains(toggleEx))
            return;
        _toggleExes.Add(toggleEx);
    }

    public void unRegisterToggle(ToggleEX toggleEx)
    {
        if (!_toggleExes.Contains(toggleEx))
            return;
        _toggleExes.Remove(toggleEx);
    }

    public void notifyToggle(ToggleEX toggleEx)
    {
        foreach(ToggleEX other in _toggleExes)
        {
            if (other != toggleEx)
                other.IsOn = false;
        }
    }
}
