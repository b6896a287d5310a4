/*
 * Three-valued result code with fixed integers: NG -1, NO 0, OK 1.
 */
namespace Kotonoha
{
    public enum FunctionResult : int
    {
        NG = -1,
        NO = 0,
        OK = 1,
    }
}
