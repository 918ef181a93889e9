// Stand-in for the Xbox 360 gamer services (the console's sign-in service): a plain replacement
// so the game's code runs; not the real service. One profile signs in, on controller one.
// Settings (environment, read when the profile signs in):
//   GO_GAMERTAG   the profile's gamertag (default "Player1")
//   GO_LIVE       "1" or "true": the profile is signed in to Xbox LIVE (default: local profile)
//   GO_SIGNED_IN  "1" or "true": the profile is already signed in when the game starts
//                 (default: signed out, so the main menu offers "Sign In")
// The Guide (Guide.cs) and controller one (VirtualController.cs) are stand-ins of their own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// What the game shows others about the gamer it is being played by.
    /// </summary>
    public enum GamerPresenceMode
    {
        AtMenu,
        ConfiguringSettings,
        GameOver,
        Multiplayer,
        Paused,
        ScoreIsTied,
        StartingGame,
        WonTheGame
    }

    /// <summary>
    /// A player known to the gamer services: a signed-in profile, or (in the Net stand-in) a
    /// gamer in a network session.
    /// </summary>
    public abstract class Gamer
    {
        #region Fields

        private static List<SignedInGamer> signedIn = new List<SignedInGamer>();
        private static SignedInGamerCollection signedInGamers = new SignedInGamerCollection(signedIn);

        private string gamertag;

        #endregion

        #region Properties

        public string Gamertag
        {
            get { return gamertag; }
            protected set { gamertag = value; }
        }

        /// <summary>
        /// The profiles signed in on this console, at most one per controller.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }

        /// <summary>
        /// The list behind SignedInGamers, for SignedInGamer's sign-in and sign-out.
        /// </summary>
        internal static List<SignedInGamer> SignedInList
        {
            get { return signedIn; }
        }

        #endregion
    }

    /// <summary>
    /// The signed-in profiles; indexed by controller, null where no one is signed in.
    /// </summary>
    public class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        internal SignedInGamerCollection(IList<SignedInGamer> list)
            : base(list)
        {
        }

        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                foreach (SignedInGamer gamer in this)
                    if (gamer.PlayerIndex == index)
                        return gamer;

                return null;
            }
        }
    }

    /// <summary>
    /// A profile signed in on one controller.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        #region Fields

        private PlayerIndex playerIndex;
        private bool isSignedInToLive;
        private GamerPresence presence = new GamerPresence();
        private GamerPrivileges privileges;

        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        #endregion

        #region Properties

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

        /// <summary>
        /// The stand-in's profile is a real profile, never a guest.
        /// </summary>
        public bool IsGuest
        {
            get { return false; }
        }

        public bool IsSignedInToLive
        {
            get { return isSignedInToLive; }
        }

        public GamerPresence Presence
        {
            get { return presence; }
        }

        public GamerPrivileges Privileges
        {
            get { return privileges; }
        }

        #endregion

        #region Signing In and Out

        /// <summary>
        /// The profile from the settings, on the given controller.
        /// </summary>
        private SignedInGamer(PlayerIndex index)
        {
            string tag = Environment.GetEnvironmentVariable("GO_GAMERTAG");

            playerIndex = index;
            Gamertag = String.IsNullOrEmpty(tag) ? "Player1" : tag;
            isSignedInToLive = Setting("GO_LIVE");
            privileges = new GamerPrivileges(!IsGuest);
        }

        /// <summary>
        /// Whether an environment setting is "1" or "true".
        /// </summary>
        internal static bool Setting(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return value == "1" || String.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Signs the profile in on a controller that has none and returns it; null when one is
        /// there already. SignedIn is raised only when asked (not for a profile signed in
        /// before the game started).
        /// </summary>
        internal static SignedInGamer SignIn(PlayerIndex index, bool raiseEvent)
        {
            if (SignedInGamers[index] != null)
                return null;

            SignedInGamer gamer = new SignedInGamer(index);
            SignedInList.Add(gamer);

            if (raiseEvent && SignedIn != null)
                SignedIn(null, new SignedInEventArgs(gamer));

            return gamer;
        }

        /// <summary>
        /// The profile signs out (on the console, from the Guide; here, a test's call) and
        /// SignedOut is raised.
        /// </summary>
        public void SignOut()
        {
            if (!SignedInList.Remove(this))
                return;

            if (SignedOut != null)
                SignedOut(null, new SignedOutEventArgs(this));
        }

        #endregion
    }

    /// <summary>
    /// What a signed-in profile is allowed to do.
    /// </summary>
    public class GamerPrivileges
    {
        private bool allowPurchaseContent;

        internal GamerPrivileges(bool allowPurchaseContent)
        {
            this.allowPurchaseContent = allowPurchaseContent;
        }

        public bool AllowPurchaseContent
        {
            get { return allowPurchaseContent; }
        }
    }

    /// <summary>
    /// The presence a signed-in profile shows; kept as set.
    /// </summary>
    public class GamerPresence
    {
        private GamerPresenceMode presenceMode;

        public GamerPresenceMode PresenceMode
        {
            get { return presenceMode; }
            set { presenceMode = value; }
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        private SignedInGamer gamer;

        public SignedInEventArgs(SignedInGamer gamer)
        {
            this.gamer = gamer;
        }

        public SignedInGamer Gamer
        {
            get { return gamer; }
        }
    }

    public class SignedOutEventArgs : EventArgs
    {
        private SignedInGamer gamer;

        public SignedOutEventArgs(SignedInGamer gamer)
        {
            this.gamer = gamer;
        }

        public SignedInGamer Gamer
        {
            get { return gamer; }
        }
    }

    /// <summary>
    /// Thrown when a profile may not do what was asked (e.g. by the Net stand-in, for a session
    /// the profile has no privilege for).
    /// </summary>
    public class GamerPrivilegeException : Exception
    {
        public GamerPrivilegeException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Starts the gamer services: the profile from the settings (GO_SIGNED_IN) is there from the
    /// start, controller one is attached, and each frame the Guide finishes what it shows.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
            // The Game constructor has run, so SDL is up and a controller can be attached.
            VirtualController.AttachWhenNoPad();

            if (SignedInGamer.Setting("GO_SIGNED_IN"))
                SignedInGamer.SignIn(PlayerIndex.One, false);
        }

        public override void Update(GameTime gameTime)
        {
            Guide.Update();
            base.Update(gameTime);
        }
    }
}
