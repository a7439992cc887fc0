using UnityEngine;

/// <summary>
/// Turns the model with one finger and zooms it with two. ShowModelOn.InitModel resets x, y and the
/// fingers' last positions.
/// </summary>
public class MyRotate : MonoBehaviour {

	public float x;//拖动累计的角度
	public float y;
	public Vector2 oldPosition1;
	public Vector2 oldPosition2;

	void Update () {
		if (Input.touchCount == 1 && Input.GetTouch (0).phase == TouchPhase.Moved) {
			x += Input.GetTouch (0).deltaPosition.x;
			y += Input.GetTouch (0).deltaPosition.y;
			transform.rotation = Quaternion.Euler (new Vector3 (y, x, 0));
		} else if (Input.touchCount == 2) {
			Vector2 newPosition1 = Input.GetTouch (0).position;
			Vector2 newPosition2 = Input.GetTouch (1).position;
			// The first two-finger frame only records the positions. Fingers moving apart zoom in,
			// together zoom out.
			if (Input.GetTouch (1).phase != TouchPhase.Began) {
				float oldDistance = Vector2.Distance (oldPosition1, oldPosition2);
				float newDistance = Vector2.Distance (newPosition1, newPosition2);
				if (newDistance > oldDistance) {
					transform.localScale = transform.localScale * 1.1f;
				} else if (newDistance < oldDistance) {
					transform.localScale = transform.localScale * 0.9f;
				}
			}
			oldPosition1 = newPosition1;
			oldPosition2 = newPosition2;
		}
	}
}
