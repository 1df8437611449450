// Stands in for MvvmCross 5: the exception the container throws when it cannot resolve or construct a type.
using System;

namespace MvvmCross.Platform.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException(string message) : base(message)
        {
        }
    }
}
