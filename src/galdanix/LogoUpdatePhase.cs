/*
 * Both alpha and the state change follow logoTimer_, which advances by the core timer's delta. The
 * sprite is built on first use, and cleanUp frees its buffer.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{	
	// This phase shows the logo that LogoUpdateLoadPhase loaded, then moves on to the front end
	public class LogoUpdatePhase : aqua.Phase
	{
		private const double LOGO_FADE_TIME = 0.5;
		private const double LOGO_DISPLAY_TIME = 2.0;
		
		private aqua.Sprite logoSprite_ = null;
		private double logoTimer_ = 0.0;
		
		public LogoUpdatePhase()
		{
		}
		
		public override void cleanUp()
		{
			if( logoSprite_ != null )
				logoSprite_.DisposeVertexBuffer();
		}

		public override aqua.Phase.PhaseState process()
		{
			if( logoSprite_ == null )
			{
				logoSprite_ = new aqua.Sprite( (Texture2D)aqua.TextureManager.Instance.getTexture("FendemexLogo").Texture );
				logoSprite_.PositionX = 0.5f;
				logoSprite_.PositionY = 0.5f;
			}
			
			// Alpha is the smaller of the fade-in and fade-out ramps, clamped to 0..1: at 0.25 s
			// it is 0.5, from 0.5 to 1.5 s it is 1, and at 1.75 s it is 0.5.
			float alpha = (float)System.Math.Min( logoTimer_ / LOGO_FADE_TIME, ( LOGO_DISPLAY_TIME - logoTimer_ ) / LOGO_FADE_TIME );
			aqua.GraphicsSystem.Instance.CurrentCamera = GameSystem.Instance.getCamera("Game2DCamera");
			logoSprite_.drawSprite( aqua.ShaderManager.Instance.getShaderProgram("LOGO_SHADER"), new Vector4( 1.0f, 1.0f, 1.0f, FMath.Clamp( alpha, 0.0f, 1.0f ) ) );
			
			// The timer advances after drawing, so the first frame is drawn at alpha 0.
			logoTimer_ += GameSystem.Instance.CoreTimer.DeltaTime;
			if( logoTimer_ >= LOGO_DISPLAY_TIME )
				GameSystem.Instance.changeState<FrontEndLoadState>();
			
			setState(aqua.Phase.PhaseState.COMPLETE);	
	        return 	getState();
		}
	}
}
