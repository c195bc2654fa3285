/*
 * Draws the translucent layer of a frame with one alpha-blended shader: alpha-typed scene objects,
 * enemy booster and stealer-beam effects, the player's speed-scaled booster, the animated barrier
 * shield and the expanding bomb explosion. Each process call finds the current scene and its first
 * PlayerShip, builds a visible X window from the player's position and the scene's track piece
 * distance, and culls objects and enemies against it. The vortex angle, the shield frame timer and
 * counter, and the explosion timer and flag live in fields, so these animations carry on across
 * calls. One player matrix passes from the booster step through the shield step into the explosion
 * step, so the order of those steps matters. Every path returns COMPLETE.
 */
namespace galdanix
{
    public class GameAlphaObjectsRenderPhase : aqua.Phase
    {
        public GameAlphaObjectsRenderPhase()
        { 
        }

        /// <summary>
        /// Degrees the teleport vortex turns per unit of CoreTimer delta; at a delta of 1/60 that
        /// is about 0.83 degrees a call, one full turn every 7.2 units.
        /// </summary>
        const float VORTEXT_ROTATION_SPEED = 50.0f;
        /// <summary>
        /// Time each shield texture frame stays up, counted on GAME_TIMER; five frames make a 0.75
        /// cycle.
        /// </summary>
        const float TIMER_PER_FRAME = 0.15f;
        /// <summary>
        /// Uniform scale the explosion sphere reaches when the explosion timer hits 1, growing
        /// linearly from 0.
        /// </summary>
        const float MAX_EXPLOSION_SPHERE_SCALE = 250.0f;
        /// <summary>
        /// Scale the explosion plane reaches in X and Z at timer 1; its Y scale stays at 1, so it
        /// spreads flat.
        /// </summary>
        const float MAX_EXPLOSION_PLANE_SCALE = 850.0f;

        /// <summary>
        /// Set to the player's position when a bomb is triggered.
        /// </summary>
        Sce.PlayStation.Core.Vector3 explosionPosition_ = Sce.PlayStation.Core.Vector3.Zero;
        /// <summary>
        /// Time gathered toward the next shield frame; it is set back to 0 on each frame step
        /// rather than reduced, so any overshoot is dropped.
        /// </summary>
        float shieldFrameAnimationTimer_ = 0.0f;
        /// <summary>
        /// Explosion progress, 0 to 1, used directly as the lerp factor for scale and opacity.
        /// </summary>
        float explosionEffectTimer_ = 0.0f;
        /// <summary>
        /// Current shield frame, 1 to 5, appended to the shield texture name; it starts at 1
        /// because no frame 0 texture is ever requested.
        /// </summary>
        uint shieldActiveFrameCounter_ = 1;
        /// <summary>
        /// True from the call that sees a bomb until the explosion timer passes 1, so the effect
        /// outlives the one-shot BombActivated flag.
        /// </summary>
        bool playExplosionEffect_ = false;

        /// <summary>
        /// Vortex angle in degrees, falling over time; it starts at 0, so the first call wraps it
        /// straight to 360.
        /// </summary>
        float teleportVortexRotation_;

        /// <summary>
        /// Nothing to release: the fields are plain values and models are looked up from the
        /// managers on each process call.
        /// </summary>
        public override void cleanUp()
        {
        }

