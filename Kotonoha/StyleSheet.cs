/*
 * Keeps a table of Style objects keyed by selector text and answers style lookups for an element.
 * SetStyle and SetProperty both reduce a selector to a key by the position of its first "#", then
 * fetch or create the Style under that key and update it. GetStyle tries up to four key
 * combinations of page, element and id or class, and returns the first non-empty style text with
 * spaces removed. GetProperty and GetPropertys call it with the id first and the class second.
 * Close empties and drops the table, after which any other call that reaches the table throws.
 */
using System;
using System.Collections;
using System.Diagnostics;

namespace Kotonoha
{
	/// <summary>
	/// スタイルシート
	/// </summary>
    public class StyleSheet
    {
        /// <summary>
        /// Maps each derived selector key to its Style; it is null only after Close.
        /// </summary>
        private Hashtable ht;

        public StyleSheet()
        {
            ht = new Hashtable();
        }

        /// <summary>
        /// Collects every stored Style into a new ArrayList in Hashtable enumeration order, which
        /// is unspecified; an empty table gives an empty list.
        /// </summary>
        public ArrayList GetStyles()
        {
            ArrayList arr = new ArrayList();

            foreach (DictionaryEntry de in ht)
            {
                Style st = (Style)de.Value;
                arr.Add(st);
            }

            return arr;
        }

        /// <summary>
        /// Reads under a lock on the table; a null key throws ArgumentNullException, and an absent
        /// key returns false with value set to null.
        /// </summary>
        public bool TryGetStyle(string key, out Style value)
        {
            lock (ht)
            {
                if (null == key)
                {
                    throw new ArgumentNullException(nameof(key));
                }

                var val = ht[key];
                value = val is Style v ? v : default!;
                // Every entry this class writes is a non-null Style, so a true result always comes
                // with a Style in value.
                return val is not null;
            }
		}

		/// <summary>
		/// キーオーダー指摘して
		/// </summary>
		/// <param name="Key"></param>
		/// <returns></returns>
		public Style GetPropertyKey( string Key )
		{
			// Null or empty keys return null before TryGetStyle is reached, where a null key would
			// throw.
			if (string.IsNullOrEmpty(Key))
			{
				return null;
			}

			if (TryGetStyle(Key, out Style style))
			{
				return style;
			}

			return null;
		}

		/// <summary>
		/// 値を返す
		/// </summary>
		/// <param name="Key"></param>
		/// <returns></returns>
		public Hashtable GetPropertiesByKey(string Key)
		{
			if (string.IsNullOrEmpty(Key))
			{
				return null;
			}

			if (this.TryGetStyle(Key, out Style style))
			{
				// Returns the prop member of the found Style; an empty or unknown key gives null.
				return style.prop;
			}

			return null;
		}

        /// <summary>
        /// Styleを入手する
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="csstext"></param>
        public void SetProperty(String uri, String cssnm, String prop)
        {
            uri = uri.Trim();
            String key;
            String nm = "";

            // The first "#" decides the key: "#main" (index 0) stays "#main", "p#x" (index 1)
            // becomes "#x", "div#main" (index 3) becomes "main" with name "div", and "title" (no
            // "#") stays "title". A one-letter prefix therefore keeps the "#" in the key, while a
            // longer prefix drops it and becomes the name.
            int i = uri.IndexOf("#");
            if (i == 0)
            {
                //先頭
                key = uri;
            }
            else if (i == 1)
            {
                //先頭
                key = uri.Substring(1);
            }
            else if (i > 0)
            {
                //html直指定
                key = uri.Substring(i + 1);
                nm = uri.Substring(0, i);
            }
            else
            {
                key = uri;
                //クラス指定
            }

			// An existing Style is reused as it is, so its url and name keep the values from the
			// first selector that produced this key.
			if (!TryGetStyle(key, out Style style))
			{
				style = new Style();
				style.url = uri;
				style.name = nm;
				style.hash = key;
			}

            // 既存のプロパティがあったらマージする
            string exist_prop = style.prop[cssnm] == null ? "" : style.prop[cssnm].ToString();
            
            // "後勝ち" になるようにマージ

            string new_prop;
            {
                new_prop = "";
                // Old and new declarations are joined and split again: with an existing
                // "color:red" and prop "color:blue;margin:0" the result is
                // "color:red;color:blue;margin:0", so a repeated name is kept twice with the newer
                // one last rather than being replaced.
                foreach (string keyValPair in (exist_prop + ";" + prop).Split(';'))
                {
                    string[] keyVal = keyValPair.Split(':');
                    // Pieces without exactly one ":" are dropped, which removes the empty piece
                    // left by the joining ";" and any declaration whose value itself contains ":";
                    // the blank-name check trims, but names and values are written back untrimmed.
                    if (keyVal.Length != 2) continue;
                    if (keyVal[0].Trim() == "") continue;
                    new_prop += keyVal[0] + ":" + keyVal[1] + ";";
                }


                // Removes only the trailing ";" added by the loop; if no piece survived, the empty
                // string is stored.
                if (new_prop.EndsWith(";"))
                {
                    new_prop = new_prop.Substring(0, new_prop.Length - 1);
                }
            }

            style.setProperty(cssnm, new_prop);

            // The indexer adds a newly created Style or overwrites the entry with the same object,
            // so a repeated key never throws.
            ht[key] = style;
        }

