/*
 * Gives every wall in ShopWalls the same random color once at start, each RGB channel drawn
 * between 0 and 1.
 */
using UnityEngine;

public class ChangeShopColor : MonoBehaviour
{

    public GameObject[] ShopWalls;
    // Start is called before the first frame update
    void Start()
    {
        Color SomeColor = new Color(Random.Range(0.0f,1.0f),Random.Range(0.0f, 1.0f),Random.Range(0.0f, 1.0f));
        for(int i = 0; i < ShopWalls.Length; i++)
        {
            ShopWalls[i].GetComponent<Renderer>().material.color = SomeColor;
        }
    }
}
