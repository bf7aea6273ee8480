/*
 * Saves a character step when the transform or the action status changes, but only on the frame
 * the left mouse button comes up. The JSON holds position, rotation, scale, status and clothes.
 */
using System;
using LitJson;
using MVCS;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
public class CharactorStep : BaseStepRecord
{
    CharactorController mCharactorController;
    CharacterItem mCharacterItem;
    private int actionId;
    void Start()
    {
        mCharactorController = transform.GetComponent<CharactorController>();
        mCharacterItem = transform.GetComponent<CharacterItem>();
    }
    public override void openStream()
    {
        // Any one change saves: position, rotation, scale or the action.
        IObservable<Unit> p1 = this.UpdateAsObservable().Where(_ => (transform.position - position).magnitude > 1);
        IObservable<Unit> p2 = this.UpdateAsObservable().Where(_ => transform.eulerAngles != rotation);
        IObservable<Unit> p3 = this.UpdateAsObservable().Where(_ => (transform.localScale - scale).magnitude > 0.1f);
        IObservable<Unit> p4 = this.UpdateAsObservable().Where(_ => mCharactorController).Where(_ => actionId != mCharactorController.Status);
        stream = Observable.Merge(p1, p2, p3, p4).Where(_ => condition).Subscribe(_ =>
        {
            SaveData();
            // This is updated only after SaveData, so the saved step keeps the status from before
            // the change, as the transform snapshot does, and p4 stops firing.
            actionId = mCharactorController.Status;
        }).AddTo(this);
    }
    public override JsonData getItemData()
    {
        JsonData json = new JsonData();
        json["itemName"] = gameObject.name;
        json["position"] = ToolUtils.Vec2Str(position);
        json["rotation"] = ToolUtils.Vec2Str(rotation);
        json["scale"] = ToolUtils.Vec2Str(scale);
        json["status"] = actionId;
        json["clothes"] = mCharacterItem.GetClothesJson();
        return json;
    }
}
