using UnityEngine;
using System.Collections.Generic;

namespace gameGUI
{
    public static class masterGUI
    {
        /// <summary>
        /// Rectangles registered as covering GUI.
        /// </summary>
        private static HashSet<Rect> IgnoreRects = new HashSet<Rect>();
        private static GUILayer layer = null;
        private static GUIElement ele = null;

        /// <summary>
        /// Checks all unity gui elements on this camera and the active gui control to see if the mouse cursor is over any gui stuff.
        /// </summary>
        /// <returns>True if the mouse cursor is over any gui</returns>
        public static bool CheckOverGUI()
        {
            // The main camera's GUILayer is fetched on the first call only and then reused.
            if (layer == null) { layer = Camera.main.GetComponent(typeof(GUILayer)) as GUILayer; }
            ele = layer.HitTest(Input.mousePosition);
            // A nonzero hot control means an IMGUI control holds the mouse, which counts as over
            // GUI even without a hit.
            if (ele != null || GUIUtility.hotControl != 0) { return true; }
            return false;
        }

        /// <summary>
        /// Add a rectangle to the list of rectangles covering GUI.
        /// </summary>
        /// <param name="aRect">Rect to add.</param>
        public static void AddRect(Rect aRect)
        {
            // Equal rects are stored once, so a single RemoveRect undoes any number of adds.
            IgnoreRects.Add(aRect);
        }

        /// <summary>
        /// Remove a rectangle from the list of rectangles covering GUI.
        /// </summary>
        /// <param name="aRect">Rect to remove.</param>
        public static void RemoveRect(Rect aRect)
        {
            IgnoreRects.Remove(aRect);
        }
    }
}
