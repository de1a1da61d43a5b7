using UnityEngine;
using System;

/// <summary>
/// Moves forward every frame and, when the forward ray hits something within avoidRange, may turn.
/// The random value is an int from 0 to 99, so with turningRate 10 it turns right on 91 to 99 and
/// left on 0 to 9. The turn shrinks with distance: turnAngle 10 at 2 units gives 5 degrees, and at
/// 0.5 units gives 20. Above 50, both turns can happen in one frame.
/// </summary>
public class Cicken : MonoBehaviour
{
    //Speed of this beast
    public float speed = 1f;
    //How much to turn when we have to change direction
    public float turnAngle = 10;
    //Percentage chance of us making a turn
    public float turningRate = 10;
    //Range to raycast to see if we're about to crash into anything
    public float avoidRange = 3;
    //The size that we should raycast from. Just above the ground, forward
    public float size = 1;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update()
    {
        //Keep moving forward
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
     
        //Store a local variable for the raycast hit
        RaycastHit hit;
     
        //Start the position just above the ground, and at the front of the monster, and raycast forward
        var raycastStart = Vector3.forward * this.size + Vector3.up;
     
        //Create a raycast that goes from our position (raycastStart), forward from our rotation, out of the 'hit' variable and extending our avoidRange 
        if(Physics.Raycast(transform.position + raycastStart, transform.TransformDirection(Vector3.forward), out hit, avoidRange))
        {
            //Draw for debugging, doesn't always work. Use the scene one
            Debug.DrawRay(transform.position + raycastStart, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
         
            //Generate a random number to handle percentage rates of turning
            float random = UnityEngine.Random.Range(0, 100);
                 
                 
            //If we are greater than 100 - turning rate, turn right
            if(random > 100 - turningRate)
            {
                //We are turning right
                //We turn right by a multiple of how much of a turn we want to take, and how close the wall is to us. 
                this.transform.Rotate(Vector3.up * turnAngle / hit.distance);
            }
                 
            //If we are less than the turning rate, turn left
            if(random < turningRate)
            {
                //We turn left by a multiple of how much of a turn we want to take, and how close the wall is to us. 
                this.transform.Rotate(Vector3.down * turnAngle / hit.distance);
            }
                 
        }
   }
    /// <summary>
    /// Runs every physics step while touching another collider, so this logs repeatedly during
    /// contact.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        Debug.Log("Test");
    }

}
