namespace NormansLeap
{
    /// <summary>
    /// The game's settings. Volumes run from 0 to 10; World divides them by 10.
    /// </summary>
    static class Settings
    {
        public static int Volume = 10;
        public static int MusicVolume = 10;
        public static bool Rumble = true;
    }
}
