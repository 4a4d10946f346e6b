/*
 * Copies a CefSharp request's URL, method and UTF-8-decoded first post-data element into strings,
 * and GetParams turns that URL-encoded text into a key/value dictionary.
 */
using CefSharp;
using System;
using System.Collections.Generic;
using System.Text;

namespace SyleLix.Mapping.Requests
{
    class RequestContent
    {
        public string Url { get; set; }
        public string Method { get; set; }
        public string PostData { get; set; }

        public RequestContent(IRequest request)
        {
            Url = request.Url;
            Method = request.Method;
            //Obtém os dados enviados, convertendo em UTF8
            if (request.PostData != null)
                PostData = Encoding.UTF8.GetString(request.PostData.Elements[0].Bytes, 0, request.PostData.Elements[0].Bytes.Length);
        }

        //Converte paramêtros de Post em dictionary
        public Dictionary<string, string> GetParams()
        {
            // PostData stays null when the request had no post data, so calling this then throws;
            // an empty string gives one entry whose key and value are both "".
            string[] requestSplit = PostData.Split('&');

            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
            foreach (var send in requestSplit)
            {
                // Splitting into at most two parts keeps any later '=' in the value, so "a=b=c"
                // gives key "a" and value "b=c", and "a" alone gives value "".
                // Uri.UnescapeDataString does not turn '+' into a space.
                string[] paramsSplit = send.Split(new[] { '=' }, 2);
                string key = Uri.UnescapeDataString(paramsSplit[0]);

                string value = "";
                for (int i = 1; i < paramsSplit.Length; i++)
                {
                    value += Uri.UnescapeDataString(paramsSplit[i]);
                }

                // A repeated key, as in "x=1&x=2", keeps its last value.
                keyValuePairs[key] = value;
            }

            return keyValuePairs;
        }
    }
}
