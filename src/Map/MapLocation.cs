namespace Map
{
    /// <summary>
    /// One cell of the 64x64 galaxy grid, keyed "column_row". Everything but the cleared and failed
    /// state follows from the cell's place, so the same galaxy is laid out every game and a save
    /// keeps only that state (GalaxyMap.SaveGalaxyMap).
    /// </summary>
    public class MapLocation
    {
        private static readonly string[] AlienPresenceTexts = { "None", "Low", "Medium", "High" };
        private static readonly string[] OwnershipTexts = { "Human", "Unclaimed", "Pirate", "Alien" };

        /// <summary>
        /// Jumps needed from Earth, moving one cell in any of the eight directions per jump. Earth
        /// is 0 and the cells next to it are 1. Events need a difficulty at or below it, and
        /// demand damage scales by 1.5 times it.
        /// </summary>
        public readonly uint Difficulty;
        public readonly bool IsEarth;
        private readonly int X;
        private readonly int Y;
        private readonly int EventValue;
        private readonly int BackgroundImageId;
        private readonly int AlienPresence;
        private readonly int Ownership;
        internal bool Cleared = false;
        internal bool Failed = false;

        internal MapLocation(int x, int y)
        {
            X = x;
            Y = y;
            IsEarth = x == GalaxyMap.EarthX && y == GalaxyMap.EarthY;
            Difficulty = (uint)GalaxyMap.Jumps(x, y, GalaxyMap.EarthX, GalaxyMap.EarthY);
            // One more sector location shown per ring out from Earth, all seven from ring 6 on.
            // Earth shows none; a sector always shows at least one, since a sector with none could
            // never be completed.
            EventValue = System.Math.Min(7, (int)Difficulty + 1);
            if (IsEarth)
            {
                EventValue = 0;
            }
            else
            {
                // Seeded by the cell, so the backdrop, aliens and owner of a cell are the same in
                // every game.
                System.Random random = new System.Random(x * GalaxyMap.Size + y);
                BackgroundImageId = random.Next(GalaxyMap.BackgroundImageCount);
                AlienPresence = random.Next(AlienPresenceTexts.Length);
                Ownership = random.Next(OwnershipTexts.Length);
            }
        }

        public int GetX()
        {
            return X;
        }

        public int GetY()
        {
            return Y;
        }

        public bool IsCleared()
        {
            return Cleared;
        }

        public bool IsFailed()
        {
            return Failed;
        }

        public int GetBackgroundImageId()
        {
            return BackgroundImageId;
        }

        /// <summary>
        /// How many of the seven sector locations are shown on arrival (SectorManager.ResetLocations).
        /// </summary>
        public int GetEventValue()
        {
            return EventValue;
        }

        public string GetLocationText()
        {
            return IsEarth ? "Earth" : "Sector " + X + "-" + Y;
        }

        public string GetEventTotal()
        {
            return EventValue.ToString();
        }

        public string GetDifficulty()
        {
            return Difficulty.ToString();
        }

        public string GetAlienPresence()
        {
            return AlienPresenceTexts[AlienPresence];
        }

        public string GetOwnership()
        {
            return OwnershipTexts[Ownership];
        }
    }
}
