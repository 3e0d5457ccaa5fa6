/*
 * Declares an app tracking attribution service whose only member is Init.
 */
namespace Fentaza.Framework
{
    public interface IAppTrackingAttributionService
    {
        void Init();
    }
}
