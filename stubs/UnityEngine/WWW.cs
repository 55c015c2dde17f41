// Stand-in for the Unity engine (UnityEngine.WWW): file paths and http(s) on 127.0.0.1/localhost only;
// any other address comes back with an error.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// The constructor starts the fetch and keeps its task. error, bytes and text read that task
    /// without waiting: before it completes, error is null and bytes is empty. The base-exception
    /// message of a faulted task is cached as the error.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task<byte[]> task;
        private string m_Error;

        public WWW(string url)
        {
            task = Fetch(url);
        }

        private static Task<byte[]> Fetch(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                return ReadFile(url);
            if (uri.IsFile)
                return ReadFile(uri.LocalPath);
            if ((uri.Scheme == "http" || uri.Scheme == "https") && (uri.Host == "127.0.0.1" || uri.Host == "localhost" || uri.Host == "[::1]"))
                return client.GetByteArrayAsync(uri);
            return Task.FromException<byte[]>(new InvalidOperationException("Cannot resolve destination host: " + uri.Host));
        }

        private static Task<byte[]> ReadFile(string path)
        {
            try { return Task.FromResult(File.ReadAllBytes(path)); }
            catch (Exception e) { return Task.FromException<byte[]>(e); }
        }

        /// <summary>A coroutine waiting on this resumes on the next frame: the loop waits here for the reply (10 s at most).</summary>
        public override bool keepWaiting
        {
            get
            {
                try { task.Wait(TimeSpan.FromSeconds(10)); } catch (AggregateException) { }
                return !task.IsCompleted;
            }
        }

        public string error
        {
            get
            {
                if (!task.IsCompleted)
                    return null;
                if (m_Error == null && task.IsFaulted)
                    m_Error = task.Exception.GetBaseException().Message;
                return m_Error;
            }
        }

        public byte[] bytes
        {
            get { return task.IsCompletedSuccessfully ? task.Result : new byte[0]; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }
    }
}
