/*
 * Each frame sets sorting order from height, so y 2.35 gives -23.
 */
using UnityEngine;

public class SpriteSorter : MonoBehaviour {

    void Update()
    {
        GetComponent<SpriteRenderer>().sortingOrder = (int)(transform.position.y * -10);
    }

}
