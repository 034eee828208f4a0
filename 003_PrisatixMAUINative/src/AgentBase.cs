using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using Prisatix.MAUI.Abstraction.Core;

namespace Prisatix.MAUI.Native;

/// <summary>
/// This class implements IPrisatix.
/// </summary>
public partial class AgentBase : IPrisatix
{
    /// <summary>
    /// true, if PrisatixAgent has been started.
    /// </summary>
    internal static bool isAgentStarted = false;
    /// <summary>
    /// Static, so it is shared by every AgentBase instance. RemoveOpenAction locks on this list
    /// itself, so any other code touching it should take the same lock.
    /// </summary>
    internal static List<RootAction> openRootActions = [];

    protected readonly IAgentBinding agentBinding;
    protected readonly ILogger logger;

    /// <summary>
    /// Internal, so instances are created only inside this assembly, each with its own binding and
    /// logger.
    /// </summary>
    internal AgentBase(IAgentBinding agentBinding, ILogger logger)
    {
        this.agentBinding = agentBinding;
        this.logger = logger;
    }
    
    /// <summary>
    /// Starts PrisatixAgent Instrumentation
    /// </summary>
    /// <param name="configuration">Optional: To configure the agent</param>
    public void Start(Configuration? configuration = null)
    {
        // The flag is static, so a second Start from any instance only logs a warning and never
        // reaches the binding.
        if (isAgentStarted)
        {
            logger.Warning("Agent has already been started.");
            return;
        }

        // A passed configuration is refused while a native one exists. Passing null skips this
        // check and starts the agent with the native configuration.
        if (configuration != null && (IsNativeConfigurationAvailable()))
        {
            logger.Warning("Native configuration available, Please remove Native configuration to start agent with dynamic configuration.");
            return;
        }

        agentBinding.Startup(configuration);
        // Set only after Startup returns, so if Startup throws the flag stays false and Start can
        // be called again.
        isAgentStarted = true;
    }

    /// <summary>
    /// Called from RootAction.LeaveAction. Removing an action that is not in the list does nothing.
    /// </summary>
    internal void RemoveOpenAction(RootAction action)
    {
        lock (openRootActions)
        {
            openRootActions.Remove(action);
        }
    }

    /// <summary>
    /// Call this function to end the current user visit.
    /// This is equivalent to calling <b>EndSession()</b> of <b>DTXActionNative</b>
    /// </summary>
    public void EndVisit()
    {
        logger.Debug("Ending visit");
        agentBinding.EndVisit();
    }

    /// <summary>
    /// Call this function to flush all buffered cached data to the server.
    /// This is equivalent to calling <b>flushEvents()</b> of <b>DTXActionNative</b>
    /// </summary>
    public void FlushEvents()
    {
        logger.Debug("Flushing events");
        agentBinding.FlushEvents();
    }

    /// <summary>
    /// Identify the user of the MAUI application.
    /// If set, this string will be part of the session startup information.
    /// This is equivalent to calling <b>IdentifyUser()</b> of <b>DTXActionNative</b>
    /// </summary>
    /// <param name="user">User Identifier</param>
    public void IdentifyUser(string user)
    {
        logger.Debug($"Identifying user as '{user}'");
        agentBinding.IdentifyUser(user);
    }

    /// <summary>
    /// Sets the GPS location of the device running the MAUI application.
    /// This location data will be sent to the server with every following beacon.
    /// This is equivalent to calling <b>SetGPSLocation()</b> of <b>DTXActionNative</b>
    /// </summary>
    /// <param name="latitude">Latitude of GPS location</param>
    /// <param name="longitude">Longitude of GPS location</param>
    public void SetGPSLocation(double latitude, double longitude)
    {
        logger.Debug($"Setting GPS location as '{latitude}' '{longitude}'");
        agentBinding.SetGPSLocation(latitude, longitude);
    }

    /// <summary>
    /// Adds Prisatix headers in the given HttpClient request.
    /// The Prisatix headers are the <b>X-prisatix-test</b> header and the <b>X-prisaTix</b> header in the given HttpClient instance. 
    /// The requests you send from the given HttpClient will contain these headers, allowing to track your network requests.
    /// This is equivalent to calling <b>SetupWebRequestTracing()</b> of <b>DTXActionNative</b>
    /// </summary>
    /// <param name="httpClient">The HttpClient instance whose request you want to track.</param>
    [Obsolete("SetupHttpClient is deprecated, please use GetHttpMessageHandler instead and set the handler manually in your HttpClient.")]
    public void SetupHttpClient(HttpClient httpClient)
    {
        // A null client throws before anything is logged or sent to the binding.
        if (httpClient is null)
        {
            throw new ArgumentNullException("Unable to setup HttpClient", new NullReferenceException("Missing HttpClient"));
        }

        logger.Debug($"Setting up web request tagging with request tag header '{agentBinding.GetRequestTagHeader()}'");
    }

