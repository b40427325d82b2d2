using UnityEngine;
using DarkTonic.CoreGameKit;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class BulletController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