        /// <summary>
        /// スタイルシートからプロパティ取得。
        /// </summary>
        /// <param name="strHtm">HTMLファイル</param>
        /// <param name="strElem">タグ名</param>
        /// <param name="strClass">クラス名</param>
        /// <param name="strId">ID名</param>
        /// <returns></returns>
        public String GetProperty(String strHtm, String strElem, String strClass, String strId)
        {
            // The id lookup always runs first, and a null strId still builds the key "#"; the
            // class lookup runs only when the id lookup returns "".
            String stylestr = "";
            //id属性で指定されたスタイル
            stylestr = GetStyle(strHtm, strElem, "#" + strId);
            //デバッグのため
            Debug.Write("[id]" + stylestr);
            //class属性で指定されたスタイル
            if (stylestr == "")
            {
                stylestr = GetStyle(strHtm, strElem, strClass);
            }

            if (stylestr == "")
            {
                //スタイル指定なし
                return null;
            }

            StringParser sp = new StringParser(stylestr, ";");

            string[] s;
            s = sp.getStr().Split(':');

            // The first ";"-separated piece from StringParser must split into exactly a name and a
            // value with a non-empty name, otherwise the result is null.
            if (s.Length != 2 || s[0] == "")
            {
                return null;
            }
            //プロパティ削除
            sp.Del();
            return sp.getSeparateLine();

        }
     
        /// <summary>
        /// スタイルシートからプロパティ取得。(一つ戻す版)
        /// </summary>
        /// <param name="strHtm">HTMLファイル</param>
        /// <param name="strElem">タグ名</param>
        /// <param name="strClass">クラス名</param>
        /// <param name="strId">ID名</param>
        /// <returns></returns>
        public Hashtable GetPropertys(String strHtm, String strElem, String strClass, String strId)
        {
            // id属性で指定されたスタイル
            string styleStr = GetStyle(strHtm, strElem, "#" + strId);

            // class属性で指定されたスタイル
            if (string.IsNullOrEmpty(styleStr))
            {
                styleStr = GetStyle(strHtm, strElem, strClass);
            }

            if (string.IsNullOrEmpty(styleStr))
            {
                return null;
            }

            

            // This local table hides the field ht; the field is not touched here.
            var ht = new Hashtable();

            // Example: "color:red;margin:0;" gives color→red and margin→0, and the empty piece
            // after the last ";" is skipped.
            foreach (var keyVal in styleStr.Split(';'))
            {
                var kv = keyVal.Split(':');
                if (kv.Length != 2)
                {
                    continue;
                }

                // Hashtable.Add throws ArgumentException when a name occurs twice, as in
                // "color:red;color:blue".
                ht.Add(kv[0], kv[1]);
            }

            return ht;
        }

        /// <summary>
        /// Styleを入手する
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="csstext"></param>
        public void SetStyle(String uri, String csstext)
        {
            uri = uri.Trim();
            String key;
            Style val;
            String nm="";

            // Same "#"-position key rule as SetProperty, so "p#x" is stored under "#x" and "div#x"
            // under "x".
            int i = uri.IndexOf("#");
            if (i == 0)
            {
                //先頭
                key = uri;
            }
            else if(i == 1) {
                //先頭
                key = uri.Substring(1);
            }else if ( i > 0 ) {
                //html直指定
                key = uri.Substring(i+1);
                nm = uri.Substring(0, i);
            }else {
                key = uri;
                //クラス指定
            }

            if (!TryGetStyle(key, out val))
            {
                val = new Style();
                val.url = uri;
                val.name = nm;
                val.hash = key;
            }

            // When the key already exists, parser runs on the reused Style, so repeated SetStyle
            // calls for one key act on the same object.
            val.parser(csstext);
            ht[key] = val;
        }

        /// <summary>
        /// スタイルシートからスタイル取得。
        /// </summary>
        /// <param name="strHtm">HTMLファイル</param>
        /// <param name="strElem">タグ名</param>
        /// <param name="strClass">クラス名</param>
        /// <param name="strId">ID名</param>
        /// <returns></returns>
        public String GetStyle(String strHtm, String strElem, String Key)
        {
            Style style;
            String stylestr;
            // With strHtm "a.htm", strElem "p" and Key "#x" the loops try "p#x", "a.htm#p#x",
            // "#x", then "a.htm##x": element-qualified keys come before plain ones, and within
            // each pair the key without the page prefix is tried first.
            String[] checkElem = { strElem, "" };
            String[] checkUs = { "", strHtm + "#" };

            // Concatenation turns null arguments into empty text, so the keys built here are never
            // null and TryGetStyle's null check cannot fire.
            for (int j = 0; j < 2; j++)
            {
                for (int i = 0; i < 2; i++)
                {
                    /* id属性で指定されたスタイルがあるかどうか必ず見る */
                    if (TryGetStyle(checkUs[i] + checkElem[j] + Key, out style))
                    {
                        stylestr = style.style;

                        /* idで指定されていなかったらエラー */
                        if (string.IsNullOrEmpty(stylestr))
                        {
                            // A hit whose style text is null, empty or made only of spaces does
                            // not end the search; the loop moves on to the next candidate key.
                            continue;
                        }

                        /* 空白除去 */
                        stylestr = stylestr.Replace(" ", "");

                        //デバッグのため
                        Debug.Write(checkElem[j] + "->[style]" + stylestr);

                        /* idで指定されていなかったらエラー */
                        if (stylestr == "")
                        {
                            continue;
                        }

                        // Only the space character was removed, so tabs or line breaks remain in
                        // the returned text.
                        return stylestr;
                    }
                }
            }

            /* idで指定されていなかったら失敗 */
            return "";
        }


        public void Close( ) {
            // The null check makes a second Close do nothing; after the first one, other calls
            // that reach the table throw.
            if ( ht != null ) {
                ht.Clear();
                ht = null;
            }
        }
    }
}
