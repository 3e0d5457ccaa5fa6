namespace Fentaza.Framework
{
	/// <summary>
	/// An item one player asked another for (gifting). Status holds a TTRequestStatus value.
	/// </summary>
	public class TTItemRequestModel
	{
		public string ObjectID { get; set; }
		public TTPlayerModel Sender { get; set; }
		public TTPlayerModel Giver { get; set; }
		public TTItemModel Item { get; set; }
		public string Status { get; set; }
	}

	public class TTItemModel
	{
		public string ObjectId { get; set; }
		public string Name { get; set; }
	}
}
