// Stand-in: the maker's common library Minovel_CommonLib can't be had, so this small
// replacement holds only what CommDLL uses: a command object whose ToString() gives its JSON text.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Minovel_CommonLib
{
    public class JsonConverter : Dictionary<string, object>
    {
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