        /// <summary>
        /// Runs once per frame and draws in a fixed order: alpha objects, enemy effects, player
        /// booster, shield, explosion. Blending is switched on once near the start and applies to
        /// all of them.
        /// </summary>
        public override aqua.Phase.PhaseState process()
        {
            // With no scene there is nothing to draw, and the phase still reports COMPLETE.
            if (GameSceneManager.Instance.getCurrentScene() == null)
            {
                setState(aqua.Phase.PhaseState.COMPLETE);
                return getState();
            }
            else
            {
                // Create a visibility bound for rendering objects
                PlayerShip player = GameSceneManager.Instance.getCurrentScene().getFirstObjectOfType<PlayerShip>();

                // leftBound sits five track pieces up the X axis from the player and rightBound
                // one piece down; with player X 100 and TrackPieceDistance 10 the window is 90 to
                // 150, both ends included.
                float leftBound = 0.0f;
                float rightBound = 0.0f;

                if (player != null)
                {
                    leftBound = player.Position.X + GameSceneManager.Instance.getCurrentScene().TrackPieceDistance * 5;
                    rightBound = player.Position.X - GameSceneManager.Instance.getCurrentScene().TrackPieceDistance * 1;
                }
                else
                {
                    // Without a PlayerShip no window can be built, and the booster, shield and
                    // explosion steps all read the player, so the phase stops here.
                    setState(aqua.Phase.PhaseState.COMPLETE);
                    return getState();
                }

                // Get all alpha objects
                System.Collections.Generic.List<GameObject> alphaObjects = GameSceneManager.Instance.getCurrentScene().getObjectsOfType<AlphaObject>();

                // Get shader for alpha rendering
                Sce.PlayStation.HighLevel.Model.BasicProgram shaderProgram = null;

                // This one alpha shader is passed to every draw below.
                shaderProgram = aqua.ShaderManager.Instance.getShaderProgram("DEFAULT_ALPHA_SHADER");

                // Enable blending
                aqua.GraphicsSystem.Instance.Context.Enable(Sce.PlayStation.Core.Graphics.EnableMode.Blend);
                // Standard alpha blending, result = src × srcAlpha + dst × (1 − srcAlpha), so each
                // translucent model mixes with what is already in the frame and draw order affects
                // the result.
                aqua.GraphicsSystem.Instance.Context.SetBlendFunc(Sce.PlayStation.Core.Graphics.BlendFuncMode.Add,
                    Sce.PlayStation.Core.Graphics.BlendFuncFactor.SrcAlpha,
                    Sce.PlayStation.Core.Graphics.BlendFuncFactor.OneMinusSrcAlpha);

                int vectorIndex = 0;
                // Count is taken once; the list is only read below, never changed.
                int vectorCount = alphaObjects.Count;

                // Get the alpha models
                Sce.PlayStation.HighLevel.Model.BasicModel beamBlueModel = ModelManager.Instance.getModel("PICKUP_BEAM_BLUE");
                // Models are looked up by name on every call and shared by all objects of their
                // kind, so each draw sets its own world matrix before Update and Draw.
                Sce.PlayStation.HighLevel.Model.BasicModel beamCyanModel = ModelManager.Instance.getModel("PICKUP_BEAM_CYAN");
                Sce.PlayStation.HighLevel.Model.BasicModel beamGreenModel = ModelManager.Instance.getModel("PICKUP_BEAM_GREEN");
                Sce.PlayStation.HighLevel.Model.BasicModel beamMagentaModel = ModelManager.Instance.getModel("PICKUP_BEAM_MAGENTA");
                Sce.PlayStation.HighLevel.Model.BasicModel beamRedModel = ModelManager.Instance.getModel("PICKUP_BEAM_RED");
                Sce.PlayStation.HighLevel.Model.BasicModel beamYellowModel = ModelManager.Instance.getModel("PICKUP_BEAM_YELLOW");
                Sce.PlayStation.HighLevel.Model.BasicModel beamOrangeModel = ModelManager.Instance.getModel("PICKUP_BEAM_ORANGE");
                Sce.PlayStation.HighLevel.Model.BasicModel beamWhiteModel = ModelManager.Instance.getModel("PICKUP_BEAM_WHITE");

                // One barrier model serves all four barrier colours; its first texture slot is
                // overwritten before each draw, so afterwards it holds whatever the last barrier
                // drawn set.
                Sce.PlayStation.HighLevel.Model.BasicModel barrierModel = ModelManager.Instance.getModel("BARRIER_MODEL");

                Sce.PlayStation.HighLevel.Model.BasicModel playerBoostModel = ModelManager.Instance.getModel("PLAYER_SHIP_BOOST_MODEL");
                Sce.PlayStation.HighLevel.Model.BasicModel enemyStealerBeamModel = ModelManager.Instance.getModel("ENEMY_STEALER_BEAM_MODEL");
                Sce.PlayStation.HighLevel.Model.BasicModel recordTextModel = ModelManager.Instance.getModel("RECORD_TEXT_MODEL");
                Sce.PlayStation.HighLevel.Model.BasicModel boosterMessageModel = ModelManager.Instance.getModel("BOOST_PICKUP_EXTRA_MODEL");
                Sce.PlayStation.HighLevel.Model.BasicModel teleportVortexModel = ModelManager.Instance.getModel("TELEPORT_VORTEX_MODEL");
                Sce.PlayStation.HighLevel.Model.BasicModel chevronModel = ModelManager.Instance.getModel("CHEVRON");

                Sce.PlayStation.HighLevel.Model.BasicModel shieldModel = ModelManager.Instance.getModel("SHIP_BARRIER_SHIELD_MODEL");

                Sce.PlayStation.HighLevel.Model.BasicModel enemyShipBoosterModel = ModelManager.Instance.getModel("ENEMY_SHIP_BOOSTER_MODEL");
                Sce.PlayStation.HighLevel.Model.BasicModel enemySwitcherBoosterModel = ModelManager.Instance.getModel("ENEMY_SWITCHER_BOOSTER_MODEL");

                Sce.PlayStation.HighLevel.Model.BasicModel explosionSphereModel = ModelManager.Instance.getModel("EXPLOSION_SPHERE_MODEL");
                Sce.PlayStation.HighLevel.Model.BasicModel explosionPlaneModel = ModelManager.Instance.getModel("EXPLOSION_PLANE_MODEL");

                // Scaled by the frame delta so the spin rate doesn't depend on frame rate; the one
                // angle is shared by every vortex drawn this call.
                teleportVortexRotation_ -= VORTEXT_ROTATION_SPEED * (float) GameSystem.Instance.CoreTimer.DeltaTime;

                // Wraps by jumping to 360 rather than adding 360, so the overshoot is dropped:
                // -0.5 becomes 360, not 359.5.
                if (teleportVortexRotation_ < 0.0f)
                    teleportVortexRotation_ = 360.0f;
               
                // Walks the list from its end, so later entries are drawn first; with blending on,
                // this order decides how overlapping translucent objects mix.
                for (vectorIndex = vectorCount - 1; vectorIndex >= 0; --vectorIndex)
                {
                    // The list came from getObjectsOfType<AlphaObject>, and the cast relies on it
                    // holding only AlphaObjects.
                    AlphaObject obj = (AlphaObject) alphaObjects[vectorIndex];
                    // Culling reads M41, the world translation X of the full transform, which is
                    // the same value as ColumnW.X.
                    Sce.PlayStation.Core.Matrix4 objectMatrix = obj.getTransformMatrix();

                    // Cull objects moved past the visibility
                    if (objectMatrix.M41 <= leftBound && objectMatrix.M41 >= rightBound)
                    {
                        // A type with no case here, such as TYPE_NONE, passes the cull but draws
                        // nothing.
                        switch (obj.Type)
                        {
                            // Post-multiplying applies the turn in the object's own frame, so its
                            // position is kept and only its facing flips.
                            case AlphaObject.ObjectType.TYPE_BEAM_ORANGE:
                                // Rotate it 180 degrees in the local y axis
                                objectMatrix = objectMatrix * Sce.PlayStation.Core.Matrix4.RotationY(Sce.PlayStation.Core.FMath.Radians(180.0f));
                                beamOrangeModel.SetWorldMatrix(ref objectMatrix);
                                beamOrangeModel.Update();
                                beamOrangeModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                break;
                            // Every beam colour gets the same 180-degree local turn and differs
                            // only in the model drawn.
                            case AlphaObject.ObjectType.TYPE_BEAM_BLUE:
                                objectMatrix = objectMatrix * Sce.PlayStation.Core.Matrix4.RotationY(Sce.PlayStation.Core.FMath.Radians(180.0f));
                                beamBlueModel.SetWorldMatrix(ref objectMatrix);
                                beamBlueModel.Update();
                                beamBlueModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                break;
                            case AlphaObject.ObjectType.TYPE_BEAM_CYAN:
                                objectMatrix = objectMatrix * Sce.PlayStation.Core.Matrix4.RotationY(Sce.PlayStation.Core.FMath.Radians(180.0f));
                                beamCyanModel.SetWorldMatrix(ref objectMatrix);
                                beamCyanModel.Update();
                                beamCyanModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                break;
                            case AlphaObject.ObjectType.TYPE_BEAM_GREEN:
                                objectMatrix = objectMatrix * Sce.PlayStation.Core.Matrix4.RotationY(Sce.PlayStation.Core.FMath.Radians(180.0f));
                                beamGreenModel.SetWorldMatrix(ref objectMatrix);
                                beamGreenModel.Update();
                                beamGreenModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                break;
                            case AlphaObject.ObjectType.TYPE_BEAM_MAGENTA:
                                objectMatrix = objectMatrix * Sce.PlayStation.Core.Matrix4.RotationY(Sce.PlayStation.Core.FMath.Radians(180.0f));
                                beamMagentaModel.SetWorldMatrix(ref objectMatrix);
                                beamMagentaModel.Update();
                                beamMagentaModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                break;
                            case AlphaObject.ObjectType.TYPE_BEAM_RED:
                                objectMatrix = objectMatrix * Sce.PlayStation.Core.Matrix4.RotationY(Sce.PlayStation.Core.FMath.Radians(180.0f));
                                beamRedModel.SetWorldMatrix(ref objectMatrix);
                                beamRedModel.Update();
                                beamRedModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                break;
                            case AlphaObject.ObjectType.TYPE_BEAM_YELLOW:
                                objectMatrix = objectMatrix * Sce.PlayStation.Core.Matrix4.RotationY(Sce.PlayStation.Core.FMath.Radians(180.0f));
                                beamYellowModel.SetWorldMatrix(ref objectMatrix);
                                beamYellowModel.Update();
                                beamYellowModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                break;
                            case AlphaObject.ObjectType.TYPE_BEAM_WHITE:
                                objectMatrix = objectMatrix * Sce.PlayStation.Core.Matrix4.RotationY(Sce.PlayStation.Core.FMath.Radians(180.0f));
                                beamWhiteModel.SetWorldMatrix(ref objectMatrix);
                                beamWhiteModel.Update();
                                beamWhiteModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                break;
                            case AlphaObject.ObjectType.TYPE_BARRIER_RED:
                                // The texture is looked up by colour name, such as
                                // RedBarrierTexture for TYPE_BARRIER_RED, and written into the
                                // shared model just before this object's draw.
                                barrierModel.Textures[0] = aqua.TextureManager.Instance.getTexture("RedBarrierTexture");
                                barrierModel.SetWorldMatrix(ref objectMatrix);
                                barrierModel.Update();
                                barrierModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                break;
                            case AlphaObject.ObjectType.TYPE_BARRIER_GREEN:
                                barrierModel.Textures[0] = aqua.TextureManager.Instance.getTexture("GreenBarrierTexture");
                                barrierModel.SetWorldMatrix(ref objectMatrix);
                                barrierModel.Update();
                                barrierModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                break;
                            case AlphaObject.ObjectType.TYPE_BARRIER_BLUE:
                                barrierModel.Textures[0] = aqua.TextureManager.Instance.getTexture("BlueBarrierTexture");
                                barrierModel.SetWorldMatrix(ref objectMatrix);
                                barrierModel.Update();
                                barrierModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                break;
                            case AlphaObject.ObjectType.TYPE_BARRIER_YELLOW:
                                barrierModel.Textures[0] = aqua.TextureManager.Instance.getTexture("YellowBarrierTexture");
                                barrierModel.SetWorldMatrix(ref objectMatrix);
                                barrierModel.Update();
                                barrierModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                break;
                            case AlphaObject.ObjectType.TYPE_RECORD_BANNER_TEXT:
                                // Drawn only when the model is loaded; otherwise this object is
                                // skipped without notice.
                                if (recordTextModel != null)
                                {
                                    recordTextModel.SetWorldMatrix(ref objectMatrix);
                                    recordTextModel.Update();
                                    recordTextModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                }
                                break;
                            case AlphaObject.ObjectType.TYPE_BOOSTER:
                                if (boosterMessageModel != null)
                                {
                                    // Moves the message 9 units down the world X axis after
                                    // culling, so an object at X 120 is drawn at 111 even if that
                                    // falls outside the window.
                                    objectMatrix.M41 = objectMatrix.M41 - 9.0f;
                                    boosterMessageModel.SetWorldMatrix(ref objectMatrix);
                                    // Set to Cycle on each draw so the motion loops; Animate then
                                    // advances the shared model by the CoreTimer delta before
                                    // Update applies it.
                                    boosterMessageModel.Motions[0].FrameRepeat = Sce.PlayStation.HighLevel.Model.BasicMotionRepeatMode.Cycle;
                                    boosterMessageModel.Animate((float) GameSystem.Instance.CoreTimer.DeltaTime);
                                    boosterMessageModel.Update();
                                    boosterMessageModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                }
                                break;
                            case AlphaObject.ObjectType.TYPE_PICKUP_TELEPORT_VORTEX:
                                if (teleportVortexModel != null)
                                {
                                    // Spins about the object's local X axis by the shared vortex
                                    // angle, so all visible vortices show the same turn.
                                    objectMatrix = objectMatrix * Sce.PlayStation.Core.Matrix4.RotationX(Sce.PlayStation.Core.FMath.Radians(teleportVortexRotation_));
                                    teleportVortexModel.SetWorldMatrix(ref objectMatrix);
                                    teleportVortexModel.Update();
                                    teleportVortexModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                }
                                break;
                            case AlphaObject.ObjectType.TYPE_CHEVRON_LEFT:
                                if (chevronModel != null)
                                {
                                    // 165 degrees is 180 minus the right chevron's 15, so the two
                                    // chevron types face in mirrored directions.
                                    objectMatrix = objectMatrix * Sce.PlayStation.Core.Matrix4.RotationY(Sce.PlayStation.Core.FMath.Radians(165.0f));
                                    // The copy is taken after the rotation, so both chevrons share
                                    // it and differ only in translation.
                                    Sce.PlayStation.Core.Matrix4 leftListObjectMatrix = objectMatrix;
                                    // ColumnW is the translation, so these offsets are in world
                                    // units and not turned by the rotation: an object at (100, 0,
                                    // 0) gives chevrons at (101, 0, -1) and (100, 0, 1).
                                    objectMatrix.ColumnW = new Sce.PlayStation.Core.Vector4(objectMatrix.ColumnW.X, objectMatrix.ColumnW.Y, objectMatrix.ColumnW.Z + 1.0f, objectMatrix.ColumnW.W);
                                    leftListObjectMatrix.ColumnW = new Sce.PlayStation.Core.Vector4(leftListObjectMatrix.ColumnW.X + 1.0f, leftListObjectMatrix.ColumnW.Y, leftListObjectMatrix.ColumnW.Z - 1.0f, leftListObjectMatrix.ColumnW.W);
                                    // Draws the offset copy first, then the original, giving two
                                    // chevrons per object.
                                    chevronModel.SetWorldMatrix(ref leftListObjectMatrix);
                                    chevronModel.Update();
                                    chevronModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                    chevronModel.SetWorldMatrix(ref objectMatrix);
                                    chevronModel.Update();
                                    chevronModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                }
                                break;
                            case AlphaObject.ObjectType.TYPE_CHEVRON_RIGHT:
                                if (chevronModel != null)
                                {
                                    // Rotate it 15 degrees in the local y axis
                                    objectMatrix = objectMatrix * Sce.PlayStation.Core.Matrix4.RotationY(Sce.PlayStation.Core.FMath.Radians(15.0f));
                                    // As for the left chevron, both draws share the rotated matrix
                                    // and differ only in translation.
                                    Sce.PlayStation.Core.Matrix4 rightListObjectMatrix = objectMatrix;
                                    // With the object at (100, 0, 0) the chevrons land at (101, 0,
                                    // 1) and (100, 0, -1), the left type's points reflected in Z.
                                    objectMatrix.ColumnW = new Sce.PlayStation.Core.Vector4(objectMatrix.ColumnW.X + 1.0f, objectMatrix.ColumnW.Y, objectMatrix.ColumnW.Z + 1.0f, objectMatrix.ColumnW.W);
                                    rightListObjectMatrix.ColumnW = new Sce.PlayStation.Core.Vector4(rightListObjectMatrix.ColumnW.X, rightListObjectMatrix.ColumnW.Y, rightListObjectMatrix.ColumnW.Z - 1.0f, rightListObjectMatrix.ColumnW.W);
                                    chevronModel.SetWorldMatrix(ref objectMatrix);
                                    chevronModel.Update();
                                    chevronModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                    chevronModel.SetWorldMatrix(ref rightListObjectMatrix);
                                    chevronModel.Update();
                                    chevronModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                                }
                                break;

                        }
                    }
                }

                // ENEMIES ----------------------------
                // Get all enemy objects
                System.Collections.Generic.List<GameObject> enemyObjects = GameSceneManager.Instance.getCurrentScene().getObjectsOfType<EnemyShip>();
                // The stealer beam uses a narrower window: X above the player's and at most one
                // track piece beyond it. With player X 100 and a piece distance of 10 that is
                // (100, 110].
                float enemyLeftBound = player.Position.X + GameSceneManager.Instance.getCurrentScene().TrackPieceDistance;

                // foreach casts each element to EnemyShip; enemy types other than the three
                // handled here draw nothing.
                foreach (EnemyShip enem in enemyObjects)
                {
                    if (enem.Type == EnemyShip.EnemyType.NORMAL)
                    {
                        // BOOSTER MODEL
                        if (enemyShipBoosterModel != null)
                        {
                            // Normal enemy boosters are culled against the same window as the
                            // alpha objects.
                            Sce.PlayStation.Core.Matrix4 enemMatrix = enem.getTransformMatrix();

                            // Cull objects moved past the visibility
                            if (enemMatrix.ColumnW.X >= rightBound && enemMatrix.ColumnW.X <= leftBound)
                            {
                                enemyShipBoosterModel.SetWorldMatrix(ref enemMatrix);
                                enemyShipBoosterModel.Update();
                                enemyShipBoosterModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                            }
                        }
                    }
                    else if (enem.Type == EnemyShip.EnemyType.LANE_HOVERER)
                    {
                        // Stealer beam MODEL
                        if (enemyStealerBeamModel != null)
                        {
                            // The beam is drawn only while this hoverer is in STEAL_STATE and
                            // inside the narrower window.
                            Sce.PlayStation.Core.Matrix4 enemHoverMatrix = enem.getTransformMatrix();

                            // Cull objects moved past the visibility
                            if ((enem.Type == EnemyShip.EnemyType.LANE_HOVERER) && (enem.HoverState == EnemyShip.HoverEnemyState.STEAL_STATE) && enemHoverMatrix.M41 <= enemyLeftBound && (enemHoverMatrix.M41 > player.Position.X))
                            {
                                enemyStealerBeamModel.SetWorldMatrix(ref enemHoverMatrix);
                                // Looped and advanced with the GAME_TIMER delta, unlike the
                                // booster message, which advances on CoreTimer.
                                enemyStealerBeamModel.Motions[0].FrameRepeat = Sce.PlayStation.HighLevel.Model.BasicMotionRepeatMode.Cycle;
                                enemyStealerBeamModel.Animate((float) GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime);
                                enemyStealerBeamModel.Update();
                                enemyStealerBeamModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                            }
                        }

                    }
                    else if (enem.Type == EnemyShip.EnemyType.LANE_SWITCHER)
                    {
                        // Switcher booster MODEL
                        if (enemySwitcherBoosterModel != null)
                        {
                            // Switcher boosters use the same window as normal enemies.
                            Sce.PlayStation.Core.Matrix4 enemHoverMatrix = enem.getTransformMatrix();

                            // Cull objects moved past the visibility
                            if (enemHoverMatrix.ColumnW.X >= rightBound && enemHoverMatrix.ColumnW.X <= leftBound)
                            {
                                enemySwitcherBoosterModel.SetWorldMatrix(ref enemHoverMatrix);
                                enemySwitcherBoosterModel.Update();
                                enemySwitcherBoosterModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                            }
                        }
                    }

                }

                // Boosters ----------------
                float playerXVelocity = player.XVelocity;
                float unitVelocityPercentage = 0.0f;

                // Only the upper end is clamped: 45 gives 30 and a scale of 1, 15 gives 0.5, 0
                // gives a zero-width booster, and a negative velocity passes through as a negative
                // X scale.
                if (playerXVelocity > 30.0f) playerXVelocity = 30.0f;

                unitVelocityPercentage = playerXVelocity / 30.0f;

                Sce.PlayStation.Core.Matrix4 playerMatrix = player.getTransformMatrix();
                // Post-multiplied, so the scale stretches the booster along the ship's own X axis
                // without moving it.
                Sce.PlayStation.Core.Matrix4 scaleMatrix = Sce.PlayStation.Core.Matrix4.Scale(new Sce.PlayStation.Core.Vector3(unitVelocityPercentage, 1.0f, 1.0f));
                playerMatrix = playerMatrix * scaleMatrix;

                if (playerBoostModel != null)
                {
                    playerBoostModel.SetWorldMatrix(ref playerMatrix);
                    playerBoostModel.Update();
                    playerBoostModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                }

                if (shieldModel != null)
                {
                    var temporaryBarrierPass = UserData.Instance.TemporaryBarrierPass;

                    // Animate the iron wall frames
                    shieldFrameAnimationTimer_ += (float) GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;

                    // At most one frame step per call: with counter 5 and the timer past 0.15, it
                    // goes to 6 and wraps to 1. A long delta still advances only one step.
                    if (shieldFrameAnimationTimer_ >= TIMER_PER_FRAME)
                    {
                        shieldActiveFrameCounter_++;
                        shieldFrameAnimationTimer_ = 0.0f;

                        if (shieldActiveFrameCounter_ > 5)
                            shieldActiveFrameCounter_ = 1;
                    }

                    bool drawShield = true;

                    // NONE means no active barrier pass, and it resets timer and counter so the
                    // next pass starts on frame 1. Each colour builds a texture name from the
                    // counter, such as RedShieldFrame3 for counter 3.
                    switch (temporaryBarrierPass)
                    {
                        case Barrier.ColourType.NONE:
                            shieldFrameAnimationTimer_ = 0.0f;
                            shieldActiveFrameCounter_ = 1;
                            drawShield = false;
                            break;
                        case Barrier.ColourType.RED:
                            shieldModel.Textures[0] = aqua.TextureManager.Instance.getTexture("RedShieldFrame" + shieldActiveFrameCounter_.ToString());
                            break;
                        case Barrier.ColourType.GREEN:
                            shieldModel.Textures[0] = aqua.TextureManager.Instance.getTexture("GreenShieldFrame" + shieldActiveFrameCounter_.ToString());
                            break;
                        case Barrier.ColourType.BLUE:
                            shieldModel.Textures[0] = aqua.TextureManager.Instance.getTexture("BlueShieldFrame" + shieldActiveFrameCounter_.ToString());
                            break;
                        case Barrier.ColourType.YELLOW:
                            shieldModel.Textures[0] = aqua.TextureManager.Instance.getTexture("YellowShieldFrame" + shieldActiveFrameCounter_.ToString());
                            break;
                    }

                    if (drawShield)
                    {
                        // Rebuilt from the player's transform, which drops the booster's velocity
                        // scale. It is then nudged 0.2 along X and 1.1 down Y in world space
                        // before the local scale of (1.5, 0.7, 1.2).
                        playerMatrix = player.getTransformMatrix();
                        playerMatrix.M41 += 0.2f;
                        playerMatrix.M42 -= 1.1f;
                        playerMatrix = playerMatrix * Sce.PlayStation.Core.Matrix4.Scale(new Sce.PlayStation.Core.Vector3(1.5f, 0.7f, 1.2f));
                        shieldModel.SetWorldMatrix(ref playerMatrix);
                        shieldModel.Update();
                        shieldModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                    }
                }

                // ===============================================================================
                // ------------   EXPLOSION BOMB BORDER EFFECT   -------------
                // ===============================================================================
                if (player.BombActivated)
                {
                    // Consumes the one-shot BombActivated flag; from here on, playExplosionEffect_
                    // keeps the effect running over later calls.
                    playExplosionEffect_ = true;
                    player.BombActivated = false;
                    explosionPosition_ = player.Position;
                }

                if (playExplosionEffect_)
                {
                    // If either explosion model is missing, the effect is dropped at once instead
                    // of running out its timer.
                    if (explosionSphereModel != null && explosionPlaneModel != null)
                    {
                        Sce.PlayStation.Core.Matrix4 explosionSphereMatrix = Sce.PlayStation.Core.Matrix4.Identity;
                        Sce.PlayStation.Core.Matrix4 explosionPlaneMatrix = Sce.PlayStation.Core.Matrix4.Identity;

                        // The centre is read from playerMatrix on each call, so the effect follows
                        // the player. When the shield was drawn this call, it carries the shield's
                        // +0.2 X and -1.1 Y offsets, because post-multiplied scales leave the
                        // translation untouched.
                        explosionSphereMatrix.M41 = playerMatrix.M41;
                        explosionSphereMatrix.M42 = playerMatrix.M42;
                        explosionSphereMatrix.M43 = playerMatrix.M43;

                        explosionPlaneMatrix.M41 = playerMatrix.M41;
                        explosionPlaneMatrix.M42 = playerMatrix.M42;
                        explosionPlaneMatrix.M43 = playerMatrix.M43;

                        explosionEffectTimer_ += (float) GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;

                        // On the call where the timer passes 1, it is reset before the lerps. That
                        // call draws at scale 0 with starting opacity, and later calls draw
                        // nothing.
                        if (explosionEffectTimer_ > 1.0f)
                        {
                            explosionEffectTimer_ = 0.0f;
                            playExplosionEffect_ = false;
                        }

                        // At timer 0.5 the sphere is scaled 125 on every axis and the plane 425 in
                        // X and Z, with opacities of 0.375 and 0.5.
                        explosionSphereMatrix = explosionSphereMatrix * Sce.PlayStation.Core.Matrix4.Scale(new Sce.PlayStation.Core.Vector3(Sce.PlayStation.Core.FMath.Lerp(0.0f, MAX_EXPLOSION_SPHERE_SCALE, explosionEffectTimer_)));
                        float explosionPlaneScale = Sce.PlayStation.Core.FMath.Lerp(0.0f, MAX_EXPLOSION_PLANE_SCALE, explosionEffectTimer_);
                        explosionPlaneMatrix = explosionPlaneMatrix * Sce.PlayStation.Core.Matrix4.Scale(new Sce.PlayStation.Core.Vector3(explosionPlaneScale, 1.0f, explosionPlaneScale));

                        explosionSphereModel.Materials[0].Opacity = Sce.PlayStation.Core.FMath.Lerp(0.75f, 0.0f, explosionEffectTimer_);
                        explosionPlaneModel.Materials[0].Opacity = Sce.PlayStation.Core.FMath.Lerp(1.0f, 0.0f, explosionEffectTimer_);

                        explosionSphereModel.SetWorldMatrix(ref explosionSphereMatrix);
                        explosionSphereModel.Update();

                        explosionPlaneModel.SetWorldMatrix(ref explosionPlaneMatrix);
                        explosionPlaneModel.Update();

                        // With culling and depth testing off, both faces of each model render and
                        // nothing already in the depth buffer hides the effect; the plane is drawn
                        // first, so the sphere blends over it.
                        aqua.GraphicsSystem.Instance.Context.Disable(Sce.PlayStation.Core.Graphics.EnableMode.CullFace);
                        aqua.GraphicsSystem.Instance.Context.Disable(Sce.PlayStation.Core.Graphics.EnableMode.DepthTest);

                        explosionPlaneModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);
                        explosionSphereModel.Draw(aqua.GraphicsSystem.Instance.Context, shaderProgram);

                        // Both are turned back on afterwards, whatever state they were in before
                        // this phase.
                        aqua.GraphicsSystem.Instance.Context.Enable(Sce.PlayStation.Core.Graphics.EnableMode.CullFace);
                        aqua.GraphicsSystem.Instance.Context.Enable(Sce.PlayStation.Core.Graphics.EnableMode.DepthTest);
                    }
                    else playExplosionEffect_ = false;
                }

                // All drawing finishes within one call, so the phase reports COMPLETE.
                setState(aqua.Phase.PhaseState.COMPLETE);
                return getState();
            }
        }
    }
}
