/*
 * Runs one timed round: Start spawns 100 NPC copies at random free spots, and Update counts down
 * while showing waves and time, then switches to the end screen. The wave count is read from the
 * MovePlayer on the Player-tagged object. After time runs out, Return reloads scene Q and Escape
 * quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject OriginalNPC;
    public Text txtTimer;
    public Text txtWaves;
    public Text txtFinal;
    public Text txtInstructions;

    public GameObject PlayerOBJ;
    public float TimeToEnd;
    // Start is called before the first frame update
    void Start()
    {
        // Overrides any inspector value, so a round always lasts 180 seconds of level time.
        TimeToEnd = 180;
        PlayerOBJ = GameObject.FindGameObjectWithTag("Player");
        for(int i = 0; i < 100; i++)
        {
            bool FoundAPlace = false;
            Vector3 SomePlace = new Vector3();

            while (FoundAPlace == false)
            {
                SomePlace = new Vector3(Random.Range(-75.0f, 75.0f), 4.0f, Random.Range(-75.0f, 75.0f));

                // Vector3.one * 3 is half extents, so the spot needs an empty 6-unit box;
                // otherwise another random spot is tried.
                Collider[] hitColliders = Physics.OverlapBox(SomePlace, Vector3.one * 3.0f);

                if (hitColliders.Length == 0)
                {
                    FoundAPlace = true;
                }
            }
            GameObject NPCInstance= Instantiate(OriginalNPC, SomePlace, OriginalNPC.transform.rotation);
            // MovePlayer recognizes NPCs by this exact name.
            NPCInstance.name = "NPC";
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeSinceLevelLoad > TimeToEnd)
        {
            if (txtWaves.enabled)
                txtWaves.enabled = false;

            if (txtTimer.enabled)
                txtTimer.enabled = false;

            if (txtInstructions.enabled == false)
                txtInstructions.enabled = true;

            if (txtFinal.text == "")
                txtFinal.text = "YOU SAID HI TO:\n" + PlayerOBJ.GetComponent<MovePlayer>().Waved.ToString();

            if (Input.GetKeyDown(KeyCode.Return))
                UnityEngine.SceneManagement.SceneManager.LoadScene("Q");

            if (Input.GetKeyDown(KeyCode.Escape))
                Application.Quit();
            
            if(PlayerOBJ.GetComponent<MovePlayer>() != null)
                Destroy(PlayerOBJ.GetComponent<MovePlayer>());

        }
        else
        {
            txtWaves.text = "Waves: " + PlayerOBJ.GetComponent<MovePlayer>().Waved.ToString();
            float TimeLeft = TimeToEnd - Time.timeSinceLevelLoad;
            // Adding 1 makes 179.6 seconds left show as 180, that is 3:00; seconds under 10 get a
            // leading zero.
            int SecondsLeft = (int)TimeLeft + 1;
            txtTimer.text = (SecondsLeft / 60).ToString() + ":";

            if (SecondsLeft % 60 < 10)
                txtTimer.text += "0" + (SecondsLeft % 60).ToString();
            else
                txtTimer.text += (SecondsLeft % 60).ToString();
        }
        
        
    }
}
