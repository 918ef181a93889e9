// Stand-in for the Xbox 360 Guide (the console's overlay and billing service): a plain
// replacement so the game's code runs; not the real service. No environment setting changes it.
// - IsTrialMode answers true (the game is unpaid); only a test's own call may set it otherwise.
//   ShowMarketplace leaves it unpaid.
// - An overlay (sign-in, marketplace, game invite) is visible from the call that shows it until
//   the next frame's GamerServicesComponent.Update, which finishes it: the sign-in pane signs in
//   the profile from the settings (see GamerServices.cs) on controller one and raises SignedIn;
//   the invite pane hands the invite to GameInviteSent (set by the Net stand-in).
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        #region Fields

        private static bool isTrialMode = true;

        /// <summary>
        /// What the overlay now shown does when it closes; null while none is shown.
        /// </summary>
        private static Action closing;

        /// <summary>
        /// Called when the host's invite leaves the console, with the inviting controller. The Net
        /// stand-in sets it so that the invite reaches NetworkSession.InviteAccepted.
        /// </summary>
        public static Action<PlayerIndex> GameInviteSent;

        #endregion

        #region Properties

        /// <summary>
        /// True: the game is unpaid. Only tests set it.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return isTrialMode; }
            set { isTrialMode = value; }
        }

        /// <summary>
        /// Whether an overlay is shown.
        /// </summary>
        public static bool IsVisible
        {
            get { return closing != null; }
        }

        #endregion

        #region Overlays

        /// <summary>
        /// Shows the sign-in pane; when it closes the profile is signed in on controller one
        /// (with onlineOnly, only a profile on Xbox LIVE may sign in).
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Show(delegate
            {
                if (!onlineOnly || SignedInGamer.Setting("GO_LIVE"))
                    SignedInGamer.SignIn(PlayerIndex.One, true);
            });
        }

        /// <summary>
        /// Shows the marketplace offer; nothing is bought, so the game stays unpaid.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            Show(delegate { });
        }

        /// <summary>
        /// Shows the invite pane; when it closes the invite is sent through GameInviteSent.
        /// </summary>
        public static void ShowGameInvite(PlayerIndex player, IEnumerable<Gamer> recipients)
        {
            Show(delegate
            {
                if (GameInviteSent != null)
                    GameInviteSent(player);
            });
        }

        /// <summary>
        /// This Guide shows no message boxes, so none has a chosen button.
        /// </summary>
        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return null;
        }

        /// <summary>
        /// One overlay is shown at a time; a second call while one is shown does nothing.
        /// </summary>
        private static void Show(Action onClose)
        {
            if (closing == null)
                closing = onClose;
        }

        /// <summary>
        /// Called each frame by GamerServicesComponent: closes the overlay shown.
        /// </summary>
        internal static void Update()
        {
            Action onClose = closing;

            closing = null;
            if (onClose != null)
                onClose();
        }

        #endregion
    }
}
