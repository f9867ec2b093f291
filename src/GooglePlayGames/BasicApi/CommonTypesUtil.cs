#if UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS)

namespace GooglePlayGames.BasicApi
{
    public class CommonTypesUtil
    {
        /**
         * Gets whether this ResponseStatus instance represents a success.
         */
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            return ((int)status > 0);
        }
    }
}
#endif
