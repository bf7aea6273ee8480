/*
 * Drives a floating control window whose TransCtrl child holds three button groups, one for
 * characters, one for objects and one for background panels, of which the code normally shows one
 * at a time. Start caches each control by hierarchy path in InitStart and then wires listeners in
 * InitBtn; most handlers act on controller.allItemControl.SelectItemGo through the shared
 * ControllerManager singleton. Each frame Update keeps the window in bounds and copies the
 * selected item's particle playback time into EffectSlider, then SetBtnVisible swaps the edit
 * buttons against Merge and Sqlit according to the multi-selection. The isPause flag is shared
 * between Update and the slider drag handlers.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



/// <summary>
/// Expects a child TransCtrl with TransCtrl, TransCtrlCharacter and TransEditObj beneath it, plus
/// TwoDBrushMask/Panel1 to Panel5; when a path is missing, Find returns null and the GetComponent
/// call after it throws.
/// </summary>
public class PopupWindow : MonoBehaviour
{

    /// <summary>
    /// Roots of the three button groups. SetBtnVisible checks their activeSelf in the order
    /// character, object, background panel and updates only the first active one.
    /// </summary>
    Transform objectRootTrans;
    Transform charactorRootTrans;
    Transform bgPanelRootTrans;
    Button btnCollect;
    Button btnScale;
    Button btnRotationZ;
    Button btnRotationX;
    Button btnCharactorMerge;
    Button btnCharactorSqlit;
    Button btnObjectMerge;
    Button btnObjectSqlit;
    Button btnObjectRotationX;
    Button btnObjectRotationZ;
    Button btnObjectScale;
    GameObject editObjPanel;
   

    Button btnCollectBGPanel;
    Button btnBGPanelRotationX;
    Button btnBGPanelRotationZ;
    Button btnBGPanelEdit;
    Image imgBGPanelSize;
    Button btnBGPanelScale;
    Button btnBGPanelMerge;
    Button btnBGPanelSqlit;

    ControllerManager controller;

    private Transform transCtrl;
    /// <summary>
    /// Looks the child up again whenever the cached reference is null or destroyed, so it also
    /// works if read before Awake has run.
    /// </summary>
    public Transform TransCtrl
    {
        get
        {
            if (!transCtrl)
            {
                transCtrl = transform.Find("TransCtrl");
            }
            return transCtrl;
        }
    }
    private Button btnCustomAction;
    private Button btn_clothes;
    public Button EffectButton;
    public Transform Effect;
    public Button leftButton;
    public Button rightButton;
    public Button PauseButton;
    public Slider EffectSlider;
    private EventTrigger eventTrigger;
    /// <summary>
    /// Filled once in Awake with the direct children of TransCtrl, skipping any child named
    /// EffectButton.
    /// </summary>
    public List<GameObject> transChildList = new List<GameObject>();

    /// <summary>
    /// Runs before Start and caches transCtrl directly; if the TransCtrl child is missing, reading
    /// childCount throws.
    /// </summary>
    private void Awake()
    {
        transCtrl = transform.Find("TransCtrl");
        for (int i = 0; i < transCtrl.childCount; i++)
        {
            GameObject child = transCtrl.GetChild(i).gameObject;
            if (child.name != "EffectButton")
            {
                transChildList.Add(child);
            }   
        }
    }

    /// <summary>
    /// InitStart must run before InitBtn, because InitBtn adds listeners to the buttons InitStart
    /// caches; in the other order those fields are still null.
    /// </summary>
    void Start()
    {
        controller = Singleton<ControllerManager>.Instance;
        InitStart();
        InitBtn();
        controller.floatingWindow.StartValue();
        // i runs from 1 to 5, so Panel1 through Panel5 each get a listener that shows the same
        // two-second toast.
        for (int i = 1; i < 6; i++)
        {
            // The loop index is only used immediately to build the name; no closure captures it.
            transform.Find("TwoDBrushMask/Panel" + i).GetComponent<Button>().onClick.AddListener(() =>
            {
                controller.view.hintCanvas.ToastPanel("请先保存遮挡笔刷", 2f);
            });
        }
    }


    /// <summary>
    /// While true, Update may copy the playback time into EffectSlider. BeginDrag sets it to false
    /// and EndDrag restores it 0.1 s after the seek, so Update does not overwrite the dragged value
    /// during the drag or just after it.
    /// </summary>
    public bool isPause = true;
    // Update is called once per frame
    void Update()
    {
        // Bounds limiting and slider sync only happen while the floating window has a target and
        // TransCtrl is shown.
        if (null != controller.floatingWindow.mTrans)
        {
            if (TransCtrl.gameObject.activeSelf)
            {
                if (controller.floatingWindow.mTrans)
                {
                    controller.floatingWindow.PositionLimit();

                    // The slider follows playback only with a selected item, the Effect panel
                    // open, a ParticleSystem_Test under the item and no drag in progress.
                    if ((null != controller.allItemControl.SelectItemGo) && Effect.gameObject.activeSelf)
                    {
                        if (controller.allItemControl.SelectItemGo
                            && controller.allItemControl.SelectItemGo.GetComponentInChildren<ParticleSystem_Test>()
                            && isPause)
                        {
                            EffectSlider.value = controller.allItemControl.SelectItemGo.GetComponentInChildren<ParticleSystem_Test>().GetPlaybackTime();
                        }
                    }
                }
            }
        }
        // Runs every frame, so any visibility set on these buttons elsewhere is replaced on the
        // next frame.
        SetBtnVisible();
    }

    /// <summary>
    /// Caches every control by its hierarchy path. The Slider must already carry an EventTrigger
    /// component; otherwise eventTrigger stays null and InitBtn throws when it adds entries.
    /// </summary>
    void InitStart()
    {
        objectRootTrans = transform.Find("TransCtrl/TransCtrl");

        charactorRootTrans = transform.Find("TransCtrl/TransCtrlCharacter");

        bgPanelRootTrans = transform.Find("TransCtrl/TransEditObj");


        //自定义动作
        btnCustomAction = transform.Find("TransCtrl/TransCtrlCharacter/CustomAction").GetComponent<Button>();
         btn_clothes = transform.Find("TransCtrl/TransCtrlCharacter/Clothes").GetComponent<Button>();

        //特效
        EffectButton = transform.Find("TransCtrl/TransCtrl/EffectButton").GetComponent<Button>();
        Effect = EffectButton.transform.Find("Effect");
        leftButton = Effect.transform.Find("LeftButton").GetComponent<Button>();
         rightButton= Effect.transform.Find("RightButton").GetComponent<Button>();
        PauseButton = Effect.transform.Find("PuaseButton").GetComponent<Button>();
        EffectSlider = Effect.transform.Find("Slider").GetComponent<Slider>();

        eventTrigger = EffectSlider.GetComponent<EventTrigger>();
        //收藏
        btnCollect = transform.Find("TransCtrl/TransCtrlCharacter/Collect").GetComponent<Button>();
        //比列缩放
        btnScale = transform.Find("TransCtrl/TransCtrlCharacter/Scale").GetComponent<Button>();
        //旋转Z轴
        btnRotationZ = transform.Find("TransCtrl/TransCtrlCharacter/RotationZ").GetComponent<Button>();
        //旋转x轴
        btnRotationX = transform.Find("TransCtrl/TransCtrlCharacter/RotationX").GetComponent<Button>();

        editObjPanel = transform.Find("TransCtrl/TransEditObj").gameObject;

        btnCollectBGPanel = editObjPanel.transform.Find("Collect").GetComponent<Button>();
        btnBGPanelRotationX = editObjPanel.transform.Find("RotationX").GetComponent<Button>();
        btnBGPanelRotationZ = editObjPanel.transform.Find("RotationZ").GetComponent<Button>();
        btnBGPanelEdit = editObjPanel.transform.Find("EditPic").GetComponent<Button>();
        imgBGPanelSize = editObjPanel.transform.Find("Size").GetComponent<Image>();
        btnBGPanelScale = editObjPanel.transform.Find("Scale").GetComponent<Button>();
        btnBGPanelMerge = editObjPanel.transform.Find("Merge").GetComponent<Button>();
        btnBGPanelSqlit = editObjPanel.transform.Find("Sqlit").GetComponent<Button>();

        btnCharactorMerge = transform.Find("TransCtrl/TransCtrlCharacter/Merge").GetComponent<Button>();
        btnCharactorSqlit = transform.Find("TransCtrl/TransCtrlCharacter/Sqlit").GetComponent<Button>();
        btnObjectMerge = transform.Find("TransCtrl/TransCtrl/Merge").GetComponent<Button>();
        btnObjectSqlit = transform.Find("TransCtrl/TransCtrl/Sqlit").GetComponent<Button>();
        btnObjectRotationX = transform.Find("TransCtrl/TransCtrl/RotationX").GetComponent<Button>();
        btnObjectRotationZ = transform.Find("TransCtrl/TransCtrl/RotationZ").GetComponent<Button>();
        btnObjectScale = transform.Find("TransCtrl/TransCtrl/Scale").GetComponent<Button>();
    }

    /// <summary>
    /// Registers every listener once. Most handlers read SelectItemGo when clicked and call
    /// GetComponentInChildren on it without a null check, so they need a selected item that has the
    /// matching component.
    /// </summary>
    void InitBtn()
    {
        btnCustomAction.onClick.AddListener(() =>
        {
            // Custom actions open directly for VIP users or when isABVersions is false; in every
            // other case the click goes to the VIP upgrade prompt instead.
            if (PublicAttribute.IsDredgeVip || PublicAttribute.isABVersions == false)
            {
                CustomAction();
            }
            else
            {
                
                controller.personalCenter.DredgeUpdateVip("自定义动作");
            }
           
        });

        //衣服
        btn_clothes.onClick.AddListener(() =>
        {
            
            controller.allItemControl.SelectItemGo.GetComponentInChildren<MouseDragItem>().ToorDblclick();
        });
       

        leftButton.onClick.AddListener(() =>
        {
            controller.allItemControl.SelectItemGo.GetComponentInChildren<ParticleSystem_Test>().LeftEffect();
        });
        rightButton.onClick.AddListener(() =>
        {
            controller.allItemControl.SelectItemGo.GetComponentInChildren<ParticleSystem_Test>().RightEffect();
        });
        // After toggling, the button images follow the particle state: when paused, the child Play
        // image is shown and the button's own image hidden, and when playing the reverse. If the
        // system is neither paused nor playing, both images keep their previous state.
        PauseButton.onClick.AddListener(() =>
        {
            controller.allItemControl.SelectItemGo.GetComponentInChildren<ParticleSystem_Test>().PauseEffect();
            if (controller.allItemControl.SelectItemGo.GetComponentInChildren<ParticleSystem_Test>().m_ParticleSystem.isPaused)
            {
                PauseButton.transform.Find("Play").GetComponent<Image>().enabled = true;
                PauseButton.GetComponent<Image>().enabled = false;
            }

            if (controller.allItemControl.SelectItemGo.GetComponentInChildren<ParticleSystem_Test>().m_ParticleSystem.isPlaying)
            {
                PauseButton.transform.Find("Play").GetComponent<Image>().enabled = false;
                PauseButton.GetComponent<Image>().enabled = true;
            }

        });
        // Dragging the slider stops Update from copying the playback time into it.
        EventTrigger.Entry entryDown = new EventTrigger.Entry();
        entryDown.eventID = EventTriggerType.BeginDrag;
        entryDown.callback.AddListener((BaseEventData data) =>
        {
            isPause = false;
           
        });
        eventTrigger.triggers.Add(entryDown);

        // On release, the effect seeks to the slider value, for example SliderEffect(1.5f) after
        // dragging to 1.5, and Update resumes syncing 0.1 s later through ToolsCommon.DelayedTime.
        EventTrigger.Entry entryUp = new EventTrigger.Entry();
        entryUp.eventID = EventTriggerType.EndDrag;
        entryUp.callback.AddListener((BaseEventData date) =>
        {
            controller.allItemControl.SelectItemGo.GetComponentInChildren<ParticleSystem_Test>().SliderEffect(EffectSlider.value);
            ToolsCommon.DelayedTime(0.1f, () =>
            {
                isPause = true;
            });
          
        });
        eventTrigger.triggers.Add(entryUp);

        //特效按钮点击
        EffectButton.onClick.AddListener(() =>
        {
            Effect.gameObject.SetActive(true);
        });



        //锁
        if (!PublicAttribute.IsDredgeVip)
        {
            PublicAttribute.uiLockList.Add(btnCollect.gameObject);
            if (!PublicAttribute.isUILock)
            {
                btnCollect.transform.Find("UILock").gameObject.SetActive(true);

            }
            else
            {
                btnCollect.transform.Find("UILock").gameObject.SetActive(false);
                
            }
            // Clears the overlay's runtime listeners first, so the handler added below is the only
            // one added from code.
            btnCollect.transform.Find("UILock").GetComponent<Button>().onClick.RemoveAllListeners();

            btnCollect.transform.Find("UILock").GetComponent<Button>().onClick.AddListener(() =>
            {
                Debug.Log("UILock收藏");
                if (!PublicAttribute.isVipLock)
                {
                    controller.controllerCommon.VipCheck("收藏");

                }
                else
                {
                    controller.tool.ShowUserInfoPanel();
                }
            });
          

        }
        else
        {
            btnCollect.transform.Find("UILock").gameObject.SetActive(false);
        }

        



        // Both collect buttons do nothing without a selection. The character group passes
        // CollectType.People and the background panel group passes CollectType.BGPanel.
        btnCollect.onClick.AddListener(() =>
        {
            if (controller.allItemControl.SelectItemGo)
            {
                Singleton<ControllerManager>.Instance.view.collectOptiontView.Show(CollectType.People, CollectOptionType.Add);
            }
        });

        btnCollectBGPanel.onClick.AddListener(() =>
        {
            if (controller.allItemControl.SelectItemGo)
            {
                Singleton<ControllerManager>.Instance.view.collectOptiontView.Show(CollectType.BGPanel, CollectOptionType.Add);
            }
        });

        //编辑图片
        btnBGPanelEdit.onClick.AddListener(() =>
        {
            // DrawMgr is searched with includeInactive true, so it is found even while its view is
            // hidden.
            if (controller.allItemControl.SelectItemGo)
            {
                controller.view.GetComponentInChildren<DrawMgr>(true).ShowView();
            }
        });


        // The Merge and Sqlit buttons of all three groups call the same BindingSelectItem and
        // UnBindingSelectItem; the group only decides which pair is visible.
        btnCharactorMerge.onClick.AddListener(() =>
        {
            controller.rightClickCommon.BindingSelectItem();
        });
        btnCharactorSqlit.onClick.AddListener(() =>
        {
            controller.rightClickCommon.UnBindingSelectItem();
        });



        btnObjectMerge.onClick.AddListener(() =>
        {
            controller.rightClickCommon.BindingSelectItem();
        });
        btnObjectSqlit.onClick.AddListener(() =>
        {
            controller.rightClickCommon.UnBindingSelectItem();
        });


        btnBGPanelMerge.onClick.AddListener(() =>
        {
            controller.rightClickCommon.BindingSelectItem();
        });
        btnBGPanelSqlit.onClick.AddListener(() =>
        {
            controller.rightClickCommon.UnBindingSelectItem();
        });
    }

    /// <summary>
    /// 自定义
    /// </summary>
    public void CustomAction()
    {
        Debug.Log("打开自定义");
        controller.userBehavior.PlayerFunction("自定义动作", null, "-");
        controller.view.customActionsPanel.gameObject.SetActive(true);
        controller.view.customActionsPanel.TouchCtrl.gameObject.SetActive(true);
        controller.view.customActionsPanel.transform.Find("TouchImage").gameObject.SetActive(false);

        // Reset before the ViceMan check further down, so a flag left by an earlier selection does
        // not carry over.
        PublicAttribute.IsVice = false;

        //购买会员
        if (PublicAttribute.isABVersions == false && !PublicAttribute.IsDredgeVip)
        {
            PublicAttribute.uiLockList.Add(controller.view.customActionsPanel.gameObject);
            if (!PublicAttribute.isUILock)
            {
                controller.view.customActionsPanel.gameObject.transform.Find("UILock").gameObject.SetActive(true);
            }
            else
            {
                controller.view.customActionsPanel.gameObject.transform.Find("UILock").gameObject.SetActive(false);
            }
            controller.view.customActionsPanel.gameObject.transform.Find("UILock").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (!PublicAttribute.isVipLock)
                {
                    controller.controllerCommon.VipCheck("自定动作");

                }
                else
                {
                    controller.tool.ShowUserInfoPanel();
                }
            });
        }
        else
        {
            controller.view.customActionsPanel.gameObject.transform.Find("UILock").gameObject.SetActive(false);
        }

            // Only a selection with WonmanClothes whose menType is ViceMan sets IsVice and shows
            // TouchImage; every other selection leaves TouchImage hidden.
            if (controller.allItemControl.SelectItemGo.GetComponent<WonmanClothes>() && controller.allItemControl.SelectItemGo.GetComponent<WonmanClothes>().menType == MenType.ViceMan)
        {
            PublicAttribute.IsVice = true;
            controller.view.customActionsPanel.transform.Find("TouchImage").gameObject.SetActive(true);
        }
        controller.controllerCommon.EnterCustomModel();
        controller.allItemControl.ItemListOutline(false);
        PublicAttribute.mOperatingType = EnumController.OperatingType.CustomAction;
        controller.allItemControl.nowOperatingType = EnumController.OperatingType.CustomAction;
        PublicAttribute.IsCustom = true;
        // Hiding TransCtrl also pauses Update's bounds limiting and slider sync, since both
        // require TransCtrl.activeSelf.
        TransCtrl.gameObject.SetActive(false);
        GameObjectExpansion.Show(controller.view.toolBarPanel.customMaskPanel.gameObject);
        controller.view.leftPanel.SetLeftPanleMask(true);
    }

    //开关
    public void IsTransWindow(bool isTrans)
    {
        TransCtrl.gameObject.SetActive(isTrans);

    }
    //修改按钮状态
    public void IsCustomAction(bool isAction)
    {
        GameObjectExpansion.Hide(editObjPanel);

        GameObject charactorRootTrans = transform.Find("TransCtrl/TransCtrlCharacter").gameObject;
        charactorRootTrans.SetActive(isAction);
        btn_clothes.gameObject.SetActive(isAction);

        GameObject objectRootTrans = transform.Find("TransCtrl/TransCtrl").gameObject;
        objectRootTrans.SetActive(!isAction);
        if (!isAction)
        {
            if (controller.allItemControl.SelectItemGo && controller.allItemControl.SelectItemGo.tag == "uiselect")
            {
                GameObjectExpansion.Hide(objectRootTrans);
                GameObjectExpansion.Show(editObjPanel);
            }
        }
    }

    /// <summary>
    /// 0 selects the character group, 1 the object group and 2 the background panel group; any
    /// other value leaves all three as they were.
    /// </summary>
    public void IsCustomAction(int type)
    {
        GameObject charactorRootTrans = transform.Find("TransCtrl/TransCtrlCharacter").gameObject;
        GameObject objectRootTrans = transform.Find("TransCtrl/TransCtrl").gameObject;

        if (type == 0)
        {
            charactorRootTrans.SetActive(true);
            objectRootTrans.SetActive(false);
            editObjPanel.SetActive(false);
        }
        else if (type == 1)
        {
            charactorRootTrans.SetActive(false);
            objectRootTrans.SetActive(true);
            editObjPanel.SetActive(false);
        }
        else if (type == 2)
        {
            charactorRootTrans.SetActive(false);
            objectRootTrans.SetActive(false);
            editObjPanel.SetActive(true);
        }
    }

    //特效
    public void isEffect(bool isEffect)
    {
        EffectButton = transform.Find("TransCtrl/TransCtrl/EffectButton").GetComponent<Button>();
        Effect = EffectButton.transform.Find("Effect");
        EffectButton.gameObject.SetActive(isEffect);
       
        Effect.gameObject.SetActive(false);
        if (isEffect)
        {
            EffectSlider.maxValue = controller.allItemControl.SelectItemGo.GetComponentInChildren<ParticleSystem_Test>().m_MaxDuration;
            EffectSlider.minValue = controller.allItemControl.SelectItemGo.GetComponentInChildren<ParticleSystem_Test>().m_MinDuration;
        }
    }


    //收藏提示
    public void StartPeopleTip()
    {

        Coroutine c = StartCoroutine(StartShow(PublicAttribute.PeopleShowTime));
    }
    IEnumerator StartShow(float t)
    {
        yield return new WaitForSeconds(t);
    }


    /// <summary>
    /// isVisible is true when nothing is multi-selected, or when the selected item's
    /// ItemStatesControl has ClickCount of at least 2. For example, with three items selected and
    /// ClickCount 1, it is false: the edit buttons hide and Merge and Sqlit show.
    /// </summary>
    void SetBtnVisible()
    {
        bool isVisible = controller.allItemControl.CtrlSelectItems.Count == 0;

        if (controller.allItemControl.CtrlSelectItems.Count > 0)
        {
            GameObject go = controller.allItemControl.SelectItemGo;

            if (go != null)
            {
                ItemStatesControl isc = go.GetComponent<ItemStatesControl>();
                if (isc != null && isc.ClickCount >= 2)
                {
                    isVisible = true;
                }
            }
        }

        if (charactorRootTrans.gameObject.activeSelf)
        {
            btnCustomAction.gameObject.SetActive(isVisible);
            btn_clothes.gameObject.SetActive(isVisible);

            btnScale.gameObject.SetActive(isVisible);
            btnRotationZ.gameObject.SetActive(isVisible);
            btnRotationX.gameObject.SetActive(isVisible);
            btnCollect.gameObject.SetActive(isVisible);

            btnCharactorMerge.gameObject.SetActive(!isVisible);
            btnCharactorSqlit.gameObject.SetActive(!isVisible);
        }
        else if (objectRootTrans.gameObject.activeSelf)
        {
            btnObjectRotationX.gameObject.SetActive(isVisible);
            btnObjectRotationZ.gameObject.SetActive(isVisible);
            btnObjectScale.gameObject.SetActive(isVisible);


            btnObjectMerge.gameObject.SetActive(!isVisible);
            btnObjectSqlit.gameObject.SetActive(!isVisible);
        }
        else if (bgPanelRootTrans.gameObject.activeSelf)
        {
            btnBGPanelEdit.gameObject.SetActive(isVisible);
            imgBGPanelSize.gameObject.SetActive(isVisible);

            btnBGPanelScale.gameObject.SetActive(isVisible);
            btnBGPanelRotationZ.gameObject.SetActive(isVisible);
            btnBGPanelRotationX.gameObject.SetActive(isVisible);
            btnCollectBGPanel.gameObject.SetActive(isVisible);


            btnBGPanelMerge.gameObject.SetActive(!isVisible);
            btnBGPanelSqlit.gameObject.SetActive(!isVisible);
        }
    }
}
