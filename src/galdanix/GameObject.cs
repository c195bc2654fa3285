/*
 * Holds a named object's position, rotation matrix, scale and collidable flag, and combines the
 * first three into one transform.
 */
using Sce.PlayStation.Core;

namespace galdanix
{
	public class GameObject
	{
		public GameObject()
		{
		}

		public Matrix4 getTransformMatrix()
		{
			// Translation times rotation times scale: a point is scaled, then rotated, then moved
			// to position_. The default values give the identity.
			return Matrix4.Translation( position_ ) * rotationMatrix_ * Matrix4.Scale( scale_ );
		}

		public string Name
		{
			get { return name_; }
			set { name_ = value; }
		}

		public Vector3 Position
		{
			get { return position_; }
			set { position_ = value; }
		}

		public Matrix4 RotationMatrix
		{
			get { return rotationMatrix_; }
			set { rotationMatrix_ = value; }
		}

		public Vector3 Scale
		{
			get { return scale_; }
			set { scale_ = value; }
		}

		public bool Collidable
		{
			get { return collidable_; }
			set { collidable_ = value; }
		}

		private string name_;
		private Vector3 position_ = new Vector3( 0.0f );
		private Matrix4 rotationMatrix_ = Matrix4.Identity;
		private Vector3 scale_ = new Vector3( 1.0f );
		private bool collidable_ = true;
	}
}
