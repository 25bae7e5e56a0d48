/*
 * Builds a cat's outfit from saved skin data and draws it onto a fixed set of sprite renderers.
 * Start reads the saved hat and cloth names into a DressUp record. It picks the display-panel
 * variant when the object's name contains "ShowPanelCat". DressUpProp then loads each non-empty
 * part's sprite from Resources and rotates the neck renderer. Back items go through
 * ChangeBackModel, which on the panel can spawn extra child renderers instead of using the single
 * back renderer, with layer and order chosen by whether the name carries Unity's "(Clone)" suffix.
 */
using System;
using UnityEngine;

public class DressUpCtrl : MonoBehaviour
{
    /// <summary>
    /// Part names for this cat; a ReadData overload must fill this before DressUpProp reads it,
    /// which Start guarantees by calling them in that order.
    /// </summary>
    private DressUp _dressUp;
    [SerializeField]
    private SpriteRenderer _BackType;
    [SerializeField]
    private SpriteRenderer _ClothType;
    [SerializeField]
    private SpriteRenderer _EyeType;
    [SerializeField]
    private SpriteRenderer _HatType;
    [SerializeField]
    private SpriteRenderer _MouthType;
    [SerializeField]
    private SpriteRenderer _NeckType;
    [SerializeField]
    private SpriteRenderer _NoseType;
    [SerializeField]
    private SpriteRenderer _ShameShadeOutSide;
    [SerializeField]
    private SpriteRenderer _ShameShadeInSide;


    void Start()
    {
        // The name check selects the panel variant, which also turns the neck piece and may shift
        // it.
        if (gameObject.name.Contains("ShowPanelCat"))
        {
            ReadData(true);
        }
        else
        {
            ReadData();
        }

        DressUpProp();
    }

    /// <summary>
    /// 读取穿戴数据
    /// </summary>
    private void ReadData()
    {
        string hatName = Singleton<SkinSystemModel>.Instance.SkinData.CatHats.ToString();
        string clothName = Singleton<SkinSystemModel>.Instance.SkinData.CatClothers.ToString();
        // Every part starts as an empty string, which DressUpProp treats as nothing to wear for
        // that slot.
        _dressUp = new DressUp(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

        _dressUp.SetValue(hatName, clothName);
    }

    private void ReadData(bool mainMenuScene)
    {
        string hatName = Singleton<SkinSystemModel>.Instance.SkinData.CatHats.ToString();
        string clothName = Singleton<SkinSystemModel>.Instance.SkinData.CatClothers.ToString();
        _dressUp = new DressUp(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

        _dressUp.SetValue(hatName, clothName);

        // DressUpProp applies NeckRotate as a Z rotation at its end, so the panel neck ends up
        // turned a quarter turn.
        _dressUp.NeckRotate = -90;
        // The null check runs before Equals. The "Cloth_Bro" neck item is moved 0.5 units left in
        // world space, and += adds this to wherever the renderer already sits.
        if (_dressUp._NeckType != null && _dressUp._NeckType.Equals("Cloth_Bro"))
        {
            _NeckType.transform.position += new Vector3(-0.5f,0,0);
        }
    }

    /// <summary>
    /// A renderer is assigned only when its part name is non-empty; otherwise it keeps the sprite
    /// it already has. Eye, hat, mouth, nose and both shade parts load from the hats folder, while
    /// cloth and neck load from the clothers folder.
    /// </summary>
    private void DressUpProp()
    {
        if (_dressUp._BackType != string.Empty)
        {
            ChangeBackModel();
        }

        if (_dressUp._ClothType != string.Empty)
        {
            _ClothType.sprite = GetClothSprite(_dressUp._ClothType);
        }

        if (_dressUp._EyeType != string.Empty)
        {
            _EyeType.sprite = GetHatSprite(_dressUp._EyeType);
        }


        if (_dressUp._HatType != string.Empty)
        {
            _HatType.sprite = GetHatSprite(_dressUp._HatType);
        }

        if (_dressUp._MouthType != string.Empty)
        {
            _MouthType.sprite = GetHatSprite(_dressUp._MouthType);
        }


        if (_dressUp._NeckType != string.Empty)
        {
            _NeckType.sprite = GetClothSprite(_dressUp._NeckType);
        }


        if (_dressUp._NoseType != string.Empty)
        {
            _NoseType.sprite = GetHatSprite(_dressUp._NoseType);
        }

        if (_dressUp._ShameShadeInsideType != string.Empty)
        {
            _ShameShadeInSide.sprite = GetHatSprite(_dressUp._ShameShadeInsideType);
        }


        if (_dressUp._ShameShaderOutSideType != string.Empty)
        {
            _ShameShadeOutSide.sprite = GetHatSprite(_dressUp._ShameShaderOutSideType);
        }

        // This runs even when no neck item is set, so the neck renderer always takes NeckRotate
        // around Z.
        _NeckType.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, _dressUp.NeckRotate));
    }

    /// <summary>
    /// 获取帽子部件
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private Sprite GetHatSprite(string name)
    {
        // Resources.Load returns null when no sprite exists at the path, so an unknown name clears
        // the renderer's sprite.
        return Resources.Load<Sprite>("Sprites/SkinItem/Hats/" + name);
    }

    /// <summary>
    /// 获取衣服部件
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private Sprite GetClothSprite(string name)
    {
        return Resources.Load<Sprite>("Sprites/SkinItem/Clothers/" + name);
    }

