using UnityEngine;

namespace BoxGame
{
    /// <summary>
    /// Attached to each clickable line object; PlayingController reads it through the hit object's
    /// transform.
    /// </summary>
    public class Line : MonoBehaviour
    {
        public bool isHorizontal;           // Line orientation
        public bool isVertical;             // Line orientation
        public bool isConsumed;             // Set to true if any player take this line
        /// <summary>
        /// Its ToString() is the key used to remove this line from remainingLines.
        /// </summary>
        public LineIndex lIndex;            // It will hold the index of selected line 
    }
}
