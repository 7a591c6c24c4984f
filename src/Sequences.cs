/*
 * Chains tweens on one target: rising to Y 2 while turning to 135 degrees, then squashing Y scale
 * to 0.2, while a relative 4-unit X move spans both seconds; four yoyo loops.
 */
using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour {

    /// <summary>
    /// 目标
    /// </summary>
    public Transform target;

    void Start () {
        Sequence sequence = DOTween.Sequence();

        sequence.Append(target.DOMoveY(2, 1));
        sequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        sequence.Append(target.DOScaleY(0.2f, 1));
        sequence.Insert(0, target.DOMoveX(4, sequence.Duration()).SetRelative());
        sequence.SetLoops(4, LoopType.Yoyo);
    }

}
