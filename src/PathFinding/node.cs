/*
 * Holds one A* search entry: the tile it stands for, its cost so far in g_score, its estimated
 * total in f_score, and the parent link used to rebuild the route.
 */
namespace PathFinding
{
    /// <summary>
    /// Stores heuristics information.
    /// </summary>
    public class node
    {
        public float f_score = 0;
        public float g_score = 0;
        public float h_score = 0;

        public tile gameTile;
        public node parentNode;

        public node()
        {
        }

        public node(tile aTile, int aFScore, float aGScore)
        {
            gameTile = aTile;
            f_score = aFScore;
            g_score = aGScore;
        }
    }
}
