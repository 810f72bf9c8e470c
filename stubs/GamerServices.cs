// Stand-in for XNA Framework 3.1: the sign-in and marketplace service, written from what the game
// calls. The guide closes at once, signs in a gamer on player one, buys nothing, and answers
// that this copy is a trial, as an unpaid copy does.
using System;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The game picks its mode by number; the stand-in names none.
    /// </summary>
    public enum GamerPresenceMode
    {
    }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
        public int PresenceValue { get; set; }
    }

    public class SignedInGamer
    {
        internal SignedInGamer(bool signedInToLive)
        {
            IsSignedInToLive = signedInToLive;
            Presence = new GamerPresence();
        }

        public bool IsSignedInToLive { get; private set; }
        public GamerPresence Presence { get; private set; }
    }

    public class SignedInGamerCollection
    {
        internal SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index] { get { return gamers[(int)index]; } }
    }

    public abstract class Gamer
    {
        static SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }

        /// <summary>
        /// Signs every gamer out, so that a test starts with nobody signed in.
        /// </summary>
        internal static void SignOutAll() { signedInGamers = new SignedInGamerCollection(); }
    }

    public static class Guide
    {
        static bool simulateTrialMode = true;

        public static bool IsVisible { get { return false; } }

        public static bool IsTrialMode { get { return simulateTrialMode; } }

        /// <summary>
        /// True until a test's own call sets it false.
        /// </summary>
        public static bool SimulateTrialMode
        {
            get { return simulateTrialMode; }
            set { simulateTrialMode = value; }
        }

        /// <summary>
        /// How many times the marketplace was opened; it sells nothing.
        /// </summary>
        internal static int MarketplaceShown { get; private set; }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Gamer.SignedInGamers.gamers[0] = new SignedInGamer(onlineOnly);
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            MarketplaceShown++;
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            IAsyncResult result = new CompletedResult(state);
            if (callback != null)
                callback(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return new StorageDevice();
        }

        class CompletedResult : IAsyncResult
        {
            public CompletedResult(object state) { AsyncState = state; }

            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }
}
