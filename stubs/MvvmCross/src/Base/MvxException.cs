// Stand-in for MvvmCross.Exceptions, written from the project's callers.
using System;

namespace MvvmCross.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException() { }
        public MvxException(string message) : base(message) { }
        public MvxException(string messageFormat, params object[] messageFormatArguments)
            : base(string.Format(messageFormat, messageFormatArguments)) { }
        public MvxException(Exception innerException, string messageFormat, params object[] formatArguments)
            : base(string.Format(messageFormat, formatArguments), innerException) { }
    }

    public class MvxIoCResolveException : MvxException
    {
        public MvxIoCResolveException(string messageFormat, params object[] messageFormatArguments)
            : base(messageFormat, messageFormatArguments) { }
        public MvxIoCResolveException(Exception innerException, string messageFormat, params object[] formatArguments)
            : base(innerException, messageFormat, formatArguments) { }
    }
}
