// Stand-in for the Facebook SDK example menus (Facebook.Unity.Example: MenuBase, LogView), written for this project.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity.Example
{
    // The SDK draws its menus with immediate-mode GUI; here the host presses a button by its label.
    public abstract class MenuBase : MonoBehaviour
    {
        public string Status = "Ready";
        public string LastResponse = "";
        readonly List<string> offered = new List<string>();
        string pressed;
        bool shown;

        // The labels GetGui offered in its last run (run once with nothing pressed if it never ran).
        public List<string> Offered { get { if (!shown) Press(null); return offered; } }

        // Runs GetGui once with the button of that label pressed (null: nothing pressed).
        public void Press(string label)
        {
            pressed = label;
            offered.Clear();
            shown = true;
            try { GetGui(); } finally { pressed = null; }
        }

        protected abstract void GetGui();

        protected bool Button(string label)
        {
            offered.Add(label);
            return label != null && label == pressed;
        }

        protected void HandleResult(IResult result)
        {
            if (result == null)
            {
                LastResponse = "Null Response\n";
                LogView.AddLog(LastResponse);
                return;
            }
            if (!string.IsNullOrEmpty(result.Error))
            {
                Status = "Error - Check log for details";
                LastResponse = "Error Response:\n" + result.Error;
            }
            else if (result.Cancelled)
            {
                Status = "Cancelled - Check log for details";
                LastResponse = "Cancelled Response:\n" + result.RawResult;
            }
            else if (!string.IsNullOrEmpty(result.RawResult))
            {
                Status = "Success - Check log for details";
                LastResponse = "Success Response:\n" + result.RawResult;
            }
            else
            {
                LastResponse = "Empty Response\n";
            }
            LogView.AddLog(result.ToString());
        }
    }

    public class LogView : MonoBehaviour
    {
        public static readonly List<string> Logs = new List<string>();
        public static void AddLog(string log) => Logs.Add(log);
    }
}
