/*
 * Spins the prompt text about its vertical axis at 100 degrees per second until any key loads
 * scene Q.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartGame : MonoBehaviour
{
    public Text PressAnyButton;
    // Update is called once per frame
    void Update()
    {
        PressAnyButton.rectTransform.Rotate(Vector3.up * 100.0f * Time.deltaTime);
        if (Input.anyKeyDown)
        {
            SceneManager.LoadScene("Q");
        }
    }
}
