/*
 * Shakes the object it sits on, a camera here, around a stored rest pose. Shake records the
 * current position and rotation and sets the starting intensity. Each Update, while intensity is
 * positive, puts the object at a random offset within that radius, jitters the rotation, and then
 * lowers the intensity by the decay.
 */
using UnityEngine;

/*  This class is used on the Camera to create a camera shake*/
public class ScreenShakeCamera : MonoBehaviour {
    
    Vector3 originPosition;
    Quaternion originRotation;
    float shake_decay;
    float shake_intensity;

    void Update()
    {
        if (shake_intensity > 0)
        {   
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            //makes it a bit spinny
            transform.rotation = new Quaternion(
            originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            // With a start of 0.1 and a decay of 0.01, the shake lasts about ten frames before
            // intensity reaches zero and Update stops moving the object.
            shake_intensity -= shake_decay;
        }
    }
    void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = .1f;
        shake_decay = 0.01f;               
    }
 }
