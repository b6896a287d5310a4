using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace ElraRo
{
    public class UDTAsyncWebRequest
    {
        public delegate void UDTAsyncWebRequestDelegate(byte[] data, int statusCode);

        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// Sends data as a UTF-8 JSON body and calls back once with the answer's body and HTTP
        /// status, or with an empty body and status 0 when no answer comes. When isAsync is true
        /// the call returns at once and calls back from a worker thread.
        /// </summary>
        public static void RunRequest(bool isAsync, string url, string method, Dictionary<string, object> data, UDTAsyncWebRequestDelegate callback)
        {
            if (isAsync)
            {
                ThreadPool.QueueUserWorkItem(_ => RunRequest(false, url, method, data, callback));
                return;
            }

            byte[] body = new byte[0];
            int statusCode = 0;
            try
            {
                var request = new HttpRequestMessage(new HttpMethod(method), url)
                {
                    Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json")
                };
                using (HttpResponseMessage response = client.SendAsync(request).Result)
                {
                    body = response.Content.ReadAsByteArrayAsync().Result;
                    statusCode = (int)response.StatusCode;
                }
            }
            catch (Exception)
            {
            }
            callback(body, statusCode);
        }
    }
}
