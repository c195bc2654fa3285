/*
 * Two per-frame phases for the current game scene. The first eases the track's vertical and
 * horizontal bend toward target values and pushes the results into shader uniforms. The second
 * draws the player ship with a pulsing glow and an optional coloured outline. Both finish as
 * COMPLETE straight away when there is no current scene. Curvature targets come either from random
 * countdown timers, for randomly generated tracks, or from a queue of CurvatureInfo entries
 * consumed as the ship's X passes each distance. Each phase keeps its timers and last values in
 * fields, so results depend on being called every frame.
 */
using System;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using System.Linq;
using Sce.PlayStation.HighLevel.Model;
using Sce.PlayStation.Core.Graphics;
using Polenter.Serialization;
using Sce.PlayStation.Core.Input;
using aqua;

namespace galdanix
{
	public class GameUpdateShaderCurvaturePhase : Phase
	{
		/// <summary>
		/// Random curvature timers only run once the ship's X reaches this value; at 0.0 any
		/// non-negative X qualifies.
		/// </summary>
		float CURVE_TIMER_BEGIN_DISTANCE = 0.0f;
		/// <summary>
		/// Upper bounds are exclusive in Random.Next, so horizontal targets fall in -90..89 and
		/// vertical targets in 30..119; the vertical lower bound of 30 is written inline.
		/// </summary>
		int MIN_MAX_HORIZONTAL_CURVE_VALUE = 90;
		int MIN_MAX_VERTICAL_CURVE_VALUE = 120;
		
		/// <summary>
		/// Seeds the generator from the first eight hex digits of a fresh GUID, so each instance of
		/// the phase draws a different sequence.
		/// </summary>
		System.Random randomNumberGenerator_ = new System.Random(int.Parse(System.Guid.NewGuid().ToString().Substring(0,8), System.Globalization.NumberStyles.HexNumber));
		
		/// <summary>
		/// Countdowns until the next random target; 0.0 means "draw a new interval on the next
		/// eligible frame".
		/// </summary>
		float nextHorizontalCurveSwitchTime_ = 0.0f;
		float nextVerticalCurveSwitchTime_ = 0.0f;
			
		/// <summary>
		/// Values last uploaded to the shaders, compared in setCurvatureValues so uniforms are only
		/// set when a value changed.
		/// </summary>
		float lastCurveVerticalValue_ = 0.0f;
		float lastCurveHorizontalValue_ = 0.0f;
		/// <summary>
		/// Targets that the current values ease toward; they hold until replaced, even outside the
		/// begin/end range.
		/// </summary>
		float targetCurveHorizontalValue_ = 0.0f;
		float targetCurveVerticalValue_ = 0.0f;
		float curvatureVerticalValue_ = 0.0f;
		float curvatureHorizontalValue_ = 0.0f;
		
		public GameUpdateShaderCurvaturePhase()
			: base()
		{
		}
		
		public override void cleanUp()
		{
		}
		
