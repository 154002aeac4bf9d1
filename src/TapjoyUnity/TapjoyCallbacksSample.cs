/*
 * Runtime callbacks that return an empty string as the user id.
 */
using TapjoyUnity;

namespace TapjoyUnity
{
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks {
        public override string GetFyberUserId()
        {
            return string.Empty;
        }
    }
}
