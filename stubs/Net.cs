// A plain in-process stand-in for the console's session service (XNA's Microsoft.Xna.Framework.Net), not the real one.
// Nothing goes on the network: sessions live in this process. Each NetworkSession object plays one console; a second
// NetworkSession joining from the same process plays the other console. Both consoles share the one signed-in profile,
// so a joining gamer whose gamertag is already in the session is shown there as "Gamertag (2)".
// Events are raised from each session's own Update(). Invites: the Guide's invite pane calls SendInvite; a test accepts
// the invite on the other console with AcceptInvite(), which raises InviteAccepted as the Guide would.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    #region Enums and event args

    public enum NetworkSessionType
    {
        SystemLink,
        PlayerMatch
    }

    public enum NetworkSessionState
    {
        Lobby,
        Playing,
        Ended
    }

    public enum SendDataOptions
    {
        None
    }

    /// <summary>
    /// A failure of the session service, for example joining a session that is full, gone or already playing.
    /// </summary>
    public class NetworkException : Exception
    {
        public NetworkException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Search filter of BeginFind; Go passes none, so every session of the type matches.
    /// </summary>
    public class NetworkSessionProperties
    {
    }

    public class GameStartedEventArgs : EventArgs
    {
    }

    public class NetworkSessionEndedEventArgs : EventArgs
    {
    }

    public class GamerJoinedEventArgs : EventArgs
    {
        private NetworkGamer gamer;

        public NetworkGamer Gamer
        {
            get { return gamer; }
        }

        public GamerJoinedEventArgs(NetworkGamer gamer)
        {
            this.gamer = gamer;
        }
    }

    public class GamerLeftEventArgs : EventArgs
    {
        private NetworkGamer gamer;

        public NetworkGamer Gamer
        {
            get { return gamer; }
        }

        public GamerLeftEventArgs(NetworkGamer gamer)
        {
            this.gamer = gamer;
        }
    }

    public class InviteAcceptedEventArgs : EventArgs
    {
        private SignedInGamer gamer;
        private bool isCurrentSession;

        /// <summary>The local gamer who accepted the invite.</summary>
        public SignedInGamer Gamer
        {
            get { return gamer; }
        }

        /// <summary>True when this console is already in the session the invite is for.</summary>
        public bool IsCurrentSession
        {
            get { return isCurrentSession; }
        }

        public InviteAcceptedEventArgs(SignedInGamer gamer, bool isCurrentSession)
        {
            this.gamer = gamer;
            this.isCurrentSession = isCurrentSession;
        }
    }

    #endregion

    #region Packets

    /// <summary>
    /// Collects the data of one packet; SendData takes its bytes and empties it.
    /// </summary>
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter()
            : base(new MemoryStream())
        {
        }

        internal byte[] TakeData()
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            byte[] data = stream.ToArray();
            stream.SetLength(0);
            return data;
        }
    }

    /// <summary>
    /// Reads one received packet; ReceiveData fills it.
    /// </summary>
    public class PacketReader : BinaryReader
    {
        public PacketReader()
            : base(new MemoryStream())
        {
        }

        internal void SetData(byte[] data)
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            stream.SetLength(0);
            stream.Write(data, 0, data.Length);
            stream.Position = 0;
        }
    }

    #endregion

    #region Gamers

    /// <summary>
    /// A gamer in a session as one console sees it. A remote gamer's view reads the flags its own console keeps.
    /// </summary>
    public class NetworkGamer : Gamer
    {
        /// <summary>The gamer as its own console holds it.</summary>
        internal LocalNetworkGamer original;

        internal NetworkGamer(LocalNetworkGamer original, string gamertag)
        {
            this.original = original == null ? (LocalNetworkGamer)this : original;
            Gamertag = gamertag;
        }

        public bool IsLocal
        {
            get { return original == this; }
        }

        /// <summary>The first local gamer of the hosting console.</summary>
        public bool IsHost
        {
            get { return original.console.IsHost && original.console.localGamers[0] == original; }
        }

        public bool IsReady
        {
            get { return original.isReady; }
        }
    }

    /// <summary>
    /// A gamer playing on this console: it sets its ready flag and sends and receives packets.
    /// </summary>
    public class LocalNetworkGamer : NetworkGamer
    {
        internal NetworkSession console;
        internal bool isReady;
        internal bool inPrivateSlot;
        private SignedInGamer signedInGamer;
        private Queue<KeyValuePair<NetworkGamer, byte[]>> received = new Queue<KeyValuePair<NetworkGamer, byte[]>>();

        internal LocalNetworkGamer(NetworkSession console, SignedInGamer signedInGamer, string gamertag)
            : base(null, gamertag)
        {
            this.console = console;
            this.signedInGamer = signedInGamer;
        }

        public SignedInGamer SignedInGamer
        {
            get { return signedInGamer; }
        }

        public new bool IsReady
        {
            get { return isReady; }
            set { isReady = value; }
        }

        public bool IsDataAvailable
        {
            get { return received.Count > 0; }
        }

        /// <summary>
        /// Sends the writer's bytes to every other gamer in the session, then empties the writer.
        /// </summary>
        public void SendData(PacketWriter data, SendDataOptions options)
        {
            byte[] bytes = data.TakeData();

            foreach (NetworkSession other in console.shared.members)
            {
                foreach (LocalNetworkGamer gamer in other.localGamers)
                {
                    if (gamer != this)
                        gamer.received.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(other.ViewOf(this), bytes));
                }
            }
        }

        /// <summary>
        /// Puts the oldest received packet into the reader and returns its length.
        /// </summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            KeyValuePair<NetworkGamer, byte[]> packet = received.Dequeue();
            sender = packet.Key;
            data.SetData(packet.Value);
            return packet.Value.Length;
        }
    }

    #endregion

    #region Finding sessions

    /// <summary>
    /// One session found by BeginFind, as it was when found.
    /// </summary>
    public class AvailableNetworkSession
    {
        internal NetworkSession.HostedSession hosted;
        private string hostGamertag;
        private int currentGamerCount;
        private int openPublicGamerSlots;

        internal AvailableNetworkSession(NetworkSession.HostedSession hosted)
        {
            this.hosted = hosted;
            hostGamertag = hosted.host.localGamers[0].Gamertag;
            currentGamerCount = hosted.GamerCount;
            openPublicGamerSlots = hosted.OpenPublicGamerSlots;
        }

        public string HostGamertag
        {
            get { return hostGamertag; }
        }

        public int CurrentGamerCount
        {
            get { return currentGamerCount; }
        }

        public int OpenPublicGamerSlots
        {
            get { return openPublicGamerSlots; }
        }
    }

    public class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> sessions)
            : base(sessions)
        {
        }
    }

    #endregion

    /// <summary>
    /// One console's place in a session.
    /// </summary>
    public class NetworkSession : IDisposable
    {
        #region Shared state

        /// <summary>
        /// The session itself, shared by the consoles in it.
        /// </summary>
        internal class HostedSession
        {
            internal NetworkSessionType type;
            internal int maxGamers;
            internal int privateSlots;
            internal int privateTaken;
            internal bool allowHostMigration;
            internal bool allowJoinInProgress;
            internal NetworkSessionState state = NetworkSessionState.Lobby;
            internal NetworkSession host;
            internal List<NetworkSession> members = new List<NetworkSession>();

            internal int GamerCount
            {
                get
                {
                    int count = 0;
                    foreach (NetworkSession member in members)
                        count += member.localGamers.Count;
                    return count;
                }
            }

            /// <summary>Gamers outside the private slots take public ones, the host's included.</summary>
            internal int OpenPublicGamerSlots
            {
                get { return Math.Max(0, maxGamers - privateSlots - (GamerCount - privateTaken)); }
            }
        }

        /// <summary>
        /// An operation that finished when it began; End* returns its result or throws its failure.
        /// </summary>
        class CompletedOperation : IAsyncResult
        {
            internal object result;
            internal NetworkException error;
            private object asyncState;
            private WaitHandle waitHandle = new ManualResetEvent(true);

            internal CompletedOperation(object asyncState)
            {
                this.asyncState = asyncState;
            }

            public object AsyncState { get { return asyncState; } }
            public WaitHandle AsyncWaitHandle { get { return waitHandle; } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }

        // Every console's session in this process, in the order they were made (tests dispose what is left).
        internal static List<NetworkSession> sessions = new List<NetworkSession>();
        // The console that sent the last invite not yet accepted.
        static NetworkSession inviter;
        // The session of the invite accepted last, which JoinInvited joins.
        static HostedSession acceptedInvite;

        internal HostedSession shared;
        internal List<LocalNetworkGamer> localGamers = new List<LocalNetworkGamer>();
        List<NetworkGamer> allGamers = new List<NetworkGamer>();
        List<NetworkGamer> remoteGamers = new List<NetworkGamer>();
        Queue<Action> pendingEvents = new Queue<Action>();
        bool isDisposed;

        #endregion

        #region Events

        public static event EventHandler<InviteAcceptedEventArgs> InviteAccepted;

        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<GameStartedEventArgs> GameStarted;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        #endregion

        static NetworkSession()
        {
            Guide.GameInviteSent = SendInvite;
        }

        NetworkSession(HostedSession shared)
        {
            this.shared = shared;
            sessions.Add(this);
        }

        #region Properties

        public ReadOnlyCollection<NetworkGamer> AllGamers
        {
            get { return allGamers.AsReadOnly(); }
        }

        public ReadOnlyCollection<LocalNetworkGamer> LocalGamers
        {
            get { return localGamers.AsReadOnly(); }
        }

        public ReadOnlyCollection<NetworkGamer> RemoteGamers
        {
            get { return remoteGamers.AsReadOnly(); }
        }

        public bool IsHost
        {
            get { return shared.host == this; }
        }

        public bool IsEveryoneReady
        {
            get
            {
                foreach (NetworkGamer gamer in allGamers)
                {
                    if (!gamer.IsReady)
                        return false;
                }
                return true;
            }
        }

        public NetworkSessionState SessionState
        {
            get { return shared.state; }
        }

        public NetworkSessionType SessionType
        {
            get { return shared.type; }
        }

        /// <summary>Slots only invited gamers may take; they are not open to Find.</summary>
        public int PrivateGamerSlots
        {
            get { return shared.privateSlots; }
            set { shared.privateSlots = value; }
        }

        /// <summary>
        /// When the host leaves, the next console in the session becomes host instead of the session ending.
        /// </summary>
        public bool AllowHostMigration
        {
            get { return shared.allowHostMigration; }
            set { shared.allowHostMigration = value; }
        }

        /// <summary>Whether a session that is playing can still be found and joined.</summary>
        public bool AllowJoinInProgress
        {
            get { return shared.allowJoinInProgress; }
            set { shared.allowJoinInProgress = value; }
        }

        #endregion

        #region Create, find, join

        public static IAsyncResult BeginCreate(NetworkSessionType sessionType, int maxLocalGamers, int maxGamers,
                                               AsyncCallback callback, object asyncState)
        {
            SignedInGamer gamer = PrivilegedGamer(sessionType);
            HostedSession hosted = new HostedSession();
            hosted.type = sessionType;
            hosted.maxGamers = maxGamers;

            NetworkSession session = new NetworkSession(hosted);
            hosted.host = session;
            session.AddGamer(gamer, false);
            return Complete(session, null, callback, asyncState);
        }

        public static NetworkSession EndCreate(IAsyncResult result)
        {
            return (NetworkSession)End(result);
        }

        public static IAsyncResult BeginFind(NetworkSessionType sessionType, int maxLocalGamers,
                                             NetworkSessionProperties searchProperties,
                                             AsyncCallback callback, object asyncState)
        {
            PrivilegedGamer(sessionType);

            List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
            foreach (NetworkSession session in sessions)
            {
                HostedSession hosted = session.shared;
                if (hosted.host == session && hosted.type == sessionType &&
                    hosted.OpenPublicGamerSlots >= maxLocalGamers &&
                    (hosted.state == NetworkSessionState.Lobby || hosted.allowJoinInProgress))
                {
                    found.Add(new AvailableNetworkSession(hosted));
                }
            }
            return Complete(new AvailableNetworkSessionCollection(found), null, callback, asyncState);
        }

        public static AvailableNetworkSessionCollection EndFind(IAsyncResult result)
        {
            return (AvailableNetworkSessionCollection)End(result);
        }

        public static IAsyncResult BeginJoin(AvailableNetworkSession availableSession,
                                             AsyncCallback callback, object asyncState)
        {
            SignedInGamer gamer = PrivilegedGamer(availableSession.hosted.type);
            NetworkSession session = null;
            NetworkException error = null;
            try
            {
                session = Join(availableSession.hosted, gamer, false);
            }
            catch (NetworkException e)
            {
                error = e;
            }
            return Complete(session, error, callback, asyncState);
        }

        public static NetworkSession EndJoin(IAsyncResult result)
        {
            return (NetworkSession)End(result);
        }

        /// <summary>
        /// Joins the session of the invite accepted last, taking a private slot if one is open.
        /// </summary>
        public static NetworkSession JoinInvited(int maxLocalGamers)
        {
            HostedSession hosted = acceptedInvite;
            acceptedInvite = null;
            if (hosted == null)
                throw new NetworkException("No invite has been accepted.");

            return Join(hosted, PrivilegedGamer(hosted.type), true);
        }

        /// <summary>
        /// Adds a second gamer of this console to the session; a gamer already in it is left as it is.
        /// </summary>
        public void AddLocalGamer(SignedInGamer gamer)
        {
            foreach (LocalNetworkGamer local in localGamers)
            {
                if (local.SignedInGamer == gamer)
                    return;
            }
            if (shared.GamerCount >= shared.maxGamers)
                throw new NetworkException("The session is full.");

            AddGamer(gamer, true);
        }

        static NetworkSession Join(HostedSession hosted, SignedInGamer gamer, bool invited)
        {
            if (hosted.state == NetworkSessionState.Ended ||
                (hosted.state == NetworkSessionState.Playing && !hosted.allowJoinInProgress))
                throw new NetworkException("The session has ended or its game has started.");
            if (hosted.OpenPublicGamerSlots == 0 && !(invited && hosted.privateTaken < hosted.privateSlots))
                throw new NetworkException("The session is full.");

            NetworkSession session = new NetworkSession(hosted);
            session.AddGamer(gamer, invited);
            return session;
        }

        /// <summary>
        /// The first signed-in gamer, who must be on Xbox LIVE for a PlayerMatch session.
        /// </summary>
        static SignedInGamer PrivilegedGamer(NetworkSessionType sessionType)
        {
            if (Gamer.SignedInGamers.Count == 0 ||
                (sessionType == NetworkSessionType.PlayerMatch && !Gamer.SignedInGamers[0].IsSignedInToLive))
                throw new GamerPrivilegeException("Sessions need a signed-in profile, on Xbox LIVE for PlayerMatch.");

            return Gamer.SignedInGamers[0];
        }

        static IAsyncResult Complete(object result, NetworkException error, AsyncCallback callback, object asyncState)
        {
            CompletedOperation operation = new CompletedOperation(asyncState);
            operation.result = result;
            operation.error = error;
            if (callback != null)
                callback(operation);
            return operation;
        }

        static object End(IAsyncResult result)
        {
            CompletedOperation operation = (CompletedOperation)result;
            if (operation.error != null)
                throw operation.error;
            return operation.result;
        }

        #endregion

        #region Gamers joining and leaving

        /// <summary>
        /// Puts a gamer of this console into the session; every console in it sees the gamer join.
        /// </summary>
        void AddGamer(SignedInGamer signedInGamer, bool invited)
        {
            if (!shared.members.Contains(this))
            {
                // A console that joins sees everyone already there.
                foreach (NetworkSession other in shared.members)
                {
                    foreach (LocalNetworkGamer gamer in other.localGamers)
                        Show(new NetworkGamer(gamer, gamer.Gamertag));
                }
                shared.members.Add(this);
            }

            // Both consoles share one profile here, so a gamertag already in the session gets the gamer's number.
            string gamertag = signedInGamer.Gamertag;
            foreach (NetworkSession other in shared.members)
            {
                foreach (LocalNetworkGamer gamer in other.localGamers)
                {
                    if (gamer.Gamertag == signedInGamer.Gamertag)
                        gamertag = signedInGamer.Gamertag + " (" + (shared.GamerCount + 1) + ")";
                }
            }

            LocalNetworkGamer local = new LocalNetworkGamer(this, signedInGamer, gamertag);
            local.inPrivateSlot = invited && shared.privateTaken < shared.privateSlots;
            if (local.inPrivateSlot)
                shared.privateTaken++;
            localGamers.Add(local);

            foreach (NetworkSession member in shared.members)
                member.Show(member == this ? local : new NetworkGamer(local, gamertag));
        }

        void Show(NetworkGamer gamer)
        {
            allGamers.Add(gamer);
            if (!gamer.IsLocal)
                remoteGamers.Add(gamer);

            pendingEvents.Enqueue(delegate
            {
                if (GamerJoined != null)
                    GamerJoined(this, new GamerJoinedEventArgs(gamer));
            });
        }

        /// <summary>This console's view of a gamer of the session.</summary>
        internal NetworkGamer ViewOf(LocalNetworkGamer gamer)
        {
            return allGamers.Find(delegate(NetworkGamer view) { return view.original == gamer; });
        }

        /// <summary>
        /// This console leaves the session. The others see its gamers leave; if it was the host, the next console
        /// becomes host when host migration is allowed, otherwise the session ends for everyone.
        /// </summary>
        public void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;
            pendingEvents.Clear();
            sessions.Remove(this);
            shared.members.Remove(this);

            foreach (LocalNetworkGamer gamer in localGamers)
            {
                if (gamer.inPrivateSlot)
                    shared.privateTaken--;
            }

            if (shared.host == this)
                shared.host = (shared.allowHostMigration && shared.members.Count > 0) ? shared.members[0] : null;
            if (shared.host == null)
                shared.state = NetworkSessionState.Ended;

            foreach (NetworkSession member in shared.members)
            {
                foreach (LocalNetworkGamer gamer in localGamers)
                    member.Hide(member.ViewOf(gamer));

                if (shared.host == null)
                {
                    NetworkSession ended = member;
                    member.pendingEvents.Enqueue(delegate
                    {
                        if (ended.SessionEnded != null)
                            ended.SessionEnded(ended, new NetworkSessionEndedEventArgs());
                    });
                }
            }
        }

        void Hide(NetworkGamer gamer)
        {
            allGamers.Remove(gamer);
            remoteGamers.Remove(gamer);

            pendingEvents.Enqueue(delegate
            {
                if (GamerLeft != null)
                    GamerLeft(this, new GamerLeftEventArgs(gamer));
            });
        }

        #endregion

        #region Playing

        /// <summary>
        /// Raises this console's pending events, in the order they happened.
        /// </summary>
        public void Update()
        {
            while (pendingEvents.Count > 0 && !isDisposed)
                pendingEvents.Dequeue()();
        }

        /// <summary>
        /// The host moves the session from the lobby to playing; every console sees GameStarted.
        /// </summary>
        public void StartGame()
        {
            if (!IsHost || shared.state != NetworkSessionState.Lobby)
                throw new InvalidOperationException("Only the host can start a game, from the lobby.");

            shared.state = NetworkSessionState.Playing;
            foreach (NetworkSession member in shared.members)
            {
                NetworkSession started = member;
                member.pendingEvents.Enqueue(delegate
                {
                    if (started.GameStarted != null)
                        started.GameStarted(started, new GameStartedEventArgs());
                });
            }
        }

        #endregion

        #region Invites

        /// <summary>
        /// Called through Guide.GameInviteSent when the Guide's invite pane closes: leaves an invite to the
        /// session in which the gamer on that controller plays (the first such session made in this process).
        /// </summary>
        internal static void SendInvite(PlayerIndex sender)
        {
            inviter = null;
            foreach (NetworkSession session in sessions)
            {
                foreach (LocalNetworkGamer gamer in session.localGamers)
                {
                    if (inviter == null && gamer.SignedInGamer.PlayerIndex == sender)
                        inviter = session;
                }
            }
        }

        /// <summary>
        /// Used only by tests: the other console's signed-in gamer accepts the pending invite, and InviteAccepted
        /// is raised as the Guide would. The other console is already in the session when a console other than
        /// the inviter is in it.
        /// </summary>
        public static void AcceptInvite()
        {
            if (inviter == null)
                return;

            acceptedInvite = inviter.shared;
            bool isCurrentSession = false;
            foreach (NetworkSession member in acceptedInvite.members)
            {
                if (member != inviter)
                    isCurrentSession = true;
            }

            inviter = null;
            if (InviteAccepted != null)
                InviteAccepted(null, new InviteAcceptedEventArgs(Gamer.SignedInGamers[0], isCurrentSession));
        }

        #endregion
    }
}
