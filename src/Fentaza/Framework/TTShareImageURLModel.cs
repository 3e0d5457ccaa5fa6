namespace Fentaza.Framework
{
	/// <summary>
	/// A social post of an image given by URL, with its message.
	/// </summary>
	public class TTShareImageURLModel
	{
		public TTShareImageURLModel(string message, string imageURL)
		{
			Message = message;
			ImageURL = imageURL;
		}

		public string Message { get; private set; }
		public string ImageURL { get; private set; }
	}
}
