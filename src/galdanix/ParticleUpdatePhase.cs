/*
 * Turns queued particle-effect requests into emitters that follow the player's ship, then advances
 * the whole particle system by one timer step. The constructor fills one ParticleEmitterDetails
 * template per effect and loads its texture once. process drains every ParticleEmitterMessage,
 * copies the ship's X velocity into the matching template and creates an emitter under a fixed
 * name at the origin. Later in the same call each named emitter is moved to the ship, and the two
 * scrape-spark emitters to offsets beside it, before ParticleSystem.update runs with the
 * PARTICLE_TIMER delta. The templates are shared state: each request rewrites their base velocity
 * before creation.
 */
using aqua;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace galdanix
{
    // a phase to create particle emitters on request, keep them on the player ship and update the particle system
    public class ParticleUpdatePhase : Phase
    {
        /// <summary>
        /// Templates for the ship-following effects, filled once in the constructor. Afterwards
        /// process only ever writes velocityBase_.X on them, just before each createEmitter call.
        /// </summary>
        private ParticleEmitterDetails genericPickup_ = null;
        private ParticleEmitterDetails blueBoost_ = null;
        private ParticleEmitterDetails teleport_ = null;
        private ParticleEmitterDetails teleport2_ = null;

        
        /// <summary>
        /// The four glass-shard templates have identical settings apart from the texture path, so a
        /// tuning change meant for every colour has to be made in all four.
        /// </summary>
        private ParticleEmitterDetails redGlass_ = null;
        private ParticleEmitterDetails greenGlass_ = null;
        private ParticleEmitterDetails blueGlass_ = null;
        private ParticleEmitterDetails yellowGlass_ = null;
        
        /// <summary>
        /// Both stealer templates load the same texture file but differ in lifetime, rate, scale,
        /// spin and drift.
        /// </summary>
        private ParticleEmitterDetails stealerPickup_ = null;
        private ParticleEmitterDetails stealerEnemy_ = null;

        /// <summary>
        /// spark_, bomb_ and scrapeSpark_ are the only templates that set blending_; the others
        /// keep whatever default ParticleEmitterDetails gives.
        /// </summary>
        private ParticleEmitterDetails spark_ = null;

        private ParticleEmitterDetails bomb_ = null;

        /// <summary>
        /// One template serves two emitters, SCRAPESPARK_EMITTER_1 and SCRAPESPARK_EMITTER_2, which
        /// process places on either side of the ship.
        /// </summary>
        private ParticleEmitterDetails scrapeSpark_ = null;


        /// <summary>
        /// Each template is filled field by field and then given a Sprite over a Texture2D loaded
        /// from its textureId_ path with the false argument, which requests no mipmaps. All of
        /// these textures are therefore loaded when the phase is constructed.
        /// </summary>
        public ParticleUpdatePhase():
            base()
        {
            // setup the emitter details for the generic pickup no: 1 particle / second for 1 seconds
            genericPickup_ = new ParticleEmitterDetails();
            // group_ must equal the string that Particle3dRenderPhase passes to render, "3D
            // particles", for that phase to draw these particles.
            genericPickup_.group_ = "3D particles";
            genericPickup_.textureId_ = @"Application/galdanix_data/Textures/Particles/pu_standard.png";
            genericPickup_.lifetime_ = 1.0f;
            genericPickup_.particleLifetime_ = 1.0f;
            genericPickup_.particleShrinkAt_ = 0.0f;
            genericPickup_.particleFadeAt_ = 0.1f;
            // A 1.01 s spacing is just over the 1.0 s lifetime_; together with count_ 1 and
            // maximum_ 1, this keeps the effect to a single particle.
            genericPickup_.timeBetweenParticles_ = 1.01f;
            genericPickup_.count_ = 1;
            genericPickup_.maximum_ = 1;
            genericPickup_.scale_ = 6.0f;
            genericPickup_.angle_ = 0.0f;
            genericPickup_.angularVelocityBase_ = 2.5f;
            genericPickup_.angularVelocityRange_ = 0.0f;
            // process replaces X with the ship's X velocity before any emitter is made from this
            // template, so only the 0.5 on Y and the 0 on Z set here carry through.
            genericPickup_.velocityBase_ = new Vector3(0.0f, 0.5f, 0.0f);
            genericPickup_.velocityRange_ = new Vector3(0.0f, 0.0f, 0.0f);
            genericPickup_.gravity_ = new Vector3(-22.0f, 0.0f, 0.0f);
            
            // textureId_ must be assigned before this line, since the texture is loaded from that
            // path here.
            genericPickup_.sprite_ = new Sprite(new Texture2D(genericPickup_.textureId_,false));

            // setup emitter for teleport ring only has 5 in existence at once
            teleport_ = new ParticleEmitterDetails();
            teleport_.group_ = "3D particles";
            teleport_.textureId_ = @"Application/galdanix_data/Textures/Particles/part_pu_tele_ring.png";
            teleport_.lifetime_ = 1.0f;
            teleport_.particleLifetime_ = 0.5f;
            teleport_.particleShrinkAt_ = 0.0f;
            teleport_.particleFadeAt_ = 0.125f;
            teleport_.timeBetweenParticles_ = 0.1f;
            teleport_.count_ = 1;
            // With one particle every 0.1 s, each living 0.5 s, at most 0.5 / 0.1 = 5 overlap,
            // which is the maximum_ set here.
            teleport_.maximum_ = 5;
            teleport_.scale_ = 4.0f;
            teleport_.angle_ = 0.0f;
            teleport_.angularVelocityBase_ = 3.0f;
            teleport_.angularVelocityRange_ = 0.0f;
            teleport_.velocityBase_ = new Vector3(0.0f, 0.0f, 0.0f);
            teleport_.velocityRange_ = new Vector3(0.0f, 0.0f, 0.0f);
            teleport_.gravity_ = new Vector3(0.0f, 0.0f, 0.0f);

            teleport_.sprite_ = new Sprite(new Texture2D(teleport_.textureId_, false));

            // setup emitter for teleport ring 2 only has 15 in existence at once
            teleport2_ = new ParticleEmitterDetails();
            teleport2_.group_ = "3D particles";
            // Same file as teleport_, loaded into a separate Texture2D for this template.
            teleport2_.textureId_ = @"Application/galdanix_data/Textures/Particles/part_pu_tele_ring.png";
            teleport2_.lifetime_ = 1.0f;
            teleport2_.particleLifetime_ = 2.0f;
            teleport2_.particleShrinkAt_ = 0.0f;
            teleport2_.particleFadeAt_ = 1.0f;
            // Zero spacing with count_ 10 emits in batches of ten, so the maximum_ of 15 rather
            // than the spacing limits how many of the 2 s particles exist.
            teleport2_.timeBetweenParticles_ = 0.0f;
            teleport2_.count_ = 10;
            teleport2_.maximum_ = 15;
            teleport2_.scale_ = 4.85f;
            teleport2_.angle_ = 0.0f;
            teleport2_.angularVelocityBase_ = 2.0f;
            teleport2_.angularVelocityRange_ = 2.0f;
            // Unlike teleport_, this ring gets upward speed with a 1.0 spread on Y, plus a 2.0
            // spread on spin.
            teleport2_.velocityBase_ = new Vector3(0.0f, 2.5f, 0.0f);
            teleport2_.velocityRange_ = new Vector3(0.0f, 1.0f, 0.0f);
            teleport2_.gravity_ = new Vector3(0.0f, 4.0f, 0.0f);

            teleport2_.sprite_ = new Sprite(new Texture2D(teleport2_.textureId_, false));

            // setup emitter for boost pick up lasts 3 seconds 5 per second each 1 second lifetime
            blueBoost_ = new ParticleEmitterDetails();
            blueBoost_.group_ = "3D particles";
            blueBoost_.textureId_ = @"Application/galdanix_data/Textures/Particles/Part_PU_Boost.png";
            blueBoost_.lifetime_ = 3.0f;
            blueBoost_.particleLifetime_ = 1.0f;
            blueBoost_.particleShrinkAt_ = 0.0f;
            blueBoost_.particleFadeAt_ = 0.35f;
            // With one particle every 0.2 s over a 3 s lifetime_, each living 1 s, about 1.0 / 0.2
            // = 5 are alive at once, under the maximum_ of 14.
            blueBoost_.timeBetweenParticles_ = 0.2f;
            blueBoost_.count_ = 1;
            blueBoost_.maximum_ = 14;
            blueBoost_.scale_ = 5.5f;
            blueBoost_.angle_ = 0.0f;
            blueBoost_.angularVelocityBase_ = 3.0f;
            blueBoost_.angularVelocityRange_ = 0.0f;
            // This -15 on X is overwritten with the ship's X velocity in process before an emitter
            // is created from the template.
            blueBoost_.velocityBase_ = new Vector3(-15.0f, 0.0f, 0.0f);
            blueBoost_.velocityRange_ = new Vector3(0.0f, 0.0f, 0.0f);
            blueBoost_.gravity_ = new Vector3(0.0f, 0.0f, 0.0f);            

            blueBoost_.sprite_ = new Sprite(new Texture2D(blueBoost_.textureId_, false));

            // setup emitter for stealer pickup has 1 a second for 1 second each lasts 1 seconds     
            stealerPickup_ = new ParticleEmitterDetails();
            stealerPickup_.group_ = "3D particles";
            stealerPickup_.textureId_ = @"Application/galdanix_data/Textures/Particles/part_pu_stealer.png";
            stealerPickup_.lifetime_ = 1.0f;
            stealerPickup_.particleLifetime_ = 1.0f;
            stealerPickup_.particleShrinkAt_ = 0.1f;
            stealerPickup_.particleFadeAt_ = 0.1f;
            // A 1.1 s spacing is longer than the 1.0 s lifetime_, as with genericPickup_; this
            // template also starts shrinking at 0.1, where genericPickup_ uses 0.
            stealerPickup_.timeBetweenParticles_ = 1.1f;
            stealerPickup_.count_ = 1;
            stealerPickup_.maximum_ = 4;
            stealerPickup_.scale_ = 5.25f;
            stealerPickup_.angle_ = 0.0f;
            stealerPickup_.angularVelocityBase_ = 4.0f;
            stealerPickup_.angularVelocityRange_ = 0.0f;
            stealerPickup_.velocityBase_ = new Vector3(0.0f, 0.0f, 0.0f);
            stealerPickup_.velocityRange_ = new Vector3(0.0f, 0.0f, 0.0f);
            stealerPickup_.gravity_ = new Vector3(-22.0f, 0.0f, 0.0f);

            stealerPickup_.sprite_ = new Sprite(new Texture2D(stealerPickup_.textureId_, false));
     
            // setup emitter for stealer enemy effect about 7 a second for 3 seconds each lasts 1 second
            stealerEnemy_ = new ParticleEmitterDetails();
            stealerEnemy_.group_ = "3D particles";
            stealerEnemy_.textureId_ = @"Application/galdanix_data/Textures/Particles/part_pu_stealer.png";
            stealerEnemy_.lifetime_ = 3.0f;
            stealerEnemy_.particleLifetime_ = 1.0f;
            stealerEnemy_.particleShrinkAt_ = 0.0f;
            stealerEnemy_.particleFadeAt_ = 0.75f;
            // A 0.15 s spacing gives 1 / 0.15 ≈ 6.7 particles per second; over the 3 s lifetime_
            // that is about 20 in total, inside the maximum_ of 25.
            stealerEnemy_.timeBetweenParticles_ = 0.15f;
            stealerEnemy_.count_ = 1;
            stealerEnemy_.maximum_ = 25;
            // The smallest scale of the pickup-style templates, with a 2.0 spin spread on top of a
            // base of 1.0.
            stealerEnemy_.scale_ = 1.8f;
            stealerEnemy_.angle_ = 0.0f;
            stealerEnemy_.angularVelocityBase_ = 1.0f;
            stealerEnemy_.angularVelocityRange_ = 2.0f;
            stealerEnemy_.velocityBase_ = new Vector3(0.0f, 1.0f, 0.0f);
            stealerEnemy_.velocityRange_ = new Vector3(0.0f, 1.0f, 0.0f);
            stealerEnemy_.gravity_ = new Vector3(0.0f, 10.0f, 0.0f);

            stealerEnemy_.sprite_ = new Sprite(new Texture2D(stealerEnemy_.textureId_, false));

            // setup the emitters for the glass shards 12 for 0.1 seconds then stop
            redGlass_ = new ParticleEmitterDetails();
            redGlass_.group_ = "3D particles";
            redGlass_.textureId_ = @"Application/galdanix_data/Textures/Particles/red_glass.png";
            // Zero spacing with count_ equal to maximum_ (12) emits one full batch, and the 1.5 s
            // particleLifetime_ is far longer than the 0.1 s emitter lifetime_.
            redGlass_.lifetime_ = 0.1f;
            redGlass_.particleLifetime_ = 1.5f;
            redGlass_.particleShrinkAt_ = 0.0f;
            redGlass_.particleFadeAt_ = 0.8f;
            redGlass_.timeBetweenParticles_ = 0.0f;
            redGlass_.count_ = 12;
            redGlass_.maximum_ = 12;
            redGlass_.scale_ = 2.2f;
            redGlass_.angle_ = 0.0f;
            redGlass_.angularVelocityBase_ = 1.0f;
            redGlass_.angularVelocityRange_ = 3.0f;
            redGlass_.velocityBase_ = new Vector3(4.0f, 1.5f, 0.0f);
            // Z motion comes only from the 6.0 range, since its base is 0; the 4.0 base on X is
            // later replaced by the ship's velocity.
            redGlass_.velocityRange_ = new Vector3(4.0f, 2.0f, 6.0f);
            redGlass_.gravity_ = new Vector3(0.0f, -10.0f, 0.0f);

            redGlass_.sprite_ = new Sprite(new Texture2D(redGlass_.textureId_, false));

            // Same settings as redGlass_ apart from the texture path.
            greenGlass_ = new ParticleEmitterDetails();
            greenGlass_.group_ = "3D particles";
            greenGlass_.textureId_ = @"Application/galdanix_data/Textures/Particles/green_glass.png";
            greenGlass_.lifetime_ = 0.1f;
            greenGlass_.particleLifetime_ = 1.5f;
            greenGlass_.particleShrinkAt_ = 0.0f;
            greenGlass_.particleFadeAt_ = 0.8f;
            greenGlass_.timeBetweenParticles_ = 0.0f;
            greenGlass_.count_ = 12;
            greenGlass_.maximum_ = 12;
            greenGlass_.scale_ = 2.2f;
            greenGlass_.angle_ = 0.0f;
            greenGlass_.angularVelocityBase_ = 1.0f;
            greenGlass_.angularVelocityRange_ = 3.0f;
            greenGlass_.velocityBase_ = new Vector3(4.0f, 1.5f, 0.0f);
            greenGlass_.velocityRange_ = new Vector3(4.0f, 2.0f, 6.0f);
            greenGlass_.gravity_ = new Vector3(0.0f, -10.0f, 0.0f);
            
            greenGlass_.sprite_ = new Sprite(new Texture2D(greenGlass_.textureId_, false));
            
            // Same settings as redGlass_ apart from the texture path.
            blueGlass_ = new ParticleEmitterDetails();
            blueGlass_.group_ = "3D particles";
            blueGlass_.textureId_ = @"Application/galdanix_data/Textures/Particles/blue_glass.png";
            blueGlass_.lifetime_ = 0.1f;
            blueGlass_.particleLifetime_ = 1.5f;
            blueGlass_.particleShrinkAt_ = 0.0f;
            blueGlass_.particleFadeAt_ = 0.8f;
            blueGlass_.timeBetweenParticles_ = 0.0f;
            blueGlass_.count_ = 12;
            blueGlass_.maximum_ = 12;
            blueGlass_.scale_ = 2.2f;
            blueGlass_.angle_ = 0.0f;
            blueGlass_.angularVelocityBase_ = 1.0f;
            blueGlass_.angularVelocityRange_ = 3.0f;
            blueGlass_.velocityBase_ = new Vector3(4.0f, 1.5f, 0.0f);
            blueGlass_.velocityRange_ = new Vector3(4.0f, 2.0f, 6.0f);
            blueGlass_.gravity_ = new Vector3(0.0f, -10.0f, 0.0f);
            
            blueGlass_.sprite_ = new Sprite(new Texture2D(blueGlass_.textureId_, false));

            // Same settings as redGlass_ apart from the texture path.
            yellowGlass_ = new ParticleEmitterDetails();
            yellowGlass_.group_ = "3D particles";
            yellowGlass_.textureId_ = @"Application/galdanix_data/Textures/Particles/yellow_glass.png";
            yellowGlass_.lifetime_ = 0.1f;
            yellowGlass_.particleLifetime_ = 1.5f;
            yellowGlass_.particleShrinkAt_ = 0.0f;
            yellowGlass_.particleFadeAt_ = 0.8f;
            yellowGlass_.timeBetweenParticles_ = 0.0f;
            yellowGlass_.count_ = 12;
            yellowGlass_.maximum_ = 12;
            yellowGlass_.scale_ = 2.2f;
            yellowGlass_.angle_ = 0.0f;
            yellowGlass_.angularVelocityBase_ = 1.0f;
            yellowGlass_.angularVelocityRange_ = 3.0f;
            yellowGlass_.velocityBase_ = new Vector3(4.0f, 1.5f, 0.0f);
            yellowGlass_.velocityRange_ = new Vector3(4.0f, 2.0f, 6.0f);
            yellowGlass_.gravity_ = new Vector3(0.0f, -10.0f, 0.0f);

            yellowGlass_.sprite_ = new Sprite(new Texture2D(yellowGlass_.textureId_, false));
            
            // spark emitter particle has alpha channel so use additive blending
            spark_ = new ParticleEmitterDetails();
            spark_.group_ = "3D particles";
            spark_.textureId_ = @"/Application/galdanix_data/Textures/Particles/Part_PU_Bomb.png";
            spark_.lifetime_ = 0.1f;
            spark_.particleLifetime_ = 1f;
            spark_.particleShrinkAt_ = 0.4f;
            spark_.particleFadeAt_ = 0.6f;
            // count_ 16 fires as a batch inside the 0.1 s lifetime_; the 1.1 s spacing is longer
            // than that lifetime.
            spark_.timeBetweenParticles_ = 1.1f;
            spark_.count_ = 16;
            spark_.maximum_ = 20;
            spark_.scale_ = 3.0f;
            spark_.angle_ = 0.0f;
            spark_.angularVelocityBase_ = 0.0f;
            spark_.angularVelocityRange_ = 0.0f;
            spark_.velocityBase_ = new Vector3(0.0f, 6.0f, 0.0f);
            // A range of 7 on both X and Z, with base 0 on Z, spreads the batch sideways; the X
            // base is overwritten in process.
            spark_.velocityRange_ = new Vector3(7.0f, 5.0f, 7.0f);
            spark_.gravity_ = new Vector3(0.0f, -20.0f, 0.0f);
            spark_.blending_ = ParticleEmitterDetails.Blend.BLEND_ADDITIVE;

            spark_.sprite_ = new Sprite(new Texture2D(spark_.textureId_, false));
 
            // Same batch size, spread and blending as spark_, but with a full 1 s lifetime_, a
            // larger scale_ of 4.0, stronger -35 Y gravity and a 2.0 spin range.
            bomb_ = new ParticleEmitterDetails();
            bomb_.group_ = "3D particles";
            bomb_.textureId_ = @"Application/galdanix_data/Textures/Particles/spark01.png";
            bomb_.lifetime_ = 1f;
            bomb_.particleLifetime_ = 1.2f;
            bomb_.particleShrinkAt_ = 0.4f;
            bomb_.particleFadeAt_ = 0.8f;
            bomb_.timeBetweenParticles_ = 1f;
            bomb_.count_ = 16;
            bomb_.maximum_ = 20;
            bomb_.scale_ = 4.0f;
            bomb_.angle_ = 0.0f;
            bomb_.angularVelocityBase_ = 0.0f;
            bomb_.angularVelocityRange_ = 2.0f;
            bomb_.velocityBase_ = new Vector3(0.0f, 6.0f, 0.0f);
            bomb_.velocityRange_ = new Vector3(7.0f, 5.0f, 7.0f);
            bomb_.gravity_ = new Vector3(0.0f, -35.0f, 0.0f);
            bomb_.blending_ = ParticleEmitterDetails.Blend.BLEND_ADDITIVE;

            bomb_.sprite_ = new Sprite(new Texture2D(bomb_.textureId_, false));

            scrapeSpark_ = new ParticleEmitterDetails();
            scrapeSpark_.group_ = "3D particles";
            scrapeSpark_.textureId_ = @"/Application/galdanix_data/Textures/Particles/spark01.png";
            // A 0.05 s lifetime_ with a batch of 5 every 0.01 s and a tiny scale_ of 0.3. process
            // re-creates each scrape emitter only once getEmitter no longer finds it.
            scrapeSpark_.lifetime_ = 0.05f;
            scrapeSpark_.particleLifetime_ = 0.4f;
            scrapeSpark_.particleShrinkAt_ = 0.0f;
            scrapeSpark_.particleFadeAt_ = 0.4f;
            scrapeSpark_.timeBetweenParticles_ = 0.01f;
            scrapeSpark_.count_ = 5;
            scrapeSpark_.maximum_ = 30;
            scrapeSpark_.scale_ = 0.3f;
            scrapeSpark_.angle_ = 0.0f;
            scrapeSpark_.angularVelocityBase_ = 0.0f;
            scrapeSpark_.angularVelocityRange_ = 0.0f;
            scrapeSpark_.velocityBase_ = new Vector3(0.0f, 1.0f, 0.0f);
            // No Y spread, but 5.0 on X and 1.8 on Z; the X base is later set to the ship's
            // velocity minus 0.5.
            scrapeSpark_.velocityRange_ = new Vector3(5.0f, 0.0f, 1.8f);
            scrapeSpark_.gravity_ = new Vector3(-15.0f, -10.0f, 0.0f);
            scrapeSpark_.blending_ = ParticleEmitterDetails.Blend.BLEND_ADDITIVE;

            scrapeSpark_.sprite_ = new Sprite(new Texture2D(scrapeSpark_.textureId_, false));
            
        }

        public override void cleanUp()
        {
        }

        public override aqua.Phase.PhaseState process()
        {
            // The scene is looked up fresh on each call, so this phase keeps no scene reference of
            // its own.
            GameScene scene = GameSceneManager.Instance.getCurrentScene();
            // With no scene the phase returns COMPLETE at once: the emitter messages are not read
            // this call and ParticleSystem.update is not run.
            if (scene == null)
            {
                this.setState(Phase.PhaseState.COMPLETE);
                return this.getState();
            }
            // player ship
            PlayerShip ship = scene.getFirstObjectOfType<PlayerShip>();
            // Drains the whole ParticleEmitterMessage queue in one call, so every request queued
            // before now becomes an emitter before the move and update steps below.
            while (MessageSystem.Instance.queueEmpty<ParticleEmitterMessage>() == false)
            {
                // Each getMessage is paired with a queueEmpty check, so the loop never reads from
                // an empty queue.
                ParticleEmitterMessage message = MessageSystem.Instance.getMessage<ParticleEmitterMessage>();                
                // Every effect case needs the ship; with no ship the message is still dequeued and
                // dropped, not kept. Emitter types without a case leave the switch with no effect
                // and are dropped the same way.
                switch (message.ShowEmitter)
                {
                    // Consumed without creating anything.
                    case ParticleEmitterMessage.EmitterType.EMITTER_NONE: break;
                    case ParticleEmitterMessage.EmitterType.EMITTER_GENERIC_PICKUP:
                        if (ship != null)
                        {
                            // Copying the ship's X velocity into the template keeps the particles
                            // moving with it, e.g. a ship XVelocity of 12 makes velocityBase_ (12,
                            // 0.5, 0).
                            genericPickup_.velocityBase_.X = ship.XVelocity;
                            // The emitter is created at the origin; the moveEmitter calls after
                            // this loop place it on the ship before the particle update in this
                            // same call. Unlike the scrape-spark case, there is no getEmitter
                            // check before creating.
                            ParticleSystem.Instance.createEmitter("GENERIC_PICKUP_EMITTER", new Vector3(0.0f, 0.0f, 0.0f), genericPickup_); 
                        }
                    break;
                    case ParticleEmitterMessage.EmitterType.EMITTER_TELEPORT:
                        if (ship != null)
                        {
                            // set the velocity so the trail matches ship
                            teleport_.velocityBase_.X = ship.XVelocity;
                            // "TELEPORT_1_EMITTER" must match the name in the moveEmitter call
                            // below, or this emitter is never moved to the ship.
                            ParticleSystem.Instance.createEmitter("TELEPORT_1_EMITTER", new Vector3(0.0f, 0.0f, 0.0f), teleport_); 
                        }                        
                    break;
                    case ParticleEmitterMessage.EmitterType.EMITTER_TELEPORT_2:
                        if (ship != null)
                        {
                            // set the velocity so the trail matches ship
                            teleport2_.velocityBase_.X = ship.XVelocity;
                            // Uses the teleport2_ template with its own name, so both teleport
                            // effects can be requested separately and each follows the ship.
                            ParticleSystem.Instance.createEmitter("TELEPORT_2_EMITTER", new Vector3(0.0f, 0.0f, 0.0f), teleport2_); 
                        }
                    break;
                    case ParticleEmitterMessage.EmitterType.EMITTER_BLUE_BOOST:
                        if (ship != null)
                        {
                            // set the velocity so the trail matches ship
                            blueBoost_.velocityBase_.X = ship.XVelocity;
                            // The created emitter keeps the ship-matched X velocity written just
                            // above, while Y and Z keep the constructor's values.
                            ParticleSystem.Instance.createEmitter("BLUE_BOOST_EMITTER", new Vector3(0.0f,0.0f,0.0f), blueBoost_); 
                        }                        
                    break;
                    case ParticleEmitterMessage.EmitterType.EMITTER_STEALER_PICKUP:
                        if (ship != null)
                        {
                            // set the velocity so the trail matches ship
                            stealerPickup_.velocityBase_.X = ship.XVelocity;
                            // The stealer pickup and stealer enemy emitters have separate names,
                            // so both can be requested in the same call.
                            ParticleSystem.Instance.createEmitter("STEALER_PICKUP_EMITTER", new Vector3(0.0f, 0.0f, 0.0f), stealerPickup_); 
                        }                        
                    break;
                    case ParticleEmitterMessage.EmitterType.EMITTER_STEALER_ENEMY:
                        if (ship != null)
                        {
                            // set the velocity so the trail matches ship
                            stealerEnemy_.velocityBase_.X = ship.XVelocity;
                            // Same pattern as the pickup: velocity copy, creation at the origin,
                            // then a move to the ship after the loop.
                            ParticleSystem.Instance.createEmitter("STEALER_ENEMY_EMITTER", new Vector3(0.0f, 0.0f, 0.0f), stealerEnemy_); 
                        }                        
                    break;
                    case ParticleEmitterMessage.EmitterType.EMITTER_RED_GLASS:
                        if (ship != null)
                        {
                            // set the velocity so the trail matches ship
                            redGlass_.velocityBase_.X = ship.XVelocity;
                            // The glass colours each have their own emitter name, so different
                            // colours requested together each get an emitter.
                            ParticleSystem.Instance.createEmitter("RED_GLASS_EMITTER", new Vector3(0.0f, 0.0f, 0.0f), redGlass_); 
                        }                        
                    break;
                    case ParticleEmitterMessage.EmitterType.EMITTER_BLUE_GLASS:
                        if (ship != null)
                        {
                            // set the velocity so the trail matches ship
                            blueGlass_.velocityBase_.X = ship.XVelocity;
                            // "BLUE_GLASS_EMITTER" must match its moveEmitter name below to follow
                            // the ship.
                            ParticleSystem.Instance.createEmitter("BLUE_GLASS_EMITTER", new Vector3(0.0f, 0.0f, 0.0f), blueGlass_); 
                        }                        
                    break;
                    case ParticleEmitterMessage.EmitterType.EMITTER_GREEN_GLASS:
                        if (ship != null)
                        {
                            // set the velocity so the trail matches ship
                            greenGlass_.velocityBase_.X = ship.XVelocity;
                            // "GREEN_GLASS_EMITTER" must match its moveEmitter name below to
                            // follow the ship.
                            ParticleSystem.Instance.createEmitter("GREEN_GLASS_EMITTER", new Vector3(0.0f, 0.0f, 0.0f), greenGlass_); 
                        }                        
                    break;
                    case ParticleEmitterMessage.EmitterType.EMITTER_YELLOW_GLASS:
                        if (ship != null)
                        {
                            // set the velocity so the trail matches ship
                            yellowGlass_.velocityBase_.X = ship.XVelocity;
                            // "YELLOW_GLASS_EMITTER" must match its moveEmitter name below to
                            // follow the ship.
                            ParticleSystem.Instance.createEmitter("YELLOW_GLASS_EMITTER", new Vector3(0.0f, 0.0f, 0.0f), yellowGlass_); 
                        }                        
                    break;
                    case ParticleEmitterMessage.EmitterType.EMITTER_SPARK:
                        if (ship != null)
                        {
                            // set the velocity so the trail matches ship
                            spark_.velocityBase_.X = ship.XVelocity;
                            // The spark batch is created here and moved onto the ship in the same
                            // call.
                            ParticleSystem.Instance.createEmitter("SPARK_EMITTER", new Vector3(0.0f, 0.0f, 0.0f), spark_); 
                        }                        
                    break;
                    case ParticleEmitterMessage.EmitterType.EMITTER_BOMB:
                        if (ship != null)
                        {
                            // set the velocity so the trail matches ship
                            bomb_.velocityBase_.X = ship.XVelocity;
                            // The bomb emitter uses the bomb_ template with additive blending,
                            // created and moved like the others.
                            ParticleSystem.Instance.createEmitter("BOMB_EMITTER", new Vector3(0.0f, 0.0f, 0.0f), bomb_);
                        }
                    break;

                    case ParticleEmitterMessage.EmitterType.EMITTER_SCRAPE_SPARK:
                        if (ship != null)
                        {                            
                            // The base X velocity is the ship's X velocity minus 0.5, e.g. 12
                            // gives 11.5.
                            scrapeSpark_.velocityBase_.X = ship.XVelocity - 0.5f;
                            // Each scrape emitter is created only when getEmitter returns null for
                            // its name, so repeated scrape requests keep at most one emitter under
                            // each name.
                            if(ParticleSystem.Instance.getEmitter("SCRAPESPARK_EMITTER_1") == null)
                                ParticleSystem.Instance.createEmitter("SCRAPESPARK_EMITTER_1", new Vector3(0.0f, 0.0f, 0.0f), scrapeSpark_);
                            scrapeSpark_.velocityBase_.X = ship.XVelocity - 0.5f;
                            if(ParticleSystem.Instance.getEmitter("SCRAPESPARK_EMITTER_2") == null)                            
                                ParticleSystem.Instance.createEmitter("SCRAPESPARK_EMITTER_2", new Vector3(0.0f, 0.0f, 0.0f), scrapeSpark_);
                        }
                    break;
                }
            }
            // Repositioning runs on every call while a ship exists, not only when a message
            // arrived, so live emitters keep following the ship.
            if (ship != null)
            {
                // Read once so that every emitter below is placed at the same ship position in
                // this call.
                Vector3 shiPos = ship.Position;
                // These names must match the createEmitter names above exactly.
                ParticleSystem.Instance.moveEmitter("GENERIC_PICKUP_EMITTER", shiPos);
                ParticleSystem.Instance.moveEmitter("TELEPORT_1_EMITTER", shiPos);
                ParticleSystem.Instance.moveEmitter("TELEPORT_2_EMITTER", shiPos);
                ParticleSystem.Instance.moveEmitter("BLUE_BOOST_EMITTER", shiPos);
                ParticleSystem.Instance.moveEmitter("STEALER_PICKUP_EMITTER",shiPos);
                ParticleSystem.Instance.moveEmitter("STEALER_ENEMY_EMITTER",shiPos);
                ParticleSystem.Instance.moveEmitter("RED_GLASS_EMITTER", shiPos);
                ParticleSystem.Instance.moveEmitter("GREEN_GLASS_EMITTER", shiPos);
                ParticleSystem.Instance.moveEmitter("BLUE_GLASS_EMITTER", shiPos);
                ParticleSystem.Instance.moveEmitter("YELLOW_GLASS_EMITTER", shiPos);
                ParticleSystem.Instance.moveEmitter("SPARK_EMITTER", shiPos);
                ParticleSystem.Instance.moveEmitter("BOMB_EMITTER", shiPos);

                // The scrape emitters sit 0.6 lower on X and 0.2 higher on Y than the ship and are
                // split on Z. For a ship at Z 0, challenge or fixed layouts give -1.0 and then
                // +1.0, while generated layouts give -0.3 and then +0.3.
                Vector3 scrapeSparkPos = new Vector3(shiPos.X - 0.6f, shiPos.Y + 0.2f, shiPos.Z);
                // test if the normal generated placement has been overided by challenge mode giving us a more exact location
                if (scene.IsChallenge || scene.RandomGeneratedObjects == false)
                    scrapeSparkPos.Z -= 1.0f;
                else
                    scrapeSparkPos.Z -= 0.3f;

                // The second offset below is added to this already shifted Z, which is why it is
                // twice the first; that keeps the pair symmetric around the ship.
                ParticleSystem.Instance.moveEmitter("SCRAPESPARK_EMITTER_1", scrapeSparkPos);
                // test if the normal generated placement has been overided by challenge mode giving us a more exact location
                if (scene.IsChallenge || scene.RandomGeneratedObjects == false)
                    scrapeSparkPos.Z += 2.0f; // put the other one off on left
                else
                    scrapeSparkPos.Z += 0.6f;// put the other one off on left

                // SCRAPESPARK_EMITTER_2 gets the mirrored Z, with the same X and Y offsets as the
                // first emitter.
                ParticleSystem.Instance.moveEmitter("SCRAPESPARK_EMITTER_2", scrapeSparkPos);
            }

            // Update runs last, so emitters created and moved above are advanced in this same
            // step; DeltaTime is cast to float for update.
            ParticleSystem.Instance.update((float)GameSystem.Instance.getTimer("PARTICLE_TIMER").DeltaTime);
            // Both return paths report COMPLETE, so the phase finishes in a single call.
            this.setState(Phase.PhaseState.COMPLETE);
            return this.getState();
            
        }
    }
}
