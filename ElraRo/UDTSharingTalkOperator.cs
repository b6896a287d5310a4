/*
 * Joins a shared talk through UDTServiceClient and relays its messages to the app. Callers decode
 * a talk invitation from a URL with getSharingTalkInfoFromURL and pass the resulting dictionary,
 * which holds talkId and entryKey, to joinTalk. They then call startSharing, which signs in to the
 * talk and forwards each incoming command through the send and receive delegates; stopSharing
 * leaves the talk. The user identity is a JSON string cached in
 * VelsaRia.ElraRo_NetworkLib.SharingUserInfo after the first pushInitialize, kept in memory in
 * _sharingUserInfoDictionary, while _sharingTalkInfoDictionary holds the current talk and is null
 * when nothing is shared. Service replies arrive through callbacks, and the lock, unlock and check
 * methods hand their results to delegates on separate tasks.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ElraRo
{
    public class UDTSharingTalkOperator
    {
        /// <summary>
        /// Created on the first getSharedInstance call and returned on every later one.
        /// </summary>
        private static UDTSharingTalkOperator _sharedInstance;

        /// <summary>
        /// The current talk, with at least talkId and entryKey; null means no talk is being shared,
        /// which isTalkSharing and startSharing check.
        /// </summary>
        private Dictionary<String, Object> _sharingTalkInfoDictionary = null;
        /// <summary>
        /// The pushInitialize reply, whose users object carries the user id. getUserIdAsync or
        /// joinTalk fill it, and getUserId, startSharing, LockUtterance and UnlockUtterance need
        /// it.
        /// </summary>
        private Dictionary<String, Object> _sharingUserInfoDictionary = null;
        /// <summary>
        /// Guards the check and use of _sharingTalkInfoDictionary in startSharing against
        /// stopSharing clearing it.
        /// </summary>
        private readonly Object _sharingLock = new Object();

        public delegate void GetUserIdDelegate(String userId);

        public static UDTSharingTalkOperator getSharedInstance()
        {
            if (_sharedInstance == null)
            {
                _sharedInstance = new UDTSharingTalkOperator();
            }
            return _sharedInstance;
        }

        /// <summary>
        /// Static, so it is shared by all instances. It counts null batches or unaccepted sign-in
        /// replies in a row, is reset by startSharing and by any non-null batch, and sharing stops
        /// once it exceeds 30000.
        /// </summary>
        public static int RetryCount = 0;

        public UDTSharingTalkOperator()
        {
        }

        private const String AesKey = "YOUR_AES_KEY";

        private static String Decrypt(String text)
        {
            byte[] key = new byte[32];
            byte[] iv = new byte[16];

            // The key is the UTF-8 bytes of AesKey in a 32-byte array with the rest left zero; an
            // encoded key longer than 32 bytes makes CopyTo throw.
            Encoding.UTF8.GetBytes(AesKey).CopyTo(key, 0);

            using var aes = new AesCryptoServiceProvider
            {
                BlockSize = 128,
                KeySize = 256,
                IV = iv,
                Key = key,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            };

            // The input must be Base64; bad Base64, a wrong key or bad padding all throw, and the
            // plaintext is read as UTF-8.
            var buf = Convert.FromBase64String(text);
            using (var decryptor = aes.CreateDecryptor())
            {
                byte[] res = decryptor.TransformFinalBlock(buf, 0, buf.Length);
                return Encoding.UTF8.GetString(res);
            }
        }

        public static Dictionary<String, object> getSharingTalkInfoFromURL(String url)
        {
            String token = "";
            if (url == null) url = "";
            url = url.Trim();
            try
            {
                Uri uri = new Uri(url);
                // Only the first parameter named token is used, and if none exists token stays
                // empty.
                String[] queryStrings = uri.Query.Trim('?').Split('&');
                foreach (String s in queryStrings)
                {
                    String[] split = s.Split('=');
                    if (split[0].Equals("token"))
                    {
                        token = split[1];
                        break;
                    }
                }
                // Percent-decoding happens after the split, so any '=' padding in the token must
                // arrive as %3D: "?id=7&token=QUJD%3D" yields "QUJD=", while a literal '=' would
                // end split[1].
                token = Uri.UnescapeDataString(token);

                String buf = Decrypt(token);

                // Any failure, from a relative URL to bad JSON, reaches the caller; nested JSON
                // values come back as Json.NET objects, not as plain dictionaries.
                Dictionary<String, object> dict = JsonConvert.DeserializeObject<Dictionary<String, object>>(buf);
                return dict;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void getUserIdAsync(UDTSharingTalkOperator.GetUserIdDelegate d)
        {
            var sharingUserInfo = VelsaRia.ElraRo_NetworkLib.SharingUserInfo;
            if (sharingUserInfo == "")
            {
                // Without a cached identity, the user is registered through pushInitialize, and a
                // status 1 reply is cached both in memory and as JSON in SharingUserInfo, so later
                // calls skip the request.
                UDTServiceClient.getSharedInstance().pushInitialize("0", VelsaRia.ElraRo_NetworkLib.Name, (result, parameters, statusCode, requests) =>
                {

                    if (result && Int32.Parse(parameters["status"].ToString()) == 1)
                    {
                        _sharingUserInfoDictionary = parameters;
                        VelsaRia.ElraRo_NetworkLib.SharingUserInfo = Newtonsoft.Json.JsonConvert.SerializeObject(_sharingUserInfoDictionary);
                        JObject users = _sharingUserInfoDictionary["users"] as JObject;
                        String userId = users["id"].ToString();
                        d(userId);
                    }
                    else
                    {
                        // A failed request or any other status reports a null user id.
                        d(null);
                    }
                });
            }
            else
            {
                // On this cached path d runs synchronously on the caller's thread; on the other
                // path it runs from the service callback.
                _sharingUserInfoDictionary = JsonConvert.DeserializeObject<Dictionary<String, object>>(sharingUserInfo);

                JObject users = _sharingUserInfoDictionary["users"] as JObject;
                String userId = users["id"].ToString();
                d(userId);
            }
        }

        public String getUserId()
        {
            // Throws NullReferenceException until getUserIdAsync or joinTalk has filled
            // _sharingUserInfoDictionary.
            JObject users = _sharingUserInfoDictionary["users"] as JObject;
            return users["id"].ToString();
        }

        public Dictionary<String, Object> getSharingTalkInfoDictionary()
        {
            return _sharingTalkInfoDictionary;
        }

        public delegate void JoinTalkDelegate(bool result);

        public void joinTalk(Dictionary<String, Object> sharingTalkInfoDictionary, JoinTalkDelegate completion)
        {
            // Joining only records the talk locally and reports success; signing in to the service
            // happens later, in startSharing.
            var task = new SignTalk((userId, talkId, entryKey) =>
            {
                _sharingTalkInfoDictionary = sharingTalkInfoDictionary;
                completion(true);
            });

            // Each cast throws if the key is missing or holds a value that is not a string, before
            // any request is made.
            String talkId = (String)sharingTalkInfoDictionary["talkId"];
            String entryKey = (String)sharingTalkInfoDictionary["entryKey"];

            var sharingUserInfo = VelsaRia.ElraRo_NetworkLib.SharingUserInfo;
            if (sharingUserInfo == "")
            {
                UDTServiceClient.getSharedInstance().pushInitialize("0", VelsaRia.ElraRo_NetworkLib.Name, (result, parameters, statusCode, requests) =>
                {

                    if (result && Int32.Parse(parameters["status"].ToString()) == 1)
                    {
                        _sharingUserInfoDictionary = parameters;
                        VelsaRia.ElraRo_NetworkLib.SharingUserInfo = Newtonsoft.Json.JsonConvert.SerializeObject(_sharingUserInfoDictionary);
                        JObject users = _sharingUserInfoDictionary["users"] as JObject;
                        String userId = users["id"].ToString();
                        task(userId, talkId, entryKey);
                    }
                    else
                    {
                        // A failed identity setup reports false and leaves the current talk
                        // unchanged.
                        completion(false);
                    }
                });
            }
            else
            {
                _sharingUserInfoDictionary = JsonConvert.DeserializeObject<Dictionary<String, object>>(sharingUserInfo);

                JObject users = _sharingUserInfoDictionary["users"] as JObject;
                String userId = users["id"].ToString();
                task(userId, talkId, entryKey);
            }
        }

        public delegate void SendCommandDelegate(Dictionary<String, Object> command);
        public delegate void ReceiveCommandDelegate(Dictionary<String, Object> command);
        public delegate void StopSharingDelegate();

        public void startSharing(SendCommandDelegate sendCommandDelegate, ReceiveCommandDelegate receiveCommandDelegate, StopSharingDelegate stopSharingDelegate)
        {
            if (_sharingTalkInfoDictionary == null)
            {
                return;
            }
            lock (_sharingLock)
            {
                // Checked again inside the lock because stopSharing may clear the talk between the
                // two checks.
                if (_sharingTalkInfoDictionary == null)
                {
                    return;
                }
                JObject users = _sharingUserInfoDictionary["users"] as JObject;
                String userId = users["id"].ToString();

                String talkId = (String)_sharingTalkInfoDictionary["talkId"];
                String entryKey = (String)_sharingTalkInfoDictionary["entryKey"];

                // Reset so that each sharing session gets the full retry allowance.
                UDTSharingTalkOperator.RetryCount = 0;
                UDTServiceClient.getSharedInstance().pushSignTalk(userId, talkId, entryKey, (result, parameters, statusCode, requests) =>
                {
                    // A failed reply, or a talk that stopSharing cleared while the request was
                    // pending, ends sharing through stopSharingDelegate.
                    if (result && _sharingTalkInfoDictionary != null)
                    {
                        Int32 status = Int32.Parse(parameters["status"].ToString());
                        // Status 1 or 13 goes on to receive messages, 4 stops sharing, and any
                        // other value only waits and counts a retry.
                        if (status == 1 || status == 13)
                        {
                            var meta = (parameters["meta"] as String);
                            if (!String.IsNullOrEmpty(meta))
                            {
                                // meta is a JSON string, and its parsed form is stored under b2b
                                // in the current talk dictionary.
                                _sharingTalkInfoDictionary["b2b"] = JsonConvert.DeserializeObject<Dictionary<String, object>>(meta);
                            }

                            bool isFirstMessages = true;
                            // The callback below runs once for each batch delivered, and
                            // isFirstMessages is captured per startSharing call, so it is true
                            // only for the first non-null batch.
                            UDTServiceClient.getSharedInstance().startSharing(userId, talkId, entryKey, (messages, options) =>
                            {
                                if (messages == null)
                                {
                                    // A null batch counts as a retry, and once there have been
                                    // more than 30000 in a row without a real batch, sharing
                                    // stops.
                                    UDTSharingTalkOperator.RetryCount++;
                                    if (UDTSharingTalkOperator.RetryCount > 30000)
                                    {
                                        stopSharingDelegate();
                                    }

                                    return;
                                }

                                UDTSharingTalkOperator.RetryCount = 0;

                                // options
                                foreach (var op in options)
                                {
                                    // Options from this user are skipped; any other option carries
                                    // a JSON command in meta that goes only to
                                    // receiveCommandDelegate.
                                    String optionUserId = op["uid"] as String;
                                    if (optionUserId == userId)
                                    {
                                        continue;
                                    }

                                    String meta0 = op["meta"] as String;
                                    if (meta0 != null)
                                    {
                                        Dictionary<String, Object> command = JsonConvert.DeserializeObject<Dictionary<String, Object>>(meta0);

                                        if (receiveCommandDelegate != null)
                                        {
                                            receiveCommandDelegate(command);
                                        }
                                    }
                                }

                                // messages
                                foreach (var m in messages)
                                {
                                    String uId = m["uid"] as String;
                                    String eId = m["eid"] as String;

                                    // This user's own messages, where uid and eid both equal the
                                    // user id, are skipped except in the first batch, so that
                                    // batch replays the user's earlier messages.
                                    if (uId == userId && uId == eId && !isFirstMessages)
                                    {
                                        continue;
                                    }

                                    String messageMeta = m["meta"] as String;
                                    if (messageMeta != null)
                                    {
                                        Dictionary<String, Object> command = JsonConvert.DeserializeObject<Dictionary<String, Object>>(messageMeta);

                                        // Commands whose rid is this user are likewise skipped
                                        // after the first batch.
                                        if((command["rid"] as String) != userId || isFirstMessages)
                                        {
                                            if (command.ContainsKey("connected"))
                                            {
                                                // A round trip through JSON turns the nested
                                                // connected value into a plain dictionary, which
                                                // goes to both delegates before the outer command.
                                                var con = JsonConvert.DeserializeObject<Dictionary<String, Object>>(JsonConvert.SerializeObject(command["connected"]));
                                                // メイン側での表示用
                                                if (sendCommandDelegate != null)
                                                {
                                                    sendCommandDelegate(con);
                                                }
                                                // サブの共有表示用
                                                if (receiveCommandDelegate != null)
                                                {
                                                    receiveCommandDelegate(con);
                                                }
                                            }
                                            if (command.ContainsKey("connected_sub"))
                                            {
                                                var con = JsonConvert.DeserializeObject<Dictionary<String, Object>>(JsonConvert.SerializeObject(command["connected_sub"]));
                                                // メイン側での表示用
                                                if (sendCommandDelegate != null)
                                                {
                                                    sendCommandDelegate(con);
                                                }
                                                // サブの共有表示用
                                                if (receiveCommandDelegate != null)
                                                {
                                                    receiveCommandDelegate(con);
                                                }
                                            }
                                            // sharingUserId and image are copied from the message
                                            // envelope onto the command.
                                            command["sharingUserId"] = m["uid"];
                                            if (m.ContainsKey("image"))
                                            {
                                                command["image"] = m["image"];
                                            }

                                            // メイン側での表示用
                                            if (sendCommandDelegate != null)
                                            {
                                                sendCommandDelegate(command);
                                            }
                                            // Added after sendCommandDelegate returns, so
                                            // sharingTalkId is present only for
                                            // receiveCommandDelegate's call, though both get the
                                            // same dictionary object.
                                            command["sharingTalkId"] = talkId;

                                            // サブの共有表示用
                                            if (receiveCommandDelegate != null)
                                            {
                                                receiveCommandDelegate(command);
                                            }
                                        }
                                    }
                                }

                                isFirstMessages = false;
                            });

                        }
                        else if (status == 4)
                        {
                            stopSharingDelegate();
                        }
                        else
                        {
                            // Sleeps 100 ms on the callback's thread and counts a retry; once
                            // retries exceed 30000, sharing stops.
                            System.Threading.Thread.Sleep(100);

                            UDTSharingTalkOperator.RetryCount++;
                            if (UDTSharingTalkOperator.RetryCount > 30000)
                            {
                                stopSharingDelegate();
                            }
                        }
                    }
                    else
                    {
                        stopSharingDelegate();
                    }
                });
            }
        }

        private delegate void SignTalk(String userId, String talkId, String entryKey);

        public void stopSharing()
        {
            if (_sharingTalkInfoDictionary != null)
            {
                String talkId = (String)_sharingTalkInfoDictionary["talkId"];
                String entryKey = (String)_sharingTalkInfoDictionary["entryKey"];

                // The callback of pushAwayTalk stops client-side sharing and signals, but the wait
                // gives up after 2 seconds and the talk is cleared either way, so a late reply
                // still stops sharing afterwards.
                var resetEvent = new ManualResetEvent(false);
                resetEvent.Reset();
                UDTServiceClient.getSharedInstance().pushAwayTalk(talkId, entryKey, (result, parameters, statusCode, requests) =>
                {
                    UDTServiceClient.getSharedInstance().stopSharing();
                    resetEvent.Set();
                });
                resetEvent.WaitOne(2000);

                lock (_sharingLock)
                {
                    _sharingTalkInfoDictionary = null;
                }
            }
            else
            {
                // With no talk recorded, only client-side sharing is stopped and no away request
                // is sent.
                UDTServiceClient.getSharedInstance().stopSharing();
            }
        }

        public bool isTalkSharing()
        {
            return _sharingTalkInfoDictionary != null;
        }

        public delegate void LockUtteranceDelegate(bool result);

        public void LockUtterance(String utteranceIdentifier, String token, LockUtteranceDelegate d)
        {
            // Needs both the user info and the current talk, and these lookups throw before
            // joinTalk has run.
            JObject users = _sharingUserInfoDictionary["users"] as JObject;
            String userId = users["id"].ToString();
            String talkId = (String)_sharingTalkInfoDictionary["talkId"];

            UDTServiceClient.getSharedInstance().pushLockMessage(userId, talkId, utteranceIdentifier, token, (result, parameters, statusCode, requests) =>
            {
                // lockResult is true only when the reply has status 1 and result parses as true; a
                // null reply, missing keys or any other status give false.
                bool lockResult = false;
                if (parameters != null && parameters.ContainsKey("status") && parameters.ContainsKey("result"))
                {
                    int status = Int32.Parse(parameters["status"].ToString());
                    if (status == 1)
                    {
                        lockResult = bool.Parse(parameters["result"].ToString());
                    }
                }
                try
                {
                    // The delegate runs on a separate task that swallows its exceptions, so a
                    // failing delegate cannot break the service callback.
                    var element = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            d(lockResult);
                        }
                        catch
                        {
                        }
                    }).ContinueWith(tsk =>
                    {
                        // do nothing
                    },
                    TaskContinuationOptions.OnlyOnFaulted);

                    element.ConfigureAwait(false);
                }
                catch
                {
                }
            });
        }

        public void UnlockUtterance(String utteranceIdentifier, String token, LockUtteranceDelegate d)
        {
            // Follows the same flow as LockUtterance but uses pushUnlockMessage, and the bool
            // passed to d follows the same rules.
            JObject users = _sharingUserInfoDictionary["users"] as JObject;
            String userId = users["id"].ToString();
            String talkId = (String)_sharingTalkInfoDictionary["talkId"];

            UDTServiceClient.getSharedInstance().pushUnlockMessage(userId, talkId, utteranceIdentifier, token, (result, parameters, statusCode, requests) =>
            {
                bool lockResult = false;
                if (parameters != null && parameters.ContainsKey("status") && parameters.ContainsKey("result"))
                {
                    int status = Int32.Parse(parameters["status"].ToString());
                    if (status == 1)
                    {
                        lockResult = bool.Parse(parameters["result"].ToString());
                    }
                }
                try
                {
                    var element = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            d(lockResult);
                        }
                        catch
                        {
                        }
                    }).ContinueWith(tsk =>
                    {
                        // do nothing
                    },
                    TaskContinuationOptions.OnlyOnFaulted);

                    element.ConfigureAwait(false);
                }
                catch
                {
                }
            });
        }

        public delegate void CheckTalkIdsDelegate(List<Dictionary<String, object>> talkIdInfos);

        public void CheckTalkIds(List<String> talkIds, CheckTalkIdsDelegate d)
        {
            UDTServiceClient.getSharedInstance().pullChecksingTalk(talkIds, (result, parameters, statusCode, requests) =>
            {
                // When the request fails, d is never called.
                if (result)
                {
                    List<Dictionary<String, object>> talkIdInfos = new List<Dictionary<string, object>>();
                    try
                    {
                        // Each element of the check array becomes a plain dictionary; if parsing
                        // fails part way, d still gets the entries parsed before the failure.
                        if (parameters.ContainsKey("check"))
                        {
                            JArray ja = (JArray)parameters["check"];
                            for (int i = 0; i < ja.Count; i++)
                            {
                                String buf = JsonConvert.SerializeObject((JObject)ja[i]);
                                Dictionary<String, Object> dict = JsonConvert.DeserializeObject<Dictionary<String, Object>>(buf);
                                talkIdInfos.Add(dict);
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        var element = Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                d(talkIdInfos);
                            }
                            catch
                            {
                            }
                        }).ContinueWith(tsk =>
                        {
                            // do nothing
                        },
                        TaskContinuationOptions.OnlyOnFaulted);

                        element.ConfigureAwait(false);
                    }
                    catch
                    {
                    }
                }
            });
        }
    }
}
