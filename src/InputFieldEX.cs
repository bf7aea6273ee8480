/*
 * InputField whose LateUpdate is skipped while stopUpdate is set to true.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputFieldEX : InputField {

    protected override void LateUpdate()
    {
        if (!this.stopUpdate)
        {
            base.LateUpdate();
        }
    }
    internal bool stopUpdate;
}
