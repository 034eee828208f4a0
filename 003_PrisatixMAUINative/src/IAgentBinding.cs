/*
 * The native agent that AgentBase forwards to. EnterAction creates action bindings, and
 * GetWebRequestTiming gives the timer HttpHandler uses around each tagged request. Start calls
 * Startup with an optional configuration, but first checks IsNativeConfigurationAvailable and
 * refuses a passed configuration when native configuration exists. SendEvent accepts null
 * attributes, while SendBizEvent's parameter is not nullable.
 */
using System.Collections.Generic;
using Prisatix.MAUI.Abstraction.Core;

namespace Prisatix.MAUI.Native;

public interface IAgentBinding
{
    IActionBinding EnterAction(string actionName);
    void EndVisit();
    string GetRequestTag(string url);
    string GetRequestTagHeader();
    void FlushEvents();
    IWebRequestTiming GetWebRequestTiming(string requestTag, string url);
    void IdentifyUser(string user);
    void SetGPSLocation(double latitude, double longitude);
    void Shutdown();
    UserPrivacyOptions GetUserPrivacyOptions();
    void ApplyUserPrivacyOptions(UserPrivacyOptions options);
    void ReportCrash(string crashName, string reason, string stacktrace, bool custom);
    void ReportError(string errorName, string errorValue, string reason, string stacktrace);
    void SendEvent(string name, Dictionary<string, dynamic>? attributes);
    void SendBizEvent(string type, Dictionary<string, dynamic> attributes);
    void Startup(Configuration? configuration);
    bool IsNativeConfigurationAvailable();
    bool IsAutoStartConfigured();
    void TakeOverNativeConfiguration();
}
