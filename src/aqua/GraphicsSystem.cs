/*
 * Owns the application's single GraphicsContext, which is created the first time Instance is read,
 * and wraps the per-frame clear and buffer swap. It also stores the camera that drawing code reads
 * through CurrentCamera and the colour used to clear each frame.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace aqua
{
	public class GraphicsSystem
	{
	    private GraphicsSystem()
	    {
	        // Create new graphics context
	        int width  = 0;
	        int height = 0;
	        
	        // The context is built with an RGBA colour buffer, a 16-bit depth buffer and no
	        // multisampling.
	        context_ = new GraphicsContext(width, 
	                                       height, 
	                                       PixelFormat.Rgba, 
	                                       PixelFormat.Depth16, 
	                                       MultiSampleMode.None);
	    }
	
	    public static GraphicsSystem Instance {
	      get
	      {
	      	// The lock means concurrent first reads still create only one instance.
	      	lock( lock_ )
	      	{
		        if( instance_ == null ) instance_ = new GraphicsSystem();
		        return instance_;
	        }
	      }
	    }
	
		private static GraphicsSystem instance_      = null;
		private static readonly object lock_  = new Object();
		
	    private GraphicsContext context_         = null;
	    private GraphicsCamera  currentCamera_   = null;
	    private Vector4         clearColour_     = new Vector4(0.1f, 0.1f, 0.1f, 1.0f);
	
	    public void startFrame()
	    {
	        // The viewport is reset to the full screen each frame, which undoes any smaller
	        // viewport set during the previous frame.
	        context_.SetViewport(0, 0, context_.Screen.Width, context_.Screen.Height);
	        context_.SetClearColor(clearColour_);
	        context_.Clear();
	    }
	
	    public void endFrame()
	    {
	        context_.SwapBuffers();
	    }
	
	    public void setRenderTarget(FrameBuffer frameBuffer)
	    {
	        // Later draws go to this frame buffer until another one is set.
	        context_.SetFrameBuffer(frameBuffer);
	    }
	
	    public GraphicsContext Context
	    {
	    	get { return context_; }
	    }
	
	    public GraphicsCamera CurrentCamera
	    {
	    	get { return currentCamera_; }
	    	set { currentCamera_ = value; }
	    }
	
	    public Vector4 ClearColour
	    {
	    	get { return clearColour_; }
	    	set { clearColour_ = value; }
	    }
    }	
}
