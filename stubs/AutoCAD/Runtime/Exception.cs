// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.Runtime): the exception AutoCAD throws and its ErrorStatus codes.
namespace Autodesk.AutoCAD.Runtime
{
    public enum ErrorStatus
    {
        KeyNotFound,
        DuplicateRecordName,
        NullObjectId,
        WasErased,
        InvalidExtents,
        FileNotFound,
        AlreadyInDb
    }

    public class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus) : base("e" + errorStatus)
        {
            ErrorStatus = errorStatus;
        }

        public Exception(ErrorStatus errorStatus, string message) : base(message)
        {
            ErrorStatus = errorStatus;
        }

        public ErrorStatus ErrorStatus { get; }
    }
}
