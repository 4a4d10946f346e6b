// Stand-in for the CefSharp browser library, which no registry here serves: only the request
// members that RequestContent reads (a request's Url, Method and post-data bytes).
using System.Collections.Generic;

namespace CefSharp
{
    public interface IRequest
    {
        string Url { get; }
        string Method { get; }
        IPostData PostData { get; }
    }

    public interface IPostData
    {
        IList<IPostDataElement> Elements { get; }
    }

    public interface IPostDataElement
    {
        byte[] Bytes { get; }
    }
}
