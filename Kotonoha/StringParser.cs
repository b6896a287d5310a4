/*
 * Splits the text once on the separator, then works through the pieces from the front, reading,
 * dropping and rejoining what is left.
 */
using System;
using System.Collections.Generic;

namespace Kotonoha
{
    /// <summary>
    /// 区切り文字で分けた文字列を先頭から一つずつ取り出す
    /// </summary>
    public class StringParser
    {
        private readonly String separator;
        private readonly List<String> pieces;

        public StringParser(String text, String separator)
        {
            this.separator = separator;
            // StringSplitOptions.None keeps empty pieces, so "a;;b" gives three pieces and a
            // trailing separator leaves an empty last one.
            pieces = new List<String>(text.Split(new[] { separator }, StringSplitOptions.None));
        }

        // 今の項目
        public String getStr()
        {
            return pieces.Count > 0 ? pieces[0] : "";
        }

        // 今の項目を削除
        public void Del()
        {
            if (pieces.Count > 0) pieces.RemoveAt(0);
        }

        // 残りの項目を区切り文字でつないで返す
        public String getSeparateLine()
        {
            return String.Join(separator, pieces);
        }
    }
}
