/*
 * Keeps one MasterToggle among its direct children selected, and picks and selects a default each
 * time it is enabled.
 */
using UnityEngine;

public class MasterToggleGroup : MonoBehaviour {
    public MasterToggle currentToggle;
    private void OnEnable () {
        SetCurrentToogle (GetDefaultToogle ());
    }

    /// <summary>
    /// A null toggle is ignored. Selecting the toggle that is already current unselects it and then
    /// selects it again.
    /// </summary>
    public void SetCurrentToogle (MasterToggle masterToggle) {
        if (!masterToggle) {
            return;
        }
        if (currentToggle)
        {
            currentToggle.UnSelect();
            currentToggle = null;
        }
        masterToggle.OnSelect ();

        currentToggle = masterToggle;
    }

    /// <summary>
    /// The first child flagged isOn is selected and every other child is unselected. If no child is
    /// flagged, the first active child is marked isOn and returned. Every child must carry a
    /// MasterToggle, or toggle.isOn throws on null. With no children this returns null, and
    /// SetCurrentToogle does nothing.
    /// </summary>
    private MasterToggle GetDefaultToogle () {
        if (transform.childCount <= 0) {
            return null;
        }
        MasterToggle defaultToggle = null;
        for (int i = 0; i < transform.childCount; i++) {
            MasterToggle toggle = transform.GetChild (i).GetComponent<MasterToggle> ();
            if (!defaultToggle && toggle.isOn) {
                defaultToggle = toggle;
                toggle.OnSelect ();
            } else {
                toggle.UnSelect ();
            }
        }
        if (!defaultToggle) {
            for (int i = 0; i < transform.childCount; i++) {
                if (transform.GetChild (i).gameObject.activeSelf) {
                    defaultToggle = transform.GetChild (i).GetComponent<MasterToggle> ();
                    defaultToggle.isOn = true;
                    break;
                }

            }

        }
        return defaultToggle;
    }
}
