/*
 * Banner ad action with an empty constructor and no overrides of AdAction.
 */
namespace jalvoLia
{
    public class AdBannerAction : AdAction
    {
        public AdBannerAction()
        {
        }
    }
}