    /// <summary>
    /// Call this function to deactivate the Prisatix Agent in the app.
    /// This is equivalent to calling <b>Shutdown()</b> of <b>DTXActionNative</b>
    /// </summary>
    public void Shutdown()
    {
        // Cleared before the binding call, so even if Shutdown throws the agent counts as stopped
        // and Start can run again.
        isAgentStarted = false;
        logger.Debug("Shutting down Agent");
        agentBinding.Shutdown();
    }

    /// <summary>
    /// Call this function to set the user privacy options for the Prisatix session.
    /// This is equivalent to calling <b>ApplyUserPrivacyOptions()</b> of <b>DTXActionNative</b>
    /// </summary>
    /// <param name="userPrivacyOptions">The user privacy options to set <see cref="UserPrivacyOptions"/></param>
    public void ApplyUserPrivacyOptions(UserPrivacyOptions userPrivacyOptions)
    {
        logger.Debug("Applying user privacy");
        agentBinding.ApplyUserPrivacyOptions(userPrivacyOptions);
    }

    /// <summary>
    /// Report a crash of your MAUI application with an exception.
    /// This is equivalent to calling <b>ReportConstrashException()</b> of <b>DTXActionNative</b>
    /// </summary>
    /// <param name="crashName">The name of crash</param>
    /// <param name="exception">The exception instance</param>
    public void ReportCrashWithException(string crashName, Exception exception)
    {
        // A null exception still reports a crash, with "No exception found" as the stack trace and
        // "Unknown Reason" as the reason.
        var stackTrace = exception == null
            ? "No exception found"
            : exception.ToString();
        var reason = getReason(exception);
        logger.Debug($"ReportCrashException called with crashName '{crashName}' and reason '{reason}'");
        // custom is false for exception-based crashes. ReportCrash below passes true for a
        // caller-supplied reason and stack trace.
        agentBinding.ReportCrash(crashName, reason, stackTrace, false);
    }

    /// <summary>
    /// Null gives "Unknown Reason", otherwise the exception message. Shared by crash and error
    /// reporting.
    /// </summary>
    private string getReason(Exception? exception)
    {
        return exception == null
            ? "Unknown Reason"
            : exception.Message;
    }

    /// <summary>
    /// Report a crash of your MAUI application with a reason and a stacktrace.
    /// This is equivalent to calling <b>ReportCrash()</b> of <b>DTXActionNative</b>
    /// </summary>
    /// <param name="crashName">The name of crash</param>
    /// <param name="reason">The reason of the crash</param>
    /// <param name="stacktrace">The stacktrace of crash</param>
    public void ReportCrash(string crashName, string reason, string stacktrace)
    {
        logger.Debug($"ReportCrash called with crashName '{crashName}' and reason '{reason}' and stack trace '{stacktrace}'");
        agentBinding.ReportCrash(crashName, reason, stacktrace, true);
    }

    /// <summary>
    /// Report an error related with an exception.
    /// This is equivalent to calling <b>ReportErrorCode()</b> of <b>DTXActionNative</b>
    /// </summary>
    /// <param name="errorName">The name of the error</param>
    /// <param name="exception">The exception instance</param>
    public void ReportError(string errorName, Exception exception)
    {
        var reason = getReason(exception);
        // Unlike ReportCrashWithException, a null exception gives an empty stack trace here, not a
        // placeholder text.
        var stackTrace = exception == null ? "" : exception.ToString();
        // Always 0, so the binding always receives the string "0" as the error value.
        var errorValue = 0;

        logger.Debug($"ReportError called with errorName '{errorName}' and reason '{reason}'");
        agentBinding.ReportError(errorName, $"{errorValue}", reason, stackTrace);
    }

    /// <summary>
    /// Report an issue of MAUI application with error name, error value, reason and stack trace.
    /// This is equivalent to calling <b>ReportError()</b> of <b>DTXActionNative</b>
    /// </summary>
    public void ReportErrorStacktrace(string errorName, string errorValue, string reason, string stacktrace)
    {
        logger.Debug($"ReportErrorStacktrace called with errorName '{errorName}' and reason '{reason}' and stack trace '{stacktrace}'");
        agentBinding.ReportError(errorName, errorValue, reason, stacktrace);
    }

    /// <summary>
    /// Attributes may be null and are forwarded unchanged.
    /// </summary>
    internal void SendEvent(string name, Dictionary<string, dynamic>? attributes = null)
    {
        logger.Debug($"SendEvent called with name '{name}'");
        agentBinding.SendEvent(name, attributes);
    }

    /// <summary>
    /// The attributes default to null and are passed through without any check.
    /// </summary>
    public void SendBizEvent(string type, Dictionary<string, dynamic>? attributes = null)
    {
        logger.Debug($"SendBizEvent called with type '{type}'");
        agentBinding.SendBizEvent(type, attributes);
    }
}
