using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a line into a Text one letter every speed seconds; a new line stops one still being typed.
/// </summary>
public class AnimateText : MonoBehaviour {
    public float speed = 0.02f;

    /// <summary>
    /// append true types after what the Text already shows; false replaces it.
    /// </summary>
    public void DoTypeLetters(string line, Text text, bool append) {
        StopAllCoroutines();
        StartCoroutine(TypeLetters(line, text, append));
    }

    IEnumerator TypeLetters(string line, Text text, bool append) {
        if (!append) {
            text.text = string.Empty;
        }
        for (int i = 0; i < line.Length; i++) {
            text.text += line[i];
            yield return new WaitForSeconds(speed);
        }
    }
}
