/*
 * Holds a marker interface and a result record; OK builds a success, and Error builds a failure
 * whose Data is null.
 */
namespace DORDEBEXWCS_Core;

public interface IDependency { }

public record WebResponseContent(bool Status, string Message, object Data = null)
{
    public static WebResponseContent OK(string message = "", object data = null) => new(true, message, data);
    public static WebResponseContent Error(string message) => new(false, message);
}
