/*
 * Builds view and projection matrices for either a perspective or an orthographic camera and keeps
 * them current as properties change. Which constructor is used sets is3d_, and that flag decides
 * how clip-plane changes rebuild the projection. The Position, LookAt and UpVector setters rebuild
 * the view matrix, while the clip, FOV and aspect setters rebuild the projection. ViewMatrix
 * combines a separate rotation matrix with the stored view on every read.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace aqua
{
	
	public class GraphicsCamera
	{
	    public GraphicsCamera(Vector3 position, Vector3 lookAtPosition, Vector3 upVector, float nearClip, float farClip, float aspectRatio, float fovRadians)
	    {
	        is3d_ = true;
	        position_ = position;
	        lookAtPosition_ = lookAtPosition;
	        upVector_ = upVector;
	        nearClip_ = nearClip;
	        farClip_ = farClip;
	        fov_ = fovRadians;
	        aspectRatio_ = aspectRatio;
	        // fovRadians is passed straight to Matrix4.Perspective, so it must already be in
	        // radians.
	        projectionMatrix_ = Matrix4.Perspective(fov_, aspectRatio_, nearClip_, farClip_);
	        viewMatrix_ = Matrix4.LookAt(position_, lookAtPosition_, upVector_);
	    }
	
	    public GraphicsCamera(float left, float right, float bottom, float top, float nearClip, float farClip)
	    {
	        is3d_ = false;
	        // The orthographic camera sits at the origin, looks down negative Z and has positive Y
	        // up, so the ortho bounds map directly onto what is drawn.
	        position_ = new Vector3(0.0f, 0.0f, 0.0f);
	        lookAtPosition_ = new Vector3(0.0f, 0.0f, -1.0f);
	        upVector_ = new Vector3(0.0f, 1.0f, 0.0f);
	        nearClip_ = nearClip;
	        farClip_ = farClip;
	        left_ = left;
	        right_ = right;
	        bottom_ = bottom;
	        top_ = top;
	        projectionMatrix_ = Matrix4.Ortho(left, right, bottom, top, nearClip_, farClip_);
	        viewMatrix_ = Matrix4.LookAt(position_, lookAtPosition_, upVector_);
	    }
	
	    public Matrix4 ProjectionMatrix
	    {
	    	get { return projectionMatrix_; }
	    }
	
	    public Matrix4 ViewMatrix
	    {
	        // RotationMatrix is applied on top of the LookAt view each time this is read, so
	        // setting it never changes the stored viewMatrix_. It starts as identity, which leaves
	        // the view unchanged.
	        get { return rotationMatrix_ * viewMatrix_; }
	    }

	    public Matrix4 RotationMatrix
	    {
	    	get { return rotationMatrix_; }
	    	set { rotationMatrix_ = value; }
	    }
	
	    public Vector3 Position
	    {
	        get { return position_; }
	        set 
	        {
	            position_ = value;
	            viewMatrix_  = Matrix4.LookAt(position_, lookAtPosition_, upVector_); 
	        }
	    }
	
	    public Vector3 LookAt
	    {
	        get { return lookAtPosition_; }
	        set 
	        { 
	            lookAtPosition_ = value; 
	            viewMatrix_ = Matrix4.LookAt(position_, lookAtPosition_, upVector_); 
	        }
	    }
	
	    public Vector3 UpVector
	    {
	        get { return upVector_; }
	        set 
	        { 
	            upVector_ = value;
	            viewMatrix_ = Matrix4.LookAt(position_, lookAtPosition_, upVector_); 
	        }
	    }
	
	    public float NearClip
	    {
	        get { return nearClip_; }
	        set 
	        { 
	            nearClip_ = value;
	            // The left, right, bottom and top bounds are kept only so the orthographic
	            // projection can be rebuilt here; a perspective camera rebuilds from fov and
	            // aspect ratio instead.
	            projectionMatrix_ = is3d_ ? Matrix4.Perspective(fov_, aspectRatio_, nearClip_, farClip_) : Matrix4.Ortho(left_, right_, bottom_, top_, nearClip_, farClip_);
	        }
	    }
	
	    public float FarClip
	    {
	        get { return farClip_; }
	        set 
	        { 
	            farClip_ = value; 
	            projectionMatrix_ = is3d_ ? Matrix4.Perspective(fov_, aspectRatio_, nearClip_, farClip_) : Matrix4.Ortho(left_, right_, bottom_, top_, nearClip_, farClip_);
	        }
	    }
	
	    public float FOV
	    {
	        get { return fov_; }
	        set 
	        { 
	            fov_ = value; 
	            // Rebuilds the projection with Matrix4.Perspective from the stored fov, aspect
	            // ratio and clip planes.
	            projectionMatrix_ = Matrix4.Perspective(fov_, aspectRatio_, nearClip_, farClip_);
	        }
	    }
	
	    public float AspectRatio
	    {
	        get { return aspectRatio_; }
	        set 
	        { 
	            aspectRatio_ = value; 
	            // Same rebuild as FOV, but using the new aspect ratio.
	            projectionMatrix_ = Matrix4.Perspective(fov_, aspectRatio_, nearClip_, farClip_);
	        }
	    }
	
	    public bool Is3D
	    {
	    	get { return is3d_; }
	    }
	
	    private Matrix4 projectionMatrix_;
	    private Matrix4 viewMatrix_;
	    private Matrix4 rotationMatrix_ = Matrix4.Identity;
	
	    Vector3 position_;
	    Vector3 lookAtPosition_;
	    Vector3 upVector_;
	
	    float nearClip_;
	    float farClip_;
	
	    float fov_;
	    float aspectRatio_;

	    float left_;
	    float right_;
	    float bottom_;
	    float top_;
	
	    /// <summary>
	    /// Set once by the constructor and never changed afterwards; it chooses between Perspective
	    /// and Ortho in the clip-plane setters.
	    /// </summary>
	    bool is3d_;
	}
}
