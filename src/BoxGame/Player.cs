using System.Collections.Generic;
using UnityEngine;

namespace BoxGame
{
    /// <summary>
    /// Everything is fixed at construction; subclasses only decide which remaining line to take
    /// next.
    /// </summary>
    public abstract class Player
    { 
        private string  m_Name;         // Player name, which is display on UI
        /// <summary>
        /// PlayingController updates the first score counter only when this is exactly "P1"; any
        /// other value updates the second.
        /// </summary>
        private string  m_Initials;     // Player initials P1 and P2
        // Store all boxes, which player owned when game is over
        private Dictionary<string, Box> playerBoxes = new Dictionary<string, Box>();
        private Sprite  m_lineSprite;   // Line Image, player choose while starting a game
        private Sprite  m_boxBGSprite;  // Box BackgroundImage, player choose while starting a game
        private Sprite  m_boxSprite;    // Box Image, player choose while starting a game
        /// <summary>
        /// Makes NextPlayer schedule this player's move automatically instead of waiting for a
        /// click.
        /// </summary>
        private bool    m_isComputer;   // mark as true if player is computer

        // return players boxes
        public Dictionary<string,Box> PlayerBoxes
        {
            // Returns the live dictionary itself: FillTheBox adds to it, and its Count is the
            // score.
            get { return playerBoxes; }
        }

        public string DisplayName
        {
            get {   return m_Name;  }
        }

        public string Initials
        {
            get { return m_Initials; }
        }

        public Sprite LineSprite
        {
            get { return m_lineSprite; }
        }

        public Sprite BoxBGSprite
        {
            get { return m_boxBGSprite; }
        }

        public Sprite BoxSprite
        {
            get { return m_boxSprite; }
        }

        public bool IsComputer
        {
            get {   return m_isComputer;    }
        }

        // constructor which is called by all child class by initializing variables
        protected Player(string name, string initials, Sprite lineSprite, Sprite boxBGSprite, Sprite boxSprite, bool isComputer)
        {
            m_Name          = name;
            m_Initials      = initials;
            m_lineSprite    = lineSprite;
            m_boxBGSprite   = boxBGSprite;
            m_boxSprite     = boxSprite;
            m_isComputer    = isComputer;
        }

        // Abstract method which is call to select next line, which is implmented in child classs
        public abstract Line GetNextLine(Dictionary<string, Line> remaingLines);

    }
}
