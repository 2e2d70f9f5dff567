// Stand-in for the machine-vision SDK's exceptions (see README).
using System;

namespace Cognex.VisionPro.Exceptions
{
    /// <summary>
    /// The SDK's exceptions derive from CogException; this stub's derive straight from Exception.
    /// </summary>
    public class CogOperatorNoInputImageException : Exception
    {
        public CogOperatorNoInputImageException()
            : base("No input image.")
        {
        }
    }

    public class CogFileOpenException : Exception
    {
        public CogFileOpenException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    public class CogImageFileUnknownImageFileExtensionException : Exception
    {
        public CogImageFileUnknownImageFileExtensionException(string message)
            : base(message)
        {
        }
    }
}
