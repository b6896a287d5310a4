// Stand-in for a communication plug-in DLL: CommDLL loads it and calls Send with a command's text.
using System;

namespace CommPlugin
{
    public class Receiver
    {
        public void Send(string command)
        {
            Console.WriteLine("CommPlugin received: " + command);
        }
    }
}
