using System;
using System.Collections.Generic;
using UnityEngine;

namespace BoxGame
{
    /// <summary>
    /// Singleton that builds the dot grid, the lines between dots and the boxes they enclose, and
    /// answers neighbour queries for the playing logic.
    /// </summary>
    public class GameBoard : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to wake; later instances leave it unchanged.
        /// </summary>
        public static GameBoard gbInstant = null;


        private enum _alignment
        {
            horizontal,
            vertical
        }

        // Variables
        private Transform playingScreen;        // this is all game object transform

        //---board size---
        private int m_Rows;                     // total rows on board
        /// <summary>
        /// The board is a grid of corners (dots), not boxes: 5 means 5x5 dots and 4x4 boxes.
        /// </summary>
        private int m_Columns;                  // total columns on board
        /// <summary>
        /// Fixed 6x6 world units, set in Start; corner spacing is this size divided by the dot
        /// count.
        /// </summary>
        private Vector2 gridSize = Vector2.zero;// size of board playable area

        //---Corners---
        private Transform corners;              // Holder for corners
        private GameObject cornerObj;           // prefab of corner
        private Vector2 cornerSpriteSize;       // size of corner sprite
        private Transform[,] cornerArray;       // array of all corners

        //---Lines---
        private Transform lines;                // Holder for lines
        private GameObject lineObj;             // prefab of line
        private float lineScale;                // calculated size of line
        private int _totalLines;                // total number of lines in game
        public int totalLines
        {
            get { return _totalLines; }
        }
        private Dictionary<string, Line> allLines = new Dictionary<string, Line>();
        /// <summary>
        /// Offsets (d, x, y) from a box's top-left index to its four sides: top H(x,y), bottom
        /// H(x+1,y), left V(x,y), right V(x,y+1).
        /// </summary>
        private LineIndex[] lineDirections = {new LineIndex(0, 0 ,0),
                                             new LineIndex(0, 1, 0),
                                             new LineIndex(1, 0, 0),
                                             new LineIndex(1, 0, 1)};

        //---Boxes---
        private Transform boxes;                // Holder for Boxes
        private GameObject boxObj;              // prefab of Box
        private float boxScale;                 // calculated size of box
        private Dictionary<string, Box> allBox = new Dictionary<string, Box>();
        /// <summary>
        /// Reused scratch array that BoxNeighbour fills on every call, so it is not safe for
        /// overlapping calls.
        /// </summary>
        private BoxIndex[] boxDirections = new BoxIndex[2];

