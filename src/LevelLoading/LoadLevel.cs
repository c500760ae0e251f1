using UnityEngine;

namespace LevelLoading
{
    public static class LoadLevel
    {
        /// <summary>
        /// Loads the scene with that build index (0 boot, 1 title menu, 2 intro, 4 gameplay).
        /// </summary>
        public static void LoadLevelId(int sceneIndex)
        {
            Application.LoadLevel(sceneIndex);
        }
    }
}
