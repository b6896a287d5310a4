using System;
using System.Diagnostics;

namespace Kotonoha
{
	/// <summary>
	/// スタイルシートのパーサー
	/// </summary>
	public partial class StyleSheetParser
	{
		/// <summary>
		///  スタイルシートを分析して、項目を取得する
		/// </summary>
		/// <param name="strHtm"></param>
		/// <param name="strElem"></param>
		/// <param name="stClass"></param>
		/// <param name="strId"></param>
		/// <returns></returns>
		public static String GetProperty1(String strHtm, String strElem, String strClass, String strId)
		{
			// GetProperty1 strips spaces and returns only the value of the entry from getStr.
			// GetProperty returns what remains after deleting that entry.
			String stylestr = "";

			/* id属性で指定されたスタイルがあるかどうか必ず見る */
			stylestr = GetStyle(strHtm, strElem, "#" + strId);
			//デバッグのため
			Debug.Write("[id]" + stylestr);


			//class属性で指定されたスタイル
			if (stylestr == "")
			{
				// The class selector is consulted only when the id lookup found nothing.
				stylestr = GetStyle(strHtm, strElem, strClass);
			}

			//スタイル指定なしだったらエラー
			if (stylestr == "")
			{
				return null;
			}

			//空白除去
			stylestr = stylestr.Replace(" ", "");

			//セミコロンで分解
			var sp = new StringParser(stylestr, ";");

			//もう一度分解
			var s = sp.getStr().Split(':');
			if (s.Length != 2 || s[0] == "")
			{
				return null;
			}

			//プロパティ返却
			return s[1];
		}

		/// <summary>
		/// スタイルシートを解析して、項目を取得する
		/// </summary>
		/// <param name="strHtm"></param>
		/// <param name="strElem"></param>
		/// <param name="stClass"></param>
		/// <param name="strId"></param>
		/// <returns></returns>
		public static String GetProperty(String strHtm, String strElem, String strClass, String strId)
		{
			String stylestr = "";

			/* id属性で指定されたスタイルがあるかどうか必ず見る */
			stylestr = GetStyle(strHtm, strElem, "#" + strId);

			//デバッグのため
			Debug.Write("[id]" + stylestr);


			//class属性で指定されたスタイル
			if (stylestr == "")
			{
				stylestr = GetStyle(strHtm, strElem, strClass);
			}

			//スタイル指定なしだったらエラー
			if (stylestr == "")
			{
				return null;
			}

			StringParser sp = new StringParser(stylestr, ";");
			string[] s;

			//固有値
			s = sp.getStr().Split(':');

			// A first entry that is not a key:value pair with a non-empty key makes the whole
			// result null.
			if (s.Length != 2 || s[0] == "")
			{
				return null;
			}

			//プロパティ削除
			sp.Del();

			//残りを文字列返す
			return sp.getSeparateLine();
		}
	}
}
