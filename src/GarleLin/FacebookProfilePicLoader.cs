/*
 * Holds a serialized UI Image reference and has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GarleLin
{
    public class FacebookProfilePicLoader : MonoBehaviour
    {
        [SerializeField]
        private Image img;
    }
}
