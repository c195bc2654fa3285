/*
 * Pushes the current scene's horizontal and vertical curvature into the default and shadow shaders
 * as uniforms on each process call, and reports the phase complete. The values are cached, and a
 * uniform is set only when its value differs from the last one sent.
 */
namespace galdanix
{
	using Sce.PlayStation.Core;
	using Sce.PlayStation.Core.Graphics;

	public class FrontEndUpdateCurvaturePhase : aqua.Phase
	{
		public FrontEndUpdateCurvaturePhase()
		{
		}

		public override void cleanUp()
		{
		}

		public override aqua.Phase.PhaseState process()
		{
			GameScene scene = GameSceneManager.Instance.getCurrentScene();
			// Without a scene the previous values are kept, so no uniform changes.
			if( scene != null )
			{
				curvatureHorizontalValue_ = scene.CurvatureHorizontal;
				curvatureVerticalValue_ = scene.CurvatureVertical;
			}

			setCurvatureValues();

			setState( aqua.Phase.PhaseState.COMPLETE );
			return getState();
		}

		private void setCurvatureValues()
		{
			// The last-sent values start at zero, so a scene whose curvature is zero sends
			// nothing. Each axis is compared separately below.
			if( lastCurveVerticalValue_ != curvatureVerticalValue_
			||	lastCurveHorizontalValue_ != curvatureHorizontalValue_ )
			{
				Sce.PlayStation.HighLevel.Model.BasicProgram defaultShader
					= aqua.ShaderManager.Instance.getShaderProgram( "DEFAULT_SHADER" );

				ShaderProgram shadowShader
					= aqua.ShaderManager.Instance.getShaderProgram( "SHADOW_SHADER" );

				ShaderProgram shader = defaultShader;

				if( lastCurveVerticalValue_ != curvatureVerticalValue_ )
				{
					shader.SetUniformValue( shader.FindUniform( "u_curvatureYFactor" ), curvatureVerticalValue_ );
					
					// The shadow shader is optional; the default shader is updated either way.
					if( shadowShader != null )
						shadowShader.SetUniformValue( shadowShader.FindUniform( "u_curvatureYFactor" ), curvatureVerticalValue_ );
						
					lastCurveVerticalValue_ = curvatureVerticalValue_;
				}

				if( lastCurveHorizontalValue_ != curvatureHorizontalValue_ )
				{
					shader.SetUniformValue( shader.FindUniform( "u_curvatureZFactor" ), curvatureHorizontalValue_ );
					
					if( shadowShader != null )
						shadowShader.SetUniformValue( shadowShader.FindUniform( "u_curvatureZFactor" ), curvatureHorizontalValue_ );
					
					lastCurveHorizontalValue_ = curvatureHorizontalValue_;
				}
			}
		}

		private float lastCurveVerticalValue_ = 0.0f;
		private float lastCurveHorizontalValue_ = 0.0f;

		private float curvatureVerticalValue_ = 0.0f;
		private float curvatureHorizontalValue_ = 0.0f;
		
	}
}
