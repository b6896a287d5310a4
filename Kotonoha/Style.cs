/*
 * Holds one style rule: its raw declaration text and the properties split from it into a
 * name-to-value table.
 */
using System;
using System.Collections;

namespace Kotonoha
{
    /// <summary>
    /// スタイル一つ分。style は宣言の文字列、prop はプロパティ名 -> 値。
    /// </summary>
    public class Style
    {
        public String url;
        public String name;
        public String hash;
        public String style;
        public Hashtable prop = new Hashtable();

        public void setProperty(String name, String value)
        {
            prop[name] = value;
        }

        /// <summary>
        /// "name:value;name:value" を style に持ち、組ごとに prop へ入れる
        /// </summary>
        public void parser(String csstext)
        {
            style = csstext;
            foreach (String pair in csstext.Split(';'))
            {
                int i = pair.IndexOf(':');
                // i > 0 skips pieces with no colon or an empty name; the value keeps any later
                // colons, and a repeated name keeps its last value.
                if (i > 0)
                {
                    setProperty(pair.Substring(0, i).Trim(), pair.Substring(i + 1).Trim());
                }
            }
        }
    }
}
