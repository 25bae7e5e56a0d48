using UnityEngine;

public class DragRopeWithMouse : MonoBehaviour
{
    public Rope rope;
    private Transform firstSegment;

    // Start is called before the first frame update
    void Start()
    {
        if (!rope)
        {
            rope = GetComponent<Rope>();
        }
        if (rope)
        {
            // The rope's first child is taken as the dragged segment and made kinematic so physics
            // stops moving it and only the mouse does.
            firstSegment = rope.transform.GetChild(0);
            firstSegment.GetComponent<Rigidbody2D>().isKinematic = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (rope)
        {
            // The 3D world point is cast to Vector2, dropping z, since the segment moves in a 2D
            // physics plane.
            Vector2 mouseScreenPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // MovePosition is used so the kinematic body still pushes the connected segments
            // instead of teleporting.
            firstSegment.GetComponent<Rigidbody2D>().MovePosition(mouseScreenPos);


        }
    }
}
