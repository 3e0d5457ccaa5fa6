/*
 * Exposes the item request list that the item request commands fill, clear and update.
 */
using System.Collections.Generic;

namespace Fentaza.Framework
{
	public interface ITTItemRequestRepositoryModel
	{
		List<TTItemRequestModel> ItemRequests { get; }
	}
}
