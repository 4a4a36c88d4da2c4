/*
 * Type values passed to UrlController.ShowVedio; the result screen sends suc, retry and getgold.
 */
using System;

namespace jalvoLia
{
    public class DataAnalysisConfig
    {
        public const String VEDIO_TYPE_FAILED = "failed";

        public const String VEDIO_TYPE_SUC = "suc";

        public const String VEDIO_TYPE_RETRY = "retry";

        public const String VEDIO_TYPE_LevelUp = "levelup";

        public const String VEDIO_TYPE_GETGOLD = "getgold";
    }
}
