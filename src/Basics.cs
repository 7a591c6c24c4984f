/*
 * Moves two cubes endlessly by (-2, 2, 0) and back, one second each way, cube A via the DOMove
 * shortcut and cube B via DOTween.To with a position getter and setter.
 */
using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{

    /// <summary>
    /// A立方体
    /// </summary>
    public Transform cubeA;

    /// <summary>
    /// B立方体
    /// </summary>
    public Transform cubeB;

    void Start () {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        cubeA.DOMove(new Vector3(-2, 2, 0), 1)
             .SetRelative()
             .SetLoops(-1, LoopType.Yoyo);

        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)
             .SetRelative()
             .SetLoops(-1, LoopType.Yoyo);
	}
	
}
