/*
 * The player's arrow: the constructor instantiates the arrow prefab and fixes its radius at 0.2.
 * Position maps the transform position to and from Vector2, dropping z on read and writing z as 0.
 * Dispose destroys the object and clears the references.
 */
using UnityEngine;

namespace Play.Scene.Impl.Battle
{
    /**
     * 玩家
     * */
    public class Player
    {

        public Player()
        {
            ResGameObject = Object.Instantiate(Resources.Load<GameObject>("battle/arrow"));
            ResTransform = ResGameObject.transform;
            Radius = 0.2f;
        }

        public GameObject ResGameObject { get; private set; }

        public Transform ResTransform { get; private set; }

        /** 半径 */
        public float Radius { get; private set; }

        public Vector2 Position
        {
            get
            {
                return ResTransform.position;
            }
            set
            {
                ResTransform.position = value;
            }
        }

        public void Dispose()
        {
            GameObject.Destroy(ResGameObject);
            ResGameObject = null;
            ResTransform = null;
        }

    }
}
