/*
 * Handles the clicks on one dig site. Awake initialises every active Obstacle and Geode under it.
 * SelectTool stores the tool that Dig passes on and sets the cursor. Dig and PickUp act only on
 * accessible targets; a blocked target makes each of its blocking obstacles call attention
 * instead. A geode that is picked up is announced through GeodeFound.
 */
using System;
using UnityEngine;

namespace DigThroughHistory.Digging
{
    public class DigSite : MonoBehaviour
    {
        public event EventHandler<Geode> GeodeFound;

        private Tool _tool;

        private void Awake()
        {
            foreach (Obstacle obstacle in GetComponentsInChildren<Obstacle>())
            {
                obstacle.Initialise();
            }
            foreach (Geode geode in GetComponentsInChildren<Geode>())
            {
                geode.Initialise();
            }
        }

        public void SelectTool(Tool tool)
        {
            _tool = tool;
            Cursor.SetCursor(tool.MouseCursorTexture, tool.MouseCursorHotSpot, CursorMode.Auto);
        }

        public void Dig(Obstacle obstacle)
        {
            if (obstacle.Accessible)
            {
                // _tool is whatever SelectTool last stored, or null if it has not been called yet.
                obstacle.TryTool(_tool);
                return;
            }
            obstacle.GetBlockingObstacles().ForEach(blocking => blocking.CallAttention());
        }

        public void PickUp(Geode geode)
        {
            if (geode.Accessible)
            {
                GeodeFound?.Invoke(this, geode);
                return;
            }
            geode.GetBlockingObstacles().ForEach(blocking => blocking.CallAttention());
        }
    }
}
