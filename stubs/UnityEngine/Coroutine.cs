// Stand-in for Unity's coroutines and WWW (Unity engine, not available here). A coroutine steps
// once a frame; it waits on WaitForSeconds (scaled time), on another coroutine, or on nested
// enumerators. WWW reads files, or <WWW_ROOT>/host/path for http urls when WWW_ROOT is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private float waitUntil;
        private Coroutine waitFor;
        private int steppedFrame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready()
        {
            return steppedFrame != EngineLoop.frameCount && Time.time >= waitUntil && (waitFor == null || waitFor.done);
        }

        internal void Step()
        {
            steppedFrame = EngineLoop.frameCount;
            waitFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    more = false;
                    stack.Clear();
                }
                if (!more)
                {
                    if (stack.Count > 0)
                    {
                        stack.Pop();
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait)
                {
                    waitUntil = Time.time + wait.seconds;
                }
                waitFor = current as Coroutine;
                return;
            }
            done = true;
        }
    }

    public class WWW : IDisposable
    {
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string error { get; private set; }
        public byte[] bytes { get; private set; }

        /// <summary>
        /// Unity's WWW downloads in the background, and a yield on it waits until the download is
        /// done. This one reads the whole file or response before the constructor returns. Yielding
        /// it only waits one frame, since the coroutine treats it like any other plain value.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                string path = LocalPath(url);
                bytes = path != null ? File.ReadAllBytes(path) : http.GetByteArrayAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e is FileNotFoundException || e is DirectoryNotFoundException ? "404 Not Found" : e.Message;
            }
        }

        /// <summary>The file that stands for the url, or null when it is to be fetched over HTTP.</summary>
        private static string LocalPath(string url)
        {
            if (url.StartsWith("file://"))
            {
                return url.Substring(7);
            }
            int scheme = url.IndexOf("://", StringComparison.Ordinal);
            if (scheme < 0)
            {
                return url;
            }
            string root = Environment.GetEnvironmentVariable("WWW_ROOT");
            if (string.IsNullOrEmpty(root))
            {
                return null;
            }
            string rest = url.Substring(scheme + 3);
            int query = rest.IndexOf('?');
            return Path.Combine(root, query < 0 ? rest : rest.Substring(0, query));
        }

        public string text
        {
            get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public void Dispose()
        {
            bytes = null;
        }
    }
}
