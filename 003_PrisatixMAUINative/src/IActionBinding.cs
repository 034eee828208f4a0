/*
 * The native action that Action forwards to. EnterAction gives a child binding. The report methods
 * return void, unlike IAction's chained versions.
 */
namespace Prisatix.MAUI.Native;

public interface IActionBinding
{
    IActionBinding EnterAction(string actionName);
    bool IsActionOpen();
    string GetRequestTag(string url);
    string GetRequestTagHeader();
    void LeaveAction();
    void Cancel();
    void ReportError(string errorName, int errorCode);
    void ReportEvent(string eventName);
    void ReportValue(string valueName, int value);
    void ReportValue(string valueName, double value);
    void ReportValue(string valueName, string value);
}
