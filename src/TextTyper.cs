/*
 * Reveals message in the attached Text one character at a time, restarting from empty each time
 * the object is enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TextTyper : MonoBehaviour
{
    public float letterPause;
    public string message;

    Text text;

    void OnEnable()
    {
        text = GetComponent<Text>();
        text.text = string.Empty;
        // Stops any earlier typing run so two runs never append to the same text.
        StopAllCoroutines();
        StartCoroutine(TypeText());
    }

    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {
            text.text += letter;
            yield return 0;
            // Each letter waits one frame plus letterPause seconds, so a pause of 0 still types
            // one letter per frame.
            yield return new WaitForSeconds(letterPause);
        }
    }
}
