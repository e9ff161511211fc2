// Stand-in of the Unity engine's WWWForm and WWW: a form sent url-encoded, and the old request class
// done with real HTTP through UnityWebRequest.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Escape(f.Key) + "=" + Escape(f.Value)))); } }
        internal static string Escape(string s) { return Uri.EscapeDataString(s ?? ""); }
    }

    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;
        public WWW(string url) { request = UnityWebRequest.Get(url); request.SendWebRequest(); }
        public WWW(string url, WWWForm form) { request = UnityWebRequest.Post(url, form); request.SendWebRequest(); }
        public override bool keepWaiting { get { return false; } }
        /// <summary>
        /// Here isDone is fixed at true and keepWaiting above at false, so a yield never waits; in
        /// Unity's WWW both follow the request, and isDone stays false until it finishes.
        /// </summary>
        public bool isDone { get { return true; } }
        public string text { get { return request.downloadHandler.text; } }
        public byte[] bytes { get { return request.downloadHandler.data; } }
        public string error { get { return request.error; } }
        public string url { get { return request.url; } }
        public static string EscapeURL(string s) { return WWWForm.Escape(s); }
        public void Dispose() { }
    }
}
