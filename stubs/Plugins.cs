// Stand-ins for the plug-ins that the scripts use, which can't be had here: JSONObject (a JSON
// reader, here over System.Text.Json), iTween (tweens), YoutubeVideo (resolves YouTube streams)
// and MediaPlayerCtrl (Easy Movie Texture's player, a renderer). Only the members that are called.
using System;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;

public class JSONObject
{
    readonly JsonElement element;

    public JSONObject(string text)
    {
        try { element = JsonDocument.Parse(text).RootElement; }
        catch (Exception) { }
    }

    JSONObject(JsonElement element) { this.element = element; }

    public bool IsNull { get { return element.ValueKind == JsonValueKind.Undefined || element.ValueKind == JsonValueKind.Null; } }
    public int Count { get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0; } }
    public JSONObject this[int index] { get { return new JSONObject(element[index]); } }
    public float n { get { return element.ValueKind == JsonValueKind.Number ? element.GetSingle() : 0; } }
    public bool b { get { return element.ValueKind == JsonValueKind.True; } }
    public string str { get { return element.ValueKind == JsonValueKind.String ? element.GetString() : null; } }

    public JSONObject GetField(string name)
    {
        return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out var field) ? new JSONObject(field) : null;
    }

    public bool HasField(string name) { return GetField(name) != null; }
}

/// <summary>Brings an object's scale back from a given one, frame by frame.</summary>
public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float start, duration;

    public static void ScaleFrom(GameObject target, Vector3 amount, float time)
    {
        var tween = target.AddComponent<iTween>();
        tween.to = target.transform.localScale;
        tween.from = target.transform.localScale = amount;
        tween.start = Time.time;
        tween.duration = time;
    }

    void Update()
    {
        float t = Math.Min(1, (Time.time - start) / duration);
        transform.localScale = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
        if (t >= 1) Destroy(this);
    }
}

namespace YoutubeUnity
{
    public class YoutubeVideo
    {
        public static YoutubeVideo Instance = new YoutubeVideo();

        /// <summary>The video's address at that quality; "" when the id can't be read or the site doesn't answer.</summary>
        public string RequestVideo(string idOrUrl, int quality)
        {
            var id = Regex.Match(idOrUrl ?? "", @"(?:^|[?&]v=|youtu\.be/)([\w-]{11})(?![\w-])");
            if (!id.Success || new WWW("http://www.youtube.com/").text == "") return "";
            return "https://www.youtube.com/videoplayback?v=" + id.Groups[1].Value + "&quality=" + quality + "p";
        }
    }
}

public class MediaPlayerCtrl : MonoBehaviour
{
    public string url;

    public void Load(string url)
    {
        this.url = url;
        Debug.Log("MediaPlayerCtrl.Load: " + url);
    }
}
