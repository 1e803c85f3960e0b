/*
 * Shows a button that logs a sample achievement-unlocked app event to Facebook, then points the
 * log view at the app's analytics page.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;
    using UnityEngine;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";
                string eventName = "fb_mobile_achievement_unlocked";
                // Null means the event carries no value to sum.
                float? valueToSum = null;
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "fb_description", "Clicked 'Log AppEvent' button" }
                };
                FB.LogAppEvent(
                    eventName,
                    valueToSum,
                    parameters);

                // The link is built from FB.AppId, so it opens this app's analytics.
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
