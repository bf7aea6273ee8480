/*
 * Records a scene object's transform changes as steps. openStream watches the transform every
 * frame and calls SaveData whenever one of three change tests passes while condition is true.
 * getItemData turns the stored position, rotation and scale into JSON.
 */
using LitJson;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

public class NormalObjStep: BaseStepRecord
{
    public NormalObjStep()
    {
       
    }

    public override void openStream()
    {
        // Any one change saves: a move over 1 unit, a rotation change or a scale change over 0.1.
        var trigger1 = this.UpdateAsObservable()
            .Where(_ => (this.transform.position - this.position).magnitude > 1f);
        var trigger2 = this.UpdateAsObservable()
            .Where(_ => this.transform.eulerAngles != this.rotation);
        var trigger3 = this.UpdateAsObservable()
            .Where(_ => (this.transform.localScale - this.scale).magnitude > 0.1f);

        // AddTo(this) ends the merged subscription when this component's GameObject is destroyed.
        stream = Observable.Merge(trigger1, trigger2, trigger3)
            .Where(_ => this.condition)
            .Subscribe(_ =>
            {
                this.SaveData();
            }).AddTo(this);
    }

    public override JsonData getItemData()
    {
        return new JsonData() {
            ["itemName"] = gameObject.name,
            ["position"] = ToolUtils.Vec2Str(position),
            ["rotation"] = ToolUtils.Vec2Str(rotation),
            ["scale"] = ToolUtils.Vec2Str(scale)
        };
    }

}
