/*
 * Writes an exception's message and stack trace, joined by "/", through Debug.Error and hands back
 * FunctionResult.NO instead of rethrowing the exception.
 */
using System;
using System.Runtime.Serialization.Json ;
using System.Diagnostics;

namespace Kotonoha
{
    public class GetCallback
    {

        //******************************************
        // 例外生成処理
        //******************************************
        public static FunctionResult ExceptionHandle(Exception exception)
        {
            Debug.Error("[Exception]" + exception.Message + "/" + exception.StackTrace);

            return FunctionResult.NO;
        }
    }

}
