/*
 * Draws the "2D particles" group once per call: it makes the 2D game camera current first, because
 * render takes that camera's position, then reports the phase complete.
 */
using aqua;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{
    // a phase to render the game 2D particles
    public class Particle2dRenderPhase : Phase
    {
        public Particle2dRenderPhase():
            base()
        {
        }

        public override void cleanUp()
        {
        }

        public override aqua.Phase.PhaseState process()
        {
            GraphicsSystem.Instance.CurrentCamera = GameSystem.Instance.getCamera("Game2DCamera");
            ParticleSystem.Instance.render("2D particles",GraphicsSystem.Instance.CurrentCamera.Position);
            this.setState(Phase.PhaseState.COMPLETE);
            return this.getState();
            
        }
    }
}
