using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace ElraRo
{
    /// <summary>
    /// Turns a command into the bytes sent on the wire: UTF-8 JSON.
    /// </summary>
    public class CommandArchiver
    {
        public static byte[] archiveCommand(Dictionary<string, object> command)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(command));
        }
    }

    /// <summary>
    /// Gives back the command that CommandArchiver archived.
    /// </summary>
    public class CommandUnarchiver
    {
        public static Dictionary<string, object> unarchiveCommand(byte[] data)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(Encoding.UTF8.GetString(data));
        }
    }
}