		// Process events while transitioning in
		public override PhaseState process()
		{
			// Don't update if we are not in a game scene
			GameScene gameScene = GameSceneManager.Instance.getCurrentScene();
			// With no scene, nothing is eased and the shader uniforms keep whatever was last
			// uploaded.
			if (gameScene == null)
			{
				setState(PhaseState.COMPLETE);
				return getState();
			}
			
			float deltaTime = (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime;
			
			PlayerShip firstPlayerShip = gameScene.getFirstObjectOfType<PlayerShip>();
			// The lerp below needs the ship's XVelocity, so without an updatable ship the whole
			// phase is skipped for this frame.
			if (firstPlayerShip == null || firstPlayerShip.AllowUpdate == false)
			{
				setState(PhaseState.COMPLETE);
				return getState();
			}

			// Only execute the following code if we are between the start & end positions and
			// not suspended (no interpolation until we are 'bounced off' or 'locked in a barrier'
			if (firstPlayerShip.Position.X >= gameScene.XBeginPosition && firstPlayerShip.Position.X <= gameScene.XEndPosition && firstPlayerShip.Suspended == false)
			{
				// For procedurally generated tracks, we are going to use a set number of times and interpolate randomly
				if (gameScene.RandomGeneratedObjects)
				{
					// Start the timer for curvature randomness after we reach the begin distance
					if (firstPlayerShip.Position.X >= CURVE_TIMER_BEGIN_DISTANCE)
					{
						// Some variables for our timeout
						if (nextVerticalCurveSwitchTime_ == 0.0f)
						nextVerticalCurveSwitchTime_ = randomNumberGenerator_.Next(5,8);
					
						// Vertical intervals are 5..7 and horizontal 4..7. Example: horizontal
						// draws 5, deltas run it to -0.01, it is reset to 0.0 with a new target
						// picked, and the next frame draws a fresh interval.
						if (nextHorizontalCurveSwitchTime_ == 0.0f)
						nextHorizontalCurveSwitchTime_ = randomNumberGenerator_.Next(4,8);
						
						// The decrement happens in the same frame as a refill, so a freshly drawn
						// interval already loses this frame's delta.
						nextHorizontalCurveSwitchTime_ -= deltaTime;
						nextVerticalCurveSwitchTime_ -= deltaTime;
						
						if (nextVerticalCurveSwitchTime_ <= 0.0f)
						{
							nextVerticalCurveSwitchTime_ = 0.0f;
							targetCurveVerticalValue_ = randomNumberGenerator_.Next(30,MIN_MAX_VERTICAL_CURVE_VALUE);
						}
						
						if (nextHorizontalCurveSwitchTime_ <= 0.0f)
						{
							nextHorizontalCurveSwitchTime_ = 0.0f;
							targetCurveHorizontalValue_ = randomNumberGenerator_.Next(-MIN_MAX_HORIZONTAL_CURVE_VALUE,MIN_MAX_HORIZONTAL_CURVE_VALUE);
						}
					}
				}
				else // Level case, we want to use X positions to switch to a new curvature
				{
					Vector3 playerPosition = firstPlayerShip.Position;
					
					// The queue is assumed sorted by Distance; only its front entry is examined.
					if (gameScene.CurvatureInfos.Count > 0)
					{
						// Reads the front entry without removing it, so it stays queued until the
						// ship reaches its distance.
						GameScene.CurvatureInfo currentCurvatureInfo = gameScene.CurvatureInfos.ToArray()[0];
						float tempDistance = currentCurvatureInfo.Distance;
						
						// Change to the next info in the queue
						if (playerPosition.X >= tempDistance)
						{
							// Copy our temp values
							targetCurveHorizontalValue_ = currentCurvatureInfo.CurveHorizontal;
							// At most one entry is consumed per frame, so entries the ship has
							// already passed are applied one per frame in order.
							targetCurveVerticalValue_ = currentCurvatureInfo.CurveVertical;
							
							// Dequeue it
							gameScene.CurvatureInfos.Dequeue();
						}
					}
				}
			}

			// Lerp to the correct value - at a linear rate (based on velocity)
			curvatureHorizontalValue_ += (targetCurveHorizontalValue_ - curvatureHorizontalValue_) * (deltaTime * (firstPlayerShip.XVelocity * 0.015f));
			// Step fraction is deltaTime * XVelocity * 0.015. Example: deltaTime 0.016 and
			// XVelocity 50 give 0.012, closing 1.2% of the gap each frame; this runs even when the
			// targets above were not touched.
			curvatureVerticalValue_ += (targetCurveVerticalValue_ - curvatureVerticalValue_) * (deltaTime * (firstPlayerShip.XVelocity * 0.015f));

			// The scene keeps its own copy of the eased values alongside the shader uniforms.
			gameScene.CurvatureVertical = curvatureVerticalValue_;
			gameScene.CurvatureHorizontal = curvatureHorizontalValue_;
			// Update shader
			setCurvatureValues();
			
			setState(PhaseState.COMPLETE);
			return getState();
		}
	
		// Sets our curvature value when they change from last phase loop
		private void setCurvatureValues()
		{
			// Exact float comparison, so any change at all, however small, triggers an upload.
			if (lastCurveVerticalValue_ != curvatureVerticalValue_ || lastCurveHorizontalValue_ != curvatureHorizontalValue_)
			{
				ShaderProgram defaultShaderProgram = ShaderManager.Instance.getShaderProgram("DEFAULT_SHADER");
				ShaderProgram alphaShaderProgram = ShaderManager.Instance.getShaderProgram("DEFAULT_ALPHA_SHADER");
				// Only the shadow shader is null-checked below; the default and alpha programs are
				// used directly.
				ShaderProgram shadowShaderProgram = ShaderManager.Instance.getShaderProgram("SHADOW_SHADER");
				
				
				if (lastCurveVerticalValue_ != curvatureVerticalValue_)
				{
					defaultShaderProgram.SetUniformValue(defaultShaderProgram.FindUniform("u_curvatureYFactor"), curvatureVerticalValue_);
					alphaShaderProgram.SetUniformValue(alphaShaderProgram.FindUniform("u_curvatureYFactor"), curvatureVerticalValue_);
					if (shadowShaderProgram != null)
						shadowShaderProgram.SetUniformValue(shadowShaderProgram.FindUniform("u_curvatureYFactor"), curvatureVerticalValue_);
					
					// Recorded only after the upload, so a value is resent until it has been
					// written once.
					lastCurveVerticalValue_ = curvatureVerticalValue_;
				}

				
				if (lastCurveHorizontalValue_ != curvatureHorizontalValue_)
				{
					defaultShaderProgram.SetUniformValue(defaultShaderProgram.FindUniform("u_curvatureZFactor"), curvatureHorizontalValue_);
					alphaShaderProgram.SetUniformValue(alphaShaderProgram.FindUniform("u_curvatureZFactor"), curvatureHorizontalValue_);
					if (shadowShaderProgram != null)
						shadowShaderProgram.SetUniformValue(shadowShaderProgram.FindUniform("u_curvatureZFactor"), curvatureHorizontalValue_);
					
					lastCurveHorizontalValue_ = curvatureHorizontalValue_;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Draws the player ship, giving it a glow that pulses for invincibility or stealer power-ups,
	/// and draws a coloured outline for a permanent barrier pass.
	/// </summary>
	public class GamePlayerShipRenderPhase : Phase
	{
		Vector3 INVINCIBLE_GLOW_COLOUR = new Vector3(0.537f,0.475f,0.000f);
		Vector3 STEALER_GLOW_COLOUR = new Vector3(0.637f,0.000f,0.575f);
		/// <summary>
		/// Timers move by DeltaTime * 6, so one glow ramp from 0 to 1 takes about 1/6 of a timer
		/// unit.
		/// </summary>
		float GLOW_SPEED = 6.0f;
		/// <summary>
		/// Index of the ship material whose Emission is overwritten every frame.
		/// </summary>
		int SHIP_MATERIAL_TO_EDIT_INDEX = 0;
		
		Vector3 currentGlowColour_ = Vector3.Zero;
		Vector3 currentStealerColour_ = Vector3.Zero;
		
		float invincibleGlowTimer_ = 0.0f;
		float stealerGlowTimer_ = 0.0f;
		
		bool invincibleGlowReversed_ = false;
		bool stealerGlowReversed_ = false;
		/// <summary>
		/// Set once the outline colours are written; nothing in this class clears it, so a later
		/// change of PermanentBarrierPass keeps the first colour.
		/// </summary>
		bool permanentBarrierMaterialUpdated_ = false;
		
		public GamePlayerShipRenderPhase()
			: base()
		{
		}
		
		public override void cleanUp()
		{
		}
		
		// Process events while transitioning in
		public override PhaseState process()
		{
			// Don't update if we are not in a game scene
			if (GameSceneManager.Instance.getCurrentScene() == null)
			{
				setState(PhaseState.COMPLETE);
				return getState();
			}
			
			PlayerShip playerShip = GameSceneManager.Instance.getCurrentScene().getFirstObjectOfType<PlayerShip>();
			
			// If we have a player ship - we will render!
			if (playerShip != null)
			{
				// Grab the model from the model manager
				BasicModel playerShipModel = ModelManager.Instance.getModel("PLAYER_SHIP_MODEL");
				// Either model may be missing; both are null-checked before use.
				BasicModel playerShipOutlineModel = ModelManager.Instance.getModel("PLAYER_SHIP_OUTLINE_MODEL");
				
				// Grab the default shader
				BasicProgram shaderProgram = ShaderManager.Instance.getShaderProgram("DEFAULT_SHADER");
				Vector3 defaultColour = (new Vector3(1.0f));
				Vector3 colour = defaultColour;
				
				//
				// Invincibility Glow
				// The player's ship glows gold if the invincibility powerup is enabled
				//
				if (UserData.Instance.Invincible)
				{
					// Ping-pong timer: it rises to 1, reverses, falls to 0, and reverses again.
					// The colour is lerped before clamping, so on a turning frame it uses the
					// unclamped value, e.g. 0.95 + 0.096 = 1.046.
					if (invincibleGlowReversed_ == false)
						invincibleGlowTimer_ += (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime * GLOW_SPEED;
					else
						invincibleGlowTimer_ -= (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime * GLOW_SPEED;
					
					currentGlowColour_ = Vector3.Lerp(Vector3.Zero, INVINCIBLE_GLOW_COLOUR, invincibleGlowTimer_);
					
					// Clamp manually and reverse the glow direction
					if (invincibleGlowTimer_ > 1.0f)
					{
						invincibleGlowTimer_ = 1.0f;
						invincibleGlowReversed_ = true;
					}
					
					if (invincibleGlowTimer_ < 0.0f)
					{
						invincibleGlowTimer_ = 0.0f;
						invincibleGlowReversed_ = false;
					}
				}
				else
				{
					// Resets the timer only; the reversed flag keeps its last direction for the
					// next activation.
					invincibleGlowTimer_ = 0.0f;
				}
				
				//
				// Stealer Glow
				//
				if (UserData.Instance.StealerActive)
				{
					if (stealerGlowReversed_ == false)
						stealerGlowTimer_ += (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime * GLOW_SPEED;
					else
						stealerGlowTimer_ -= (float)GameSystem.Instance.getTimer("GAME_TIMER").DeltaTime * GLOW_SPEED;
					
					currentStealerColour_ = Vector3.Lerp(Vector3.Zero, STEALER_GLOW_COLOUR, stealerGlowTimer_);
					
					// Clamp manually and reverse the glow direction
					if (stealerGlowTimer_ > 1.0f)
					{
						stealerGlowTimer_ = 1.0f;
						stealerGlowReversed_ = true;
					}
					
					if (stealerGlowTimer_ < 0.0f)
					{
						stealerGlowTimer_ = 0.0f;
						stealerGlowReversed_ = false;
					}
				}
				else
				{
					stealerGlowTimer_ = 0.0f;
				}
				
				// 
				// Render models now!
				// 
				shaderProgram.SetUniformValue(shaderProgram.FindUniform("u_color"), ref colour);
				
				Matrix4 tempPlayerShipMatrix = playerShip.getTransformMatrix();
				
				
				//
				// Render the forcefield
				// The player's ship emits its colour if the barrier power-up is enabled
				//
				if (playerShipOutlineModel != null)
				{
					// The outline is drawn only while a barrier pass colour is held.
					if (UserData.Instance.PermanentBarrierPass != Barrier.ColourType.NONE)
					{
						if (permanentBarrierMaterialUpdated_ == false)
						{
							// Only GREEN, BLUE and YELLOW set colours; any other value leaves the
							// material as loaded but still marks it updated.
							switch (UserData.Instance.PermanentBarrierPass)
							{
							case Barrier.ColourType.GREEN:
								playerShipOutlineModel.Materials[0].Ambient = new Vector3(0.0f,1.0f,0.0f);
								playerShipOutlineModel.Materials[0].Diffuse = new Vector3(0.0f,1.0f,0.0f);
								playerShipOutlineModel.Materials[0].Specular = new Vector3(0.0f,1.0f,0.0f);
								playerShipOutlineModel.Materials[0].Emission = new Vector3(0.0f,1.0f,0.0f);
								break;
							case Barrier.ColourType.BLUE:
								playerShipOutlineModel.Materials[0].Ambient = new Vector3(0.0f,0.0f,1.0f);
								playerShipOutlineModel.Materials[0].Diffuse = new Vector3(0.0f,0.0f,1.0f);
								playerShipOutlineModel.Materials[0].Specular = new Vector3(0.0f,0.0f,1.0f);
								playerShipOutlineModel.Materials[0].Emission = new Vector3(0.0f,0.0f,1.0f);
								break;
							case Barrier.ColourType.YELLOW:
								playerShipOutlineModel.Materials[0].Ambient = new Vector3(1.0f,1.0f,0.0f);
								playerShipOutlineModel.Materials[0].Diffuse = new Vector3(1.0f,1.0f,0.0f);
								playerShipOutlineModel.Materials[0].Specular = new Vector3(1.0f,1.0f,0.0f);
								playerShipOutlineModel.Materials[0].Emission = new Vector3(1.0f,1.0f,0.0f);
								break;
							}
							permanentBarrierMaterialUpdated_ = true;
						}
						playerShipOutlineModel.SetWorldMatrix(ref tempPlayerShipMatrix);
						playerShipOutlineModel.Update();
						playerShipOutlineModel.Draw(GraphicsSystem.Instance.Context, shaderProgram);
					}
				}
				
				//
				// Render the shipModel
				//
				if (playerShipModel != null) {
					playerShipModel.SetWorldMatrix(ref tempPlayerShipMatrix);
					playerShipModel.Update();
					
					// Invincibility takes precedence over stealer when both are active; with
					// neither, emission is cleared so no glow lingers.
					if (UserData.Instance.Invincible) // Invincibility
						playerShipModel.Materials[SHIP_MATERIAL_TO_EDIT_INDEX].Emission = currentGlowColour_;
					else if (UserData.Instance.StealerActive)
						playerShipModel.Materials[SHIP_MATERIAL_TO_EDIT_INDEX].Emission = currentStealerColour_;
					else
						playerShipModel.Materials[SHIP_MATERIAL_TO_EDIT_INDEX].Emission = Vector3.Zero;
					
					playerShipModel.Draw(GraphicsSystem.Instance.Context, shaderProgram);
				}
				
				// Restores u_color to white so later draws with the default shader are not tinted.
				shaderProgram.SetUniformValue(shaderProgram.FindUniform("u_color"), ref defaultColour);
			}
			
			// Transition to the next state
			setState(PhaseState.COMPLETE);
			return getState();
		}
	}
}
