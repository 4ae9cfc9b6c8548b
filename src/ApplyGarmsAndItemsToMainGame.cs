    /*
     * A component with no members; attaching it adds no behaviour.
     */
    using UnityEngine;

    public class ApplyGarmsAndItemsToMainGame : MonoBehaviour
    {
    }
