/*
 * Holds one local player's identity and settings: the controller index, a display name, a guest
 * flag, cursor speed, music and sound volume, and rumble. The parameterless constructor keeps the
 * field defaults and a null name. The index constructor reads the signed-in gamer on that
 * controller and takes the gamertag, or a guest name if no one is signed in or the gamer is a
 * guest. Update_Presence sets presence only for a controller that has a signed-in gamer.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Go
{
    public class Player
    {
        //DATA FIELDS
        private PlayerIndex playerIndex;
        private String name;
        private float cursorSpeed = 5.0f;
        private float musicVolume = 5.0f;
        private float soundVolume = 5.0f;
        private bool rumbleOn = true;
        /// <summary>
        /// Neither constructor sets this public field; it stays null unless assigned from outside.
        /// </summary>
        public SignedInGamer SignedInGamer;
        /// <summary>
        /// Starts true, so a Player made with the parameterless constructor counts as a guest.
        /// </summary>
        private bool isGuest = true;

        //ACCESSORS AND MUTATORS

        public float CursorSpeed
        {
            get { return cursorSpeed; }
            set { cursorSpeed = value; }
        }

        public float MusicVolume
        {
            get { return musicVolume; }
            set { musicVolume = value; }
        }

        public float SoundVolume
        {
            get { return soundVolume; }
            set { soundVolume = value; }
        }

        public bool RumbleOn
        {
            get { return rumbleOn; }
            set { rumbleOn = value; }
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
            set { playerIndex = value; }
        }

        public bool IsGuest
        {
            get { return isGuest; }
            set { isGuest = value; }
        }



        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        //CONSTRUCTORS

        public Player()
        {
            name = null;
        }

        public Player(PlayerIndex index)
        {
            playerIndex = index;
            SignedInGamer gamer = Gamer.SignedInGamers[index];

            if (gamer == null || gamer.IsGuest == true)
            {
                // Uses the enum's name, so PlayerIndex.Two gives "Guest Two".
                name = "Guest " + index;
                isGuest = true;
            }
            else
            {
                name = gamer.Gamertag;
                isGuest = false;
            }
        }


        public void Update_Presence(GamerPresenceMode presenceMode)
        {
            // Without a signed-in gamer on the index there is no presence to set, and the call
            // does nothing.
            if (Gamer.SignedInGamers[playerIndex] != null)
            {
                Gamer.SignedInGamers[playerIndex].Presence.PresenceMode = presenceMode;
            }

        }
    }
}
