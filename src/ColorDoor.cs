/*
 * Cycles this object's own material instance through half-brightness red, green and yellow,
 * spending 0.3 seconds on each step, in a linear sequence that restarts forever.
 */
using DG.Tweening;
using UnityEngine;

public class ColorDoor : MonoBehaviour
{
    private Material mat;

    private void Start()
    {
        mat = GetComponent<Renderer>().material;
        DG.Tweening.Sequence sequence = DOTween.Sequence();
        sequence.Append(mat.DOColor(Color.red * 0.5f, 0.3f));
        sequence.Append(mat.DOColor(Color.green * 0.5f, 0.3f));
        sequence.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f));
        sequence.SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
    }
}
