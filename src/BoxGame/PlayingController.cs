using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BoxGame
{
    /* 
     * It is heart of the game. This class take care of following.
     * 1. Instantinating game board on the basis of player choice
     * 2. Check gameboard, if any box created
     * 3. Manages all open and close line
     * 4. Check for possible moves of computer is available or not
    */
    public class PlayingController : MonoBehaviour
    {
        public enum GameState {GAMESTART,PLAYING,GAMEOVER}      // Diff state of the game

        /// <summary>
        /// Only the first instance is kept; any later one is destroyed in Awake.
        /// </summary>
        public static PlayingController pcInstance = null;      // Gloabl variable for communication between different script
        private List<Player> m_Players;                         // It hold both players
        /// <summary>
        /// Must equal the number of unconsumed lines when play starts. SelectLine decrements it
        /// once per line taken, and zero ends the game.
        /// </summary>
        public static int m_PossibleLines;                      // Keep track of possible lines open in the gameboard
        public Player currentPlayer;                            // Take the current player, who plays
        private int m_CurrentPlayer;                            // Current player, who plays
        /// <summary>
        /// True after a move closes a box, so NextPlayer keeps the same player instead of
        /// switching.
        /// </summary>
        private bool m_FreeLine;                                // Set to false until player create a box
        public static GameState currentState;                   // Current state of the game

        //All store all lines which is opend and consume lines are allLines and remainig is remaingLines
        public Dictionary<string, Line> allLines = new Dictionary<string, Line>();
        public Dictionary<string, Line> remainingLines = new Dictionary<string, Line>();
        [HideInInspector]
        public AdManager adManagerObj;

        // Ensure the instance available through pcInstance and it is unique one
        void Awake()
        {
            // Singleton
            if (pcInstance == null)
                pcInstance = this;
            else if (pcInstance != this)
                Destroy(gameObject);

            // Keeps this controller alive across scene loads.
            DontDestroyOnLoad(gameObject);
            // Requires an object named "GameController" carrying an AdManager; otherwise this
            // throws.
            adManagerObj = GameObject.Find("GameController").GetComponent<AdManager>();
        }

        // Use this for initialization
        void Start()
        {
            ResetOnStart();
        }

        // Update is called once per frame
        void Update()
        {
            // Raycast hit all lines and return the lineIndex.
            // check for Play mode, wich is playing and respectiove player turn to move
            if (currentState != GameState.PLAYING)
                return;

            // if current players is computer ignore the player input
            if (m_Players[1].IsComputer && currentPlayer == m_Players[1])
                return;

            // Take player input and Raycast to figure out the selected line
            if (Input.GetMouseButtonUp(0))
            {
                Vector3 rayPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // A zero-length cast only hits colliders lying under the clicked point.
                RaycastHit2D hit = Physics2D.Raycast(rayPosition, Vector2.zero);

                if (hit.collider != null)
                {
                    switch (hit.collider.tag)
                    {
                        case "Line":
                            SelectLine(hit.transform.GetComponent<Line>());
                            break;

                        // Boxes have colliders too, but clicking one does nothing.
                        case "Box":
                            break;
                    }
                }
            }
        }

        private void ResetOnStart()
        {
            allLines.Clear();
            remainingLines.Clear();
            currentState = GameState.GAMESTART;
        }

        // After player select the line, take the required action
        public void SelectLine(Line selectedLine)
        {
            // To ensure this line is already taken by the player
            if (selectedLine.isConsumed)
                return;

            // Cleared before every move; CheckBoxOccure sets it again if this line closes a box.
            m_FreeLine = false;

            selectedLine.GetComponent<SpriteRenderer>().sprite = currentPlayer.LineSprite;
            selectedLine.isConsumed = true;
            // Runs once per line, because consumed lines return early above.
            m_PossibleLines--;

            // The key must match the one used when remainingLines was filled.
            remainingLines.Remove(selectedLine.lIndex.ToString());
            // The line must already be marked consumed here, or its own boxes would not count it.
            CheckBoxOccure(selectedLine, currentPlayer);
        }

        public void CheckBoxOccure(Line selecetedLine, Player player)
        {
            // To check new box occure with the new line
            // get bouxes, around to selecetedLine
            Dictionary<string, Box> tempBox = GameBoard.gbInstant.BoxNeighbour(selecetedLine);
            // Every box next to the line is checked, so one line can close two boxes in a single
            // move.
            foreach (Box b in tempBox.Values)
            {
                // No need to go futher if Box Fill is true
                if (b.isBoxFilled)
                    continue;

                // Get all lines available with respected box, if all lines are consume create a box and set m_FreeLine to true
                Dictionary<string, Line> lines = GameBoard.gbInstant.LineNeighbour(b);
                // Counting stops at the first open line. It reaches 4 only if the box returns four
                // lines and all are consumed.
                int lineCount = 0;
                foreach (Line l in lines.Values)
                {
                    if (!l.isConsumed)
                        break;
                    lineCount++;
                }

                if (lineCount == 4)
                {
                    FillTheBox(b, player);
                    // Gives the same player another move.
                    m_FreeLine = true;
                }
            }

            // check for gameover mode or go to computers turn (handling done by NextPlayer)
            if (m_PossibleLines == 0)
            {
                // NextPlayer is skipped here, so no further computer turn is scheduled after the
                // last line.
                StartCoroutine(DelaybeforeGameOver());
            }
            else
                NextPlayer();
        }

        // Create a box
        private void FillTheBox(Box b, Player p)
        {
            // Set box background and Player initial to respected color(Player)
            b.isBoxFilled = true;
            b.GetComponent<SpriteRenderer>().sprite = p.BoxBGSprite;
            b.transform.Find("PlayerSprite").GetComponent<SpriteRenderer>().sprite = p.BoxSprite;
            b.transform.Find("PlayerSprite").GetComponent<SpriteRenderer>().sortingOrder = 1;
            b.GetComponent<SpriteRenderer>().color = Color.white;

            // Update player box count
            p.PlayerBoxes.Add(b.bIndex.ToString(),b);
            if (p.Initials == "P1")
                GameController.gcInstance.player1CountBox.Find("BGImage").Find("PlayerCount").GetComponent<Text>().text = p.PlayerBoxes.Count.ToString();
            else
                GameController.gcInstance.player2CountBox.Find("BGImage").Find("PlayerCount").GetComponent<Text>().text = p.PlayerBoxes.Count.ToString();
        }
        
        // return control to next player based on m_FreeLine, means to continue playing if player create a box.
        private void NextPlayer()
        {
            // Turns alternate between index 0 and 1 only when no box was closed.
            if (!m_FreeLine)
            {
                m_CurrentPlayer = (m_CurrentPlayer == 0) ? 1 : 0;
                currentPlayer = m_Players[m_CurrentPlayer];
            }

            // The computer moves after a delay. Meanwhile Update ignores clicks only when the
            // computer is the second player.
            if (currentPlayer.IsComputer)
                StartCoroutine(DelaybeforeCompTurn());
            
            PlayerTurnAnim();
        }

        private void PlayerTurnAnim()
        {
            // Any index other than 0 or 1 leaves the animators unchanged.
            switch (m_CurrentPlayer)
            {
                case 0:
                    GameController.gcInstance.playingPanel.Find("Player1").Find("BGImage").GetComponent<Animator>().enabled = true;
                    GameController.gcInstance.playingPanel.Find("Player2").Find("BGImage").GetComponent<Animator>().enabled = false;
                    GameController.gcInstance.playingPanel.Find("Player2").Find("BGImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/PinkScoreBg");
                    break;

                case 1:
                    GameController.gcInstance.playingPanel.Find("Player1").Find("BGImage").GetComponent<Animator>().enabled = false;
                    GameController.gcInstance.playingPanel.Find("Player2").Find("BGImage").GetComponent<Animator>().enabled = true;
                    GameController.gcInstance.playingPanel.Find("Player1").Find("BGImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/BlueScoreBg");
                    break;
            }
        }

        private IEnumerator DelaybeforeCompTurn()
        {
            // Waits a random 1.5 to 2.5 seconds before the computer moves.
            yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 2.5f));
            ComputerTurn();
        }

        // Call playscontroller select line with next caculated line from GetNextLine()
        private void ComputerTurn()
        {
            // GetNextLine must return an unconsumed line. SelectLine ignores a consumed one, so
            // the turn never passes.
            SelectLine(currentPlayer.GetNextLine(remainingLines));
        }

        // Delay before display gameover screen
        private IEnumerator DelaybeforeGameOver()
        {
            // The sequence is 2 s, then the wait panel, 2 s, the ad, 1 s, and the panel is hidden:
            // 5 s in total before the result appears.
            yield return new WaitForSeconds(2);
            GameController.gcInstance.waitPanel.gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            adManagerObj.ShowInterstialAd();
            yield return new WaitForSeconds(1);
            GameController.gcInstance.waitPanel.gameObject.SetActive(false);
            GameOver();
        }
        
        public void GameOver()
        {
            // control given to GameController
            currentState = GameState.GAMEOVER;
            GameController.gcInstance.gameOverPanel.gameObject.SetActive(true);

            // Declare the winner
            if (m_Players[0].PlayerBoxes.Count > m_Players[1].PlayerBoxes.Count)
                GameController.gcInstance.gameOverPanel.Find("BGImage").Find("ResultText").GetComponent<Text>().text = m_Players[0].DisplayName+ " win"; 
            else if (m_Players[0].PlayerBoxes.Count < m_Players[1].PlayerBoxes.Count)
                GameController.gcInstance.gameOverPanel.Find("BGImage").Find("ResultText").GetComponent<Text>().text = m_Players[1].DisplayName+ " win"; 
            else
                GameController.gcInstance.gameOverPanel.Find("BGImage").Find("ResultText").GetComponent<Text>().text = "Game Draw";

            // Update gameover panel with respected details.
            GameController.gcInstance.gameOverPanel.Find("BGImage").Find("Player1").Find("PlayerName").GetComponent<Text>().text = m_Players[0].DisplayName;
            GameController.gcInstance.gameOverPanel.Find("BGImage").Find("Player2").Find("PlayerName").GetComponent<Text>().text = m_Players[1].DisplayName;
            GameController.gcInstance.gameOverPanel.Find("BGImage").Find("Player1").Find("PlayerCount").GetComponent<Text>().text = m_Players[0].PlayerBoxes.Count.ToString();
            GameController.gcInstance.gameOverPanel.Find("BGImage").Find("Player2").Find("PlayerCount").GetComponent<Text>().text = m_Players[1].PlayerBoxes.Count.ToString();

        }

        public void AddPlayer(Player[] players)
        {
            // Copied into a new list. At least two players are needed because Update reads
            // m_Players[1].
            m_Players = new List<Player>();
            foreach (Player p in players)
                m_Players.Add(p);

            // assuming Player 1 will start the game
            m_CurrentPlayer = 0;
            // The first player in the array always starts.
            currentPlayer = m_Players[m_CurrentPlayer];
            
            PlayerTurnAnim();
        }
    }
}
