/*
 * Makes the object's material pulse forever between its colour and half-strength white, and draws
 * a yellow sphere gizmo of radius 5 in the editor.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 金币类
/// </summary>
public class Pai : MonoBehaviour
{
    public Material mat;
    void Start()
    {
        mat = GetComponent<Renderer>().material;
        mat.DOColor(Color.white * 0.5f, 0.8f).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.InOutSine);
        
    }
	
	static bool show=true;

	void Update()
	{

	}

    void OnDrawGizmos()
    {
        if (show)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(transform.position, 5f);
        }
    }
}
