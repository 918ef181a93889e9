/*
 * Holds the state of one board point and draws it. Each point stores an IntersectionState, its
 * board and screen coordinates, the move number that placed its stone and a dead flag, all exposed
 * as plain properties with no checks. Load_Content must run before Draw, because Draw reads the
 * textures it loads. Draw picks textures by state: stones at the screen position, territory
 * markers offset by 20 pixels, and seki as both. It adds a ring to the stone whose move number
 * equals the total move count and, when history is shown, the move number centred on each stone.
 */
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Go
{
    class Intersection
    {
        #region Declarations

        /// <summary>
        /// Territory values draw only a coloured marker, while the seki values draw a stone of that
        /// colour with the matching marker on top.
        /// </summary>
        public enum IntersectionState
        {
            Empty,
            BlackStone,
            WhiteStone,
            BlackTerritory,
            WhiteTerritory,
            BlackSeki,
            WhiteSeki
        }

        IntersectionState state = IntersectionState.Empty;
        /// <summary>
        /// Exposed through CheckNeighbors and replaceable. This class only creates the list and
        /// never reads it.
        /// </summary>
        List<int> checkNeighbors = new List<int>();

        /// <summary>
        /// Draw uses only ScreenPosition, as the top-left corner of the stone sprite.
        /// </summary>
        Vector2 mBoardPosition = new Vector2(0, 0);
        Vector2 mScreenPosition = new Vector2 (0, 0);

        /// <summary>
        /// Starts at -10, so a fresh point cannot match a non-negative totalMoves in Draw and gets
        /// no last-move ring.
        /// </summary>
        int moveNumber = -10;
        /// <summary>
        /// Only stored and exposed through IsDead; Draw does not look at it.
        /// </summary>
        bool isDead = false;

        /// <summary>
        /// Asset paths passed to ContentManager.Load in Load_Content.
        /// </summary>
        const string WHITESTONE_ASSETNAME = @"Textures/GameItems/WhiteStone";
        const string BLACKSTONE_ASSETNAME = @"Textures/GameItems/BlackStone";
        const string WHITETERRITORY_ASSETNAME = @"Textures/GameItems/WhiteTerritory";
        const string BLACKTERRITORY_ASSETNAME = @"Textures/GameItems/BlackTerritory";
        const string RING_ASSETNAME = @"Textures/GameItems/Ring";

        #endregion

        #region Properties

        public IntersectionState Intersection_State
        {
            get { return state; }
            set { state = value; }
        }

        public List<int> CheckNeighbors
        {
            get { return checkNeighbors; }
            set { checkNeighbors = value; }
        }

        public Vector2 BoardPosition
        {
            get { return mBoardPosition; }
            set { mBoardPosition = value; }
        }

        public Vector2 ScreenPosition
        {
            get { return mScreenPosition; }
            set { mScreenPosition = value; }
        }

        public int MoveNumber
        {
            get { return moveNumber; }
            set { moveNumber = value; }
        }

        public bool IsDead
        {
            get { return isDead; }
            set { isDead = value; }
        }

        #endregion

        /// <summary>
        /// These are null until Load_Content runs. Draw dereferences them for any non-empty state,
        /// so drawing earlier throws.
        /// </summary>
        Texture2D mBlackStoneTexture;
        Texture2D mWhiteStoneTexture;
        Texture2D mBlackTerritoryTexture;
        Texture2D mWhiteTerritoryTexture;
        Texture2D mRingTexture;

        #region Methods

        /// <summary>
        /// Initializes the intersection.
        /// </summary>
        public Intersection()
        {
        }

        /// <summary>
        /// Sets both coordinates. The parameterless constructor leaves them at zero, and either
        /// constructor leaves the point Empty.
        /// </summary>
        public Intersection(Vector2 theBoardPos, Vector2 theScreenPos)
        {
            BoardPosition = theBoardPos;
            ScreenPosition = theScreenPos;
        }

        /// <summary>
        /// Each Intersection loads its own five textures. ContentManager caches assets by name, so
        /// repeated loads return the same Texture2D.
        /// </summary>
        public void Load_Content(ContentManager content)
        {
            mBlackStoneTexture = content.Load<Texture2D>(BLACKSTONE_ASSETNAME);
            mWhiteStoneTexture = content.Load<Texture2D>(WHITESTONE_ASSETNAME);
            mBlackTerritoryTexture = content.Load<Texture2D>(BLACKTERRITORY_ASSETNAME);
            mWhiteTerritoryTexture = content.Load<Texture2D>(WHITETERRITORY_ASSETNAME);
            mRingTexture = content.Load<Texture2D>(RING_ASSETNAME);
        }

        public void Draw(SpriteBatch theSpriteBatch, bool showHistory, SpriteFont gameFont, SpriteFont boardFont, int totalMoves)
        {
            // Empty points draw nothing at all.
            if (Intersection_State != IntersectionState.Empty)
            {
                string drawString;

                if (Intersection_State == IntersectionState.BlackStone)
                {
                    theSpriteBatch.Draw(mBlackStoneTexture,
                                        ScreenPosition,
                                        new Rectangle(0, 0, mBlackStoneTexture.Width, mBlackStoneTexture.Height),
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

                    // The ring marks the most recent move: with totalMoves at 37, only the stone
                    // whose MoveNumber is 37 gets it.
                    if(moveNumber == totalMoves)
                    {
                        theSpriteBatch.Draw(mRingTexture,
                                            ScreenPosition,
                                            new Rectangle(0, 0, mRingTexture.Width, mRingTexture.Height),
                                            Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    }

                    if(showHistory)
                    {
                        drawString = MoveNumber.ToString();
                        // Centres the number on the stone by taking half the stone width minus
                        // half the measured text width, and the same for height. A 40-pixel stone
                        // and a 14-pixel-wide string put the text 13 pixels right of
                        // ScreenPosition. The white stone's size is used for both colours, and
                        // white text goes on the black stone.
                        theSpriteBatch.DrawString(gameFont, drawString, new Vector2(ScreenPosition.X + mWhiteStoneTexture.Width/2 - gameFont.MeasureString(drawString).X/2, ScreenPosition.Y + mWhiteStoneTexture.Height/2 - gameFont.MeasureString(drawString).Y/2), Color.White);
                    }
                }
                else if (Intersection_State == IntersectionState.WhiteStone)
                {
                    theSpriteBatch.Draw(mWhiteStoneTexture,
                                        ScreenPosition,
                                        new Rectangle(0, 0, mWhiteStoneTexture.Width, mWhiteStoneTexture.Height),
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

                    if (moveNumber == totalMoves)
                    {
                        theSpriteBatch.Draw(mRingTexture,
                                            ScreenPosition,
                                            new Rectangle(0, 0, mRingTexture.Width, mRingTexture.Height),
                                            Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    }

                    if (showHistory)
                    {
                        drawString = MoveNumber.ToString();
                        // Black text on the white stone for contrast; the centring is otherwise
                        // the same.
                        theSpriteBatch.DrawString(gameFont, drawString, new Vector2(ScreenPosition.X + mWhiteStoneTexture.Width / 2 - gameFont.MeasureString(drawString).X / 2, ScreenPosition.Y + mWhiteStoneTexture.Height / 2 - gameFont.MeasureString(drawString).Y / 2), Color.Black);
                    }
                }
                else if (Intersection_State == IntersectionState.BlackTerritory)
                {
                    // Territory markers are drawn 20 pixels right and 20 pixels down from the
                    // stone corner, with no stone beneath them.
                    theSpriteBatch.Draw(mBlackTerritoryTexture,
                                        ScreenPosition + new Vector2(20,20),
                                        new Rectangle(0, 0, mBlackTerritoryTexture.Width, mBlackTerritoryTexture.Height),
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                }
                else if (Intersection_State == IntersectionState.WhiteTerritory)
                {
                    theSpriteBatch.Draw(mWhiteTerritoryTexture,
                                        ScreenPosition + new Vector2(20, 20),
                                        new Rectangle(0, 0, mWhiteTerritoryTexture.Width, mWhiteTerritoryTexture.Height),
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                }
                else if (Intersection_State == IntersectionState.BlackSeki)
                {
                    // Seki draws the stone and then the territory marker over it at the same
                    // 20-pixel offset. Seki stones get no ring and no move number.
                    theSpriteBatch.Draw(mBlackStoneTexture,
                                        ScreenPosition,
                                        new Rectangle(0, 0, mBlackStoneTexture.Width, mBlackStoneTexture.Height),
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

                    theSpriteBatch.Draw(mBlackTerritoryTexture,
                                        ScreenPosition + new Vector2(20, 20),
                                        new Rectangle(0, 0, mBlackTerritoryTexture.Width, mBlackTerritoryTexture.Height),
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                }
                else if (Intersection_State == IntersectionState.WhiteSeki)
                {
                    theSpriteBatch.Draw(mWhiteStoneTexture,
                                        ScreenPosition,
                                        new Rectangle(0, 0, mWhiteStoneTexture.Width, mWhiteStoneTexture.Height),
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

                    theSpriteBatch.Draw(mWhiteTerritoryTexture,
                                        ScreenPosition + new Vector2(20, 20),
                                        new Rectangle(0, 0, mWhiteTerritoryTexture.Width, mWhiteTerritoryTexture.Height),
                                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                }
            }
            

        }


        #endregion
    }

}
