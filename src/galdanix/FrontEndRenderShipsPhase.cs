/*
 * Draws each front-end ship in the current scene by picking one of five shared models from the
 * ship's type, placing it with the ship's transform and drawing it with the default shader. The
 * models, shader and graphics context are fetched once per call and reused for every ship. The
 * phase completes after one pass.
 */
using System;
using System.Collections.Generic;

using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.Model;

namespace galdanix
{
    public class FrontEndRenderShipsPhase : aqua.Phase
    {
        public FrontEndRenderShipsPhase()
        {
        }

        public override void cleanUp()
        {
        }

        public override PhaseState process()
        {
            List<GameObject> ships = GameSceneManager.Instance.getCurrentScene().getObjectsOfType<FrontEndShip>();

            // Models are looked up by key, so all ships of one type share a single model object.
            BasicModel enemyStraightModel = ModelManager.Instance.getModel("ENEMY_STRAIGHT_MODEL");
            BasicModel enemySwitchModel = ModelManager.Instance.getModel("ENEMY_SWITCHER_MODEL");
            BasicModel enemyStealerModel = ModelManager.Instance.getModel("ENEMY_STEALER_MODEL");
            BasicModel playerMissionShip = ModelManager.Instance.getModel("PLAYER_SHIP_MISSION_MODEL");
            BasicModel playerSurvivalShip = ModelManager.Instance.getModel("PLAYER_SHIP_SURVIVAL_MODEL");
            BasicProgram basicProgram = aqua.ShaderManager.Instance.getShaderProgram("DEFAULT_SHADER");
            GraphicsContext graphics = aqua.GraphicsSystem.Instance.Context;

            foreach (FrontEndShip ship in ships)
            {
                BasicModel activeModel;
                switch (ship.Type)
                {
                    case FrontEndShip.ShipType.PLAYER_MISSION:
                        activeModel = playerMissionShip;
                        break;
                    case FrontEndShip.ShipType.PLAYER_SURVIVAL:
                        activeModel = playerSurvivalShip;
                        break;
                    case FrontEndShip.ShipType.ENEMY_STRAIGHT:
                        activeModel = enemyStraightModel;
                        break;
                    case FrontEndShip.ShipType.ENEMY_SWITCHER:
                        activeModel = enemySwitchModel;
                        break;
                    case FrontEndShip.ShipType.ENEMY_STEALER:
                        activeModel = enemyStealerModel;
                        break;
                    // Unlisted types fall back to the mission player model, so activeModel is
                    // always assigned.
                    default:
                        activeModel = playerMissionShip;
                        break;
                }

                // Because models are shared, the world matrix must be set before each Update and
                // Draw, or a ship would draw at the previous ship's position.
                var worldMatrix = ship.getTransformMatrix();
                // SetWorldMatrix takes its argument by ref, so the matrix is first held in a
                // local.
                activeModel.SetWorldMatrix(ref worldMatrix);

                activeModel.Update();
                activeModel.Draw(graphics, basicProgram);
            }

            // The phase finishes after a single drawing pass rather than staying active.
            setState(PhaseState.COMPLETE);
            return getState();
        }
    }
}
