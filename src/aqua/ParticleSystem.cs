using System;
using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.Model;

namespace aqua
{
	/// <summary>
	/// Singleton that owns every emitter, grouped by ParticleEmitterDetails.group_, plus the shared
	/// quad used to draw every particle.
	/// </summary>
	public class ParticleSystem
	{			
		public static ParticleSystem Instance
		{
			get
			{
				lock(lock_)
				{
					if(instance_ == null)
					{
						instance_ = new ParticleSystem();
					}
					return instance_;
				}
			}
		}
		
		/// <summary>
		/// Sentinel group name for render. A group actually named this would also match.
		/// </summary>
		public string RENDER_ALL_PARTICLE_GROUPS = "All particle groups";
		
		private static ParticleSystem instance_ = null;
		
		private static readonly object lock_ = new object();
		
		private Dictionary<string, List<ParticleEmitter>> emitters_ = new Dictionary<string, List<ParticleEmitter>>();
		
		private VertexBuffer vertexBuffer_;
		
		private ParticleSystem()
		{
			Vector4 v0 = new Vector4(-0.5f, 0.5f, 0.0f, 1.0f);
			Vector4 v1 = new Vector4(0.5f, 0.5f, 0.0f, 1.0f);
			Vector4 v2 = new Vector4(-0.5f, -0.5f, 0.0f, 1.0f);
			Vector4 v3 = new Vector4(0.5f, -0.5f, 0.0f, 1.0f);

			vertexBuffer_ = new VertexBuffer(4, VertexFormat.Float3, VertexFormat.Float2);
			// Positions are written in the order v0, v1, v3, v2.
			vertexBuffer_.SetVertices(0, new float[] { v0.X, v0.Y, v0.Z, v1.X, v1.Y, v1.Z, v3.X,v3.Y,v3.Z, v2.X,v2.Y,v2.Z});
			// Texcoords pair with positions in written order: (0,1) with v0, (1,1) with v1, (1,0)
			// with v3, (0,0) with v2.
			vertexBuffer_.SetVertices(1, new float[] { 0.0f, 1.0f, 1.0f, 1.0f,1.0f, 0.0f,0.0f, 0.0f});
		}
		
		public void update(double timeStep)
		{		
			// Check if we have any emitters
			if(emitters_.Count == 0)
			{
				return;
			}
			
			// List of keys (particle emitter group names)
			string[] keys = new string[emitters_.Count];
			// Keys are copied first because groups are removed inside the loop, and removing while
			// enumerating the dictionary would throw.
			emitters_.Keys.CopyTo(keys, 0);
			
			// For each key
			foreach(string key in keys)
			{
				// Get the values list based off the key
				List<ParticleEmitter> currentEmitterList = emitters_[key];
								
				// Update the effect
				for(int i = currentEmitterList.Count-1;i >= 0; --i)
				{
					// An emitter returns false only once its lifetime is over and its last
					// particle has died.
					if(!currentEmitterList[i].update(timeStep))
					{
						currentEmitterList.RemoveAt(i);
					}
				}
				
				if(currentEmitterList.Count == 0)
				{
					// Empty groups are removed; createEmitter recreates a group on demand.
					emitters_.Remove(key);
				}
			}
		}
		
