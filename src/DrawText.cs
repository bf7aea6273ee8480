/*
 * Provides a layer where clicking places text. A left click moves the input wrapper to the pointer
 * and focuses the input field. When editing ends, the typed text becomes a copy of the "Text"
 * child, using the current size and color, and the copy is tracked in textList. Clicking a placed
 * text, when it is not being dragged, destroys it and puts its content back into the input field
 * for editing. While IsEnable is true, placed texts can be dragged, and hover and drag state are
 * exposed through enterTextView and dragTextView. Color buttons and OnFontSizeChange set the style
 * used for the next text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DrawText : MonoBehaviour {

    [SerializeField] private List<Button> btnColorList;
    private Color defaultColor;

    [SerializeField] private Text textPrefab;
    [SerializeField] private InputFieldEX _inputField;
    [SerializeField] private Text _inputFieldWrapper;
    [SerializeField] private int fontSize = 12;
    [SerializeField] private Color fontColor = Color.black;
    [SerializeField] private Image imgBG;

    private UIClickEvent clickEvent;
    /// <summary>
    /// While the pointer is inside this area, ending an edit does not commit the text.
    /// </summary>
    public UITriggerEvent triggerEvent;

    public bool enterTextView
    {
        get { return _enterTextView; }
    }

    public bool dragTextView
    {
        get { return _dragTextView; }
    }


    bool isEditting
    {
        get { return _inputFieldWrapper.gameObject.active; }
    }

    private bool _enterTextView = false;
    private bool _dragTextView = false;

    private List<GameObject> textList = new List<GameObject>();

    private bool _isEnable;

    /// <summary>
    /// IsEnable controls hover tracking and dragging for placed texts, but not click-to-edit.
    /// </summary>
    public bool IsEnable
    {
        get { return _isEnable; }
        set
        {
            this._isEnable = value;
        }
    }

    void Awake()
    {
        clickEvent = base.gameObject.GetComponent<UIClickEvent>();
        clickEvent.onClick.AddListener(OnClick);

        // Awake replaces the serialized references by looking up child objects, so the children
        // "InputFieldWrapper", "InputField" and "Text" must exist.
        _inputFieldWrapper = transform.Find("InputFieldWrapper").GetComponent<Text>();
        _inputField = _inputFieldWrapper.transform.Find("InputField").GetComponent<InputFieldEX>();
        textPrefab = transform.Find("Text").GetComponent<Text>();

        imgBG = this.transform.GetComponent<Image>();

        _inputField.textComponent.color = fontColor;
        // This keeps the inspector color, and OnEnable restores it each time the layer opens.
        defaultColor = fontColor;
    }

    void OnEnable()
    {
        GameObjectExpansion.Show(_inputFieldWrapper.gameObject);
        imgBG.raycastTarget = true;

        for (int i = 0; i < btnColorList.Count; i++)
        {
            // Only the first color button's "Image" marker is shown, which matches fontColor being
            // reset to the default color.
            btnColorList[i].transform.Find("Image").gameObject.SetActive(i == 0);
        }
        fontColor = defaultColor;
    }

    void OnDisable()
    {
        GameObjectExpansion.Hide(_inputFieldWrapper.gameObject);
        imgBG.raycastTarget = false;
    }

    public void OnResetView()
    {
        for (int i = 0; i < textList.Count; i++)
        {
            // Every placed text is destroyed, and the list is then cleared so no destroyed objects
            // remain in it.
            Destroy(textList[i].gameObject);
        }

        textList.Clear();
    }


    void Start()
    {
        _inputField.onValueChanged.AddListener((val)=>
        {
            _inputFieldWrapper.text = val;
        });

        _inputField.onEndEdit.AddListener((val) =>
        {
            // While the pointer is over triggerEvent, the edit is ignored and the input keeps its
            // text; onExit gives the input focus again.
            if (_inputField.stopUpdate)
            {
                return;
            }

            string text = val;
            GameObjectExpansion.Hide(_inputFieldWrapper.gameObject);
            // The input is cleared before creating the text. Empty text creates nothing, so
            // reopening a placed text and clearing it deletes that text.
            _inputField.text = string.Empty;

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            CreateTextObj(text, fontSize, fontColor);
        });

        foreach (Button btn in btnColorList)
        {
            btn.onClick.AddListener(() =>
            {
                // The color comes from the button's Image and only affects the input and texts
                // created later, not texts already placed.
                fontColor = btn.GetComponent<Image>().color;
                _inputField.textComponent.color = fontColor;
            });
        }

        var triggerEvent = this.triggerEvent;
        triggerEvent.onEnter.AddListener(() =>
        {
            _inputField.stopUpdate = true;
        });

        triggerEvent.onExit.AddListener(() =>
        {
            _inputField.stopUpdate = false;
            if(_inputFieldWrapper.gameObject.activeSelf)
            {
                _inputField.ActivateInputField();
            }
        });
    }


    void OnClick(MouseType mouseType, PointerEventData eventData)
    {
        if (mouseType != MouseType.Left)
        {
            return;
        }

        Vector3 pos;
        // If the point cannot be mapped onto this rectangle, the wrapper stays where it was.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(this.transform as RectTransform, eventData.position, eventData.pressEventCamera, out pos))
        {
            _inputFieldWrapper.transform.position = pos;
        }

        GameObjectExpansion.Show(_inputFieldWrapper.gameObject);
        _inputField.ActivateInputField();
    }

    private GameObject CreateTextObj(string content, int fontSize, Color fontColor)
    {
        // The prefab is a child of this object, and the clone is shown explicitly in case that
        // child is inactive.
        GameObject itemObj = GameObject.Instantiate(textPrefab.gameObject);
        RectTransform rectTrans = itemObj.GetComponent<RectTransform>();

        GameObjectExpansion.Show(itemObj);
        itemObj.transform.SetParent(transform, false);
        // The new text starts at the wrapper's world position, which is where the edit happened.
        itemObj.transform.position = _inputFieldWrapper.transform.position;
        // The name is the sibling index as a string, so a fourth child is named "3".
        itemObj.name = itemObj.transform.GetSiblingIndex().ToString();

        Text text = itemObj.GetComponent<Text>();
        Button btn = itemObj.GetComponent<Button>();

        text.text = content;
        text.color = fontColor;
        text.fontSize = fontSize;

        btn.onClick.AddListener(() =>
        {
            // Releasing a drag can also raise a click, and this check stops that release from
            // opening the editor.
            if (_dragTextView)
            {
                return;
            }

            GameObjectExpansion.Hide(itemObj);

            string tempText = text.text;
            _inputFieldWrapper.transform.position = itemObj.transform.position;

            if (textList.Contains(itemObj))
            {
                textList.Remove(itemObj);
            }

            // The flags are reset here because the destroyed object will not send its exit or
            // end-drag events.
            _dragTextView = false;
            _enterTextView = false;

            Destroy(itemObj);

            GameObjectExpansion.Show(_inputFieldWrapper.gameObject);
            // The old text returns to the input, and committing it creates a new object rather
            // than updating the old one.
            _inputField.text = tempText;
            _inputField.ActivateInputField();
        });

        var triggerEvent = itemObj.GetComponent<UITriggerEvent>();
        if (null == triggerEvent)
        {
            triggerEvent = itemObj.AddComponent<UITriggerEvent>();
        }

        triggerEvent.onEnter.AddListener(() =>
        {
            if (!_isEnable)
            {
                return;
            }

            if (!_dragTextView)
            {
                _enterTextView = true;
            }
        });

        triggerEvent.onExit.AddListener(() =>
        {
            if (!_isEnable)
            {
                return;
            }

            if (!_dragTextView)
            {
                _enterTextView = false;
            }
        });

        var dragEvent = itemObj.GetComponent<UIDragEvent>();
        if (null == dragEvent)
        {
            dragEvent = itemObj.AddComponent<UIDragEvent>();
        }

        dragEvent.onBeginDragEvent.AddListener((PointerEventData _) =>
        {
            if (!_isEnable)
            {
                return;
            }

            _dragTextView = true;
        });

        dragEvent.onDragEvent.AddListener((PointerEventData pointerEventData) =>
        {
            if (!_isEnable)
            {
                return;
            }

            Vector3 pos;
            // A null camera is what Unity expects for a Screen Space Overlay canvas.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTrans, pointerEventData.position, null, out pos))
            {
                rectTrans.position = pos;
            }
        });

        dragEvent.onEndDragEvent.AddListener((PointerEventData _) =>
        {
            if (!_isEnable)
            {
                return;
            }

            _dragTextView = false;
        });

        textList.Add(itemObj);

        return itemObj;
    }

    public void OnFontSizeChange(float value)
    {
        // For example, a slider value of 13.6 rounds to 14, and the wrapper is set to 16.
        fontSize = Mathf.RoundToInt(value);
        _inputField.textComponent.fontSize = fontSize;
        _inputFieldWrapper.fontSize = fontSize + 2;
    }

    public List<GameObject> GetTextGoList()
    {
        return textList;
    }


    //加载文本
    public void LoadTextData(List<DrawTextData> listDatas)
    {
        if (listDatas == null || listDatas.Count <= 0)
        {
            return;
        }

        listDatas.ForEach((data)=>
        {
            Color color;
            // The '#' is added because GetTextObjJson stores the hex without it.
            ColorUtility.TryParseHtmlString("#" + data.colorHex, out color);
            GameObject go = CreateTextObj(data.content, data.fontSize, color);
            RectTransform rect = go.GetComponent<RectTransform>();

            // This replaces the wrapper position that CreateTextObj assigned, restoring the saved
            // anchored position.
            rect.anchoredPosition = new Vector2(data.posX, data.posY);
        });
    }
}
