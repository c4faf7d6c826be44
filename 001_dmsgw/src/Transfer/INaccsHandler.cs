/*
 * Takes a key and a ComParameter, and returns a ComParameter result.
 */
using dmsgw.Transfer.Net;

namespace dmsgw.Transfer
{
    interface INaccsHandler
    {
        ComParameter HttpRequest(string key, ComParameter senddata);
    }
}
