/*
 * Exercises RTAKanjiKanaTranslator against a reading service whose root URL comes from
 * READING_SERVICE_URL. translateEx returns the text with readings for hard words plus a list of
 * reading tokens. extededResults and createExtendResults build reading tokens and merge them with
 * earlier ones. Failures yield the plain text, an empty string or an empty list instead of
 * readings.
 */
using System;
using System.Collections.Generic;
using ElraRo;
using Newtonsoft.Json;
using Xunit;

namespace Kotonoha.Tests
{
    public class KanaTests
    {
        public KanaTests()
        {
            // gRootURL is static, so it is reset for every test and the failure test's override
            // does not leak into later tests.
            RTAKanjiKanaTranslator.gRootURL = Environment.GetEnvironmentVariable("READING_SERVICE_URL");
        }

        private static Dictionary<string, string> Token(string written, string spoken)
        {
            return new Dictionary<string, string> { { "writtenForm", written }, { "spokenForm", spoken } };
        }

        [Fact]
        public void TranslateExWritesReadingsOfKanjiAboveTheGrade()
        {
            string text = null;
            List<Dictionary<string, string>> tokens = null;

            // As asserted, 難しい is replaced in the text by its kana with spaces around it, while 漢字
            // stays written but is listed among the tokens with its reading.
            RTAKanjiKanaTranslator.translateEx("今日は難しい漢字を勉強した。", null, "2020", "3", true, (t, a) => { text = t; tokens = a; });

            Assert.Equal("今日は むずかしい 漢字を勉強した。", text);
            Assert.Contains(tokens, t => t["writtenForm"] == "漢字" && t["spokenForm"] == "かんじ");
            Assert.DoesNotContain(tokens, t => t["writtenForm"] == "難しい");
        }

        [Fact]
        public void ExtendedResultsGivesReadingTokensForJapaneseOnly()
        {
            string json = RTAKanjiKanaTranslator.extededResults("漢字を食べる。", null,
                new List<Dictionary<string, string>> { Token("漢字", "かんじい") }, "ja-JP");

            // The caller's own reading "かんじい" is kept ahead of the service's tokens, and only the
            // kanji stem of 食べる comes back with its reading. For a non-Japanese locale the result
            // is null.
            Assert.Equal(JsonConvert.SerializeObject(new[] { Token("漢字", "かんじい"), Token("食", "た") }), json);
            Assert.Null(RTAKanjiKanaTranslator.extededResults("漢字", null, null, "en-US"));
        }

        [Fact]
        public void CreateExtendResultsAppliesItsRules()
        {
            var tokens = new List<Dictionary<string, string>>
            {
                Token("今日は", "きょうわ"), Token("を", "お"), Token("食べる", "たべる"), Token("。", "まる"), Token("漢字", "かんじ"),
            };
            // The earlier JSON holds a different reading for 漢字 and an empty token.
            string previous = JsonConvert.SerializeObject(new[] { Token("漢字", "おとこじ"), Token("", "") });

            var results = RTAKanjiKanaTranslator.createExtendResults(tokens, previous);

            // The rules, as asserted: trailing kana is trimmed (今日は becomes 今日/きょう, 食べる becomes
            // 食/た), and tokens without kanji such as を and 。 are dropped. The earlier reading
            // replaces the new one for the same written form, and the empty earlier token is not
            // kept.
            Assert.Equal(new[] { Token("今日", "きょう"), Token("食", "た"), Token("漢字", "おとこじ") }, results);
        }

        [Fact]
        public void FailuresGiveTheTextWithoutReadings()
        {
            string text = null;
            List<Dictionary<string, string>> tokens = null;
            // A grade that is not a number ends with an empty string passed to the callback.
            RTAKanjiKanaTranslator.translateEx("漢字", null, "2020", "x", true, (t, a) => text = t);
            Assert.Equal("", text);

            // With no reading service at this loopback address, the original text comes back with
            // no tokens. For Japanese, extededResults then gives "[]" rather than null.
            RTAKanjiKanaTranslator.gRootURL = "http://127.0.0.1:9/";
            RTAKanjiKanaTranslator.translateEx("難しい漢字", null, "2020", "3", true, (t, a) => { text = t; tokens = a; });

            Assert.Equal("難しい漢字", text);
            Assert.Empty(tokens);
            Assert.Equal("[]", RTAKanjiKanaTranslator.extededResults("漢字", null, null, "ja-JP"));
        }
    }
}
