/*
 * While isOn, spins the object about z at speed degrees per second of unscaled time, so it keeps
 * turning when the game is paused.
 */
using UnityEngine;

public class RotateAnimation : ElectricBase
{
    [SerializeField]
    public float speed;

    Vector3 stratRotation ;
    void Start()
    {
        stratRotation = transform.rotation.eulerAngles;
    }
    void Update()
    {
        if (isOn == false)
        {
            return;
        }
        transform.Rotate(transform.forward * Time.unscaledDeltaTime * speed);
        // x and y are reset to their start values, so only z changes.
        transform.rotation = Quaternion.Euler(new Vector3(stratRotation.x,stratRotation.y,transform.rotation.eulerAngles.z));
    }
}
