/*
 * Holds the current active match as one settable TTMatchModel.
 */
namespace Fentaza.Framework
{
	public interface ITTMatchmakingRepositoryModel
	{
		TTMatchModel currentActiveMatch { get; set; }
	}
}
