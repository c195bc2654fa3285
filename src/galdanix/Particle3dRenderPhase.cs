/*
 * Draws the "3D particles" group from the 3D game camera's position with blending on and depth
 * writes off, then restores depth writes and turns blending off. Every emitter template built in
 * ParticleUpdatePhase uses this group string. The phase reports complete after one call.
 */
using aqua;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{
    // a phase to render the game 3D particles
    public class Particle3dRenderPhase : Phase
    {
        public Particle3dRenderPhase():
            base()
        {
        }

        public override void cleanUp()
        {
        }

        public override aqua.Phase.PhaseState process()
        {
            // depth testing and depth writes off, blending on
            GraphicsSystem.Instance.Context.Disable(EnableMode.DepthTest);
            GraphicsSystem.Instance.Context.Enable(EnableMode.Blend);
            // Reads back the current comparison mode so that only the depth-write flag changes
            // here.
            GraphicsSystem.Instance.Context.SetDepthFunc(GraphicsSystem.Instance.Context.GetDepthFunc().Mode, false);

            GraphicsSystem.Instance.CurrentCamera = GameSystem.Instance.getCamera("Game3DCamera");
            ParticleSystem.Instance.render("3D particles", GraphicsSystem.Instance.CurrentCamera.Position);

            GraphicsSystem.Instance.Context.Disable(EnableMode.CullFace);
            // Same mode again with writes turned back on, so later drawing writes depth as before.
            GraphicsSystem.Instance.Context.SetDepthFunc(GraphicsSystem.Instance.Context.GetDepthFunc().Mode, true);

            GraphicsSystem.Instance.Context.Disable(EnableMode.Blend);

            this.setState(Phase.PhaseState.COMPLETE);
            return this.getState();
            
        }
    }
}
