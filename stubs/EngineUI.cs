// Stand-in for the Unity engine's UI, event, scene and analytics parts (see Engine.cs): only the
// members that the scripts call; a scene load and an analytics event are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (var call in listeners.ToList()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();

        internal override Component Copy(GameObject owner)
        {
            var copy = (Button)base.Copy(owner);
            copy.onClick = new UnityEvent();
            return copy;
        }
    }

    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float alpha = 1;
        /// <summary>
        /// The fade is immediate in this stub: alpha is set at once and duration and
        /// ignoreTimeScale are ignored, unlike Unity, which fades the graphic's alpha over the
        /// duration.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { this.alpha = alpha; }
    }

    public class ScrollRect : Behaviour { public RectTransform content; }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is replaced at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("LoadScene: " + sceneName);
            Host.pendingScene = sceneName;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("Analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
