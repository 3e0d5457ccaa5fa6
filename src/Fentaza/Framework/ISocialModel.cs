namespace Fentaza.Framework
{
    /// <summary>
    /// State of the social (Facebook) session.
    /// </summary>
    public interface ISocialModel
    {
        bool IsInitialized { get; }
        bool IsLoggedIn { get; }
        string AccessToken { get; }
    }
}
