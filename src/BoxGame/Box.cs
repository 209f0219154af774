using UnityEngine;

namespace BoxGame
{
    /// <summary>
    /// Attached to each box object; a box is filled once a player closes its four lines.
    /// </summary>
    public class Box : MonoBehaviour
    {
        public BoxIndex bIndex;             // It will hold the index of this box
        public bool isBoxFilled;            // Set to true when a player closes this box
    }
}
