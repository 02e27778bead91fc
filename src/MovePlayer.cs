/*
 * Drives the player: vertical input moves forward, horizontal input turns, and the Wave axis tilts
 * Arm. A forward ray finds the NPC being faced. A wave counts when the arm is swung past one
 * threshold and then the other while facing that NPC, which raises its WaveChecks from 0 to 1 to 2
 * and adds to Waved.
 */
using UnityEngine;


public class MovePlayer : MonoBehaviour
{

    private Quaternion OriginalRotation;
    private Quaternion NewRot;
    public GameObject NPCinRange;
    public GameObject Arm;
    public AudioClip[] Greetings;
    public int Waved = 0;
    // Start is called before the first frame update
    void Start()
    {
        OriginalRotation = Arm.transform.localRotation;
        NewRot = Arm.transform.localRotation;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * Input.GetAxis("Vertical") * 0.125f);
        transform.Rotate(Vector3.up * Input.GetAxis("Horizontal") * 2.5f);

        // Starts from the rest pose each frame, so the tilt never builds up; a full Wave input
        // shifts the z component by 0.2.
        NewRot = OriginalRotation;

        float Wave = Input.GetAxis("Wave");

        NewRot.z -= Wave * 0.2f;

        // Slerp eases the arm toward the target instead of snapping to it.
        Arm.transform.localRotation = Quaternion.Slerp(Arm.transform.localRotation, NewRot, Time.deltaTime * 10.0f);

        //Raycast Stuff//
        RaycastHit hit;
        Ray ray = new Ray(transform.position, transform.forward);

        if(Physics.Raycast(ray, out hit))
        {
            // Only the nearest hit counts, and only for objects named NPC within 7.5 units.
            if(hit.collider.gameObject.name == "NPC" && Vector3.Distance(transform.position, hit.collider.gameObject.transform.position) < 7.5f)
            {
                if(Arm.transform.localRotation.z < -0.15f)
                {
                    if(!gameObject.GetComponent<AudioSource>().isPlaying)
                    {
                        // Random.Range(0, 99) returns 0 to 98, so dividing by 25 gives an index
                        // from 0 to 3; Greetings needs at least four clips.
                        gameObject.GetComponent<AudioSource>().clip = Greetings[Random.Range(0, 99) / 25];
                        gameObject.GetComponent<AudioSource>().Play();
                    }
                    
                    if(hit.collider.gameObject.GetComponent<NPC>().WaveChecks == 0)
                        hit.collider.gameObject.GetComponent<NPC>().WaveChecks = 1;
                }

                else if(Arm.transform.localRotation.z > 0.15f)
                {
                    if(hit.collider.gameObject.GetComponent<NPC>().WaveChecks == 1)
                    {
                        hit.collider.gameObject.GetComponent<NPC>().WaveChecks = 2;
                        Waved++;
                        hit.collider.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 400.0f);
                    }
                        
                }
            }

            
        }
    }
}
