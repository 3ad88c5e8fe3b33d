using UnityEngine;

public class EnvironmentalEntity : MonoBehaviour {
	protected BoxCollider2D coll;
	protected SpriteRenderer sr;

	protected void Start() {
		sr = GetComponent<SpriteRenderer>();
		coll = GetComponent<BoxCollider2D>();

		if (coll != null) {
			// Sorts by the collider's offset point instead of the pivot, so lower objects draw in
			// front.
			float colliderBottomY = transform.position.y + coll.offset.y;
			// The order stays within Unity's 16-bit range for y between about -327 and 327.
			// Example: y = 1.5 gives -150.
			sr.sortingOrder = (int)(colliderBottomY * -100);
		} else {
			sr.sortingOrder = (int)(transform.position.y * -100);
		}
	}
}
