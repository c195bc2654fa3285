using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{	
	// This phase loads the logo resources
	public class LogoUpdateLoadPhase : aqua.Phase
	{	
		private enum LogoLoadingState
		{
			LOGO_LOAD_MODELS,
			LOGO_LOAD_TEXTURES,
			LOGO_LOAD_SHADERS,
			LOGO_LOAD_END
		}

		private LogoLoadingState state_ = LogoLoadingState.LOGO_LOAD_MODELS;
		
		public LogoUpdateLoadPhase()
		{
		}
		
		public override void cleanUp()
		{
		}

        public override aqua.Phase.PhaseState process()
        {
			// Each call advances exactly one step, so the textures and the shaders are loaded on
			// separate calls.
			switch( state_ )
			{
				case LogoLoadingState.LOGO_LOAD_MODELS:
					// There are no models to load; this step only moves on.
					state_ = LogoLoadingState.LOGO_LOAD_TEXTURES;
					break;
				case LogoLoadingState.LOGO_LOAD_TEXTURES:
					loadTextures();
					state_ = LogoLoadingState.LOGO_LOAD_SHADERS; 
					break;
				case LogoLoadingState.LOGO_LOAD_SHADERS:
					loadShaders();
					state_ = LogoLoadingState.LOGO_LOAD_END; 
					break;
				case LogoLoadingState.LOGO_LOAD_END:
					GameSystem.Instance.changeState<LogoUpdateState>(); // Change to our new state!
					// LOGO_LOAD_END+1 matches no case, so changeState runs only once and later
					// calls do nothing.
					state_ = LogoLoadingState.LOGO_LOAD_END+1; // End, but do nothing more
					break;			
			};
			
			setState(aqua.Phase.PhaseState.COMPLETE);	
	        return 	getState();
        }
		
		private void loadTextures()
		{
			// Clear out all of our old textures
			aqua.TextureManager textureManager = aqua.TextureManager.Instance;
			// This clears every texture, not just logo ones, so anything loaded before this phase
			// is gone.
			textureManager.clearAllTextures();
			
			// Load our texture files
			textureManager.loadTexture( "FendemexLogo", "/Application/assets/logo/fendemex_logo_01.png", false );
		}
		
		private void loadShaders()
		{
			// Clear out all of our old shader programs
			aqua.ShaderManager shaderManager = aqua.ShaderManager.Instance;
			// Like the textures, every earlier shader program is dropped here.
			shaderManager.clearAllShaderPrograms();
			
			// Load our fragment shader files
			shaderManager.loadShaderProgram("LOGO_SHADER", "/Application/shaders/Cg/logo_shader.cgx");
		}
	}
}
