/*
 * Adapts a plain string to RestSharp's IRestResponse so that JsonDeserializer can parse JSON that
 * did not come from an HTTP call, such as stored columns and the bundled asset. Only Content
 * works: its getter returns the wrapped text and its setter discards the value. Every other member
 * throws NotImplementedException, so the wrapper suits only code that reads Content alone.
 */
namespace Quarerel.Core
{
    using RestSharp;
    using System;
    using System.Collections.Generic;
    using System.Net;

    /// <summary>
    /// Для корректной десериализации списков объектов
    /// </summary>
    public class MyResponse : IRestResponse
    {
        /// <summary>
        /// Set once by the constructor; nothing else changes it, since Content's setter ignores its
        /// value.
        /// </summary>
        private string Text;
        public MyResponse(string text) {
            this.Text = text;
        }
        /// <summary>
        /// Explicit interface members are reachable only through an IRestResponse reference,
        /// keeping them off MyResponse's own surface.
        /// </summary>
        IRestRequest IRestResponse.Request
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IRestResponse.ContentType
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        long IRestResponse.ContentLength
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IRestResponse.ContentEncoding
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IRestResponse.Content
        {
            get
            {
                // This is the text that callers in Booth, Info, Quest, Room and Dictionary
                // deserialize.
                return Text;
            }
            // Assignments are dropped so Content keeps returning the constructor text.
            set
            {
                
            }
        }

        /// <summary>
        /// A deserializer path that checked the status code would throw here.
        /// </summary>
        HttpStatusCode IRestResponse.StatusCode
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IRestResponse.StatusDescription
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        byte[] IRestResponse.RawBytes
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        Uri IRestResponse.ResponseUri
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IRestResponse.Server
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The interface declares only a getter, so only reading throws.
        /// </summary>
        IList<RestResponseCookie> IRestResponse.Cookies
        {
            get { throw new NotImplementedException(); }
        }

        IList<Parameter> IRestResponse.Headers
        {
            get { throw new NotImplementedException(); }
        }

        ResponseStatus IRestResponse.ResponseStatus
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IRestResponse.ErrorMessage
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        Exception IRestResponse.ErrorException
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Getter-only like Cookies and Headers; reading it throws.
        /// </summary>
        bool IRestResponse.IsSuccessful
        {
            get { throw new NotImplementedException(); }
        }

        Version IRestResponse.ProtocolVersion
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
    }
}
