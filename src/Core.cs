namespace DORDEBEXWCS_Core
{
    public interface IDependency { }

    public class WebResponseContent
    {
        public bool Status { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }

        public static WebResponseContent OK(string message = "", object data = null) => new() { Status = true, Message = message, Data = data };

        public static WebResponseContent Error(string message) => new() { Message = message };
    }
}
