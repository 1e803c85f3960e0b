// Stand-in for the Facebook SDK (Facebook.Unity: FB, Constants, results), written for this project.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }
    public interface IAppLinkResult : IResult { }
    public interface IAccessTokenRefreshResult : IResult { }

    // Every service call is answered at once with this: Facebook cannot be reached here.
    public sealed class UnavailableResult : IAppLinkResult, IAccessTokenRefreshResult
    {
        public string Error => "Facebook is not available here";
        public string RawResult => "";
        public bool Cancelled => false;
        public override string ToString() => "Error: " + Error;
    }

    public sealed class LoggedAppEvent
    {
        public string Name;
        public float? ValueToSum;
        public Dictionary<string, object> Parameters;
    }

    public static class Constants
    {
        /// <summary>
        /// Fixed false here, while the SDK reports true on Android and iOS.
        /// </summary>
        public static bool IsMobile => false;
    }

    public static class FB
    {
        public static string AppId => "0";
        public static readonly List<LoggedAppEvent> LoggedEvents = new List<LoggedAppEvent>();

        /// <summary>
        /// Events are only recorded in LoggedEvents here, while the SDK sends them to Facebook.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            LoggedEvents.Add(new LoggedAppEvent { Name = logEvent, ValueToSum = valueToSum, Parameters = parameters == null ? null : new Dictionary<string, object>(parameters) });

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback) => callback?.Invoke(new UnavailableResult());

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null) => callback?.Invoke(new UnavailableResult());
            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null) => callback?.Invoke(new UnavailableResult());
        }
    }
}
