using System.Collections.Generic;

namespace Fentaza.Framework
{
	/// <summary>
	/// Holds the player's item requests for the notification inbox.
	/// </summary>
	public class TTItemRequestRepositoryModel : ITTItemRequestRepositoryModel
	{
		private List<TTItemRequestModel> _itemRequests = new List<TTItemRequestModel>();

		public List<TTItemRequestModel> ItemRequests {
			get { return _itemRequests; }
		}
	}
}
