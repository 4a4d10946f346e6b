/*
 * Checks RequestContent against a fake browser request that is its own post data and its only
 * element. The body shows that encoded '=' and '&' signs inside values come back decoded without
 * breaking the pairs: b gives "x=y=" and c gives "r&d".
 */
using CefSharp;
using SyleLix.Mapping.Requests;
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace SyleLix.Tests
{
    public class RequestContentTests
    {
        // A browser request as a request handler is handed it.
        private class Request : IRequest, IPostData, IPostDataElement
        {
            public string Url { get; set; }
            public string Method { get; set; }
            public IPostData PostData => this;
            /// <summary>
            /// Each read gives a new list holding just this object, so the request has one element
            /// carrying all the bytes.
            /// </summary>
            public IList<IPostDataElement> Elements => new List<IPostDataElement> { this };
            public byte[] Bytes { get; set; }
        }

        [Fact]
        public void ReadsTheRequestAndSplitsEachPairAtItsFirstEquals()
        {
            RequestContent content = new RequestContent(new Request { Url = "http://localhost/rh/login", Method = "POST", Bytes = Encoding.UTF8.GetBytes("a=1&b=x%3Dy%3D&c=r%26d") });

            Assert.Equal("http://localhost/rh/login", content.Url);
            Assert.Equal("POST", content.Method);
            Dictionary<string, string> parametros = content.GetParams();
            Assert.Equal("1", parametros["a"]);
            Assert.Equal("x=y=", parametros["b"]);
            Assert.Equal("r&d", parametros["c"]);
        }
    }
}
