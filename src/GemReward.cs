using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the gems a result won, as "+num" scaling in.
/// </summary>
public class GemReward : MonoBehaviour
{
    [SerializeField]
    private Text _text;

    public void PlayAimation(int num, GemPanel panel)
    {
        gameObject.SetActive(true);
        _text.text = "+" + num;
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }
}
