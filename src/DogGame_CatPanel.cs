using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cat shown beside a creature level; it smiles when the level is won.
/// </summary>
public class DogGame_CatPanel : MonoBehaviour
{
    public static DogGame_CatPanel Instance;

    [SerializeField]
    private Image _cat;
    [SerializeField]
    private Sprite _smile;

    private void Awake()
    {
        Instance = this;
    }

    public void ChangeSmile()
    {
        _cat.sprite = _smile;
    }
}
