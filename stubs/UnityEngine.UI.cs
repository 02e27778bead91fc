// Part of the Unity engine stand-in (see UnityEngine.cs).
namespace UnityEngine.UI;

public class Text : MonoBehaviour
{
    public string text = "";
    public readonly Transform rectTransform = new();
}
