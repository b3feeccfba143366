using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// Object of this type is recieved by local notification callback.
    /// </summary>
    public class NotificationCallback
    {
        /// <summary>
        /// Plain data holder. Both fields are set by whoever creates it.
        /// </summary>
        public int Id;
        public string Data;
    }
}
