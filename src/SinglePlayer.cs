#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
#endregion

namespace Go
{
    /// <summary>
    /// The board game against the computer: the first seat is the player on controller one, the
    /// second the computer at the level chosen in SinglePlayerLaunch (0 "Really Easy", 1 "More
    /// Thoughtful").
    /// </summary>
    class SinglePlayer : LocalMultiplayerScreen
    {
        #region Fields

        int level;

        #endregion

        #region Initialization

        public void SinglePlayerSetup(int blackStone, int boardSize, int handicaps, int scoring, int compensation, int komi, string playerName, string aiName, int aiLevel)
        {
            LocalPlayerSetup(blackStone, boardSize, handicaps, scoring, compensation, komi, playerName, aiName);
            level = aiLevel;
        }

        #endregion

        #region Hooks

        /// <summary>
        /// Only the player's seat reads a pad.
        /// </summary>
        protected override Player TurnController()
        {
            return (SeatToMove == 0) ? Go.ControllerOne : null;
        }

        /// <summary>
        /// On its turn, while the board is on top, the computer moves: at once after the player's
        /// move, so it is seen the next frame.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (ScreenState == ScreenState.Active && !IsGameOver && SeatToMove == 1)
                PlayMove(ChooseMove());
        }

        #endregion

        #region Computer Player

        /// <summary>
        /// The computer's move for the colour to move: a board index, or -1 to pass. It answers a
        /// pass with a pass and never fills its own eye. Level 0 picks at random among its legal
        /// moves; level 1 first takes stones it can capture, then saves a group of its own left
        /// with one liberty (when playing there gains liberties), else plays as level 0.
        /// </summary>
        internal int ChooseMove()
        {
            if (LastMovePassed)
                return -1;

            List<int> moves = new List<int>(), captures = new List<int>(), saves = new List<int>();

            for (int point = 0; point < Board.Count; point++)
            {
                if (Board[point].Intersection_State != Intersection.IntersectionState.Empty || IsOwnEye(point))
                    continue;

                bool atari = false;
                foreach (int next in Board[point].CheckNeighbors)
                    if (next != -1 && Board[next].Intersection_State == ColourToMove && Liberties(next).Count == 1)
                        atari = true;

                Intersection.IntersectionState[] before = Snapshot();
                int taken = PutStone(point);
                if (taken >= 0)
                {
                    moves.Add(point);
                    if (taken > 0)
                        captures.Add(point);
                    if (atari && Liberties(point).Count > 1)
                        saves.Add(point);
                }
                Restore(before);
            }

            if (level >= 1 && captures.Count > 0)
                moves = captures;
            else if (level >= 1 && saves.Count > 0)
                moves = saves;

            return (moves.Count > 0) ? moves[random.Next(moves.Count)] : -1;

        }//end ChooseMove()

        /// <summary>
        /// An empty point whose every neighbour on the board is the computer's colour.
        /// </summary>
        bool IsOwnEye(int point)
        {
            foreach (int next in Board[point].CheckNeighbors)
                if (next != -1 && Board[next].Intersection_State != ColourToMove)
                    return false;
            return true;
        }

        #endregion
    }
}
