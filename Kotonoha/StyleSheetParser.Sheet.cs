/*
 * Forwards StyleSheetParser's style lookups to the static Sheet, which callers must set before any
 * lookup.
 */
using System;

namespace Kotonoha
{
	public partial class StyleSheetParser
	{
		/// <summary>
		/// GetProperty1/GetProperty が参照するスタイルシート。呼び出し側が渡す。
		/// </summary>
		public static StyleSheet Sheet;

		private static String GetStyle(String strHtm, String strElem, String key)
		{
			return Sheet.GetStyle(strHtm, strElem, key);
		}
	}
}
