/*
 * Wraps a BestHTTP verb in one of four fixed values, so request code can pass a TThttpMethod
 * wherever HTTPMethods is expected and still log the verb by name.
 */
using BestHTTP;

namespace Fentaza.Framework
{
	/// <summary>
	/// REST verb of a request; converts to BestHTTP's HTTPMethods on assignment.
	/// </summary>
	public struct TThttpMethod
	{
		private readonly HTTPMethods method;

		private TThttpMethod(HTTPMethods method)
		{
			this.method = method;
		}

		public static readonly TThttpMethod Get = new TThttpMethod(HTTPMethods.Get);
		public static readonly TThttpMethod Post = new TThttpMethod(HTTPMethods.Post);
		public static readonly TThttpMethod Put = new TThttpMethod(HTTPMethods.Put);
		public static readonly TThttpMethod Delete = new TThttpMethod(HTTPMethods.Delete);

		public static implicit operator HTTPMethods(TThttpMethod method)
		{
			return method.method;
		}

		/// <summary>
		/// Gives the wrapped verb's enum name, such as Post.
		/// </summary>
		public override string ToString()
		{
			return method.ToString();
		}
	}
}
