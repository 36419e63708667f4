// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.Runtime): the exception AutoCAD throws and its ErrorStatus codes.
namespace Autodesk.AutoCAD.Runtime
{
    public enum ErrorStatus
    {
        OK = 0,
        NotImplementedYet,
        NotApplicable,
        InvalidInput,
        InvalidKey,
        KeyNotFound,
        DuplicateKey,
        DuplicateRecordName,
        NullObjectId,
        WasErased,
        WrongDatabase,
        WrongObjectType,
        InvalidExtents,
        FileNotFound,
        FilerError,
        BadDxfSequence,
        InvalidDxfCode,
        NotInDatabase,
        AlreadyInDb,
        CannotBeErasedByCaller,
        OutOfRange,
        InvalidIndex,
        UserBreak
    }

    public class Exception : System.Exception
    {
        public Exception()
        {
        }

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