    /// <summary>
    /// Outside the panel every back item uses the single back renderer; on the panel some items get
    /// their own layouts.
    /// </summary>
    private void ChangeBackModel()
    {
        //因为按钮Scal为1.8  角色OnotPanel为0.55 所以调整坐标后大小一样
        if (gameObject.name.Contains("ShowPanelCat"))
        {
            switch (_dressUp._BackType)
            {
                case "Cloth_Angel":
                    // Angel wings become two child renderers at x = -2.38 and x = 2.38 under the
                    // back renderer, and the left one is mirrored.
                    Vector3[] AngelPoses = new Vector3[] { new Vector3(-2.38f, 0, 0), new Vector3(2.38f, 0, 0) };
                    CreatBackModels(AngelPoses, -100);
                    break;
                case "Cloth_Bat":
                    Vector3[] BatPoses = new Vector3[] { new Vector3(-1.8f, 0, 0), new Vector3(1.8f, 0, 0) };
                    CreatBackModels(BatPoses, -100);
                    break;
                // On the panel this item moves its single renderer to local (1.77, -1.58). It is
                // drawn at order 550 on clones and 20 otherwise, and its sorting layer stays
                // unchanged.
                case "Close_Sword":
                    _BackType.sprite = GetClothSprite(_dressUp._BackType);
                    _BackType.transform.localPosition=new Vector3(1.77f, -1.58f, 0);
                    if (gameObject.name.Contains("ShowPanelCat(Clone)"))
                    {
                        _BackType.sortingOrder = 550;
                    }
                    else
                    {
                        _BackType.sortingOrder = 20;
                    }
                    break;
                case "Cloth_Butterfly":
                    // The butterfly builds its two wings inline because each wing also gets a
                    // rotation. The left wing sits at (-1.6, -0.7), turned +90 degrees and
                    // mirrored; the right wing sits at (1.7, -0.7), turned -90 degrees.
                    for (int i = 0; i < 2; i++)
                    {
                        // Instantiate clones the empty object as a child of the back renderer,
                        // then the template is destroyed, so only the parented copy carrying the
                        // SpriteRenderer remains.
                        GameObject bacGo = new GameObject();
                        SpriteRenderer bacSr = Instantiate(bacGo,_BackType.gameObject.transform).AddComponent<SpriteRenderer>();
                        Destroy(bacGo);
                        if (i == 0)
                        {
                            bacSr.gameObject.transform.localPosition = new Vector3(-1.6f, -0.7f, 0);
                            bacSr.gameObject.name = "_dressUp._BackType" + i;
                            bacSr.sprite = GetClothSprite(_dressUp._BackType);
                            // Clones draw on the UI layer at order 510; other objects draw on the
                            // Character layer at -15.
                            if (gameObject.name.Contains("ShowPanelCat(Clone)"))
                            {
                                bacSr.sortingLayerName = "UI";
                                bacSr.sortingOrder = 510;
                            }
                            else
                            {
                              bacSr.sortingLayerName = "Character";
                              bacSr.sortingOrder = -15;
                            }
                            bacSr.transform.Rotate(Vector3.forward*90);
                            bacSr.flipX = true;
                        }
                        else
                        {
                            bacSr.gameObject.transform.localPosition = new Vector3(1.7f, -0.7f, 0);
                            bacSr.gameObject.name = "_dressUp._BackType" + i;
                            bacSr.sprite = GetClothSprite(_dressUp._BackType);
                            if (gameObject.name.Contains("ShowPanelCat(Clone)"))
                            {
                                bacSr.sortingLayerName = "UI";
                                bacSr.sortingOrder = 510;
                            }
                            else
                            {
                                bacSr.sortingLayerName = "Character";
                                bacSr.sortingOrder = -15;
                            }
                            bacSr.transform.Rotate(Vector3.forward * -90);
                        }
                    }
                    break;
                // Any other back item just sets the back renderer's own sprite.
                default:
                    _BackType.sprite = GetClothSprite(_dressUp._BackType);
                    break;
            }
        }
        else
        {
            _BackType.sprite = GetClothSprite(_dressUp._BackType);
        }
    }

    /// <summary>
    /// Creates one child renderer per position under the back renderer, each showing the back
    /// item's sprite; index 0 is mirrored so a pair reads as left and right. A sortingOrder of -100
    /// keeps the order chosen from the object name, and any other value replaces it after the layer
    /// is set. For example, passing 30 on a clone gives layer UI at order 30.
    /// </summary>
    private void CreatBackModels(Vector3[] poses,int sortingOrder = -100)
    {
        for (int i = 0; i < poses.Length; i++)
        {
            GameObject bacGo = new GameObject();
            SpriteRenderer bacSr = Instantiate(bacGo, _BackType.gameObject.transform).AddComponent<SpriteRenderer>();
            Destroy(bacGo);
            bacSr.gameObject.transform.localPosition = poses[i];
            bacSr.gameObject.name = "_dressUp._BackType" + i;
            bacSr.sprite = GetClothSprite(_dressUp._BackType);
            if (gameObject.name.Contains("ShowPanelCat(Clone)"))
            {
                bacSr.sortingLayerName = "UI";
                bacSr.sortingOrder = 510;
            }
            else
            {
                bacSr.sortingLayerName = "Character";
                bacSr.sortingOrder = -15;
            }
            if (i == 0)
            {
                bacSr.flipX = true;
            }

            if (sortingOrder != -100)
            {
                bacSr.sortingOrder = sortingOrder;
            }
        }
    }
}
