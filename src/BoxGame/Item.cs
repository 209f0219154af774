/*
 * Lets one entry of an option-panel grid show an image and report its selection. Id must be set
 * before SetDataForItem runs, because that method records the entry's kind and builds a Resources
 * image path from Id. Start wires the Button so a click passes Id to GameController, which stores
 * the choice and highlights the grid entry whose object name equals that id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BoxGame {
    public class Item : MonoBehaviour
    {
        [HideInInspector]
        public int Id;
        [HideInInspector]
        public string imagePath;

        private string itemType;

        // Start is called before the first frame update
        void Start()
        {
            var button = GetComponent<Button>();

            button.onClick.AddListener(IteamClicked);
            
        }

        /// <summary>
        /// For "player1icon" with Id 3 the path is "Sprites/P1Icon/3", the same path StartGame
        /// later loads from the stored icon id. An unknown itemType leaves imagePath unchanged.
        /// </summary>
        public void SetDataForItem(string itemType) {
            this.itemType = itemType;

            switch (itemType)
            {
                case "boardsize":
                    imagePath = "Sprites/BoardSize/" + Id;
                    break;
                case "player1icon":
                    imagePath = "Sprites/P1Icon/" + Id;
                    break;
                case "player2icon":
                    imagePath = "Sprites/P2Icon/" + Id;
                    break;
            }

            transform.Find("Image").GetComponent<LoadImage>().SetProfileImage(imagePath);
        }

        /// <summary>
        /// Does nothing until SetDataForItem has set itemType, since no case matches a null type.
        /// </summary>
        public void IteamClicked() {
            switch (itemType)
            {
                case "boardsize":
                    GameController.gcInstance.SetBoardSize(Id);
                    break;
                case "player1icon":
                    GameController.gcInstance.SetPlayerBoxIcon("playerone", Id.ToString());
                    break;
                case "player2icon":
                    GameController.gcInstance.SetPlayerBoxIcon("playertwo", Id.ToString());
                    break;
            }
        }


        public void OnClick() {

        }
    }
}
