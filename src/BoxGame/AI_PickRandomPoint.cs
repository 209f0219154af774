using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BoxGame
{
    /// <summary>
    /// Easy computer: takes any remaining line.
    /// </summary>
    public class AI_PickRandomPoint : Player
    {
        public AI_PickRandomPoint(string name, string initials, Sprite lineSprite, Sprite boxBGSprite, Sprite boxSprite, bool isComputer)
            : base(name, initials, lineSprite, boxBGSprite, boxSprite, isComputer)
        {

        }

        // pick a random line of the remaining lines
        public override Line GetNextLine(Dictionary<string, Line> remaingLines)
        {
            return remaingLines.Values.ElementAt(Random.Range(0, remaingLines.Count));
        }
    }
}