		public void render(string groupToRender, Vector3 cameraPosition)
		{
			if(emitters_.Count == 0)
			{
				return;
			}
		
			Matrix4 projMatrix = GraphicsSystem.Instance.CurrentCamera.ProjectionMatrix;
			Matrix4 viewMatrix = GraphicsSystem.Instance.CurrentCamera.ViewMatrix;
			
			Vector4 colour = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
			
			BasicProgram program = ShaderManager.Instance.getShaderProgram("BILLBOARD_SHADER");
			// Uniforms shared by every emitter are set once here. Per-particle values are set in
			// ParticleEmitter.render.
			program.SetUniformValue(program.FindUniform("u_color"), ref colour);
			program.SetUniformValue(program.FindUniform("u_projectionMatrix"), ref projMatrix);
			program.SetUniformValue(program.FindUniform("u_viewMatrix"), ref viewMatrix);
			program.SetAttributeBinding(0,"a_Position");
			program.SetAttributeBinding(1,"a_TexCoord");
			
			GraphicsSystem.Instance.Context.SetShaderProgram(program);
			GraphicsSystem.Instance.Context.SetVertexBuffer(0, vertexBuffer_);
			
	
			GraphicsSystem.Instance.Context.Enable(EnableMode.Blend);
			// Depth testing is off so overlapping translucent quads do not hide one another.
			// Blending is on for their alpha.
			GraphicsSystem.Instance.Context.Disable(EnableMode.DepthTest);
						
			// Loop all the keys within the dictionary
			foreach(KeyValuePair<string, List<ParticleEmitter>> currentEmitterList in emitters_)
			{
				// Check if we should render this particle group
				if(groupToRender == RENDER_ALL_PARTICLE_GROUPS || currentEmitterList.Key == groupToRender)
				{
					// Render the emitter lists
					foreach(ParticleEmitter currentEmitter in currentEmitterList.Value)
					{
						currentEmitter.render();
					}			
				}
			}
			
			// Both emitter blend settings use mode Add, so after any emitter draw this restores
			// the normal SrcAlpha/OneMinusSrcAlpha function.
			if(GraphicsSystem.Instance.Context.GetBlendFunc().Mode == BlendFuncMode.Add)
			{
				GraphicsSystem.Instance.Context.SetBlendFunc(BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
			}
		}
		
		// Create/Destroy
		public void createEmitter(string name, Vector3 position, ParticleEmitterDetails details)
		{
			// Check if a list with this group name exists
			if(!emitters_.ContainsKey(details.group_))
			{
				// Create the new list
				emitters_[details.group_] = new List<ParticleEmitter>();
			}
		
			// Add to our vector
			emitters_[details.group_].Add(new ParticleEmitter(name, position, ref details));
		}
		
		// Move
		public void moveEmitter(string name, Vector3 position)
		{
			if(emitters_.Count == 0)
			{
				return;
			}
			
			foreach(KeyValuePair<string, List<ParticleEmitter>> currentEmitterList in emitters_)
			{
				foreach(ParticleEmitter currentEmitter in currentEmitterList.Value)
				{
					// Names need not be unique, so every emitter with this name is moved.
					if(currentEmitter.Name == name)
					{
						currentEmitter.setPosition(position);
					}
				}			
			}
		}		
		
		// Get
		public ParticleEmitter getEmitter(string name)
		{
			ParticleEmitter retEmitter = null;
			
			foreach(KeyValuePair<string, List<ParticleEmitter>> currentEmitterList in emitters_)
			{
				foreach(ParticleEmitter currentEmitter in currentEmitterList.Value)
				{
					if(currentEmitter.Name == name)
					{
						// Scanning continues, so with duplicate names the last match found wins.
						// Returns null when none match.
						retEmitter = currentEmitter;
					}
				}			
			}		
		
			return retEmitter;
		}
		
		// Kill all emitters
		public void killAllEmitters()
		{
			// Delete
			emitters_.Clear();

			// Call the garbage collector to release the resources		
			System.GC.Collect();
		}	
		
		// Kill emitter
		public void killEmitter(string name)
		{
			// Check if we have any emitters
			if(emitters_.Count == 0)
			{
				return;
			}
			
			// List of keys (particle emitter group names)
			string[] keys = new string[emitters_.Count];
			// Keys are copied for the same reason as in update: groups may be removed inside the
			// loop.
			emitters_.Keys.CopyTo(keys, 0);
			
			// For each key
			foreach(string key in keys)
			{
				// Get the values list based off the key
				List<ParticleEmitter> currentEmitterList = emitters_[key];
				
				// Remove the emitters with this name
				for(int i = currentEmitterList.Count-1;i >= 0; --i)
				{
					// Removes every emitter with this name, across all groups.
					if(currentEmitterList[i].Name == name)
					{
						currentEmitterList.RemoveAt(i);
					}
				}
				
				if(currentEmitterList.Count == 0)
				{
					emitters_.Remove(key);
				}
			}
		}
	}
}
