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
			// The 500 offset keeps the value positive before it is negated. Example: y = 1.5 gives
			// -50150.
			sr.sortingOrder = (int)(((colliderBottomY + 500) * -100));
		} else {
			// This branch casts to int before multiplying, so y is truncated and sorting steps by
			// whole units of 100.
			sr.sortingOrder = (int)(transform.position.y + 500) * -100;
		}
	}
}
