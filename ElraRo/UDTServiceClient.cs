/*
 * Sends each sharing action as a JSON POST through UDTAsyncWebRequest and passes the parsed reply
 * to a UDTServiceClientDelegate. One shared instance remembers the user id from pushSignTalk for
 * pushAwayTalk, along with the stop event of the poll thread that startSharing runs. Every push
 * passes isAsync false, so it blocks its caller until the reply or failure has been handled.
 * startSharing moves that blocking onto a background thread, which repeats the messages request
 * until stopSharing sets the event.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElraRo
{
    /// <summary>
    /// Client of the talk sharing service. Each push/pull is one POST of its arguments to
    /// ServiceURL + the action name.
    /// </summary>
    public class UDTServiceClient
    {
        public delegate void UDTServiceClientDelegate(bool result, Dictionary<string, object> parameters, int statusCode, Dictionary<string, object> requests);
        public delegate void SharingDelegate(List<Dictionary<string, object>> messages, List<Dictionary<string, object>> options);

        // Base URL of the sharing service; callers point it at the service.
        public static string ServiceURL = "";

        /// <summary>
        /// Milliseconds the poll thread waits after one request finishes before it sends the next.
        /// </summary>
        private const int SharingInterval = 500;

        /// <summary>
        /// Made on the first getSharedInstance call and then reused; nothing replaces it.
        /// </summary>
        private static UDTServiceClient _sharedInstance;

        /// <summary>
        /// Written only by pushSignTalk, so pushAwayTalk sends a JSON null userId if no sign came
        /// first.
        /// </summary>
        private string signedUserId;
        /// <summary>
        /// Stop event of the current poll thread, or null when no poll is running.
        /// </summary>
        private ManualResetEvent sharingStop;

        public static UDTServiceClient getSharedInstance()
        {
            if (_sharedInstance == null)
            {
                _sharedInstance = new UDTServiceClient();
            }
            return _sharedInstance;
        }

        // result is true when the service answered 200 with a JSON object.
        private void push(string action, Dictionary<string, object> requests, UDTServiceClientDelegate d)
        {
            UDTAsyncWebRequest.RunRequest(false, ServiceURL + action, "POST", requests, (data, statusCode) =>
            {
                Dictionary<string, object> parameters = null;
                try
                {
                    // A failed request gives an empty body, and a reply that is not a JSON object
                    // throws here, so both leave parameters null.
                    parameters = JsonConvert.DeserializeObject<Dictionary<string, object>>(Encoding.UTF8.GetString(data));
                }
                catch (Exception)
                {
                }
                // result is false for any non-200 status, including the 0 that means no answer
                // came.
                d(statusCode == 200 && parameters != null, parameters, statusCode, requests);
            });
        }

        public void pushInitialize(string appId, string name, UDTServiceClientDelegate d)
        {
            push("initialize", new Dictionary<string, object> { { "appId", appId }, { "name", name } }, d);
        }

        public void pushSignTalk(string userId, string talkId, string entryKey, UDTServiceClientDelegate d)
        {
            signedUserId = userId;
            push("signTalk", new Dictionary<string, object> { { "userId", userId }, { "talkId", talkId }, { "entryKey", entryKey } }, d);
        }

        // Takes the user who signed the talk out of it.
        public void pushAwayTalk(string talkId, string entryKey, UDTServiceClientDelegate d)
        {
            push("awayTalk", new Dictionary<string, object> { { "userId", signedUserId }, { "talkId", talkId }, { "entryKey", entryKey } }, d);
        }

        public void pushLockMessage(string userId, string talkId, string utteranceIdentifier, string token, UDTServiceClientDelegate d)
        {
            push("lockMessage", new Dictionary<string, object> { { "userId", userId }, { "talkId", talkId }, { "utteranceIdentifier", utteranceIdentifier }, { "token", token } }, d);
        }

        public void pushUnlockMessage(string userId, string talkId, string utteranceIdentifier, string token, UDTServiceClientDelegate d)
        {
            push("unlockMessage", new Dictionary<string, object> { { "userId", userId }, { "talkId", talkId }, { "utteranceIdentifier", utteranceIdentifier }, { "token", token } }, d);
        }

        public void pullChecksingTalk(List<string> talkIds, UDTServiceClientDelegate d)
        {
            push("checkTalk", new Dictionary<string, object> { { "talkIds", talkIds } }, d);
        }

        /// <summary>
        /// Asks for the talk's new messages and options in the background until stopSharing, and
        /// calls back each time, with nulls when the service did not answer.
        /// </summary>
        public void startSharing(string userId, string talkId, string entryKey, SharingDelegate d)
        {
            // Signals any earlier poll thread to end; the stop check below then drops any reply it
            // is still waiting for.
            stopSharing();
            // The thread holds this local event, so it still sees the signal after stopSharing has
            // cleared the field.
            var stop = new ManualResetEvent(false);
            sharingStop = stop;
            var requests = new Dictionary<string, object> { { "userId", userId }, { "talkId", talkId }, { "entryKey", entryKey } };
            var thread = new Thread(() =>
            {
                do
                {
                    // The next request starts only after this one has been handled and up to 500
                    // ms have passed, so rounds never overlap.
                    push("messages", requests, (result, parameters, statusCode, _) =>
                    {
                        if (stop.WaitOne(0))
                        {
                            return;
                        }
                        try
                        {
                            // A 200 reply without "messages" gives d(null, null); one with
                            // messages but no "options" throws KeyNotFoundException, which is only
                            // logged.
                            if (result && parameters.ContainsKey("messages"))
                            {
                                d(((JArray)parameters["messages"]).ToObject<List<Dictionary<string, object>>>(),
                                  ((JArray)parameters["options"]).ToObject<List<Dictionary<string, object>>>());
                            }
                            else
                            {
                                d(null, null);
                            }
                        }
                        catch (Exception e)
                        {
                            // Exceptions thrown by d are caught here as well, so they never end
                            // the poll loop.
                            Kotonoha.Debug.Error("[sharing] " + e.Message);
                        }
                    });
                } while (!stop.WaitOne(SharingInterval));
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void stopSharing()
        {
            // Ends the loop after its current round; a request already in progress is not
            // cancelled.
            sharingStop?.Set();
            sharingStop = null;
        }
    }
}
