/*
 * Holds a public static map from EventType to an Action<object> handler, and its register and
 * unregister methods have empty bodies.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Manager
{
    /// <summary>
    /// 事件管理器
    /// </summary>
    public class EventManager
    {
        public static Dictionary<EventType, Action<object>> mEventDict = new Dictionary<EventType, Action<object>>();

        /// <summary>
        /// 注册 
        /// </summary>
        public static void Registered(EventType eventType)
        {

        }

        /// <summary>
        /// 注销
        /// </summary>
        public static void UnRegistered()
        {

        }
    }
}
