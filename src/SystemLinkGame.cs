#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
#endregion

namespace Go
{
    /// <summary>
    /// The board game between two consoles of a network session: the host plays the first seat,
    /// the joining console the second. Each console's controller one plays its own seat; the other
    /// seat's moves and passes arrive as packets of one Int32 (the board index, -1 a pass).
    /// </summary>
    class SystemLinkGame : LocalMultiplayerScreen
    {
        #region Fields

        NetworkSession networkSession;
        PacketWriter packetWriter = new PacketWriter();
        PacketReader packetReader = new PacketReader();

        /// <summary>
        /// LocalPlayerSetup with the lobby's settings, given the seat that plays black.
        /// </summary>
        Action<int> setup;

        int localSeat;

        /// <summary>
        /// Set once the first packet has arrived: the client's greeting on the host, the host's
        /// black seat on the client. Until then no one plays.
        /// </summary>
        bool started = false;

        #endregion

        #region Initialization

        /// <summary>
        /// Called by the lobby on both consoles when the game starts. The client greets the host
        /// first, so the host's packets never reach the client's lobby (which reads every packet
        /// of the frame the game starts in); the host answers with the seat that plays black,
        /// so both consoles agree on colours, also when they are chosen at random.
        /// </summary>
        public void SystemLinkSetup(int blackStone, int boardSize, int handicaps, int scoring, int compensation, int komi, string hostName, string clientName, NetworkSession networkSession)
        {
            this.networkSession = networkSession;
            localSeat = networkSession.IsHost ? 0 : 1;

            setup = delegate(int black) { LocalPlayerSetup(black, boardSize, handicaps, scoring, compensation, komi, hostName, clientName); };
            setup(blackStone);

            networkSession.GamerLeft += OtherConsoleLeft;
            networkSession.SessionEnded += OtherConsoleLeft;

            if (localSeat == 1)
                Send(0);

        }//end SystemLinkSetup()

        /// <summary>
        /// However the board is left, this console leaves the session.
        /// </summary>
        public override void UnloadContent()
        {
            if (networkSession != null)
            {
                networkSession.Dispose();
                networkSession = null;
            }

            base.UnloadContent();

        }//end UnloadContent()

        #endregion

        #region Hooks

        /// <summary>
        /// Controller one plays this console's seat; the other seat plays from the other console.
        /// </summary>
        protected override Player TurnController()
        {
            return (started && SeatToMove == localSeat) ? Go.ControllerOne : null;
        }

        protected override void OnMoveMade(int point)
        {
            Send(point);
        }

        #endregion

        #region Update and Networking

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (networkSession != null)
            {
                try
                {
                    networkSession.Update();
                    ReceivePackets();
                }
                catch (NetworkException e)
                {
                    System.Console.Write(e);
                    OtherConsoleLeft(this, EventArgs.Empty);
                }
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

        }//end Update()

        void Send(int value)
        {
            packetWriter.Write(value);
            networkSession.LocalGamers[0].SendData(packetWriter, SendDataOptions.None);
        }

        /// <summary>
        /// The first packet starts play (the host answers it with its black seat; the client sets
        /// the board up again with that seat); every later one is the other console's move.
        /// Only packets of one Int32 are the game's: the host's lobby may still send its settings
        /// in the frame the game starts.
        /// </summary>
        void ReceivePackets()
        {
            NetworkGamer sender;

            while (networkSession != null && networkSession.LocalGamers[0].IsDataAvailable)
            {
                if (networkSession.LocalGamers[0].ReceiveData(packetReader, out sender) != sizeof(int))
                    continue;
                int value = packetReader.ReadInt32();

                if (started)
                    PlayMove(value);
                else if (localSeat == 0)
                    Send(BlackSeat);
                else
                {
                    setup(value);
                    // Loads the new points' textures.
                    LoadContent();
                }
                started = true;
            }

        }//end ReceivePackets()

        /// <summary>
        /// The other console has left, or the session has ended: back to the main menu, where a
        /// message says so. Removing this screen leaves the session.
        /// </summary>
        void OtherConsoleLeft(object sender, EventArgs e)
        {
            GameScreen[] screens = ScreenManager.GetScreens();

            for (int i = screens.Length - 1; i > 0 && screens[i].ScreenName != "Main Menu"; i--)
                ScreenManager.RemoveScreen(screens[i]);

            ScreenManager.AddScreen(new MessageBoxScreen("The other player has left the game.", "Game Over", MessageBoxScreen.MessageBoxType.OkayOnly), ControllingPlayer);

        }//end OtherConsoleLeft()

        #endregion
    }
}
