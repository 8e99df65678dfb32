// Stand-in for the game engine (not the engine itself): plain 2D bodies and axis-aligned trigger colliders.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		// Moves the object each physics step.
		public Vector2 velocity;

		public void MoveRotation (float angle)
		{
			transform.rotation = new Quaternion { angle = angle };
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public Vector2 offset;

		// Half the width and height of the box that the collider counts as.
		internal abstract Vector2 HalfSize { get; }

		internal bool Overlaps (Collider2D other)
		{
			Vector2 a = (Vector2)transform.position + offset;
			Vector2 b = (Vector2)other.transform.position + other.offset;
			return System.Math.Abs (a.x - b.x) <= HalfSize.x + other.HalfSize.x
				&& System.Math.Abs (a.y - b.y) <= HalfSize.y + other.HalfSize.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);

		internal override Vector2 HalfSize => size * 0.5f;
	}

	// Counted as its bounding square.
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 HalfSize => new Vector2 (radius, radius);
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 0);

		internal override Vector2 HalfSize => size * 0.5f;
	}
}
