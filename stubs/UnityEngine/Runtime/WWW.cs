// Stand-in for UnityEngine's WWW and WWWForm: a real HTTP form POST (application/x-www-form-urlencoded)
// run in the background with HttpClient, which honours the standard proxy settings (HTTP_PROXY).
// A coroutine that yields the WWW resumes once it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public WWWForm()
        {
        }

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }
    }

    public class WWW
    {
        private static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private static readonly List<Task> s_pending = new List<Task>();

        private volatile bool _done;
        private string _text = string.Empty;
        private string _error;

        public WWW(string url, WWWForm form)
        {
            List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>(form.fields);
            Task task = Task.Run(() => PostAsync(url, fields));
            lock (s_pending)
            {
                s_pending.RemoveAll(t => t.IsCompleted);
                s_pending.Add(task);
            }
        }

        private async Task PostAsync(string url, List<KeyValuePair<string, string>> fields)
        {
            try
            {
                using (FormUrlEncodedContent content = new FormUrlEncodedContent(fields))
                using (HttpResponseMessage response = await s_client.PostAsync(url, content).ConfigureAwait(false))
                {
                    _text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                Exception inner = e;
                while (inner.InnerException != null)
                {
                    inner = inner.InnerException;
                }
                _error = string.IsNullOrEmpty(inner.Message) ? e.Message : inner.Message;
                _text = string.Empty;
            }
            finally
            {
                _done = true;
            }
        }

        public bool isDone => _done;

        // Null until done and on success; otherwise the failure's message.
        public string error => _done ? _error : null;

        // The response body once done ("" before, or on a transport failure).
        public string text => _done ? _text : string.Empty;

        // Stand-in extra for the host: waits (real time) until every request sent so far has
        // finished; false if some are still running after the timeout.
        public static bool WaitForPending(int timeoutMilliseconds)
        {
            Task[] tasks;
            lock (s_pending)
            {
                tasks = s_pending.ToArray();
            }
            return Task.WaitAll(tasks, timeoutMilliseconds);
        }
    }
}
