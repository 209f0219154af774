/*
 * Runs the game as a player would, through typed commands and host clicks and frames, then reads
 * the scene back through the controllers' static instances to check menus, turns, scoring, game
 * over, store links and board geometry. The constructor clears the three statics, captures console
 * output, builds the scene and runs the host until idle before any test acts. The helpers locate
 * objects by the child names the game gives them, so a renamed line, box or text child breaks
 * every test that reaches it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the game's singletons and the scene are shared
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BoxGame.Tests
{
    // Each test drives a fresh copy of the example's scene with its typed commands, which call the
    // game's own handlers, and with clicks and frames on the game clock.
    public class GameTests
    {
        /// <summary>
        /// The constructor points Console at this writer, so a test can check for printed messages
        /// such as the interstitial one.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// Read on each access rather than cached, because the constructor sets the statics to null
        /// before the scene is built again.
        /// </summary>
        private GameController gc { get { return GameController.gcInstance; } }
        private PlayingController pc { get { return PlayingController.pcInstance; } }

        public GameTests()
        {
            // Output is redirected before the scene is built, so anything written while it is
            // built is captured too.
            Console.SetOut(output);
            // All three are cleared, so no object from the previous test's scene can be reached
            // through them.
            GameController.gcInstance = null;
            PlayingController.pcInstance = null;
            GameBoard.gbInstant = null;
            Program.BuildScene();
            Host.RunUntilIdle();
        }

        private void Run(params string[] commands)
        {
            foreach (string command in commands) Program.Run(command);
        }

        private void Play(string lines)
        {
            // Each space-separated word becomes one "line" command: Play("H_0_0 V_0_0") runs "line
            // H_0_0" and then "line V_0_0".
            foreach (string line in lines.Split(' ')) Program.Run("line " + line);
        }

        // a click on a line and one frame
        private void Click(string line)
        {
            // The click is taken in the 0.1 second frame that follows it, so a click without a
            // frame has no effect.
            Host.Click(Program.LineMiddle(line));
            Host.Frame(0.1f);
        }

        private Line Line(string name)
        {
            return gc.board.Find("Lines").Find(name).GetComponent<Line>();
        }

        private int Count(string holder)
        {
            // Enumerating a Transform yields its direct children, so this counts the objects in
            // that holder.
            return gc.board.Find(holder).Cast<Transform>().Count();
        }

        private string Text(Transform t, string child)
        {
            return t.Find(child).GetComponent<Text>().text;
        }

        private bool LitButton(string name)
        {
            return Program.Lit(gc.optionPanel.Find("ComputerOption").Find("Buttons").Find(name));
        }

        private void AssertNames(string one, string two)
        {
            Assert.Equal(one, Text(gc.player1CountBox.Find("BGImage"), "PlayerName"));
            Assert.Equal(two, Text(gc.player2CountBox.Find("BGImage"), "PlayerName"));
        }

        private void AssertResult(string result, string one, string two)
        {
            Transform panel = gc.gameOverPanel.Find("BGImage");
            Assert.True(gc.gameOverPanel.gameObject.activeSelf);
            Assert.Equal(result, Text(panel, "ResultText"));
            Assert.Equal(one, Text(panel.Find("Player1"), "PlayerCount"));
            Assert.Equal(two, Text(panel.Find("Player2"), "PlayerCount"));
        }

        [Fact]
        public void LocalOptionsOpenWithDefaultsAndBackClosesThem()
        {
            Run("local");
            DynamicScrollableGrid grid = gc.optionPanel.GetComponent<DynamicScrollableGrid>();
            // After "local" the options show board size 5 and icon 1 for each player, and the
            // banner is hidden until "back".
            Assert.Equal("5", Program.Chosen(grid.bItems));
            Assert.Equal("1", Program.Chosen(grid.playerOneItems));
            Assert.Equal("1", Program.Chosen(grid.playerTwoItems));
            Assert.False(gc.adManagerObj.bannerView.isShowing);

            Run("back");
            Assert.False(gc.optionPanel.gameObject.activeSelf);
            Assert.True(gc.adManagerObj.bannerView.isShowing);

            Run("local", "start");
            AssertNames("Player 1", "Player 2");
        }

        [Fact]
        public void ComputerOptionsOpenOnEasyWithoutPlayerTwoIcons()
        {
            Run("computer");
            Assert.True(LitButton("EasyButton"));
            Assert.False(LitButton("HardButton"));
            Assert.False(gc.optionPanel.Find("PlayersIcon").Find("Player2Icon").gameObject.activeSelf);

            Run("start");
            AssertNames("You", "Computer");
        }

        [Fact]
        public void BoardSizeAndIconArePickedByTappingItems()
        {
            Run("local", "size 3", "icon 1 4", "start");
            // A size 3 board has 3 × 3 = 9 corners, 2 × 3 × 2 = 12 lines and 2 × 2 = 4 boxes.
            Assert.Equal(9, Count("Corners"));
            Assert.Equal(12, Count("Lines"));
            Assert.Equal(4, Count("Boxes"));

            // player one closes the top left box
            Play("H_0_0 H_2_1 V_0_0 V_1_2 H_1_0 H_2_0 V_0_1");
            // Player one alternates with player two, and V_0_1 closes B_0_0 (H_0_0, H_1_0, V_0_0,
            // V_0_1), so that box takes the sprite of icon 4 chosen by "icon 1 4".
            Assert.Same(Resources.Load<Sprite>("Sprites/P1Icon/4"),
                        gc.board.Find("Boxes").Find("B_0_0").Find("PlayerSprite").GetComponent<SpriteRenderer>().sprite);
        }

        [Fact]
        public void TypedNamesShowOnTheScoreBoxes()
        {
            // A name keeps everything after the player number, the space included.
            Run("local", "name 1 Ann Lee", "name 2 Bob", "start");
            AssertNames("Ann Lee", "Bob");
        }

        [Fact]
        public void LevelIsPickedByItsButtonAndReopenedOptionsAreBackOnEasy()
        {
            Run("computer", "hard");
            Assert.True(LitButton("HardButton"));
            Assert.False(LitButton("EasyButton"));

            Run("back", "computer");
            // Leaving and reopening the computer options selects easy again, even though hard had
            // been picked.
            Assert.True(LitButton("EasyButton"));
            Assert.False(LitButton("HardButton"));
            Assert.Equal(1, GameController.playerMode);

            // the hard computer answers
            Run("hard", "start");
            Click("H_0_0");
            // The human's click passes the turn to the hard computer, which answers only when the
            // host runs; afterwards 40 − 2 = 38 of the default 5 × 5 board's lines remain.
            Assert.IsType<AI_PickHighPoint>(pc.currentPlayer);
            Host.RunUntilIdle();
            Assert.Equal(38, pc.remainingLines.Count);
        }

        [Fact]
        public void StartZeroesTheScoresAndIgnoresClicksForOneSecond()
        {
            Run("local");
            gc.StartGame();
            Assert.Equal("0", Text(gc.player1CountBox.Find("BGImage"), "PlayerCount"));
            Assert.Equal("0", Text(gc.player2CountBox.Find("BGImage"), "PlayerCount"));

            // StartGame is called directly, so this click falls within the first second after
            // start and is ignored; once the host has run until idle, the same click draws the
            // line.
            Click("H_0_0");
            Assert.False(Line("H_0_0").isConsumed);
            Host.RunUntilIdle();
            Click("H_0_0");
            Assert.True(Line("H_0_0").isConsumed);
        }

        [Fact]
        public void ClickDrawsALineWithThePlayersSpriteAndPassesTheTurn()
        {
            Run("local", "start", "line H_0_0");
            Sprite blue = Resources.Load<Sprite>("Sprites/BlueLine");
            Assert.Same(blue, Line("H_0_0").GetComponent<SpriteRenderer>().sprite);
            Assert.Equal("P2", pc.currentPlayer.Initials);
            // The Animator on a score box is enabled only for the player whose turn it is.
            Assert.True(gc.player2CountBox.Find("BGImage").GetComponent<Animator>().enabled);
            Assert.False(gc.player1CountBox.Find("BGImage").GetComponent<Animator>().enabled);

            // a drawn line changes nothing
            Run("line H_0_0");
            Assert.Same(blue, Line("H_0_0").GetComponent<SpriteRenderer>().sprite);
            Assert.Equal("P2", pc.currentPlayer.Initials);
            // Clicking a drawn line again neither redraws it nor removes it a second time, so 40 −
            // 1 = 39 lines remain.
            Assert.Equal(39, pc.remainingLines.Count);
        }

        [Fact]
        public void OneLineClosingTwoBoxesScoresBothAndKeepsTheTurn()
        {
            Run("local", "start");
            // V_0_1 is the last side of both B_0_0 and B_0_1, so player one scores 2 with one line
            // and keeps the turn.
            Play("H_0_0 H_0_1 H_1_0 H_1_1 V_0_0 V_0_2 V_0_1");
            Assert.Equal("2", Text(gc.player1CountBox.Find("BGImage"), "PlayerCount"));
            Assert.Equal("P1", pc.currentPlayer.Initials);
            Assert.True(gc.player1CountBox.Find("BGImage").GetComponent<Animator>().enabled);
        }

        [Fact]
        public void EasyComputerAnswersAndIgnoresClicksDuringItsTurn()
        {
            Run("computer", "start");
            Click("H_0_0");
            Assert.IsType<AI_PickRandomPoint>(pc.currentPlayer);
            // During the computer's turn a click on a free line does not draw it.
            Click("H_0_1");
            Assert.False(Line("H_0_1").isConsumed);

            Host.RunUntilIdle();
            Assert.Equal(38, pc.remainingLines.Count);
            // Once the host runs, the computer has drawn one line, so 38 remain and the turn is
            // back with player one.
            Assert.Equal("P1", pc.currentPlayer.Initials);
        }

        [Fact]
        public void GameOverShowsTheWaitPanelTheInterstitialAndADraw()
        {
            Run("local", "size 3", "start");
            // Player one takes both top boxes with V_0_1, and player two takes B_1_0 with V_1_1;
            // the click on V_1_2 then closes B_1_1 as the last of the 12 lines, giving 2 to 2.
            Play("H_0_0 H_0_1 H_1_0 H_1_1 V_0_0 V_0_2 V_0_1 H_2_0 H_2_1 V_1_0 V_1_1");
            Click("V_1_2");
            // Two seconds after the last line, only the wait panel is up; the interstitial and the
            // result come after the remaining waits.
            Host.Frame(2);
            Assert.True(gc.waitPanel.gameObject.activeSelf);
            Assert.DoesNotContain("interstitial", output.ToString());

            Host.RunUntilIdle();
            Assert.False(gc.waitPanel.gameObject.activeSelf);
            Assert.Contains("interstitial ad shows", output.ToString());
            AssertResult("Game Draw", "2", "2");
        }

        [Fact]
        public void GameOverNamesTheWinner()
        {
            Run("local", "size 3", "start");
            // Player two gets V_0_1 (B_0_0), then H_1_1 (B_0_1), then V_1_1, which closes B_1_0
            // and B_1_1, keeping the turn each time; that ends the game at 0 to 4.
            Play("H_0_0 H_0_1 H_2_0 H_2_1 V_0_0 V_1_0 V_0_2 V_1_2 H_1_0 V_0_1 H_1_1 V_1_1");
            AssertResult("Player 2 win", "0", "4");
        }

        [Fact]
        public void HomeRemovesTheBoardAndTheNextGameStartsClean()
        {
            Run("local", "start", "line H_0_0", "home");
            Assert.True(gc.homePanel.gameObject.activeSelf);
            Assert.False(gc.playingPanel.gameObject.activeSelf);
            // Going home removes every corner, line and box, and the next start creates a full 5 ×
            // 5 board again with no line sprite set.
            Assert.Equal(0, Count("Corners") + Count("Lines") + Count("Boxes"));

            Run("local", "start");
            Assert.Equal(25, Count("Corners"));
            Assert.Equal(16, Count("Boxes"));
            Assert.Equal(40, pc.remainingLines.Count);
            Assert.All(pc.allLines.Values, l => Assert.Null(l.GetComponent<SpriteRenderer>().sprite));
        }

        [Fact]
        public void MoreGamesAndRateUsOpenStorePages()
        {
            Run("more", "open SOS");
            Assert.True(gc.moreGamePanel.gameObject.activeSelf);
            // "more" opens the more-games panel, and "open SOS" records that game's store page as
            // the opened URL.
            Assert.Equal("https://play.google.com/store/apps/details?id=com.obvitix.sosglow", Application.openedURL);

            Run("closemore", "rate");
            Assert.False(gc.moreGamePanel.gameObject.activeSelf);
            // "rate" records this game's own store page.
            Assert.Equal("http://play.google.com/store/apps/details?id=com.example.boxgame", Application.openedURL);
        }

        [Fact]
        public void ShareStartsAnIntentWithTheStoreLink()
        {
            Run("share");
            // calls lists each call made on an object as a name and its arguments; the last call
            // on the activity must be startActivity, with the intent as its first argument.
            AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            Assert.Equal("startActivity", activity.calls.Last().Key);
            AndroidJavaObject intent = (AndroidJavaObject)activity.calls.Last().Value[0];
            Assert.Contains(intent.calls, c => c.Key == "putExtra" && c.Value[0].Equals("android.intent.extra.TEXT")
                                               && c.Value[1].ToString().EndsWith("\nhttps://play.google.com/store/apps/details?id=com.example.boxgame"));
        }

        [Fact]
        public void NeighboursStopAtTheBoardsEdges()
        {
            Run("local", "size 3", "start");
            GameBoard gb = GameBoard.gbInstant;
            // An edge line touches one box, while an inner line such as H_1_0 touches the boxes
            // above and below it; keys are row_column.
            Assert.Equal(new[] { "0_0" }, gb.BoxNeighbour(Line("H_0_0")).Keys);
            Assert.Equal(new[] { "0_0", "1_0" }, gb.BoxNeighbour(Line("H_1_0")).Keys);
            Assert.Equal(new[] { "1_1" }, gb.BoxNeighbour(Line("H_2_1")).Keys);
            Assert.Equal(new[] { "0_0" }, gb.BoxNeighbour(Line("V_0_0")).Keys);
            Assert.Equal(new[] { "0_1" }, gb.BoxNeighbour(Line("V_0_2")).Keys);
            Box box = gc.board.Find("Boxes").Find("B_1_1").GetComponent<Box>();
            // The keys for B_1_1's sides H_1_1, H_2_1, V_1_1 and V_1_2 read as 0 for horizontal or
            // 1 for vertical, then row and column.
            Assert.Equal(new[] { "0_1_1", "0_2_1", "1_1_1", "1_1_2" }, gb.LineNeighbour(box).Keys);
        }

        [Fact]
        public void SpaculateLineCountsClosedBoxesAndTheHardComputerTakesTheMost()
        {
            // three sides of the top left box and of both bottom boxes
            Run("local", "size 3", "start");
            // Afterwards B_0_0 lacks only V_0_1, both bottom boxes lack only V_1_1, and B_0_1 has
            // only H_1_1.
            Play("H_1_0 H_2_0 V_1_0 H_1_1 H_2_1 V_1_2 H_0_0 V_0_0");
            GameBoard gb = GameBoard.gbInstant;
            Assert.Equal(new[] { "0_0" }, gb.SpaculateLine(Line("V_0_1")).Keys);
            Assert.Equal(new[] { "1_0", "1_1" }, gb.SpaculateLine(Line("V_1_1")).Keys);
            Assert.Empty(gb.SpaculateLine(Line("H_0_1")));
            // V_1_1 would close two boxes, more than any other line, so the hard computer picks
            // it.
            Assert.Same(Line("V_1_1"), new AI_PickHighPoint("Computer", "P2", null, null, null, true).GetNextLine(pc.remainingLines));
        }
    }
}
