/*
 * Draws the front-end backdrop. For each TrackPiece in the current scene it draws the lane's main
 * and neon models at the piece's transform, tinted with one shared lane colour. It then draws an
 * optional city building model at the origin in a lighter colour. Colour goes through the default
 * shader's u_color uniform, so order matters: the lane colour is set once before the loop, and the
 * city colour only after all lanes are drawn. The phase returns COMPLETE at once if no scene is
 * loaded, and otherwise after a single pass.
 */
using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.Model;

namespace galdanix
{
    //*** FRONTEND RENDER COMPONENTS ***//
    public class FrontEndRenderTrackPiecePhase : aqua.Phase
    {
        /// <summary>
        /// RGB tints passed to u_color, each component in 0..1 where 1.0 is full intensity.
        /// </summary>
        Vector3 lanesColor_ = new Vector3(0.53f, 0.45f, 0.45f);
        Vector3 cityColor_ = new Vector3(0.65f, 0.54f, 0.54f);
        Vector3 shipColour_ = new Vector3(0.72f, 0.64f, 0.64f);
        Vector3 white_ = new Vector3(1.0f, 1.0f, 1.0f);

        public FrontEndRenderTrackPiecePhase()
        {
        }

        public override void cleanUp()
        {
        }

        public override PhaseState process()
        {
            // Guards against a moment with no current scene, since the lines below dereference it.
            if (GameSceneManager.Instance.getCurrentScene() == null)
            {
                setState(PhaseState.COMPLETE);
                return getState();
            }

            List<GameObject> trackPieces = GameSceneManager.Instance.getCurrentScene().getObjectsOfType<TrackPiece>();

            // Get Necessary Models and Shader Programs
            BasicModel modelMain = ModelManager.Instance.getModel("TRACK_LANE_MODEL_MAIN");
            BasicModel modelNeon = ModelManager.Instance.getModel("TRACK_LANE_MODEL_NEON");
            BasicProgram basicProgram = aqua.ShaderManager.Instance.getShaderProgram("DEFAULT_SHADER");

            // Get Necessary Camera Matrices
            var projection = GameSystem.Instance.getCamera("Game3DCamera").ProjectionMatrix;
            var viewMatrix = GameSystem.Instance.getCamera("Game3DCamera").ViewMatrix;

            // Get Uniform Location for Per-Model Colour
            int colorLocation = basicProgram.FindUniform("u_color");

            GraphicsContext graphics = aqua.GraphicsSystem.Instance.Context;

            // Set Default Colour
            basicProgram.SetUniformValue(colorLocation, ref lanesColor_);

            // Render Lane Infinitum
            foreach (TrackPiece trackPiece in trackPieces)
            {
                // The main and neon models share one world matrix and one colour per piece, so a
                // piece's two layers stay aligned. Each model is a single shared instance and is
                // re-positioned before every draw.
                var worldMatrix = trackPiece.getTransformMatrix();
                modelMain.SetWorldMatrix(ref worldMatrix);
                modelMain.Update();
                modelMain.Draw(graphics, basicProgram);

                modelNeon.SetWorldMatrix(ref worldMatrix);
                modelNeon.Update();
                modelNeon.Draw(graphics, basicProgram);
            }

            // The building model is optional: if BUILDINGS01 isn't loaded it is skipped, and when
            // present it is drawn once per call.
            BasicModel building01 = ModelManager.Instance.getModel("BUILDINGS01");
            if (building01 != null)
            {
                // This overrides u_color for the rest of the call. The lane colour is only
                // restored at the start of the next call, before the lane loop.
                basicProgram.SetUniformValue(basicProgram.FindUniform("u_color"), ref cityColor_);
                // A zero translation is the identity transform, so the city model sits at the
                // world origin in its own coordinates.
                Matrix4 worldMatrix = Matrix4.Translation(new Vector3(0.0f, 0.0f, 0.0f));
                building01.SetWorldMatrix(ref worldMatrix);
                building01.Update();
                building01.Draw(graphics, basicProgram);
            }

            setState(PhaseState.COMPLETE);
            return getState();
        }
    }

}
