using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BoxGame {

    /// <summary>
    /// Tag strings shared across scripts. They must match the tags defined in the Unity project.
    /// </summary>
    public static class AllTags
    {
        public static string PlayerOne = "PlayerOne";
        public static string PlayerTwo = "PlayerTwo";
        public static string Player = "Player";
        public static string Line = "Line";
        public static string Box = "Box";
    }

    /// <summary>
    /// Persistent singleton that drives menus, option selection, game start and restart, and store
    /// links.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        public static GameController gcInstance = null;

        // ANCHOR Variables
        //---Screen Object
        public Transform playingScreen;         // Store informatation about gameObject

        //---Panels Object
        [HideInInspector]
        public Transform homePanel;             // Store informatation about home canvas panel object
        [HideInInspector]
        public Transform optionPanel;           // Store informatation about option canvas panel object
        [HideInInspector]
        public Transform playingPanel;          // Store informatation about playing canvas panel object
        [HideInInspector]
        public Transform gameOverPanel;         // Store informatation about game over canvas panel object
        [HideInInspector]
        public Transform waitPanel;              // Store information about wait canvas panel object
        [HideInInspector]
        public Transform moreGamePanel;         // Store information about more game canvas panel object

        //---Sub-Panels Object
        private Transform computerOption;       // Transform of computer option panel
        private Transform playersIcon;           // Transform of player icon panel
        private Transform player1Icon;          // Transform of player1 icon panel
        private Transform player2Icon;          // Transform of player2 icon panel

        //---Box Container
        [HideInInspector]
        public Transform player1CountBox;       // Player1 score box location
        [HideInInspector]
        public Transform player2CountBox;       // Player2 score box location
        [HideInInspector]
        public Transform board;                 // board background icone location

        //---Player game Components
        private Sprite pOneLineSprite;          // Prefab Line Sprite Object 1
        private Sprite pTwoLineSprite;          // Prefab Line Sprite Object 2
        private Sprite pOneBoxBGSprite;         // Prefab Background Box Sprite Object 1
        private Sprite pTwoBoxBGSprite;         // Prefab Background Box Sprite Object 2
        private Sprite pOneBoxSprite;           // Prefab Cross sprite object 1
        private Sprite pTwoBoxSprite;           // Prefab Cross sprite object 2

        //---Game Option
        public static string playerType;        // Store which player type user select
        public static int boardSizeSelected;    // Store which board size user select
        public static int playerMode;           // Store which player mode user select
        InputField playerOneField;              // Player 1 name input field
        InputField playerTwoField;              // Player 2 name input field
        private string playerOneName;           // Player 1 name stored here
        private string playerTwoName;           // Player 2 name stored here
        private string pOneBoxID;               // Player 1 Box icon id
        private string pTwoBoxID;               // Player 2 Box icon id

        //---Ads Manager
        [HideInInspector]
        public AdManager adManagerObj;
        /// <summary>
        /// Static, so it is shared by every controller instance.
        /// </summary>
        private static Action<GameObject> cb;


        // Awake is called when the script instance is being loaded
        private void Awake()
        {
            // A duplicate controller destroys itself, but the code below still runs on it during
            // this Awake.
            if (gcInstance == null)
            {
                gcInstance = this;
            }
            else if (gcInstance != this)
            {
                Destroy(gameObject);
            }

            DontDestroyOnLoad(gameObject);
            // Expects an object named exactly "GameController" that carries an AdManager.
            adManagerObj = GameObject.Find("GameController").GetComponent<AdManager>();
        }
        // Start is called before the first frame update called by unity
        void Start()
        {
            // cache the board object
            board = playingScreen.Find("Board");

            // cache the respective game panels
            homePanel = GameObject.Find("Canvas").transform.Find("HomePanel");
            optionPanel = GameObject.Find("Canvas").transform.Find("OptionPanel");
            playingPanel = GameObject.Find("Canvas").transform.Find("PlayingPanel");
            gameOverPanel = GameObject.Find("GameOverCanvas").transform.Find("GameOverPanel");
            waitPanel = GameObject.Find("GameOverCanvas").transform.Find("WaitPanel");
            moreGamePanel = GameObject.Find("Canvas").transform.Find("MoreGamePanel");

            // cache the respective game sub-panels
            computerOption = optionPanel.Find("ComputerOption");
            playersIcon = optionPanel.Find("PlayersIcon");
            player1Icon = playersIcon.Find("Player1Icon");
            player2Icon = playersIcon.Find("Player2Icon");

            // get input field of both player and cache it into variable
            playerOneField = player1Icon.Find("InputField").GetComponent<InputField>();
            playerTwoField = player2Icon.Find("InputField").GetComponent<InputField>();

            // cache score box for player 1 and 2
            player1CountBox = playingPanel.Find("Player1");
            player2CountBox = playingPanel.Find("Player2");
        }

        // ============================================ GameController local methods started ============================================
        //
        //--- Home Panel functions calles functions to switch menus
        //
        // local game ON options menu functions

        /*======= Option menu functions starts ==========*/
        /* =========================================================================================================
           option menu functions used to build game variable exmp. player per size, player mode and player name
        // this function opens option menu that helps to select various mode of the game exmp. Player Mode, 
        // this function also helps to reset the option values
            
           ========================================================================================================== */
        public void OpenOptionMenu(string pType) {
            // The banner is hidden while the options screen is open and shown again when it closes
            // or a game starts.
            adManagerObj.bannerView.Hide();

            // set option panel active
            optionPanel.gameObject.SetActive(true);
            playingScreen.gameObject.SetActive(true);

            // refresh all the dynamic scroll menu
            optionPanel.GetComponent<DynamicScrollableGrid>().BoardListRefresh();
            optionPanel.GetComponent<DynamicScrollableGrid>().Player1ListRefresh();
            optionPanel.GetComponent<DynamicScrollableGrid>().Player2ListRefresh();

            // Only "local" and "computer" are handled. Any other value leaves the names and panels
            // unchanged.
            playerType = pType;
            switch (playerType)
            {
                case "local":
                    // disable computer option menu
                    computerOption.gameObject.SetActive(false);

                    // change the position of player icon panel
                    playersIcon.localPosition = new Vector3(0.0f, 60.0f, 0.0f);  

                    // set player1 icon panel active
                    player1Icon.gameObject.SetActive(true);
                    // set player2 icon panel active
                    player2Icon.gameObject.SetActive(true);
                    playerOneName = "Player 1";
                    playerTwoName = "Player 2";
                    break;
                case "computer":
                    // enable computer option menu
                    computerOption.gameObject.SetActive(true);

                    // change the position of player icon panel
                    playersIcon.localPosition = new Vector3(0.0f, -155.0f, 0.0f);

                    // set player1 icon panel active
                    player1Icon.gameObject.SetActive(true);
                    // set player2 icon panel deactive
                    player2Icon.gameObject.SetActive(false);
                    // These defaults stand until SetPlayerName overwrites them from the input
                    // fields.
                    playerOneName = "You";
                    playerTwoName = "Computer";
                    break;
            }

            // Resets the board size, mode and icons each time the menu opens, so earlier choices
            // do not carry over.
            SetOptionMenu();

        }

        // this function help to close option menu
        public void CloseOptionMenu() {
            adManagerObj.bannerView.Show();
            // trun off the main canvas panel
            optionPanel.gameObject.SetActive(false);
        }

        // this functions sets default values to the option variables
        public void SetOptionMenu() {
            // default board size 5
            SetBoardSize(5);

            // now take path on player type parameter
            switch (playerType) {
                case "local":
                    // default player mode is local
                    playerMode = 0;
                    break;
                case "computer":
                    
                    // default player mode is easy
                    playerMode = 1;

                    // default set easy button for case of computer option
                    SetComputerComplexity(1);
                    break;
            }
            SetPlayerBoxIcon("playerone", "1");
            SetPlayerBoxIcon("playertwo", "1");

        }

        //
        //--- End of Options Panel functions  ---
        //

        // set the board size
        public void SetBoardSize(int boardSize) {
            // set board size
            boardSizeSelected = boardSize;

            // change the color of selected button
            optionPanel.GetComponent<DynamicScrollableGrid>().bItems.ForEach((GameObject obj) => {
                // Board size items are matched by GameObject name, so each item must be named
                // after its size number.
                if (obj.name == boardSizeSelected.ToString())
                {
                    obj.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/SelectionMask");
                    obj.transform.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                } else {
                    // Unselected items are hidden by setting alpha to 0; the selection sprite
                    // itself stays assigned.
                    obj.transform.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                }
            });
        }

        // set computer complexity larevel
        public void SetComputerComplexity(int compType) {

            // set opponent mode
            playerMode = compType;

            // set mask over selected button
            if (compType == 1)
            {
                computerOption.Find("Buttons").Find("EasyButton").GetComponent<Image>()
                                .sprite = Resources.Load<Sprite>("Sprites/SelectionMask");

                // change the color of selected button
                computerOption.Find("Buttons").Find("EasyButton").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                computerOption.Find("Buttons").Find("HardButton").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            }
            else
            {
                computerOption.Find("Buttons").Find("HardButton").GetComponent<Image>()
                                .sprite = Resources.Load<Sprite>("Sprites/SelectionMask");

                // change the color of selected button
                computerOption.Find("Buttons").Find("EasyButton").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                computerOption.Find("Buttons").Find("HardButton").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
        }

        // set player name 
        public void SetPlayerName(string playerId) {
            // stere the playername
            switch (playerId)
            {
                case "playerone":
                    // store the name of player one 
                    playerOneName = playerOneField.text;
                    break;
                case "playertwo":
                    // store the name of player two 
                    playerTwoName = playerTwoField.text;
                    break;
            }
        }

        // set player box icon
        public void SetPlayerBoxIcon(string playerId, string iconId) {
            // store the icon of the player
            switch (playerId)
            {
                case "playerone":

                    // store the icon id of player one
                    pOneBoxID = iconId;

                    // change the color of selected button
                    optionPanel.GetComponent<DynamicScrollableGrid>().playerOneItems.ForEach((GameObject obj) => {
                        // Icon items are matched by name to the icon id passed in.
                        if (obj.name == iconId)
                        {
                            obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/SelectionMask");
                            obj.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                        }
                        else
                        {
                            obj.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                        }
                    });
                    break;
                case "playertwo":

                    // store the icon id of player two
                    pTwoBoxID = iconId;

                    // change the color of selected button
                    optionPanel.GetComponent<DynamicScrollableGrid>().playerTwoItems.ForEach((GameObject obj) => {
                        if (obj.name == iconId)
                        {
                            obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/SelectionMask");
                            obj.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                        }
                        else
                        {
                            obj.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                        }
                    });
                    break;
            }
        }

        /*======== Option menu functions ends ===========*/

        /*======== Start game functions started =========*/

        // prepare the game data before start. called by StartGame  function
        void StartGameData() {
            // A computer game has no player two icon picker, so the computer uses player one's
            // icon.
            if (playerType == "computer")
            {
                pTwoBoxID = pOneBoxID;
            }
        }

        // start game function
        public void StartGame() {
            adManagerObj.bannerView.Show();
            StartGameData();
            pOneLineSprite = Resources.Load<Sprite>("Sprites/BlueLine");
            pTwoLineSprite = Resources.Load<Sprite>("Sprites/PinkLine");
            pOneBoxBGSprite = Resources.Load<Sprite>("Sprites/BlueBoxBG");
            pTwoBoxBGSprite = Resources.Load<Sprite>("Sprites/PinkBoxBG");
            pOneBoxSprite = Resources.Load<Sprite>("Sprites/P1Icon/" + pOneBoxID);
            // The icon id is also the resource name under P1Icon or P2Icon.
            pTwoBoxSprite = Resources.Load<Sprite>("Sprites/P2Icon/" + pTwoBoxID);

            // With a playerMode other than 0, 1 or 2 both entries stay null and are still passed
            // to AddPlayer.
            Player[] tPlayer = new Player[2];

            // distribute the player as per their mode
            switch (playerMode) {
                case 0:
                    // normal mode
                    tPlayer[0] = new InkInputPlayer(playerOneName, "P1", pOneLineSprite, pOneBoxBGSprite, pOneBoxSprite, false);
                    tPlayer[1] = new InkInputPlayer(playerTwoName, "P2", pTwoLineSprite, pTwoBoxBGSprite, pTwoBoxSprite, false);
                    break;
                case 1:
                    // easy mode
                    tPlayer[0] = new InkInputPlayer(playerOneName, "P1", pOneLineSprite, pOneBoxBGSprite, pOneBoxSprite, false);
                    tPlayer[1] = new AI_PickRandomPoint(playerTwoName, "P2", pTwoLineSprite, pTwoBoxBGSprite, pTwoBoxSprite, true);
                    break;
                case 2:
                    // hard mode
                    tPlayer[0] = new InkInputPlayer(playerOneName, "P1", pOneLineSprite, pOneBoxBGSprite, pOneBoxSprite, false);
                    tPlayer[1] = new AI_PickHighPoint(playerTwoName, "P2", pTwoLineSprite, pTwoBoxBGSprite, pTwoBoxSprite, true);
                    break;
            }

            homePanel.gameObject.SetActive(false);
            optionPanel.gameObject.SetActive(false);
            playingPanel.gameObject.SetActive(true);

            // ANCHOR Here give name to player
            player1CountBox.Find("BGImage").Find("PlayerName").GetComponent<Text>().text = playerOneName;
            player2CountBox.Find("BGImage").Find("PlayerName").GetComponent<Text>().text = playerTwoName;

            // default set score count to zero 
            player1CountBox.Find("BGImage").Find("PlayerCount").GetComponent<Text>().text = 0.ToString();
            player2CountBox.Find("BGImage").Find("PlayerCount").GetComponent<Text>().text = 0.ToString();

            // The same value is used for rows and columns, so the board is always square.
            GameBoard.gbInstant.InitializeBoard(boardSizeSelected, boardSizeSelected);

            // Lines must exist before this point, because InitLines has already filled
            // PlayingController's line dictionaries.
            PlayingController.pcInstance.AddPlayer(tPlayer);

            StartCoroutine(WaitBeforeStart());
        }

        /// <summary>
        /// Input is held off for one second after the board appears, by delaying the change to
        /// PLAYING.
        /// </summary>
        IEnumerator WaitBeforeStart() {
            yield return new WaitForSeconds(1f);
            PlayingController.currentState = PlayingController.GameState.PLAYING;
            yield break;
        }
        /*======== Start game functions ends ============*/

        /*======== End Box >> game functions start =======*/
        // This function call to restart current game
        public void RestartGame()
        {
            adManagerObj.bannerView.Show();
            // making inactive all object and active home panel
            homePanel.gameObject.SetActive(true);
            optionPanel.gameObject.SetActive(false);
            playingPanel.gameObject.SetActive(false);
            gameOverPanel.gameObject.SetActive(false);
            waitPanel.gameObject.SetActive(false);

            // remove all corners, lines and boxes
            GameBoard.gbInstant.RemoveCorners();
            GameBoard.gbInstant.RemoveLines();
            GameBoard.gbInstant.RemoveBoxes();

            // diactive playing screen
            playingScreen.gameObject.SetActive(false);
        }
        /*======== End Box >> game functions end =========*/

        /*============== More Game Starts ===============*/
        // open more game panel
        public void MoreGame()
        {
            moreGamePanel.gameObject.SetActive(true);
        }

        // close more game panel
        public void CloseMoreGamePanel()
        {
            moreGamePanel.gameObject.SetActive(false);
        }

        // open different game using play store
        public void OpenGame(string gameName)
        {
            // Unknown names do nothing.
            switch (gameName)
            {
                case "MirrorMosaic":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvitix.mirrormosaic");
                    break;
                case "SOS":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvitix.sosglow");
                    break;
                case "SlideToon":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvitix.slidetoonpuzzle");
                    break;
                case "Mosaic":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvitix.mosaickidspuzzle");
                    break;
                case "Mosaic2":
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvitix.mosaichexpuzzle2");
                    break;
                case "More":
                    Application.OpenURL("https://play.google.com/store/apps/developer?id=ObviTix");
                    break;
            }
        }

        // rate us
        public void RateUs()
        {
            // Built from Application.identifier, so the link follows the installed package name.
            Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);
        }

        /*============== More Game End  ===============*/

        // ============================================ GameController Local Method ended ============================================
    } 
}
