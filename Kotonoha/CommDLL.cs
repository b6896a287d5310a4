/*
 * Loads an external assembly from a path, finds a named type in its file's module, and calls a
 * one-string method on a new instance of that type, passing a command's string form. Load_CommLib
 * must find the type before Call_CommLib_Function does anything; UnLoad_CommLib drops the
 * references and clears Ready.
 */
using Minovel_CommonLib;
using System;
using System.Reflection;

namespace Kotonoha
{
    public class CommDLL
    {
        public Assembly CUnit = null;
        public Module CModule = null;
        public Type CType = null;

        public string Module_DLLName;
        public string Module_NSName;
        public bool Ready = false;
        public void Load_CommLib(string DLL_Name, string Module_Name)
        {
            CUnit = Assembly.LoadFrom(DLL_Name);
            /// 呼ばれたDLLは基本的に 呼ばれ元のモジュールと名前を一緒にしなければならない。
            CModule = CUnit.GetModule(System.IO.Path.GetFileName(DLL_Name));
            // Module.GetType returns null when no type has this name, which selects the failure
            // branch.
            CType = CModule.GetType(Module_Name);
            if (CType != null)
            {
                Module_DLLName = DLL_Name;
                Module_NSName = Module_Name;
                Ready = true;
            }
            else
            {
                // CType is already null here; the earlier Module_DLLName and Module_NSName values
                // are left unchanged.
                CUnit = null;
                CModule = null;
                Ready = false;
            }
        }
        public void Call_CommLib_Function(string FunctionName, JsonConverter Command)
        {
            if (CType != null)
            {
                // Each call builds a fresh instance, so the type needs a public parameterless
                // constructor and keeps no state between calls.
                object OBJ = Activator.CreateInstance(CType);
                Type[] types = { typeof(string) };
                string[] vals = { Command.ToString() };
                // Only an overload taking exactly one string parameter matches.
                MethodInfo m = CType.GetMethod(FunctionName, types);
                // Array covariance lets the string array pass as the object[] argument list.
                object[] args = vals;

                m.Invoke(OBJ, args);
                ///  m.invoked を使うときは必ず 引数の配列をargとして定義しなければならない。
            }
            else
            {
                Ready = false;
            }
        }
        public void UnLoad_CommLib()
        {
            CUnit = null;
            CModule = null;
            CType = null;
            Ready = false;
        }
    }
}
