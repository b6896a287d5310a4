/*
 * Write passes text to the diagnostics debug listeners without a newline; Error adds one and
 * writes to standard error.
 */
using System;

namespace Kotonoha
{
    /// <summary>
    /// ログ出力。Write はデバッグ出力へ、Error は例外ログが見えるよう標準エラーへ書く。
    /// </summary>
    public static class Debug
    {
        public static void Write(string message)
        {
            System.Diagnostics.Debug.Write(message);
        }

        public static void Error(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
