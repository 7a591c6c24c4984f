/*
 * A coin's visual: the constructor instantiates the coin prefab and finds the SpriteRenderer on
 * its child named "Coin". Position reads and writes the root transform as a Vector2. Dispose
 * destroys the object and clears the references.
 */
using UnityEngine;

namespace Play.Scene.Impl.Battle
{
    public class Coin
    {

        public Coin()
        {
            ResGameObject = Object.Instantiate(Resources.Load<GameObject>("battle/coin"));
            ResTransform = ResGameObject.transform;
            // Transform.Find returns null if there is no direct child "Coin", and the GetComponent
            // call then throws.
            SpriteRenderer = ResTransform.Find("Coin").GetComponent<SpriteRenderer>();
        }

        public GameObject ResGameObject { get; private set; }

        public Transform ResTransform { get; private set; }

        public SpriteRenderer SpriteRenderer { get; private set; }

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
            SpriteRenderer = null;
        }

    }
}
