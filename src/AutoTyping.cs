using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Whenever MyString changes, types it into the Text on this object one letter at a time.
/// </summary>
public class AutoTyping : MonoBehaviour
{
    public string MyString;
    public float letterPause = 0.05f;
    string typing;
    float typedTime;

    void Update()
    {
        if (MyString != typing)
        {
            typing = MyString;
            typedTime = 0;
        }
        if (typing != null)
        {
            typedTime += Time.deltaTime;
            GetComponent<Text>().text = typing.Substring(0, System.Math.Min(typing.Length, (int)(typedTime / letterPause)));
        }
    }
}
