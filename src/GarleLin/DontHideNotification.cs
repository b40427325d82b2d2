/*
 * A component with no members; its code adds no behavior.
 */
using UnityEngine;

namespace GarleLin {
    public class DontHideNotification : MonoBehaviour {

    }
}
