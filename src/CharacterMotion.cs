/*
 * Each frame, reads the horizontal input axis to face the character left or right, and feeds its
 * size to the Animator's Forward parameter.
 */
using System;
using UnityEngine;
using Random = System.Random;

public class CharacterMotion : MonoBehaviour
{
    private Animator animator = null;

    void Start()
    {
        animator = GetComponent<Animator>();  
    }

    void Update()
    {
        var x = Input.GetAxis("Horizontal");
        var tempAngles = this.transform.localEulerAngles;
        // Zero input leaves the previous facing unchanged.
        if (x < 0)
        {
          
            tempAngles.y = 180;
            
        }else if (x > 0)
        {
            tempAngles.y = 0;
        }

        this.transform.localRotation = Quaternion.Euler(tempAngles);
        animator.SetFloat("Forward",Mathf.Abs(x));

    }

   

}
