using System.Collections.Generic;
using UnityEngine;

namespace BoxGame
{
    /// <summary>
    /// Human player: its moves come from touch input, not from GetNextLine.
    /// </summary>
    public class InkInputPlayer:Player
    {
        public InkInputPlayer(string name, string initials, Sprite lineSprite, Sprite boxBGSprite, Sprite boxSprite, bool isComputer)
            :base(name, initials, lineSprite, boxBGSprite, boxSprite, isComputer) 
            {
                
            }
        /// <summary>
        /// Returns null to signal that there is no automatic move; the caller must wait for input
        /// instead.
        /// </summary>
        public override Line GetNextLine(Dictionary<string, Line> remaingLines)
        {
            return null;
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }   
}
