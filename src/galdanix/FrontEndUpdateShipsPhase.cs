/*
 * Drives the front-end ship traffic. On construction it either adopts the FrontEndShip objects
 * already in the current scene, or, if there are none, creates 15 ships. New ships are registered
 * with the scene as FRONTEND_SHIP_0 to FRONTEND_SHIP_14, and about 30% of them start partway along
 * the track. Each process call passes the core timer's delta time to every ship's update, which
 * moves active ships and randomly respawns idle ones.
 */
using System;
using System.Collections.Generic;

using Sce.PlayStation.Core;

namespace galdanix
{
    public class FrontEndUpdateShipsPhase : aqua.Phase
    {
        private const float SHIP_SPAWN_CHANCE = 0.30f;
        private const float SEGMENT_LENGTH = 30.0f;
        private const uint NUM_LANES = 6;
        private const uint NUM_SEGMENTS = 12;
        private const float PLAYER_Y_START_POSITION = 1.5f;
        private const uint MAX_SHIPS = 15;
        private List<GameObject> ships_ = new List<GameObject>();
        Random rand_ = new Random(
            Int32.Parse(
                Guid.NewGuid().ToString().Substring(0, 8),
                        System.Globalization.NumberStyles.HexNumber));

        public FrontEndUpdateShipsPhase()
        {
            // The constructor requires a current scene: it reads LaneSpace from it and adds ships
            // to it.
            GameScene scene = GameSceneManager.Instance.getCurrentScene();
            List<GameObject> ships = GameSceneManager.Instance.getCurrentScene().getObjectsOfType<FrontEndShip>();
            // Reusing the scene's existing ships means constructing this phase again doesn't add
            // another 15.
            if (ships.Count == 0)
            {
                for (uint i = 0; i < MAX_SHIPS; ++i)
                {
                    FrontEndShip newShip = new FrontEndShip(NUM_SEGMENTS, SEGMENT_LENGTH, NUM_LANES, scene.LaneSpace);

                    if (rand_.NextDouble() < SHIP_SPAWN_CHANCE)
                    {
                        newShip.generateShip();
                        float SCREEN_LIMIT = 180.0f;
                        // X is drawn uniformly from [-180, 180), which matches the ship's own
                        // xLimit_ of 12 × 30 × 0.5. This puts the ship somewhere along the track
                        // rather than at its spawn end, while keeping the Y and Z from
                        // generateShip.
                        newShip.Position = new Vector3((float)(rand_.NextDouble() * (SCREEN_LIMIT * 2.0f) - SCREEN_LIMIT), newShip.Position.Y, newShip.Position.Z);
                    }
                    // Ships whose roll failed are still added; they stay inactive until their own
                    // spawn roll succeeds in a later update call.
                    ships_.Add(newShip);
                    scene.addObject<FrontEndShip>("FRONTEND_SHIP_" + i, newShip, false);
                }
            }
            else
            {
                ships_ = ships;
            }
        }

        public override void cleanUp()
        {
        }

        public override PhaseState process()
        {
            // Skips the update entirely when no scene is loaded.
            if (GameSceneManager.Instance.getCurrentScene() == null)
            {
                setState(PhaseState.COMPLETE);
                return getState();
            }

            // One delta time value is read per call and shared by all ships, so they all advance
            // by the same time step within a frame.
            float deltaTimeValue = (float)GameSystem.Instance.CoreTimer.DeltaTime;

            foreach (FrontEndShip frontEndShip in ships_)
            {
                frontEndShip.update(deltaTimeValue);
            }

            setState(PhaseState.COMPLETE);
            return getState();
        }
    }
}
