using System.Collections.Generic;
using UnityEngine;

namespace BoxGame
{
    /// <summary>
    /// Hard computer: takes the line that closes the most boxes, else any remaining line.
    /// </summary>
    public class AI_PickHighPoint : AI_PickRandomPoint
    {
        public AI_PickHighPoint(string name, string initials, Sprite lineSprite, Sprite boxBGSprite, Sprite boxSprite, bool isComputer)
            : base(name, initials, lineSprite, boxBGSprite, boxSprite, isComputer)
        {

        }

        public override Line GetNextLine(Dictionary<string, Line> remaingLines)
        {
            // count the boxes each remaining line would close
            Line bestLine = null;
            int bestPoints = 0;
            foreach (Line l in remaingLines.Values)
            {
                int points = GameBoard.gbInstant.SpaculateLine(l).Count;
                if (points > bestPoints)
                {
                    bestLine = l;
                    bestPoints = points;
                }
            }

            // no line closes a box: pick a random one
            return bestLine ?? base.GetNextLine(remaingLines);
        }
    }
}
