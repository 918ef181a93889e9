// Stand-in for controller one (the console's game pad), a plain device: when no pad is plugged in,
// an SDL virtual game controller is attached, so GamePad.GetState(PlayerIndex.One).IsConnected
// is true and the menus don't keep asking to reconnect it. Its buttons are never pressed; the
// keyboard drives the game. A real pad, when plugged in, is used instead. No settings.
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.GamerServices
{
    internal static class VirtualController
    {
        private const string Sdl = "libSDL2-2.0.so.0";
        private const int GameControllerType = 1;

        [DllImport(Sdl)]
        private static extern int SDL_NumJoysticks();

        [DllImport(Sdl)]
        private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);

        /// <summary>
        /// Attaches controller one unless a pad is there. SDL must be initialised (the Game
        /// constructor does it).
        /// </summary>
        internal static void AttachWhenNoPad()
        {
            if (SDL_NumJoysticks() == 0)
                SDL_JoystickAttachVirtual(GameControllerType, 6, 15, 0);
        }
    }
}
