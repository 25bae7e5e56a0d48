/*
 * Drives the skin shop screen: on Awake it fills four item grids from the skin config, sizes them,
 * and wires the category tabs and the back button. Clicking a tab highlights it and tweens the
 * content to that section. Update does the reverse: it maps the content's Y to a section through
 * sectionOffsets and highlights the matching tab. _currentBtn is the one highlighted button and is
 * passed between ChangeStateBtn calls. Update also scrolls the background material's texture
 * offset, which OnDestroy resets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// 皮肤商店 
/// </summary>
public class SkinShop : BaseSceneController
{
    [SerializeField]
    Button Back_Button;

    [SpaceAttribute(20), SerializeField]
    RectTransform Content_Rect;
    [SpaceAttribute(20), SerializeField]
    Transform Cat_Clothers, Cat_Hats, Shape_Themes, Traces;

    [SpaceAttribute(20)]
    [SerializeField]
    Button[] _buttons;

    /// <summary>
    /// The tab drawn with the highlight sprite and 70-point font; it starts as _buttons[0], and
    /// ChangeStateBtn restyles it back to normal before replacing it.
    /// </summary>
    Button _currentBtn;

    [SpaceAttribute(20)]
    [SerializeField]
    Sprite _common_Sprite;

    [SpaceAttribute(20)]
    [SerializeField]
    Sprite higeLight_Sprite;

    private Material mate;

    /// <summary>
    /// Texture units per second that the background offset moves on each axis.
    /// </summary>
    private float offectSpeed = 0.3f;


    /// <summary>
    /// One entry per content child, holding the content Y that brings that child into view; it is
    /// the same value SetContentPos tweens to, since both negate the child's anchoredPosition.y.
    /// </summary>
    List<float> sectionOffsets = new List<float>();

    /// <summary>
    /// index is the section Update derives from the scroll position; cur_index is the section whose
    /// tab is highlighted, so a tab is restyled only when the two differ.
    /// </summary>
    int index = 0;
    int cur_index = 0;
    void Awake()
    {
        // Items are built in Awake so the grids already hold their children when Start later reads
        // section positions.
        UIOnClickEvent();
        SkinItemInit();
    }


    protected override void Start()
    {
        // Update shifts this material's texture offset every frame.
        mate = GetComponent<Image>().material;

        // Section offsets are read after a 0.2 s delay. Until the timer fires, sectionOffsets stays
        // empty and Update tracks no section.
        Timer.Schedule(0.2f, () =>
        {
            for (int i = 0; i < Content_Rect.childCount; i++)
            {
                sectionOffsets.Add(-Content_Rect.GetChild(i).GetComponent<RectTransform>().anchoredPosition.y);
            }
        }, this);
        GlobalVariables.showShopRedPoint = false;

    }

    void UIOnClickEvent()
    {
        if (_buttons.Length > 0)
        {
            for (int i = 0; i < _buttons.Length; i++)
            {
                // Copies i so each listener keeps its own index instead of the loop's final value.
                var j = i;
                _buttons[i].onClick.AddListener(() =>
                {
                    ChangeStateBtn(_buttons[j]);
                    SetContentPos(j);
                    // Reports the tab as a 1-based number, so the first button sends "1".
                    PlatformUtils.ReportEvent("skin_shop", "click", (j + 1).ToString());

                });
            }
            // 初始化按钮是 第一个
            _currentBtn = _buttons[0];
        }
        Back_Button.onClick.AddListener(OnClickBackEvent);
    }
    void OnClickBackEvent()
    {
        // Returns to the previous scene when its name contains "Game"; any other origin goes to
        // the main menu. The Escape key in Update takes the same path.
        if (GlobalVariables.PreviousSceneName.Contains("Game"))
        {
            SceneManager.LoadScene(GlobalVariables.PreviousSceneName);
        }
        else
        {
            SceneManager.LoadScene("MainMenuScene");
        }
    }
    // 改变按钮状态
    void SetContentPos(int id)
    {
        // 显示高亮字体
        _buttons[id].GetComponentInChildren<Text>().fontSize = 70;

        // Uses the content child with the same index as the button, so tab order must match
        // section order under Content_Rect.
        Vector2 pos = Content_Rect.transform.GetChild(id).GetComponent<RectTransform>().anchoredPosition;
        Content_Rect.DOAnchorPosY(-pos.y, 0.4f);
        // Marking the section as current here means Update restyles a tab only once the scroll
        // reaches a different section.
        cur_index = id;
    }

    protected override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickBackEvent();
        }
        mate.mainTextureOffset = new Vector2(mate.mainTextureOffset.x - Time.deltaTime * offectSpeed, mate.mainTextureOffset.y + Time.deltaTime * offectSpeed);

        // Section tracking runs only while the pointer is above the bottom tenth of the screen;
        // screen Y counts up from the bottom.
        if (Input.mousePosition.y > Screen.height * 0.1f)
        {
            for (int i = 0; i < sectionOffsets.Count; i++)
            {
                // Keeps the last section whose offset, minus half the screen height, the content
                // has passed. Example: offsets 0, 800 and 1600, screen height 1000 and content Y
                // 400 give index 1, since 400 > -500 and 400 > 300 but 400 <= 1100.
                if (Content_Rect.anchoredPosition.y <= (sectionOffsets[i] - Screen.height * 0.5f)) break;
                index = i;
            }
            if (cur_index != index)
            {
                cur_index = index;
                // _buttons needs at least as many entries as there are content sections.
                ChangeStateBtn(_buttons[cur_index]);
            }
        }

    }



    #region 皮肤初始化

    void SkinItemInit()
    {
        Cat_Clothers.gameObject.AddComponent<ToggleGroup>();
        Cat_Hats.gameObject.AddComponent<ToggleGroup>();
        Shape_Themes.gameObject.AddComponent<ToggleGroup>();
        Traces.gameObject.AddComponent<ToggleGroup>();

        var c_hat = Singleton<SkinSystemModel>.Instance.Config.cat_hats;
        // The prefab is loaded once and instantiated once per config entry; each entry's id is
        // cast to its category enum, and the enum name is passed to the item's Init.
        var res = Resources.Load<GameObject>("Prefabs/UI/Skin_Item");

        for (int i = 0; i < c_hat.Count; i++)
        {
            GameObject g = Instantiate(res);
            g.AddComponent<Cat_Hats_Item>().Init(((CatHatsType)c_hat[i].id).ToString());
            g.transform.SetParent(Cat_Hats, false);
        }

        var _clothers = Singleton<SkinSystemModel>.Instance.Config.cat_clothers;
        for (int i = 0; i < _clothers.Count; i++)
        {
            GameObject g = Instantiate(res);
            g.AddComponent<Cat_Clothers_Item>().Init(((CatClothersType)_clothers[i].id).ToString());
            g.transform.SetParent(Cat_Clothers, false);


        }
        var _theme = Singleton<SkinSystemModel>.Instance.Config.cat_themes;
        for (int i = 0; i < _theme.Count; i++)
        {
            GameObject g = Instantiate(res);
            g.AddComponent<Shape_Themes_Item>().Init(((BlockFillType)_theme[i].id).ToString());
            g.transform.SetParent(Shape_Themes, false);
        }
        var _trace = Singleton<SkinSystemModel>.Instance.Config.cat_traceses;
        for (int i = 0; i < _trace.Count; i++)
        {
            GameObject g = Instantiate(res);
            g.AddComponent<Traces_Item>().Init(((TraceType)_trace[i].id).ToString());
            g.transform.SetParent(Traces, false);
        }
        // Sizing runs after all four loops, so every grid counts its final children.
        SetRectSize(Cat_Hats.transform);
        SetRectSize(Cat_Clothers.transform);
        SetRectSize(Shape_Themes.transform);
        SetRectSize(Traces.transform);
    }

    void SetRectSize(Transform trans)
    {
        Transform content = trans.transform.parent;
        RectTransform contentRect = content.GetComponent<RectTransform>();
        RectTransform gridRect = trans.GetComponent<RectTransform>();

        float h_size = 0;

        // With no children, the grid keeps its size and h_size stays 0.
        if (trans.transform.childCount > 0)
        {
            GridLayoutGroup layoutGroup = gridRect.GetComponent<GridLayoutGroup>();
            // The grid is treated as two columns, so rows is the count divided by 2 and rounded
            // up; 5 items give 3 rows.
            int rows = (gridRect.childCount + 2 - 1) / 2;
            // The first child's height is used for every row. Example: 3 rows of 200 with spacing
            // 20 and padding 10 + 10 give 600 + 40 + 20 = 660.
            h_size += trans.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.y * rows;

            if (layoutGroup)
            {
                h_size += layoutGroup.spacing.y * (rows - 1);
                h_size += layoutGroup.padding.top + layoutGroup.padding.bottom;
            }
            gridRect.sizeDelta = new Vector2(gridRect.sizeDelta.x, h_size);
        }

        // The parent's height is the grid height, plus one more spacing and padding, plus the
        // optional child named "Tip"; the example above gives 660 + 20 + 20 = 700 before the tip.
        var _tip = content.transform.Find("Tip");

        GridLayoutGroup c_layoutGroup = gridRect.GetComponent<GridLayoutGroup>();
        if (c_layoutGroup)
        {
            h_size += c_layoutGroup.spacing.y + c_layoutGroup.padding.top + c_layoutGroup.padding.bottom;
        }
        if (_tip)
        {
            h_size += _tip.GetComponent<RectTransform>().sizeDelta.y;
        }
        contentRect.sizeDelta = new Vector2(contentRect.sizeDelta.x, h_size);
    }


    #endregion



    void ChangeStateBtn(Button btn)
    {
        // The outgoing button is reset first, so passing the current button leaves it highlighted.
        _currentBtn.image.sprite = _common_Sprite;
        // 普通化button
        _currentBtn.GetComponentInChildren<Text>().fontSize = 54;

        _currentBtn = btn;
        _currentBtn.image.sprite = higeLight_Sprite;
        _currentBtn.GetComponentInChildren<Text>().fontSize = 70;

    }
    protected override void OnDestroy()
    {
        // Clears the offset Update built up on the material; the null check covers a destroy
        // before Start set mate.
        if (null != mate)
        {
            mate.mainTextureOffset = Vector2.zero;
        }

        base.OnDestroy();
    }
}