        //
        //--- functions to initialize board ---
        //
        private void Awake()
        {
            // No else branch: a second board keeps running but gbInstant still points at the first
            // one.
            if (gbInstant == null) {
                gbInstant = this;
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            // Prefabs and grid size load here, so InitializeBoard must not run before this Start.
            gridSize = new Vector2(6.0f, 6.0f);
            cornerObj = Resources.Load<GameObject>("Prefabs/Corner");           // load the corner object
            lineObj = Resources.Load<GameObject>("Prefabs/Line");               // load the line object
            boxObj = Resources.Load<GameObject>("Prefabs/Box");                 // load the box object
        }

        /// <summary>
        /// Rows and columns count dots. Each row needs at least two dots, because InitLines reads
        /// cornerArray[0, 1].
        /// </summary>
        public void InitializeBoard(int row, int col)
        {
            // first store all passed value
            m_Rows = row;
            m_Columns = col;

            // initialize the corners
            InitCorners();

        }

        /// <summary>
        /// Places m_Rows x m_Columns corners evenly across gridSize, centred on this transform.
        /// With 5 dots the spacing is 6/5 = 1.2 and the first dot sits at -3 + 0.6 = -2.4.
        /// </summary>
        public void InitCorners()
        {
            // intialize a new array with new rows and column
            cornerArray = new Transform[m_Rows, m_Columns];

            // find the corners parent object
            corners = GameController.gcInstance.board.Find("Corners");

            // create a vector base point
            Vector2 basePos;

            // cache the corners object size, that is fixed  count sprite size and scale manually
            // Only the unscaled sprite size is cached. The line and box offsets below are based on
            // it.
            cornerSpriteSize = cornerObj.GetComponent<SpriteRenderer>().sprite.bounds.size;

            // create a vector for how many corners are going to place in which space
            Vector2 mrSpacing = new Vector2(gridSize.x / m_Columns, gridSize.y / m_Rows);

            // calculate base position for corner object
            basePos = new Vector2(-(gridSize.x / 2) + (mrSpacing.x / 2), -(gridSize.y / 2) + (mrSpacing.y / 2));

            // Instantiate corners using loop
            // loop per row
            for(int r = 0; r < m_Rows; r++) {
                // loop per column
                for (int c = 0; c < m_Columns; c++)
                {
                    // calculate the corner position
                    Vector2 corPos = new Vector2(c * mrSpacing.x + basePos.x + transform.position.x,
                                                 -r * mrSpacing.y - basePos.y + transform.position.y);
                    
                    // instantiate the corner object
                    GameObject gObj = Instantiate(cornerObj, corPos, Quaternion.identity);

                    // change all parent to corners
                    gObj.transform.parent = corners.transform;

                    // rename the object
                    gObj.name = "C_" + r + "_" + c;

                    // store it in the corner array
                    cornerArray[r, c] = gObj.transform;
                }
            }

            // now initialize the lines
            InitLines();
        }

        /// <summary>
        /// Creates every horizontal and vertical line between adjacent corners. It sets their count
        /// and registers them with PlayingController, then builds the boxes.
        /// </summary>
        public void InitLines()
        {
            // calculate how many lines are there on board
            _totalLines = (m_Rows * (m_Columns - 1)) + ((m_Rows - 1) * (m_Columns));

            // find the lines parent
            lines = GameController.gcInstance.board.Find("Lines");

            // cache the line Object size, that is fixed count sprite size and scale manually
            Vector2 lineSize = lineObj.GetComponent<SpriteRenderer>().sprite.bounds.size;
            
            // calculate scale for line
            lineScale = Mathf.Abs(cornerArray[0, 1].localPosition.x - cornerArray[0, 0].localPosition.x)
                         - cornerSpriteSize.x;

            // now scale the line object
            lineObj.transform.localScale = new Vector3(lineScale, 1.0f, 1.0f);

            // first make loop to create every horizontal line
            for (int r = 0; r < m_Rows; r++) {
                // Horizontal lines run between columns c and c+1, so a row has m_Columns - 1 of
                // them. With 5x5 dots there are 5*4 + 4*5 = 40 lines.
                for (int c = 0; c < (m_Columns - 1); c++)
                {
                    // calculate position for line
                    Vector2 linePos = cornerArray[r, c].localPosition + new Vector3(cornerSpriteSize.x / 2, 0.0f, 0.0f);

                    // instantiate the line object
                    GameObject gObj = Instantiate(lineObj, linePos, Quaternion.identity);
                    // Lines start invisible; a player's line sprite is assigned when the line is
                    // drawn.
                    gObj.GetComponent<SpriteRenderer>().sprite = null;

                    // change its parents
                    gObj.transform.parent = lines.transform;

                    // rename the object
                    gObj.name = "H_" + r + "_" + c;
                    gObj.tag = "Line";
                    gObj.AddComponent<Line>().isHorizontal = true;
                    // d = 0 marks horizontal. The ToString key of LineIndex is the dictionary key
                    // used for neighbour lookups.
                    gObj.GetComponent<Line>().lIndex = new LineIndex(0, r, c);

                    // add the lone to the dictionary with "d_x_y" type unique name
                    allLines.Add(gObj.GetComponent<Line>().lIndex.ToString(), gObj.GetComponent<Line>());
                }
            }

            // make loop to create every vertical line
            for (int r = 0; r < (m_Rows - 1); r++)
            {
                // Vertical lines run between rows r and r+1 in every column.
                for (int c = 0; c < m_Columns; c++)
                {
                    // calculate position for line
                    Vector2 linePos = cornerArray[r, c].localPosition - new Vector3(0.0f, cornerSpriteSize.x / 2, 0.0f);

                    // instantiate the line object
                    GameObject gObj = Instantiate(lineObj, linePos, Quaternion.Euler(0.0f, 0.0f, -90.0f));
                    gObj.GetComponent<SpriteRenderer>().sprite = null;

                    // change its parents
                    gObj.transform.parent = lines.transform;

                    // rename the object
                    gObj.name = "V_" + r + "_" + c;
                    gObj.tag = "Line";
                    // d = 1 marks vertical, matching the lineDirections offsets.
                    gObj.AddComponent<Line>().isVertical = true;
                    gObj.GetComponent<Line>().lIndex = new LineIndex(1, r, c);

                    // add the line to the dictionary with "d_x_y" type unique name
                    allLines.Add(gObj.GetComponent<Line>().lIndex.ToString(), gObj.GetComponent<Line>());
                }
            }

            // PlayingController receives copies, so removing played lines from remainingLines
            // leaves this board's allLines complete.
            PlayingController.pcInstance.allLines = new Dictionary<string, Line>(allLines);
            PlayingController.pcInstance.remainingLines = new Dictionary<string, Line>(allLines);
            // Stored from the dictionary count, so it equals _totalLines unless a duplicate key
            // threw earlier.
            PlayingController.m_PossibleLines = allLines.Count;

            // Initialize Boxes
            InitBoxes();
        }

        /// <summary>
        /// Creates one box per cell enclosed by four lines, (rows-1) x (cols-1) in all. Boxes are
        /// scaled like the line length so they fill a cell.
        /// </summary>
        public void InitBoxes()
        {
            // find parent for boxes
            boxes = GameController.gcInstance.board.Find("Boxes");

            // cache the Box Object size, that is fixed count sprite size and scale manually
            Vector2 boxSize = boxObj.GetComponent<SpriteRenderer>().sprite.bounds.size;

            // calculate scale for box
            boxScale = lineScale;

            // now scale the box object
            boxObj.transform.localScale = new Vector3(boxScale, boxScale, 1.0f);

            // make loop to create every box
            for (int r = 0; r < (m_Rows - 1); r++)
            {
                // The box at (r,c) sits below and to the right of corner (r,c), keyed as "x_y" by
                // BoxIndex.
                for (int c = 0; c < (m_Columns - 1); c++)
                {
                    // calculate position for Box
                    Vector2 boxPos = cornerArray[r, c].localPosition 
                                        + new Vector3(cornerSpriteSize.x / 2, - cornerSpriteSize.y / 2, 0.0f);

                    // instantiate the Box object
                    GameObject gObj = Instantiate(boxObj, boxPos, Quaternion.identity);
                    // Boxes start invisible until a player claims them.
                    gObj.GetComponent<SpriteRenderer>().sprite = null;

                    // change its parents
                    gObj.transform.parent = boxes.transform;

                    // rename the object
                    gObj.AddComponent<Box>().bIndex = new BoxIndex(r,c);
                    gObj.name = "B_" + r + "_" + c;
                    gObj.tag = "Box";

                    // add the box to the dictionary with "x_y" type unique name
                    allBox.Add(gObj.GetComponent<Box>().bIndex.ToString(), gObj.GetComponent<Box>());
                }
            }
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame, so the children still exist until then.
        /// </summary>
        public void RemoveCorners()
        {
            // remove all corners
            foreach (Transform temp in corners) {
                GameObject.Destroy(temp.gameObject);
            }

            // remake corners array
            cornerArray = new Transform[0, 0];
        }

        /// <summary>
        /// The PlayingController dictionaries are cleared as well so that no stale Line references
        /// remain between games.
        /// </summary>
        public void RemoveLines()
        {
            // remove all lines
            foreach (Transform temp in lines)
            {
                GameObject.Destroy(temp.gameObject);
            }

            // remove alll lines and clear dictionary
            allLines.Clear();

            PlayingController.pcInstance.allLines.Clear();
            PlayingController.pcInstance.remainingLines.Clear();
            PlayingController.m_PossibleLines = 0;
        }
        /// <summary>
        /// Boxes are destroyed and the dictionary cleared so that the next InitBoxes can Add the
        /// same keys without a duplicate-key exception.
        /// </summary>
        public void RemoveBoxes()
        {
            // remove all boxes
            foreach (Transform temp in boxes)
            {
                GameObject.Destroy(temp.gameObject);
            }

            // clear boxes dictionary
            allBox.Clear();
        }

        //
        //--- functions that using for game
        //
        public Dictionary<string, Line> LineNeighbour(Box box)
        {
            // Returns the existing sides of a box, keyed by line index. Offsets that fall off the
            // board are skipped.
            Dictionary<string, Line> returnDict = new Dictionary<string, Line>();
            LineIndex c_index = new LineIndex(0, box.bIndex.x, box.bIndex.y);
            foreach (LineIndex lIndex in lineDirections)
            {
                LineIndex temp = c_index + lIndex;
                if (allLines.ContainsKey(temp.ToString()))
                {
                    returnDict.Add(temp.ToString(), allLines[temp.ToString()]);
                }
            }

            return returnDict;
        }

        /// <summary>
        /// Returns the one or two boxes bordering a line. A horizontal line touches the boxes above
        /// (x-1) and below (x). A vertical line touches the boxes left (y-1) and right (y).
        /// Off-board boxes are skipped.
        /// </summary>
        public Dictionary<string,Box> BoxNeighbour(Line line)
        {
            Dictionary<string, Box> returnDict = new Dictionary<string, Box>();

            if (line.lIndex.d == 0) {
                boxDirections[0] = new BoxIndex(-1, 0);
                boxDirections[1] = new BoxIndex(0, 0);
            }
            else {
                boxDirections[0] = new BoxIndex(0, -1);
                boxDirections[1] = new BoxIndex(0, 0);
            }
            BoxIndex c_index = new BoxIndex(line.lIndex.x, line.lIndex.y);
            foreach (BoxIndex bIndex in boxDirections)
            {
                BoxIndex temp = c_index + bIndex;
                if (allBox.ContainsKey(temp.ToString()))
                {
                    returnDict.Add(temp.ToString(), allBox[temp.ToString()]);
                }
            }

            return returnDict;
        }

        /// <summary>
        /// Lists the unfilled boxes next to this line that already have three consumed sides,
        /// meaning this line would close them. The line itself must not be consumed yet, or it
        /// would count toward the three.
        /// </summary>
        public Dictionary<string,Box> SpaculateLine(Line line)
        {
            Dictionary<string, Box> returnBoxes = new Dictionary<string, Box>();
            Dictionary<string, Box> nBoxes = BoxNeighbour(line);

            foreach(Box box in nBoxes.Values)
            {
                if (box.isBoxFilled) {
                    continue;
                }
                Dictionary<string, Line> nLines = LineNeighbour(box);
                int temp = 0;
                foreach (Line l in nLines.Values)
                {
                    if (l.isConsumed)
                    {
                        temp++;
                    }
                }

                // if three line are consumed then it take consider of giving points
                if (temp == 3) {
                    returnBoxes.Add(box.bIndex.ToString(), box);
                }
            }
            return returnBoxes;
        }
    }
}
