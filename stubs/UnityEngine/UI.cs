// Stand-in for Unity's UnityEngine.UI (Graphic, MaskableGraphic, Image, Text, RawImage, Selectable, Button) and UnityEngine.Events (UnityEvent, UnityAction): nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        float alphaValue = 1;
        [EngineState] int fadeCount;

        // The alpha that CrossFadeAlpha sets (Unity keeps it on the CanvasRenderer), apart from color.a.
        public float alpha
        {
            get { return alphaValue; }
        }

        // Moves alpha to the target over duration seconds, as Unity's tween coroutine does;
        // at once when duration is 0 or the object is inactive. A new call replaces a running fade.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeCount++;
            if (alpha == alphaValue)
                return;
            if (duration <= 0 || !gameObject.activeInHierarchy)
            {
                alphaValue = alpha;
                return;
            }
            StartCoroutine(Fade(fadeCount, alphaValue, alpha, duration, ignoreTimeScale));
        }

        IEnumerator Fade(int fade, float from, float to, float duration, bool ignoreTimeScale)
        {
            float elapsed = 0;
            while (elapsed < duration)
            {
                if (fade != fadeCount)
                    yield break;
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                alphaValue = Mathf.Lerp(from, to, elapsed / duration);
                yield return null;
            }
            if (fade == fadeCount)
                alphaValue = to;
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }
}
