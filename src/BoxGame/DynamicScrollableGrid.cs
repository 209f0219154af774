using System.Collections.Generic;
using UnityEngine;

namespace BoxGame
{
    /// <summary>
    /// Builds the option panel's grids: board sizes and both players' icons. Everything is built at
    /// the call, as GameController reads the lists right after it.
    /// </summary>
    public class DynamicScrollableGrid : MonoBehaviour
    {
        public Transform boardGrid;             // Holder for the board size items
        public Transform player1Grid;           // Holder for the player 1 icon items
        public Transform player2Grid;           // Holder for the player 2 icon items

        [HideInInspector]
        public List<GameObject> bItems = new List<GameObject>();
        [HideInInspector]
        public List<GameObject> playerOneItems = new List<GameObject>();
        [HideInInspector]
        public List<GameObject> playerTwoItems = new List<GameObject>();

        // board sizes from 3 to 8 dots
        public void BoardListRefresh()
        {
            ListRefresh(bItems, boardGrid, 3, 8, "boardsize");
        }

        // player icons from 1 to 6
        public void Player1ListRefresh()
        {
            ListRefresh(playerOneItems, player1Grid, 1, 6, "player1icon");
        }

        public void Player2ListRefresh()
        {
            ListRefresh(playerTwoItems, player2Grid, 1, 6, "player2icon");
        }

        private void ListRefresh(List<GameObject> items, Transform grid, int firstId, int lastId, string itemType)
        {
            // drop the old items
            foreach (GameObject obj in items)
                Destroy(obj);
            items.Clear();

            // one item per id, named after its id
            GameObject itemObj = Resources.Load<GameObject>("Prefabs/Item");
            for (int id = firstId; id <= lastId; id++)
            {
                GameObject gObj = Instantiate(itemObj, grid.position, Quaternion.identity);
                gObj.transform.parent = grid;
                gObj.name = id.ToString();
                gObj.GetComponent<Item>().Id = id;
                gObj.GetComponent<Item>().SetDataForItem(itemType);
                items.Add(gObj);
            }
        }
    }
}
