/*
 * Integration tests against a sharing service whose URL comes from SHARING_SERVICE_URL. Host posts
 * to the service directly to create talks and messages, and Join registers a fresh user and joins
 * through UDTSharingTalkOperator. The tests check delivery through startSharing's three delegates
 * and the order of connected commands. They also check utterance locks between users, talk status
 * checks, the stop delegate for unknown talks, caching of the registered user, and decoding of
 * talk info from a sharing URL.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using ElraRo;
using Newtonsoft.Json;
using Xunit;

namespace Kotonoha.Tests
{
    public class SharingTests
    {
        private static readonly string ServiceURL = Environment.GetEnvironmentVariable("SHARING_SERVICE_URL");

        public SharingTests()
        {
            // These are static, so each test resets them and no stored user from an earlier test
            // carries over.
            UDTServiceClient.ServiceURL = ServiceURL;
            VelsaRia.ElraRo_NetworkLib.SharingUserInfo = "";
            VelsaRia.ElraRo_NetworkLib.Name = "tester";
        }

        // The talk's host, whose program is not in these sources, talks to the service directly.
        private static void Host(string action, object body)
        {
            // Round-tripping through JSON turns the anonymous object into the Dictionary<string,
            // object> that RunRequest takes.
            var data = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(body));
            UDTAsyncWebRequest.RunRequest(false, ServiceURL + action, "POST", data, (bytes, status) => Assert.Equal(200, status));
        }

        private static Dictionary<string, object> NewTalk()
        {
            string talkId = Guid.NewGuid().ToString();
            // meta is JSON text; its title comes back under getSharingTalkInfoDictionary()["b2b"].
            Host("createTalk", new { talkId, entryKey = "key-" + talkId, meta = "{\"title\":\"talk\"}" });
            return new Dictionary<string, object> { { "talkId", talkId }, { "entryKey", "key-" + talkId } };
        }

        private static UDTSharingTalkOperator Join(Dictionary<string, object> talk)
        {
            // Clearing the stored user gives each Join its own registration, so two joins in one
            // test act as different users.
            VelsaRia.ElraRo_NetworkLib.SharingUserInfo = "";
            var op = new UDTSharingTalkOperator();
            bool joined = false;
            // The assertion right after the call expects joinTalk to have called back by then.
            op.joinTalk(talk, result => joined = result);
            Assert.True(joined);
            return op;
        }

        // Builds a sharing URL the way the service does, with the key that stands in the source.
        private static string SharingURL(object info)
        {
            // Reads the operator's private static AesKey and calls the translator's private static
            // Encrypt with it, the info JSON and a 16-byte array, which gives the token the URL
            // carries.
            string key = (string)typeof(UDTSharingTalkOperator).GetField("AesKey", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string token = (string)typeof(RTAKanjiKanaTranslator).GetMethod("Encrypt", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { key, JsonConvert.SerializeObject(info), new byte[16] });
            // The token is escaped so it survives as a query value.
            return "https://share.invalid/talk?lang=ja&token=" + Uri.EscapeDataString(token);
        }

        [Fact]
        public void SharingURLGivesTheTalkInfo()
        {
            // An entry key containing '+', '/' and '=' checks that these characters come through
            // encryption, escaping and decoding unchanged.
            var info = UDTSharingTalkOperator.getSharingTalkInfoFromURL(SharingURL(new { talkId = "t-1", entryKey = "k+/=" }));

            Assert.Equal("t-1", info["talkId"]);
            Assert.Equal("k+/=", info["entryKey"]);
        }

        [Fact]
        public void JoinedTalkDeliversTheHostsMessagesUntilStopSharing()
        {
            var talk = NewTalk();
            var op = Join(talk);
            var sent = new BlockingCollection<string>();
            var received = new BlockingCollection<string>();
            // startSharing takes, in order, a delegate for each command to pass on, one for
            // received commands with sharingTalkId added, and one called when sharing stops.
            op.startSharing(c => sent.Add(c["text"] + "|" + c["sharingUserId"]),
                            c => received.Add(c["text"] + "|" + c["sharingUserId"] + "|" + c["sharingTalkId"]),
                            () => received.Add("stopped"));
            Assert.Equal("talk", ((Dictionary<string, object>)op.getSharingTalkInfoDictionary()["b2b"])["title"]);

            // In the delivered command, meta's rid appears as sharingUserId and its text as text.
            Host("postMessage", new { talkId = talk["talkId"], uid = "host", eid = "host", meta = "{\"rid\":\"host\",\"text\":\"hello\"}" });

            Assert.True(sent.TryTake(out var s, 5000));
            Assert.Equal("hello|host", s);
            Assert.True(received.TryTake(out var r, 5000));
            Assert.Equal("hello|host|" + talk["talkId"], r);

            op.stopSharing();
            Assert.False(op.isTalkSharing());
            Host("postMessage", new { talkId = talk["talkId"], uid = "host", eid = "host", meta = "{\"rid\":\"host\",\"text\":\"late\"}" });
            // After stopSharing, a later post does not reach the send delegate within 1.5 seconds.
            Assert.False(sent.TryTake(out _, 1500));
        }

        [Fact]
        public void AConnectedCommandReachesTheDelegatesBeforeTheMessage()
        {
            var talk = NewTalk();
            var op = Join(talk);
            var sent = new BlockingCollection<string>();
            op.startSharing(c => sent.Add(c["text"] as string), c => { }, () => { });

            // A command nested under "connected" in meta is delivered as its own command before
            // the main one.
            Host("postMessage", new { talkId = talk["talkId"], uid = "h", eid = "h",
                meta = "{\"rid\":\"h\",\"text\":\"main\",\"connected\":{\"text\":\"sub caption\",\"utteranceIdentifier\":\"s-1\"}}" });

            Assert.True(sent.TryTake(out var first, 5000));
            Assert.Equal("sub caption", first);
            Assert.True(sent.TryTake(out var second, 5000));
            Assert.Equal("main", second);
            op.stopSharing();
        }

        [Fact]
        public void AHeldUtteranceIsRefusedToAnotherUserUntilUnlocked()
        {
            var talk = NewTalk();
            var first = Join(talk);
            var second = Join(talk);
            var results = new BlockingCollection<bool>();
            Func<bool> next = () => { Assert.True(results.TryTake(out bool r, 5000)); return r; };

            // LockUtterance calls back true when the lock is taken.
            first.LockUtterance("utt-1", "token", results.Add);
            Assert.True(next());
            // A second user is refused while the first holds the lock, and its unlock also fails.
            // Once the first user unlocks, the second can lock.
            second.LockUtterance("utt-1", "token", results.Add);
            Assert.False(next());
            second.UnlockUtterance("utt-1", "token", results.Add);
            Assert.False(next());
            first.UnlockUtterance("utt-1", "token", results.Add);
            Assert.True(next());
            second.LockUtterance("utt-1", "token", results.Add);
            Assert.True(next());
        }

        [Fact]
        public void CheckTalkIdsTellsWhichTalksAreOpen()
        {
            var talk = NewTalk();
            var infos = new TaskCompletionSource<List<Dictionary<string, object>>>();

            // Results come back in input order, each with an open flag; the unknown id is reported
            // as not open.
            new UDTSharingTalkOperator().CheckTalkIds(new List<string> { (string)talk["talkId"], "missing" }, infos.SetResult);

            Assert.True(infos.Task.Wait(5000));
            Assert.Equal(true, infos.Task.Result[0]["open"]);
            Assert.Equal("missing", infos.Task.Result[1]["talkId"]);
            Assert.Equal(false, infos.Task.Result[1]["open"]);
        }

        [Fact]
        public void AnUnknownTalkCallsTheStopDelegate()
        {
            // joinTalk reports success even for an unknown talk id. startSharing then finds it
            // missing and calls the stop delegate before returning, with null send and receive
            // delegates.
            var op = Join(new Dictionary<string, object> { { "talkId", "missing" }, { "entryKey", "none" } });
            bool stopped = false;

            op.startSharing(null, null, () => stopped = true);

            Assert.True(stopped);
        }

        [Fact]
        public void GetUserIdAsyncRegistersOnceAndThenUsesTheStoredUser()
        {
            string first = null, second = null;
            // The first call registers a user and stores it in SharingUserInfo; the second
            // instance reuses it, so both ids match.
            new UDTSharingTalkOperator().getUserIdAsync(id => first = id);
            new UDTSharingTalkOperator().getUserIdAsync(id => second = id);

            Assert.False(string.IsNullOrEmpty(first));
            Assert.Equal(first, second);
            Assert.Contains(first, VelsaRia.ElraRo_NetworkLib.SharingUserInfo);

            // No answer from the service: the caller is told, with no user id.
            VelsaRia.ElraRo_NetworkLib.SharingUserInfo = "";
            // With no service at this loopback address, the callback gets a null id.
            UDTServiceClient.ServiceURL = "http://127.0.0.1:1/";
            bool told = false;
            new UDTSharingTalkOperator().getUserIdAsync(id => told = id == null);
            Assert.True(told);
        }
    }
}
