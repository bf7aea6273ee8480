/*
 * Switches the scene between a day and a night skybox for the light rig selected in
 * ControllerManager.Instance.lights.currentLight, keeping that rig's lights, this button's icons
 * and registered scene items in step. The lasting day/night flag lives on the rig's ItemLight
 * component. Each entry point reads that flag, collects the rig's child Light components and
 * applies a mode; the toggles also write the flipped flag back. Objects passed to ItemDragAdd are
 * kept in CurrentObjects, and their SkyBoxItem children are sorted into day and night lists, which
 * SkyBoxActive shows or hides. ClearSkyBox empties all three lists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MVCS;
using System;

public class SkyBoxManager : MonoBehaviour
{
    /// <summary>
    /// Working copy of the rig's flag, taken at the start of each call; the rig's ItemLight holds
    /// the value that persists.
    /// </summary>
    private bool isSun = true;
    public Light MainLight;
    public Light ViceLight;
    public Light FillLight;
    /// <summary>
    /// Child lights of the current rig in GetComponentsInChildren order: index 0 becomes MainLight,
    /// 1 becomes ViceLight and 2, when present, becomes FillLight.
    /// </summary>
    private Light[] lights;
    private Material SunSkyBox;
    private Material NightBox;

    public GameObject CurrentLight;

    public List<GameObject> CurrentObjects;

    /// <summary>
    /// Filled by ItemDragAdd or ForeachObjectPool and emptied only by ClearSkyBox.
    /// </summary>
    public List<SkyBoxItem> skyBoxItemsDay;
    public List<SkyBoxItem> skyBoxItemsNight;
    // Use this for initialization
    void Start()
    {
        // If an asset is missing or is not a Material, the `as` cast leaves the field null.
        SunSkyBox = Resources.Load("SkyBox/SKY_TK_03_qingtian03") as Material;
        NightBox = Resources.Load("SkyBox/SKY_TK_06_wanshang") as Material;

        SunSkyBoxChange();
        // The button is wired to the parameterless toggle, and then this object is deactivated
        // until other code activates it.
        transform.GetComponent<Button>().onClick.AddListener(ChangeButton);
        transform.gameObject.SetActive(false);
    }

    void ChangeSkybox(Material newSkybox)
    {
        RenderSettings.skybox = newSkybox;
    }

    public void SunSkyBoxChange()
    {
        ChangeSkybox(SunSkyBox);
    }

    public void NightSkyBoxChange()
    {
        ChangeSkybox(NightBox);
    }

    public void ChangeButton()
    {
        if (ControllerManager.Instance.lights.currentLight == null)
        {
            return;
        }
        isSun = ControllerManager.Instance.lights.currentLight.GetComponent<ItemLight>().isSun;
        CurrentLight = ControllerManager.Instance.lights.currentLight;
        // Only rigs with exactly two or three lights are handled; any other count returns before
        // the skybox changes, but after isSun, CurrentLight and lights have been overwritten.
        lights = CurrentLight.GetComponentsInChildren<Light>();
        if (lights.Length != 2 && lights.Length != 3)
        {
            return;
        }
        MainLight = lights[0];
        ViceLight = lights[1];
        // With only two lights, FillLight keeps its earlier value, whether it was set in the
        // inspector or by a previous call.
        if (lights.Length == 3)
        {
            FillLight = lights[2];
        }
        // Going from day to night divides both intensities by 4, and the reverse multiplies them
        // by 4, so a round trip restores them: 2.0 becomes 0.5 and then 2.0 again.
        if (isSun)
        {
            NightSkyBoxChange();
            // This may first build the day and night lists from CurrentObjects; the
            // SkyBoxActive(false) call that follows leaves only the night items visible.
            ForeachObjectPool(!isSun);
            SkyBoxActive(false);
            lights[0].intensity = lights[0].intensity / 4;
            lights[1].intensity = lights[1].intensity / 4;
            if (FillLight)
            {
                FillLight.gameObject.SetActive(false);
            }
            // In night mode the button's own Image is hidden and its child Sun Image is shown; day
            // mode reverses both.
            transform.GetComponent<Image>().enabled = false;
            transform.Find("Sun").GetComponent<Image>().enabled = true;
            // Writing the flipped flag back to the rig makes the next click switch the other way.
            ControllerManager.Instance.lights.currentLight.GetComponent<ItemLight>().isSun = false;
        }
        else
        {
            SunSkyBoxChange();
            ForeachObjectPool(!isSun);
            SkyBoxActive(true);
            lights[0].intensity = lights[0].intensity * 4;
            lights[1].intensity = lights[1].intensity * 4;
            if (FillLight)
            {
                FillLight.gameObject.SetActive(true);
            }
            transform.GetComponent<Image>().enabled = true;
            transform.Find("Sun").GetComponent<Image>().enabled = false;
            ControllerManager.Instance.lights.currentLight.GetComponent<ItemLight>().isSun = true;
        }
    }

    /// <summary>
    /// ChangeSun gives the target mode, with true meaning day. A switch happens only when the rig
    /// is in the other mode: a day rig with true returns, and a night rig with false does nothing.
    /// </summary>
    public void ChangeButton(bool ChangeSun)
    {
        if (ControllerManager.Instance.lights.currentLight == null)
        {
            return;
        }
        isSun = ControllerManager.Instance.lights.currentLight.GetComponent<ItemLight>().isSun;
        CurrentLight = ControllerManager.Instance.lights.currentLight;
        lights = CurrentLight.GetComponentsInChildren<Light>();
        if (lights.Length != 2 && lights.Length != 3)
        {
            return;
        }
        MainLight = lights[0];
        ViceLight = lights[1];
        if (lights.Length == 3)
        {
            FillLight = lights[2];
        }
        if (isSun)
        {
            if (ChangeSun)
            {
                return;
            }
            NightSkyBoxChange();
            ForeachObjectPool(!isSun);
            SkyBoxActive(false);
            lights[0].intensity = lights[0].intensity / 4;
            lights[1].intensity = lights[1].intensity / 4;
            //关闭辅助光
            if (FillLight)
            {
                FillLight.gameObject.SetActive(false);
            }
            transform.GetComponent<Image>().enabled = false;
            transform.Find("Sun").GetComponent<Image>().enabled = true;
            ControllerManager.Instance.lights.currentLight.GetComponent<ItemLight>().isSun = false;
        }
        else if (!isSun && ChangeSun)
        {
            SunSkyBoxChange();
            ForeachObjectPool(!isSun);
            SkyBoxActive(true);
            lights[0].intensity = lights[0].intensity * 4;
            lights[1].intensity = lights[1].intensity * 4;
            if (FillLight)
            {
                FillLight.gameObject.SetActive(true);
            }
            transform.GetComponent<Image>().enabled = true;
            transform.Find("Sun").GetComponent<Image>().enabled = false;
            ControllerManager.Instance.lights.currentLight.GetComponent<ItemLight>().isSun = true;
        }
    }

    /// <summary>
    /// 初始化天空对象
    /// </summary>
    public void ResetSkyBox()
    {
        if (ControllerManager.Instance.lights.currentLight == null)
        {
            return;
        }
        isSun = ControllerManager.Instance.lights.currentLight.GetComponent<ItemLight>().isSun;
        CurrentLight = ControllerManager.Instance.lights.currentLight;
        lights = CurrentLight.GetComponentsInChildren<Light>();
        if (lights.Length != 2 && lights.Length != 3)
        {
            return;
        }
        MainLight = lights[0];
        ViceLight = lights[1];
        if (lights.Length == 3)
        {
            FillLight = lights[2];
        }
        if (!isSun)
        {
            NightSkyBoxChange();
            //关闭辅助光
            if (FillLight)
            {
                FillLight.gameObject.SetActive(false);
            }
            transform.GetComponent<Image>().enabled = false;
            transform.Find("Sun").GetComponent<Image>().enabled = true;
        }
        else
        {
            SunSkyBoxChange();
            if (FillLight)
            {
                FillLight.gameObject.SetActive(true);
            }
            transform.GetComponent<Image>().enabled = true;
            transform.Find("Sun").GetComponent<Image>().enabled = false;
        }
    }

    public void LoadSkyBox()
    {
        if (ControllerManager.Instance.lights.currentLight == null)
        {
            return;
        }
        isSun = ControllerManager.Instance.lights.currentLight.GetComponent<ItemLight>().isSun;
        CurrentLight = ControllerManager.Instance.lights.currentLight;
        lights = CurrentLight.GetComponentsInChildren<Light>();
        if (lights.Length != 2 && lights.Length != 3)
        {
            return;
        }
        MainLight = lights[0];
        ViceLight = lights[1];
        if (lights.Length == 3)
        {
            FillLight = lights[2];
        }
        // The stored MainInt and ViceInt are applied unscaled in both modes, before the same steps
        // ResetSkyBox takes.
        MainLight.intensity = CurrentLight.GetComponent<ItemLight>().MainInt;
        ViceLight.intensity = CurrentLight.GetComponent<ItemLight>().ViceInt;
        if (!isSun)
        {
            NightSkyBoxChange();
            //关闭辅助光
            if (FillLight)
            {
                FillLight.gameObject.SetActive(false);
            }
            transform.GetComponent<Image>().enabled = false;
            transform.Find("Sun").GetComponent<Image>().enabled = true;
        }
        else
        {
            SunSkyBoxChange();
            if (FillLight)
            {
                FillLight.gameObject.SetActive(true);
            }
            transform.GetComponent<Image>().enabled = true;
            transform.Find("Sun").GetComponent<Image>().enabled = false;
        }
    }

    /// <summary>
    /// 天空对象
    /// </summary>
    /// <param name="isSun"></param>
    public void ForeachObjectPool(bool isSun)
    {
        // Lists are built only when objects are registered and both lists are empty.
        // GetComponentsInChildren skips inactive children, so items that are already hidden are
        // not collected.
        if (CurrentObjects.Count <= 0)
        {
            return;
        }
        if (skyBoxItemsDay.Count > 0 || skyBoxItemsNight.Count > 0)
        {
            return;
        }
        foreach (var o in CurrentObjects)
        {
            SkyBoxItem[] skyBoxItems = o.GetComponentsInChildren<SkyBoxItem>();
            foreach (SkyBoxItem skyBoxItem in skyBoxItems)
            {
                var v = skyBoxItem;
                // Unity overloads this test, so destroyed components are skipped.
                if (!v)
                {
                    continue;
                }
                if (v.isSun)
                {
                    skyBoxItemsDay.Add(v);
                }
                else
                {
                    skyBoxItemsNight.Add(v);
                }
            }
        }
        // Visibility follows the rig's current flag, which the toggles have not yet flipped at
        // this point.
        if (ControllerManager.Instance.lights.currentLight)
        {
            var itemLight =
                ControllerManager.Instance.lights.currentLight.GetComponent<ItemLight>();
            SkyBoxActive(itemLight.isSun);
        }
    }

    /// <summary>
    /// 是否显示天空内容
    /// </summary>
    /// <param name="isSun"></param>
    public void SkyBoxActive(bool isSun)
    {
        // Day items are active when isSun is true and night items when it is false; the Count
        // checks only skip empty lists.
        if (skyBoxItemsDay.Count > 0)
        {
            foreach (var skyBoxItem in skyBoxItemsDay)
            {
                skyBoxItem.gameObject.SetActive(isSun);
            }
        }

        if (skyBoxItemsNight.Count > 0)
        {
            foreach (var skyBoxItem in skyBoxItemsNight)
            {
                skyBoxItem.gameObject.SetActive(!isSun);
            }
        }
    }

    /// <summary>
    /// 关闭天空内容
    /// </summary>
    public void ClearSkyBox()
    {
        // Reactivates whichever set the current mode hid, so every registered item ends up visible
        // before all registrations are forgotten; the objects themselves stay in the scene.
        if (ControllerManager.Instance.lights.currentLight)
        {
            if (ControllerManager.Instance.lights.currentLight.GetComponent<ItemLight>().isSun)
            {
                foreach (var skyBoxItem in skyBoxItemsNight)
                {
                    skyBoxItem.gameObject.SetActive(true);
                }
            }

            if (!ControllerManager.Instance.lights.currentLight.GetComponent<ItemLight>().isSun)
            {
                foreach (var skyBoxItem in skyBoxItemsDay)
                {
                    skyBoxItem.gameObject.SetActive(true);
                }
            }
        }
        CurrentObjects.Clear();
        skyBoxItemsDay.Clear();
        skyBoxItemsNight.Clear();
    }


    /// <summary>
    /// 将对象拖入天空盒
    /// </summary>
    /// <param name="gameObject"></param>
    public void ItemDragAdd(GameObject gameObject)
    {
        // No duplicate check is made, so adding the same object twice lists its items twice.
        // Unlike the other entry points, this one does not check for a selected rig, so one must
        // exist.
        CurrentObjects.Add(gameObject);
        SkyBoxItem[] skyBoxItems = gameObject.GetComponentsInChildren<SkyBoxItem>();
        foreach (SkyBoxItem skyBoxItem in skyBoxItems)
        {
            var v = skyBoxItem;
            if (!v)
            {
                continue;
            }
            if (v.isSun)
            {
                skyBoxItemsDay.Add(v);
            }
            else
            {
                skyBoxItemsNight.Add(v);
            }
        }

        // Applies the current mode at once, so a newly added item shows or hides to match the rig.
        SkyBoxActive(ControllerManager.Instance.lights.currentLight.GetComponent<ItemLight>().isSun);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {

    }
}
