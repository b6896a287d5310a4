/*
 * Sends Japanese text to a web service that splits it into words and gives readings, then reduces
 * the reply to a list of written/spoken pairs, each a dictionary with keys "writtenForm" and
 * "spokenForm". extededResults is the blocking entry point. It merges an earlier result in JSON
 * with custom tokens, calls translateEx, and waits up to 15 seconds on an event that the callback
 * sets. The callback passes the returned pairs to createExtendResults, which trims the shared head
 * and tail of each pair and keeps only pairs whose reading differs from the written form.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.Threading;

namespace ElraRo
{
    public class RTAKanjiKanaTranslator
    {
		/// <summary>
		/// The two strings list hiragana and katakana, with the long-vowel mark, between dots;
		/// checkHiraKataFormText looks each character up in them.
		/// </summary>
		private static string SPOKEN_ENABLE_CHARACTOR_1 = ".あいうえおかきくけこさしすせそたちつてとなにぬねのはひふへほまみむめもやゆよらりるれろわをんがぎぐげござじずぜぞだぢづでどばびぶべぼぱぴぷぺぽーぁぃぅぇぉゃゅょっゔ.";
		private static string SPOKEN_ENABLE_CHARACTOR_2 = ".アイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワヲンガギグゲゴザジズゼゾダヂヅデドバビブベボパピプペポーァィゥェォャュョッヴ.";
		public static string gRootURL = "https://school-kanji.firstapi.net/api/message-kana/v1/";
		private static string gUserId = "user@company.example";
		private static string gAESKey = "YOUR_AES_KEY";

	    /// <summary>
	    /// Returns true only when every character appears in one of the two lists; the dots count
	    /// as listed. Empty text gives true because the loop never runs, and the first character
	    /// found in neither list ends the scan with false.
	    /// </summary>
	    private static bool checkHiraKataFormText(string text)
	    {
		    bool ret = true;
		    for (int i = 0; i < text.Length; i++)
		    {
			    String charactor = text.Substring(i, 1);
			    int index = SPOKEN_ENABLE_CHARACTOR_1.IndexOf(charactor);
			    int index2 = SPOKEN_ENABLE_CHARACTOR_2.IndexOf(charactor);
			    if ((index < 0) && (index2 < 0))
			    {
				    ret = false;
				    break;
			    }
		    }
		    return ret;
	    }
	    private static string Encrypt(string aesKey, String text, byte[] iv)
	    {
		    //AESCryptoオブジェクトを作成
		    //暗号処理を実行するクラスを作成

		    byte[] key = new byte[32];


		    // The UTF-8 bytes of aesKey fill the front of the 32-byte key; a key string longer
		    // than 32 bytes makes CopyTo throw.
		    Encoding.UTF8.GetBytes(aesKey).CopyTo(key, 0);
		    using AesCryptoServiceProvider aesEnc = new AesCryptoServiceProvider();
		    aesEnc.BlockSize = 128;
		    aesEnc.KeySize = 256;
		    //IVを設定
		    aesEnc.IV = iv;
		    //共有鍵を設定
		    aesEnc.Key = key;
		    //暗号利用モードを指定
		    aesEnc.Mode = CipherMode.CBC;
		    //パディングモードを指定
		    aesEnc.Padding = PaddingMode.PKCS7;

		    //暗号化オブジェクトを作成
		    using (var transform = aesEnc.CreateEncryptor())
		    {
			    byte[] stringByte = Encoding.UTF8.GetBytes(text);
			    // The count passed is the character count of text; for the all-ASCII timestamp
			    // built in translateEx it equals the byte count.
			    byte[] encrypted = transform.TransformFinalBlock(stringByte, 0, text.Length);

			    // Example: the 22-character timestamp pads under PKCS7 to 32 bytes, which Base64
			    // turns into 44 characters.
			    return Convert.ToBase64String(encrypted);
		    }
	    }

		// 機能：かな漢字変換結果を拡張する。当てられた読みを反映する。
		public delegate void TranslatorDelegate(string text, List<Dictionary<string, string>> tokenArray);

	    /// <summary>
	    /// Builds the request URL from year and grade and a body from the user id, the encrypted
	    /// timestamp, the message and optional items. The callback later reports through d, either
	    /// with the rewritten text and the kept pairs or, if anything in it throws, with an empty
	    /// string and an empty list.
	    /// </summary>
	    public static void translateEx(string text, List<Dictionary<string, string>> tokenArray,
		    String year, String grade, bool isBlocking, TranslatorDelegate d)
	    {
		    string reqURL = gRootURL + year + "/" + grade + "?appId=YOUR_APP_ID";

		    string utc = DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'");
		    string timestamp = utc + "abcdef";
            byte[] iv = new byte[16];
            try
            {
                // If encryption throws, the exception is swallowed and the timestamp is sent
                // unencrypted.
                timestamp = Encrypt(gAESKey, timestamp, iv); 
            }
            catch (Exception ex)
            {

            }
            timestamp = timestamp.Trim();

		    Dictionary<string, object> data = new Dictionary<string, object>();
		    data.Add("userId", gUserId);
		    data.Add("timestamp", timestamp);  
		    // ASCII spaces become full-width spaces (U+3000) before sending; the callback turns
		    // words from the reply back the same way.
		    data.Add("message", text.Replace(" ", "　"));

		    if (tokenArray != null)
		    {
			    List<Dictionary<string, string>> sendMessageArray = new List<Dictionary<string, string>>();
			    foreach (Dictionary<string, string> d2 in tokenArray)
			    {
				    var d3 = new Dictionary<string, string>();
				    // Every token needs both keys; a missing key throws here, outside the
				    // callback, so the exception leaves translateEx.
				    d3.Add("word", d2["writtenForm"].Replace(" ", "　"));
				    d3.Add("kana", d2["spokenForm"]);
				    sendMessageArray.Add(d3);
			    }
			    data.Add("items", sendMessageArray);
		    }

		    UDTAsyncWebRequest.UDTAsyncWebRequestDelegate callback = (_data, _statusCode) =>
		    {
			    try
			    {
				    // sb starts from the original text, so replacements are made against the
				    // unconverted spaces.
				    StringBuilder sb = new StringBuilder(text);
				    List<Dictionary<string, string>> extendResults = new List<Dictionary<string, string>>();

				    if (_statusCode == 200)
				    {
					    var s = Encoding.UTF8.GetString(_data, 0, _data.Length);
					    var records = JsonConvert.DeserializeObject<Dictionary<string, object>>(s);

					    // A reply without "items" throws KeyNotFoundException, which the catch
					    // below turns into the empty report.
					    var items = records["items"] as JArray;
					    if (items != null && items.Count() != 0)
					    {
						    int searchIndex = 0;
						    for (int i = 0; i < items.Count(); i++)
						    {
							    // Each item goes through a JSON round trip to become a string
							    // dictionary; it must carry "kanjiGrade", "word" and "kana".
							    var record = JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.SerializeObject(items[i]));
							    string kanjiGrade = record["kanjiGrade"];
							    bool addKanji = false;
							    var word1 = record["word"].Replace("　", " ");
							    var word2 = record["kana"];
							    // These two words get fixed readings whatever kana the service
							    // returned.
							    if (word1.Equals("聾"))
							    {
								    word2 = "ろう";
							    }
							    else if (word1.Equals("盲"))
							    {
								    word2 = "もう";
							    }
							    // "9999" skips the check. Otherwise each character of kanjiGrade
							    // is read as a digit, with non-digits reading as 0, and compared
							    // with grade, which must parse as an int. Example: kanjiGrade "25"
							    // with grade "3": 2 is not above 3, but 5 is, so addKanji becomes
							    // true.
							    if (kanjiGrade.Equals("9999") == false)
							    {
								    for (int j = 0; j < kanjiGrade.Length; j++)
								    {
									    int v = 0;
									    try
									    {
										    int.TryParse(kanjiGrade.Substring(j, 1), out v);
									    }
									    catch (Exception ex)
									    {
									    }

									    if (v > int.Parse(grade))
									    {
										    addKanji = true;
										    break;
									    }
								    }
							    }
							    // Words within the grade, or with no reading, are recorded as
							    // pairs only when kanjiGrade is non-empty; words above the grade
							    // have their reading written into the text instead.
							    if ((addKanji == false) || (word2.Equals("") == true))
							    {
								    if (kanjiGrade != "")
								    {
									    var extendItem = new Dictionary<string, string>();
									    extendItem.Add("writtenForm", word1);
									    extendItem.Add("spokenForm", word2);
									    extendResults.Add(extendItem);
								    }
							    }
							    else
							    {
								    // Searching from searchIndex replaces repeated words in order
								    // and never matches inside a reading already inserted.
								    int index = sb.ToString().IndexOf(word1, searchIndex);
								    if (index >= 0)
								    {
									    word2 = string.Format(" {0} ", word2);
									    sb.Replace(word1, word2, index, word1.Length);
									    // Example: text "漢字を読む", word "漢字", kana "かんじ": index 0,
									    // the text becomes " かんじ を読む", and searchIndex becomes 0 +
									    // 5 = 5.
									    searchIndex = index + word2.Length;
								    }
							    }
						    }
					    }
				    }

				    String t = sb.ToString();
				    // One pass halves the double spaces left by adjacent replacements. Full-width
				    // spaces are converted only after this pass and the trim, so spaces from the
				    // original text are not merged.
				    t = t.Replace("  ", " ");
				    t = t.Trim();
				    t = t.Replace("　", " ");

				    // The JSON round trip gives d a new list built from extendResults.
				    String jsonText = JsonConvert.SerializeObject(extendResults);
				    d.Invoke(t, JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(jsonText));
			    }
			    catch (Exception ex)
			    {
				    d.Invoke("", new List<Dictionary<string, string>>());
			    }
		    };
		    if (isBlocking == true)
		    {
			    UDTAsyncWebRequest.RunRequest(false, reqURL, "POST", data, callback);
		    }
		    else
		    {
			    UDTAsyncWebRequest.RunRequest(false, reqURL, "POST", data, callback);
		    }
	    }
	    // かな漢字変換結果を作る
	    public static String extededResults(String text, String previousExtendResult, List<Dictionary<string, string>> customTokens, string localeIdentifier)
	    {
		    // Returns null when the locale is null or does not start with "ja-".
		    if (localeIdentifier == null || localeIdentifier.StartsWith("ja-") == false)
		    {
			    return null;
		    }

		    // 以前の結果から当てた読みを取り出す。
		    List<Dictionary<string, string>> tokens = null;
		    if (previousExtendResult != null)
		    {
			    tokens = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(previousExtendResult);
		    }
		    // The JSON text "null" deserializes to null, so this also covers it.
		    if (tokens == null)
		    {
			    tokens = new List<Dictionary<string, string>>();
		    }
		    if (customTokens != null)
		    {
			    tokens.AddRange(customTokens);
		    }

		    // 日本語の文章を「かわいいねこです」「かわいい」「ねこ」「です」といった単語に分折し
		    // 単語に読みを当てる
		    List<Dictionary<string, string>> extendResults = null;
		    var waitResult = new ManualResetEventSlim();
		    // With grade "9999" no single digit can exceed the grade, so the callback collects
		    // pairs and rewrites nothing. The event is set only when the reported text is
		    // non-empty, so the empty report from an error lets the wait run its full 15 seconds
		    // and the method returns null.
		    translateEx(text, tokens, "2020", "9999", true, (_text, _tokenArray) =>
		    {
			    if (_text != null && _text.Equals("") == false)
			    {
				    extendResults = createExtendResults(_tokenArray, previousExtendResult);
				    waitResult.Set();
			    }
		    });
		    // The timeout result is ignored; if the event was never set, extendResults is still
		    // null and null is returned.
		    waitResult.Wait(15000);

		    if (extendResults != null)
		    {
			    return JsonConvert.SerializeObject(extendResults);
		    }

		    return null;
	    }

	    // 渡された漢字小学読みwebAPI結果と自分が作った読みから、拡張結果を作る。
	    public static List<Dictionary<string, string>> createExtendResults(List<Dictionary<string, string>> tokenArray,
		    string previousExtendResult)
	    {
		    // 渡された漢字小学読みwebAPI結果から辞書を作る。
		    Dictionary<string, string> yomidic = new Dictionary<string, string>();
		    if (previousExtendResult != null)
		    {
			    // Builds the reading dictionary. Pairs with an empty side are skipped, and a later
			    // pair overrides an earlier pair with the same written form.
			    List<Dictionary<string, string>> extendArray = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(previousExtendResult);
			    for (int i = 0; i < extendArray.Count(); i++)
			    {
				    var dic = extendArray[i];
				    string word1 = dic["writtenForm"];
				    string word2 = dic["spokenForm"];
				    if (word1.Equals("") || word2.Equals(""))
				    {
					    continue;
				    }
				    yomidic[word1] = word2;
			    }
		    }

		    // 自分が作った読みに、小学読みwebAPI結果で作った辞書を張り、変わらない文章を作る。
		    List<Dictionary<string, string>> extendResults;
		    try
		    {
			    extendResults = new List<Dictionary<string, string>>();

			    // Each token gets its stored reading if one exists, and punctuation reads as
			    // itself. The shared head and tail are then cut off so that only the changed
			    // middle remains.
			    for (int i = 0; i < tokenArray.Count(); i++)
			    {
				    var d = tokenArray[i];
				    var word1 = d["writtenForm"];
				    var word2 = d["spokenForm"];

				    // 小学webAPI結果で作った読みを取り出す。1単語で1語。
				    if (yomidic.ContainsKey(word1))
				    {
					    word2 = yomidic[word1];
				    }

				    // 句読点は読みに加える。
				    if (word1.Equals("。") || word1.Equals("、") || word1.Equals("（") || word1.Equals("）") || word1.Equals("「") || word1.Equals("」") ||
				        word1.Equals("【") || word1.Equals("】") || word1.Equals("／") || word1.Equals("/") || word1.Equals("！") || word1.Equals("!") ||
				        word1.Equals("？") || word1.Equals("?") || word1.Equals("\n") || word1.Equals("　"))
				    {
					    word2 = word1;
				    }

				    // 前と後から比較し、違っているところを見つける。
				    int frontLen = 0;
				    int rearLen = 0;
				    frontLen = 0;
				    while (frontLen < word1.Length && frontLen < word2.Length)
				    {
					    // 「は」「わ」、「を」「お」は別扱い
					    if ((word1.Substring(frontLen, 1).Equals("は") && word2.Substring(frontLen, 1).Equals("わ")) ||
					        (word1.Substring(frontLen, 1).Equals("を") && word2.Substring(frontLen, 1).Equals("お")))
					    {
						    frontLen++;
						    continue;
					    }

					    // A long-vowel mark in the reading counts as a match only in this head
					    // scan.
					    if (word2.Substring(frontLen, 1).Equals("ー"))
					    {
						    frontLen++;
						    continue;
					    }

					    if (word1.Substring(frontLen, 1).Equals(word2.Substring(frontLen, 1)) == false)
					    {
						    break;
					    }

					    frontLen++;
				    }

				    rearLen = 0;
				    while (rearLen < word1.Length && rearLen < word2.Length)
				    {
					    int index1Length = (word1.Length - 1) - rearLen;
					    int index2Length = (word2.Length - 1) - rearLen;

					    // 「は」「わ」、「を」「お」は別扱い
					    if ((word1.Substring(index1Length, 1).Equals("は") && word2.Substring(index2Length, 1).Equals("わ")) ||
					        (word1.Substring(index1Length, 1).Equals("を") && word2.Substring(index2Length, 1).Equals("お")))
					    {
						    rearLen++;
						    continue;
					    }

					    if (word1.Substring(index1Length, 1).Equals(word2.Substring(index2Length, 1)) == false)
					    {
						    break;
					    }
					    rearLen++;
				    }

				    // Empty pairs mark split points inside extendResults; the filter below drops
				    // them because their reading is empty.
				    if (frontLen != 0)
				    {
					    // 変わったところ区切りで分ける
					    var d2 = new Dictionary<string, string>();
					    d2.Add("writtenForm", "");
					    d2.Add("spokenForm", "");
					    extendResults.Add(d2);

					    word1 = word1.Substring(frontLen, word1.Length - frontLen);
					    word2 = word2.Substring(frontLen, word2.Length - frontLen);
				    }

				    if (word1.Length != 0 && word2.Length != 0)
				    {
					    word1 = word1.Substring(0, word1.Length - rearLen);
					    word2 = word2.Substring(0, word2.Length - rearLen);
				    }

				    var d3 = new Dictionary<string, string>();
				    d3.Add("writtenForm", word1);
				    d3.Add("spokenForm", word2);
				    extendResults.Add(d3);

				    if (rearLen != 0)
				    {
					    var d4 = new Dictionary<string, string>();
					    d4.Add("writtenForm", "");
					    d4.Add("spokenForm", "");
					    extendResults.Add(d4);
				    }
			    }

			    List<Dictionary<string, string>> _extendResults = new List<Dictionary<string, string>>();
			    for (int i = 0; i < extendResults.Count; i++)
			    {
				    var d = extendResults[i];
				    var word1 = d["writtenForm"];
				    var word2 = d["spokenForm"];
				    // Particle readings such as は read as わ count as unchanged, so the filter
				    // drops them.
				    if (word1.Equals("は") && word2.Equals("わ") || word1.Equals("を") && word2.Equals("お") ||
				        word1.Equals("では") && word2.Equals("でわ") || word1.Equals("とは") && word2.Equals("とわ"))
				    {
					    word2 = word1;
				    }

				    // Only non-empty readings that differ from the written form are kept.
				    if (word1.Equals(word2) == false && word2.Equals("") == false)
				    {
					    var d2 = new Dictionary<string, string>();
					    d2.Add("writtenForm", word1);
					    d2.Add("spokenForm", word2);
					    _extendResults.Add(d2);
				    }
			    }
			    extendResults = _extendResults;
		    }
		    catch (Exception exception)
		    {
			    exception.ToString();
			    // Any exception, including a missing key, empties the whole result.
			    extendResults = new List<Dictionary<string, string>>();
		    }

		    return extendResults;
	    }
    }
}
