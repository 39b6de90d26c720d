/*
 * Declares what a game must supply for notifications: setting up rules, deciding first and repeat
 * permission requests, and scheduling the notifications.
 */
using UnityEngine;

namespace ElneRex {
public abstract class cLocalNotificationManagerRules : MonoBehaviour
{
    public abstract void SetupRules();
    public abstract bool PassRulesForFirstRequest();
    public abstract bool PassRulesForReRequest();
    public abstract void ScheduleNotifications();
}
}
