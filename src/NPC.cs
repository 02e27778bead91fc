/*
 * Gives each NPC a random size and reddish base color, then recolors it every frame from
 * WaveChecks, which MovePlayer sets: 0 keeps the base color, 1 shows yellow, 2 shows green.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{

    public Color OriginalColor;
    public int WaveChecks = 0;
    // Start is called before the first frame update
    void Start()
    {
        transform.localScale = Random.Range(1.0f, 3.0f) *  Vector3.one;
        OriginalColor = new Color(1, Random.Range(0.25f,0.75f), Random.Range(0.25f, 0.75f));
        gameObject.GetComponent<Renderer>().material.color = OriginalColor;
    }

    // Update is called once per frame
    void Update()
    {
        if (WaveChecks == 1)
            gameObject.GetComponent<Renderer>().material.color = Color.yellow;

        else if (WaveChecks == 2)
            gameObject.GetComponent<Renderer>().material.color = Color.green;

        else
            gameObject.GetComponent<Renderer>().material.color = OriginalColor;
    }

    private void OnCollisionEnter(Collision Col)
    {
        // A greeted NPC gets another upward push on every collision, so it keeps bouncing.
        if(WaveChecks == 2)
            gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 400.0f);
    }
}
