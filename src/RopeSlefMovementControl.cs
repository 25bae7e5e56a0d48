/*
 * Sways a rope by making its first child segment kinematic and driving it with horizontal velocity
 * 2·sin(time), for example 2 units/s rightward at about 1.57 s and zero at 3.14 s.
 */
using UnityEngine;

public class RopeSlefMovementControl : MonoBehaviour {
	public Rope rope;
	Transform firstSegment;

    float elapsedTime ;
	void Start() {
        if (!this.rope) {
            this.rope = this.GetComponent<Rope>();

            if (!this.rope) {
                return;
            }
        }

        this.firstSegment = this.rope.transform.GetChild(0);

        this.firstSegment.GetComponent<Rigidbody2D>().isKinematic = true;
	}

	void Update() {
        elapsedTime += Time.deltaTime;
        if (this.rope) {
			this.firstSegment.GetComponent<Rigidbody2D>().velocity = new Vector2(2*Mathf.Sin(elapsedTime),0);
		}
	}
}
